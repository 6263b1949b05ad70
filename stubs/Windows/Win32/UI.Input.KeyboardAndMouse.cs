// Stands in for CsWin32's generated declarations: Windows.Win32.UI.Input.KeyboardAndMouse.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Input.KeyboardAndMouse;

namespace Windows.Win32.UI.Input.KeyboardAndMouse
{
    internal struct LASTINPUTINFO
    {
        internal uint cbSize;
        internal uint dwTime;
    }
}

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL GetLastInputInfo(ref LASTINPUTINFO plii);
    }
}
