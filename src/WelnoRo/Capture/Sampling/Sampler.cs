using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using WelnoRo.Capture.Automation;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Files;
using WelnoRo.Capture.Marks;
using WelnoRo.Capture.Pipe;
using WelnoRo.Capture.Signals;
using WelnoRo.Capture.Wire;
using Windows.Win32;
using Windows.Win32.UI.Input.KeyboardAndMouse;

namespace WelnoRo.Capture.Sampling;

/// <summary>Sampling started by the first request: a sample line each interval while the session
/// may be sampled, mark lines on the session's edges, and the file events after each sample.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class Sampler : IDisposable
{
    private readonly PipeOut pipe;
    private readonly ILog log;
    private readonly TimeProvider time;
    private readonly SignalGate gate;
    private readonly TimeSpan interval;
    private readonly WindowReader windows = new();
    private readonly Batcher batcher;
    private readonly FileEventSink sink;
    private readonly MessageWindow messages;
    private readonly SessionPowerEvents session;
    private readonly DisplayStateReader? display;
    private readonly FileEventSource files;
    private readonly PeriodicTimer timer;
    private readonly Task ticks;

    private Sampler(Request first, PipeOut pipe, ILog log, TimeProvider time, SignalGate gate)
    {
        this.pipe = pipe;
        this.log = log;
        this.time = time;
        this.gate = gate;
        interval = first.IntervalMs is { } milliseconds ? TimeSpan.FromMilliseconds(milliseconds) : Config.SampleInterval;
        batcher = new Batcher(pipe);
        sink = new FileEventSink(gate, batcher, log);
        messages = MessageWindow.Start();
        session = SessionPowerEvents.Start(messages, new SessionPowerEvents.Edges(
                () => { sink.Running = false; Mark("locked"); },
                () => { sink.Running = true; Mark("unlocked"); },
                () => Mark("suspending"),
                () => Mark("resumed")),
            out var sessionError, out var powerError);
        Warn("session notifications are not registered", sessionError);
        Warn("suspend and resume notifications are not registered", powerError);
        display = DisplayStateReader.Start(messages, out var displayError);
        if (display is null) log.Write(LogLevel.Warning, "the display state is not read, so held_awake stays false",
            LogField.Identity("error", displayError.ToString()));
        sink.Running = session.Read().MaySample;
        files = FileEventSource.Start(sink, time, log);
        timer = new PeriodicTimer(interval, time);
        ticks = Tick();
    }

    internal static Sampler Start(Request first, PipeOut pipe, ILog log, TimeProvider time, SignalGate? gate) =>
        new(first, pipe, log, time, gate ?? new SignalGate(first.Exclude ?? []));

    private void Warn(string message, uint error)
    {
        if (error != 0) log.Write(LogLevel.Warning, message, LogField.Identity("error", error.ToString()));
    }

    private void Mark(string mark) => pipe.Write(PipeLine.Mark(Timestamp.Now(time), mark));

    private async Task Tick()
    {
        // One loop awaits each tick in turn, so ticks never overlap; Dispose ends the wait.
        while (await timer.WaitForNextTickAsync().ConfigureAwait(false))
        {
            try
            {
                Sample();
            }
            catch (Exception exception) when (exception is not OutOfMemoryException)
            {
                log.Write(LogLevel.Warning, "a sample failed", LogField.Identity("type", exception.GetType().Name));
            }
        }
    }

    private void Sample()
    {
        if (!session.Read().MaySample) return;
        var foreground = windows.Read();
        var app = foreground != null && gate.Admits(foreground.ProcessId)
            ? CaptureMarkApp.Of(foreground.Identity, foreground.Name)
            : null;
        var idle = Idle();
        pipe.Write(PipeLine.Sample(Timestamp.Now(time), app, idle, display?.HeldAwake(idle, interval) ?? false));
        batcher.Flush();
    }

    /// <summary>The time since the last input; the tick count's low 32 bits are GetTickCount's,
    /// so the unsigned difference survives its wrap.</summary>
    private static TimeSpan Idle()
    {
        var input = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf<LASTINPUTINFO>() };
        return PInvoke.GetLastInputInfo(ref input)
            ? TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - input.dwTime))
            : TimeSpan.Zero;
    }

    public void Dispose()
    {
        timer.Dispose();
        ticks.Wait();
        files.Dispose();
        session.Dispose();
        display?.Dispose();
        messages.Dispose();
        // Last, so the events noted up to the stop still reach the pipe.
        batcher.Flush();
        if (files.Overflows != 0) log.Write(LogLevel.Warning, "folder watchers overran",
            LogField.Identity("overflows", files.Overflows.ToString()));
        if (files.Failed != 0) log.Write(LogLevel.Warning, "file events were lost",
            LogField.Identity("failed", files.Failed.ToString()));
    }
}
