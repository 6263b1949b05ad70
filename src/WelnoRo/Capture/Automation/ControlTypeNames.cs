using Windows.Win32.UI.Accessibility;

namespace WelnoRo.Capture.Automation;

/// <summary>
/// The programmatic name of a UIA control type: the enum member's name without its
/// <c>UIA_</c> prefix and <c>ControlTypeId</c> suffix.
/// </summary>
internal static class ControlTypeNames
{
    internal static string Programmatic(UIA_CONTROLTYPE_ID controlType)
    {
        var name = controlType.ToString();
        ReadOnlySpan<char> read = name;
        // For example, UIA_ButtonControlTypeId becomes Button.
        if (read.StartsWith("UIA_".AsSpan(), StringComparison.Ordinal))
        {
            read = read[4..];
        }

        if (read.EndsWith("ControlTypeId".AsSpan(), StringComparison.Ordinal))
        {
            read = read[..^"ControlTypeId".Length];
        }

        // If stripping leaves nothing, the unstripped name is returned, so the result is never
        // empty.
        return read.Length > 0 ? new string(read) : name;
    }
}
