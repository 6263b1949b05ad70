using System.Runtime.Versioning;
using WelnoRo.Capture.Automation;

namespace WelnoRo.Capture.Pipe;

/// <summary>Answers the requests that come after start: the apps report and an app's icon.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class Requests
{
    internal PipeLine Answer(Request request) => request.Type switch
    {
        "apps" => PipeLine.Report("apps", AppsFolder.Report(request.Icons)),
        "icon" => string.IsNullOrWhiteSpace(request.Identity)
            ? PipeLine.Error("an icon request needs an identity")
            : PipeLine.Report("icon", AppIcon.Report(request.Identity)),
        _ => PipeLine.Error($"unknown request type \"{request.Type}\""),
    };
}
