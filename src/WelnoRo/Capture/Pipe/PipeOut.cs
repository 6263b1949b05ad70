using System.IO;

namespace WelnoRo.Capture.Pipe;

/// <summary>The lines out: each written whole and flushed, from any thread. The writer stays
/// Program's to dispose.</summary>
internal sealed class PipeOut(StreamWriter writer) : IDisposable
{
    private bool disposed;

    internal void Write(PipeLine line)
    {
        lock (writer)
        {
            // Late writes from a tick or the file delivery after the stop are dropped.
            if (disposed) return;
            writer.Write(line.ToString());
            writer.Write('\n');
            writer.Flush();
        }
    }

    public void Dispose()
    {
        lock (writer) disposed = true;
    }
}
