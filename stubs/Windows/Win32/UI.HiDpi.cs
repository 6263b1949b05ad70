// Stands in for CsWin32's generated declarations: Windows.Win32.UI.HiDpi.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.UI.HiDpi;

namespace Windows.Win32.UI.HiDpi
{
    internal readonly struct DPI_AWARENESS_CONTEXT(nint value)
    {
        internal readonly nint Value = value;
        internal static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = new(-4);
    }
}

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT value);
    }
}
