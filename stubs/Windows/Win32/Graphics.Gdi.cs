// Stands in for CsWin32's generated declarations: Windows.Win32.Graphics.Gdi.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Graphics.Gdi
{
    internal readonly struct HDC(nint value)
    {
        internal readonly nint Value = value;
        internal bool IsNull => Value == 0;
    }

    internal readonly struct HBITMAP(nint value)
    {
        internal readonly nint Value = value;
        internal bool IsNull => Value == 0;
    }

    internal enum DIB_USAGE : uint { DIB_RGB_COLORS = 0 }

    internal struct BITMAPINFOHEADER
    {
        internal uint biSize;
        internal int biWidth, biHeight;
        internal ushort biPlanes, biBitCount;
        internal uint biCompression, biSizeImage;
        internal int biXPelsPerMeter, biYPelsPerMeter;
        internal uint biClrUsed, biClrImportant;
    }

    internal unsafe struct BITMAPINFO
    {
        internal BITMAPINFOHEADER bmiHeader;
        internal fixed uint bmiColors[1];
    }
}

namespace Windows.Win32
{
    using Windows.Win32.Graphics.Gdi;

    internal static unsafe partial class PInvoke
    {
        internal const uint BI_RGB = 0;

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HDC GetDC(HWND hWnd);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern int ReleaseDC(HWND hWnd, HDC hDC);

        [DllImport("GDI32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern int GetDIBits(HDC hdc, HBITMAP hbm, uint start, uint cLines, void* lpvBits, BITMAPINFO* lpbmi, DIB_USAGE usage);

        [DllImport("GDI32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DeleteObject(HBITMAP ho);
    }
}
