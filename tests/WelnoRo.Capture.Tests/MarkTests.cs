using System.Runtime.InteropServices;
using WelnoRo.Capture.Marks;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace WelnoRo.Capture.Tests;

public class MarkTests
{
    private const uint SessionChange = 0x02B1, ConsoleConnect = 1, ConsoleDisconnect = 2, RemoteConnect = 3,
        RemoteDisconnect = 4, SessionLogon = 5, SessionLock = 7, SessionUnlock = 8;

    [DllImport("USER32.dll", EntryPoint = "FindWindowExW", CharSet = CharSet.Unicode)]
    private static extern nint FindWindowEx(nint parent, nint after, string className, string? windowName);

    [Fact]
    public async Task LockAndUnlockAreMarksWithNoSampleBetween()
    {
        var lines = new Lines();
        using (lines.Start("""{"type":"start","interval_ms":100}"""))
        {
            var window = new HWND((nint)FindWindowEx(-3, 0, $"WelnoRoCaptureMessageWindow.{Environment.ProcessId}", null));
            Assert.False(window.IsNull);
            await lines.Next("sample");
            PInvoke.PostMessage(window, SessionChange, new WPARAM(SessionLock), default);
            Assert.Equal("locked", (await lines.Next("mark")).GetProperty("mark").GetString());
            await Task.Delay(600);
            Assert.DoesNotContain(lines.Drain(), line => line.GetProperty("type").GetString() == "sample");
            PInvoke.PostMessage(window, SessionChange, new WPARAM(SessionUnlock), default);
            Assert.Equal("unlocked", (await lines.Next("mark")).GetProperty("mark").GetString());
            await lines.Next("sample");
        }
    }

    [Fact]
    public void SessionMessagesMoveTheStateAndCallTheEdges()
    {
        using var messages = MessageWindow.Start();
        List<string> edges = [];
        using var session = SessionPowerEvents.Start(messages, new SessionPowerEvents.Edges(
            () => edges.Add("locked"), () => edges.Add("unlocked"), () => edges.Add("suspending"), () => edges.Add("resumed")),
            out _, out _);
        edges.Clear();

        session.Deliver(SessionChange, SessionLock);
        Assert.True(session.Read().ScreenLocked);
        session.Deliver(SessionChange, SessionUnlock);
        Assert.True(session.Read().MaySample);
        session.Deliver(SessionChange, ConsoleDisconnect);
        Assert.False(session.Read().Active);
        session.Deliver(SessionChange, ConsoleConnect);
        Assert.True(session.Read().Active);
        session.Deliver(SessionChange, RemoteDisconnect);
        Assert.False(session.Read().MaySample);
        session.Deliver(SessionChange, RemoteConnect);
        session.Deliver(SessionChange, SessionLogon);
        Assert.True(session.Read().MaySample);
        // A connect back to a screen that is still locked is no unlock; the later unlock is.
        session.Deliver(SessionChange, SessionLock);
        session.Deliver(SessionChange, ConsoleDisconnect);
        session.Deliver(SessionChange, ConsoleConnect);
        Assert.False(session.Read().MaySample);
        session.Deliver(SessionChange, SessionUnlock);
        Assert.Equal(["locked", "unlocked", "locked", "unlocked", "locked", "unlocked", "locked", "locked", "unlocked"], edges);

        // Once disposed, the session claims none of the window's messages.
        session.Dispose();
        PInvoke.PostMessage(messages.Handle, SessionChange, new WPARAM(SessionLock), default);
        messages.Wait();
        Assert.Equal(9, edges.Count);
    }

    [Fact]
    public void WindowRunsPostedWorkOnItsThreadAndTheFirstClaimWins()
    {
        using var messages = MessageWindow.Start();
        int? worker = null;
        messages.Post(() => { Thread.Sleep(200); worker = Environment.CurrentManagedThreadId; });
        messages.Wait();
        Assert.NotNull(worker);
        Assert.NotEqual(Environment.CurrentManagedThreadId, worker);

        List<string> claims = [];
        const uint Probe = 0x0400;
        messages.AddHandler((uint message, WPARAM _, LPARAM _, out nint result) =>
        {
            result = 0;
            if (message != Probe) return false;
            claims.Add("first");
            return true;
        });
        messages.AddHandler((uint message, WPARAM _, LPARAM _, out nint result) =>
        {
            result = 0;
            if (message == Probe) claims.Add("second");
            return message == Probe;
        });
        PInvoke.PostMessage(messages.Handle, Probe, default, default);
        messages.Wait();
        Assert.Equal(["first"], claims);
    }
}
