using System.Runtime.Versioning;
using WelnoRo.Capture.Automation;

namespace WelnoRo.Capture.Wire;

/// <summary>The app a sample or file event is attributed to.</summary>
internal sealed record CaptureMarkApp(string Bundle, string Display, string Title)
{
    /// <summary>The app of an identity that names an application with a bundle, else null.</summary>
    [SupportedOSPlatform("windows10.0.17763.0")]
    internal static CaptureMarkApp? Of(AppIdentity identity, string title) =>
        identity.IsApplication && !string.IsNullOrEmpty(identity.Bundle)
            ? new CaptureMarkApp(identity.Bundle, identity.Display, title)
            : null;
}
