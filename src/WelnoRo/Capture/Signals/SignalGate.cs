using System.Runtime.Versioning;
using WelnoRo.Capture.Automation;
using Windows.Win32.Foundation;

namespace WelnoRo.Capture.Signals;

/// <summary>Which processes may give an app: none whose identity the start request excluded.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class SignalGate(IEnumerable<string> excluded)
{
    private readonly HashSet<string> excluded = new(excluded, StringComparer.OrdinalIgnoreCase);

    internal bool Admits(uint processId) =>
        processId != 0 && !AppIdentity.Resolve(HWND.Null, processId).Rungs.Any(excluded.Contains);
}
