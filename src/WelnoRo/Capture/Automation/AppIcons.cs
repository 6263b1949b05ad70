namespace WelnoRo.Capture.Automation;

/// <summary>How icons are asked for and written.</summary>
internal static class AppIcons
{
    /// <summary>Whether the identity names an executable file.</summary>
    internal static bool IsExecutable(string identity) => identity.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);

    /// <summary>The icon's report line: a PNG data URL, or "no icon".</summary>
    internal static string Line(byte[]? png) =>
        png is null ? "no icon" : "data:image/png;base64," + Convert.ToBase64String(png);
}
