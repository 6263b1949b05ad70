using WelnoRo.Capture.Pipe;
using WelnoRo.Capture.Wire;

namespace WelnoRo.Capture.Sampling;

/// <summary>Gathers file events from the watcher threads until the next sample writes them as
/// one files line.</summary>
internal sealed class Batcher(PipeOut pipe)
{
    private readonly List<CaptureFileEvent> pending = [];

    internal void Append(CaptureFileEvent captured)
    {
        lock (pending) pending.Add(captured);
    }

    /// <summary>Writes the pending events as one files line; nothing when none are pending.</summary>
    internal void Flush()
    {
        CaptureFileEvent[] events;
        lock (pending)
        {
            if (pending.Count == 0) return;
            events = [.. pending];
            pending.Clear();
        }
        pipe.Write(PipeLine.Files(events));
    }
}
