using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading.Channels;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Pipe;
using WelnoRo.Capture.Sampling;

// One process holds one message window class at a time, so the samplers run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelnoRo.Capture.Tests;

/// <summary>A PipeOut whose lines the test reads as they are written, and a log kept in memory.</summary>
internal sealed class Lines : Stream
{
    private readonly Channel<string> lines = Channel.CreateUnbounded<string>();
    private readonly StringBuilder partial = new();

    internal Lines() => Pipe = new PipeOut(new StreamWriter(this, new UTF8Encoding(false)));

    internal PipeOut Pipe { get; }

    internal ILog Logger { get; } = new StandardErrorLog(LogLevel.Debug, TimeProvider.System, new StringWriter());

    /// <summary>A sampler started as Program's factory starts it.</summary>
    internal Sampler Start(Request first) => Sampler.Start(first, Pipe, Logger, TimeProvider.System, null);

    internal Sampler Start(string start) => Start(Request.Parse(start)!);

    /// <summary>The next line of that type, skipping others; fails after the timeout.</summary>
    internal async Task<JsonElement> Next(string type, int seconds = 10)
    {
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(seconds));
        while (true)
        {
            var line = JsonDocument.Parse(await lines.Reader.ReadAsync(timeout.Token)).RootElement;
            if (line.GetProperty("type").GetString() == type) return line;
        }
    }

    /// <summary>Every line written so far.</summary>
    internal List<JsonElement> Drain()
    {
        List<JsonElement> drained = [];
        while (lines.Reader.TryRead(out var line)) drained.Add(JsonDocument.Parse(line).RootElement);
        return drained;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        lock (partial)
        {
            partial.Append(Encoding.UTF8.GetString(buffer, offset, count));
            for (var end = partial.ToString().IndexOf('\n'); end >= 0; end = partial.ToString().IndexOf('\n'))
            {
                lines.Writer.TryWrite(partial.ToString(0, end));
                partial.Remove(0, end + 1);
            }
        }
    }

    public override bool CanRead => false;
    public override bool CanSeek => false;
    public override bool CanWrite => true;
    public override long Length => throw new NotSupportedException();
    public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    public override void Flush() { }
    public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
