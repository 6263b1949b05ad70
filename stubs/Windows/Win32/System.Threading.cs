// Stands in for CsWin32's generated declarations: Windows.Win32.System.Threading and the process reads beside it.
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32.SafeHandles;
using Windows.Win32.Foundation;
using Windows.Win32.System.Threading;

namespace Windows.Win32.System.Threading
{
    [Flags]
    internal enum PROCESS_ACCESS_RIGHTS : uint { PROCESS_QUERY_LIMITED_INFORMATION = 0x1000 }

    internal enum PROCESS_NAME_FORMAT : uint { PROCESS_NAME_WIN32 = 0 }
}

namespace Windows.Win32
{
    internal static unsafe partial class PInvoke
    {
        [DllImport("KERNEL32.dll", EntryPoint = "OpenProcess", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern SafeFileHandle OpenProcess_SafeHandle(PROCESS_ACCESS_RIGHTS dwDesiredAccess, BOOL bInheritHandle, uint dwProcessId);

        [DllImport("KERNEL32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL GetProcessTimes(SafeHandle hProcess, out FILETIME lpCreationTime, out FILETIME lpExitTime, out FILETIME lpKernelTime, out FILETIME lpUserTime);

        [DllImport("KERNEL32.dll", EntryPoint = "QueryFullProcessImageNameW", CharSet = CharSet.Unicode), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL QueryFullProcessImageName(SafeHandle hProcess, PROCESS_NAME_FORMAT dwFlags, char* lpExeName, ref uint lpdwSize);

        internal static BOOL QueryFullProcessImageName(SafeHandle hProcess, PROCESS_NAME_FORMAT dwFlags, Span<char> lpExeName, ref uint lpdwSize)
        {
            fixed (char* name = lpExeName) return QueryFullProcessImageName(hProcess, dwFlags, name, ref lpdwSize);
        }

        [DllImport("KERNEL32.dll", CharSet = CharSet.Unicode), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR GetApplicationUserModelId(SafeHandle hProcess, ref uint applicationUserModelIdLength, char* applicationUserModelId);

        internal static WIN32_ERROR GetApplicationUserModelId(SafeHandle hProcess, ref uint applicationUserModelIdLength, Span<char> applicationUserModelId)
        {
            fixed (char* id = applicationUserModelId) return GetApplicationUserModelId(hProcess, ref applicationUserModelIdLength, id);
        }
    }
}
