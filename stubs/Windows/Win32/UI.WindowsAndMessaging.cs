// Stands in for CsWin32's generated declarations: Windows.Win32.UI.WindowsAndMessaging.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Power;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    internal delegate LRESULT WNDPROC(HWND hWnd, uint msg, WPARAM wParam, LPARAM lParam);

    internal delegate BOOL WNDENUMPROC(HWND param0, LPARAM param1);

    internal enum REGISTER_NOTIFICATION_FLAGS : uint { DEVICE_NOTIFY_WINDOW_HANDLE = 0, DEVICE_NOTIFY_CALLBACK = 2 }

    [Flags]
    internal enum WNDCLASS_STYLES : uint { }

    [Flags]
    internal enum WINDOW_STYLE : uint { }

    [Flags]
    internal enum WINDOW_EX_STYLE : uint { }

    internal readonly struct HMENU(nint value) { internal readonly nint Value = value; }

    internal struct MSG
    {
        internal HWND hwnd;
        internal uint message;
        internal WPARAM wParam;
        internal LPARAM lParam;
        internal uint time;
        internal global::System.Drawing.Point pt;
    }

    internal struct WNDCLASSEXW
    {
        internal uint cbSize;
        internal WNDCLASS_STYLES style;
        internal nint lpfnWndProc;
        internal int cbClsExtra, cbWndExtra;
        internal HINSTANCE hInstance;
        internal nint hIcon, hCursor, hbrBackground;
        internal PCWSTR lpszMenuName, lpszClassName;
        internal nint hIconSm;
    }
}

namespace Windows.Win32
{
    using Windows.Win32.UI.WindowsAndMessaging;

    internal static unsafe partial class PInvoke
    {
        internal const uint WM_POWERBROADCAST = 0x0218, PBT_POWERSETTINGCHANGE = 0x8013;
        internal const uint PBT_APMSUSPEND = 0x4, PBT_APMRESUMESUSPEND = 0x7, PBT_APMRESUMEAUTOMATIC = 0x12;

        [DllImport("USER32.dll", EntryPoint = "PostMessageW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL PostMessage(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void PostQuitMessage(int nExitCode);

        [DllImport("USER32.dll", EntryPoint = "DefWindowProcW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern LRESULT DefWindowProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam);

        [DllImport("USER32.dll", EntryPoint = "RegisterClassExW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern ushort RegisterClassEx(in WNDCLASSEXW param0);

        [DllImport("USER32.dll", EntryPoint = "UnregisterClassW", CharSet = CharSet.Unicode), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL UnregisterClass(string lpClassName, HINSTANCE hInstance);

        [DllImport("USER32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND CreateWindowEx(WINDOW_EX_STYLE dwExStyle, string lpClassName, string lpWindowName, WINDOW_STYLE dwStyle, int X, int Y, int nWidth, int nHeight, HWND hWndParent, HMENU hMenu, HINSTANCE hInstance, void* lpParam);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DestroyWindow(HWND hWnd);

        [DllImport("USER32.dll", EntryPoint = "GetMessageW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL GetMessage(out MSG lpMsg, HWND hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL TranslateMessage(in MSG lpMsg);

        [DllImport("USER32.dll", EntryPoint = "DispatchMessageW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern LRESULT DispatchMessage(in MSG lpMsg);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND GetForegroundWindow();

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint GetWindowThreadProcessId(HWND hWnd, out uint lpdwProcessId);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL IsWindowVisible(HWND hWnd);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL EnumWindows(WNDENUMPROC lpEnumFunc, LPARAM lParam);

        [DllImport("USER32.dll", EntryPoint = "GetWindowTextLengthW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern int GetWindowTextLength(HWND hWnd);

        [DllImport("USER32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern int GetWindowText(HWND hWnd, char* lpString, int nMaxCount);

        internal static int GetWindowText(HWND hWnd, Span<char> lpString)
        {
            fixed (char* text = lpString) return GetWindowText(hWnd, text, lpString.Length);
        }

        [DllImport("USER32.dll", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HPOWERNOTIFY RegisterPowerSettingNotification(HANDLE hRecipient, Guid* PowerSettingGuid, REGISTER_NOTIFICATION_FLAGS Flags);

        [DllImport("USER32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL UnregisterPowerSettingNotification(HPOWERNOTIFY Handle);
    }
}
