using System.Runtime.Versioning;
using Windows.Win32;

namespace WelnoRo.Capture.Automation;

/// <summary>Reads the window the user is working in.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class WindowReader
{
    /// <summary>The foreground window, or null when there is none.</summary>
    internal ForegroundWindow? Read()
    {
        var window = PInvoke.GetForegroundWindow();
        if (window.IsNull) return null;
        _ = PInvoke.GetWindowThreadProcessId(window, out var processId);
        var title = new char[PInvoke.GetWindowTextLength(window) + 1];
        var length = PInvoke.GetWindowText(window, title);
        return new ForegroundWindow(processId, AppIdentity.Resolve(window, processId),
            new string(title, 0, Math.Clamp(length, 0, title.Length)));
    }
}
