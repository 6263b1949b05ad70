using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace WelnoRo.Capture.Interop;

internal static class ComLifetime
{
    internal static unsafe string TakeString(BSTR value)
    {
        // A null BSTR maps to empty; FreeBSTR is only reached for a non-null value.
        if (value.Value == null) return string.Empty;
        try { return value.ToString() ?? string.Empty; }
        finally { Marshal.FreeBSTR((nint)value); }
    }

    internal static void Release(object? comObject)
    {
        if (comObject == null || !Marshal.IsComObject(comObject)) return;
        // ArgumentException is swallowed so a release never throws out of cleanup.
        try { Marshal.ReleaseComObject(comObject); }
        catch (ArgumentException) { }
    }
}
