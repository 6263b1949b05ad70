using System.Runtime.Versioning;
using System.Threading;
using WelnoRo.Capture.Automation;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Instruments;
using WelnoRo.Capture.Sampling;
using WelnoRo.Capture.Signals;
using WelnoRo.Capture.Wire;

namespace WelnoRo.Capture.Files;

/// <summary>
/// Turns observed file events into capture events for the batcher. The
/// attribution comes from the foreground window when the signal gate admits
/// its process, and events are dropped while <see cref="Running"/> is false.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class FileEventSink(SignalGate gate, Batcher batcher, ILog log) : IFileEventSink
{
    private readonly WindowReader windows = new();
    private readonly ZoneIdentifier zones = new();
    /// <summary>
    /// DoNotVerify returns the path without checking the folder exists, so a missing profile never
    /// throws.
    /// </summary>
    private readonly string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify);
    private bool running;

    internal bool Running
    {
        // Set from one thread and read from watcher callbacks, so Volatile keeps the latest value
        // visible.
        get => Volatile.Read(ref running);
        set => Volatile.Write(ref running, value);
    }

    public void Observed(ObservedFileEvent observed)
    {
        if (!Running) return;
        // Changes with no capture kind, such as on directories, are skipped.
        if (FileEventShape.Kind(observed.Change, observed.Exists, observed.IsDirectory) is not { } kind) return;
        var basename = FileEventShape.Basename(observed.Path);
        // A path with no basename, such as a root, has nothing to record.
        if (basename.Length == 0) return;
        batcher.Append(new CaptureFileEvent
        {
            T = observed.T,
            Kind = kind,
            Basename = basename,
            Folder = FileEventShape.Folder(observed.Path, home),
            App = Attribution(),

            // The zone mark is read in the callback rather than in the next batch.
            SourceHost = FileEventShape.ReadsSourceHost(kind) ? zones.ReadSourceHost(observed.Path) : null
        });
    }

    public void Overflowed() => log.Write(LogLevel.Warning,
        "a folder watcher's buffer overran and file events were lost");

    private CaptureMarkApp? Attribution()
    {
        var foreground = windows.Read();
        // Attribution is read when the event arrives, so a later window switch does not change it;
        // unadmitted processes give no app.
        if (foreground == null || !gate.Admits(foreground.ProcessId)) return null;
        return CaptureMarkApp.Of(foreground.Identity, foreground.Name);
    }
}
