// Stands in for CsWin32's generated declarations: Windows.Win32.Foundation.
using System.Runtime.InteropServices;

namespace Windows.Win32.Foundation
{
    internal readonly struct BOOL(int value)
    {
        internal readonly int Value = value;
        public static implicit operator bool(BOOL value) => value.Value != 0;
        public static implicit operator BOOL(bool value) => new(value ? 1 : 0);
    }

    internal readonly struct HRESULT
    {
        internal readonly int Value;
        internal bool Failed => Value < 0;
    }

    internal enum WIN32_ERROR : uint { ERROR_SUCCESS = 0 }

    internal readonly unsafe struct HWND(void* value)
    {
        internal readonly void* Value = value;
        internal HWND(nint value) : this((void*)value) { }
        internal static HWND Null => default;
        internal bool IsNull => Value == null;
    }

    internal readonly unsafe struct HANDLE(void* value)
    {
        internal readonly void* Value = value;
        public static explicit operator HANDLE(nint value) => new((void*)value);
    }

    internal readonly struct HINSTANCE(nint value) { internal readonly nint Value = value; }

    internal readonly struct HLOCAL(nint value)
    {
        internal readonly nint Value = value;
        public static explicit operator HLOCAL(nint value) => new(value);
    }

    internal readonly struct WPARAM(nuint value) { internal readonly nuint Value = value; }

    internal readonly struct LPARAM(nint value) { internal readonly nint Value = value; }

    internal readonly struct LRESULT(nint value) { internal readonly nint Value = value; }

    internal readonly unsafe struct PWSTR(char* value)
    {
        internal readonly char* Value = value;
        public override string ToString() => new(Value);
    }

    internal readonly unsafe struct PCWSTR(char* value)
    {
        internal readonly char* Value = value;
        public static implicit operator PCWSTR(char* value) => new(value);
    }

    internal readonly unsafe struct PSTR(byte* value) { internal readonly byte* Value = value; }

    internal readonly unsafe struct BSTR(char* value)
    {
        internal readonly char* Value = value;
        public override string? ToString() => Value == null ? null : Marshal.PtrToStringBSTR((nint)Value);
        public static explicit operator nint(BSTR value) => (nint)value.Value;
    }

    internal readonly struct VARIANT_BOOL(short value) { internal readonly short Value = value; }

    internal readonly struct CHAR(byte value) { internal readonly byte Value = value; }

    internal struct DECIMAL
    {
        internal ushort wReserved;
        internal byte scale, sign;
        internal uint Hi32;
        internal ulong Lo64;
    }

    internal struct SIZE { internal int cx, cy; }

    internal struct RECT { internal int left, top, right, bottom; }
}

namespace Windows.Win32
{
    using Windows.Win32.Foundation;

    internal static partial class PInvoke
    {
        [DllImport("KERNEL32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HLOCAL LocalFree(HLOCAL hMem);
    }
}
