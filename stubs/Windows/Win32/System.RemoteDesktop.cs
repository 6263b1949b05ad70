// Stands in for CsWin32's generated declarations: Windows.Win32.System.RemoteDesktop.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.RemoteDesktop;

namespace Windows.Win32.System.RemoteDesktop
{
    internal enum WTS_INFO_CLASS : int { WTSSessionInfoEx = 25 }

    internal enum WTS_CONNECTSTATE_CLASS : int { WTSDisconnected = 4 }

    internal struct WTSINFOEXW
    {
        internal uint Level;
        internal WTSINFOEX_LEVEL_W Data;
    }

    [StructLayout(LayoutKind.Explicit)]
    internal struct WTSINFOEX_LEVEL_W
    {
        [FieldOffset(0)] internal WTSINFOEX_LEVEL1_W WTSInfoExLevel1;
    }

    internal unsafe struct WTSINFOEX_LEVEL1_W
    {
        internal uint SessionId;
        internal WTS_CONNECTSTATE_CLASS SessionState;
        internal int SessionFlags;
        internal fixed char WinStationName[33];
        internal fixed char UserName[21];
        internal fixed char DomainName[18];
        internal long LogonTime, ConnectTime, DisconnectTime, LastInputTime, CurrentTime;
        internal uint IncomingBytes, OutgoingBytes, IncomingFrames, OutgoingFrames, IncomingCompressedBytes, OutgoingCompressedBytes;
    }
}

namespace Windows.Win32
{
    internal static unsafe partial class PInvoke
    {
        internal const uint WM_WTSSESSION_CHANGE = 0x02B1, WTS_SESSION_LOCK = 0x7, WTS_SESSION_UNLOCK = 0x8;

        [DllImport("WTSAPI32.dll", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL WTSRegisterSessionNotification(HWND hWnd, uint dwFlags);

        [DllImport("WTSAPI32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL WTSUnRegisterSessionNotification(HWND hWnd);

        [DllImport("WTSAPI32.dll", EntryPoint = "WTSQuerySessionInformationW", CharSet = CharSet.Unicode), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL WTSQuerySessionInformation(HANDLE hServer, uint SessionId, WTS_INFO_CLASS WTSInfoClass, out PWSTR ppBuffer, out uint pBytesReturned);

        [DllImport("WTSAPI32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void WTSFreeMemory(void* pMemory);
    }
}
