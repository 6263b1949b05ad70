using System.Runtime.Versioning;

namespace WelnoRo.Capture.Automation;

/// <summary>The foreground window's process, its app identity and its title.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed record ForegroundWindow(uint ProcessId, AppIdentity Identity, string Name);
