using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using global::Windows.Win32;
using global::Windows.Win32.Foundation;
using global::Windows.Win32.System.RemoteDesktop;
using WelnoRo.Capture.Instruments;

namespace WelnoRo.Capture.Marks;

/// <summary>
/// Reports the state this desktop session is in — whether it is connected and
/// the workstation locked — and the edges in and out of it.
/// <para>
/// The session is read once when the capture starts and from there moved by
/// the console and remote connect and disconnect messages and the
/// workstation's lock and unlock; suspend and resume arrive through a
/// separate notification.
/// </para>
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class SessionPowerEvents : ISessionState, IDisposable
{
    /// <summary>
    /// NOTIFY_FOR_THIS_SESSION: only changes to the session this process runs in are reported.
    /// </summary>
    private const uint NotifyForThisSession = 0;
    private const uint
        ConsoleConnect = 1, ConsoleDisconnect = 2,
        RemoteConnect = 3, RemoteDisconnect = 4,
        CurrentSession = uint.MaxValue;

    private readonly MessageWindow messages;
    private readonly Edges edges;
    private readonly object gate = new();
    private SuspendResumeNotification? power;
    private bool sessionRegistered, locked;
    private bool disposed;
    private bool active = true;

    private SessionPowerEvents(MessageWindow messages, Edges edges)
    {
        this.messages = messages;
        this.edges = edges;
    }

    internal static SessionPowerEvents Start(MessageWindow messages, Edges edges, out uint sessionError, out uint powerError)
    {
        var made = new SessionPowerEvents(messages, edges);
        uint failure = 0;
        // Added before the registration is posted, so no session message goes unhandled.
        messages.AddHandler(made.Handle);
        messages.Post(() =>
        {
            made.sessionRegistered = PInvoke.WTSRegisterSessionNotification(messages.Handle, NotifyForThisSession);
            if (!made.sessionRegistered) failure = (uint)Marshal.GetLastWin32Error();
        });
        messages.Wait();
        sessionError = failure;

        // The startup read sits between registering and opening the power
        // notification, so the first suspend or resume reads already-true state.
        if (ReadAtStart() is { } state)
        {
            lock (made.gate)
            {
                made.active = state.Active;
                made.locked = state.ScreenLocked;
            }
            // A session that cannot be sampled at start gets the same Locked edge as a later lock,
            // so consumers start from a consistent state.
            if (!state.MaySample) edges.Locked();
        }

        // Suspend goes through this class, resume straight to the edge; both callbacks run on a
        // system thread, not the window thread.
        made.power = SuspendResumeNotification.Register(made.Suspending, edges.Resumed, out powerError);
        return made;
    }

    public SessionState Read()
    {
        lock (gate) return new SessionState(active, locked);
    }

    /// <summary>
    /// Delivers a session-change message directly.
    /// </summary>
    internal void Deliver(uint message, uint code) =>
        _ = Handle(message, new WPARAM(code), default, out _);

    private static unsafe SessionState? ReadAtStart()
    {
        if (!PInvoke.WTSQuerySessionInformation(
                default, CurrentSession, WTS_INFO_CLASS.WTSSessionInfoEx, out var buffer, out var size))
            return null;
        try
        {
            // A buffer smaller than the structure cannot be read safely and is treated as unknown
            // state.
            if (size < sizeof(WTSINFOEXW)) return null;
            var info = (WTSINFOEXW*)buffer.Value;
            // Only level 1 of WTSINFOEXW is laid out in this union.
            if (info->Level != 1) return null;
            var level1 = info->Data.WTSInfoExLevel1;
            return SessionState.AtStart(
                level1.SessionState == WTS_CONNECTSTATE_CLASS.WTSDisconnected,
                level1.SessionFlags);
        }
        finally
        {
            // Freed on every path, including the early returns after a successful query.
            PInvoke.WTSFreeMemory(buffer.Value);
        }
    }

    private void Suspending() => edges.Suspending();

    private bool Handle(uint message, WPARAM wParam, LPARAM lParam, out nint result)
    {
        result = 0;
        if (message != PInvoke.WM_WTSSESSION_CHANGE) return false;
        switch ((uint)wParam.Value)
        {
            case PInvoke.WTS_SESSION_LOCK:
                lock (gate) locked = true;
                edges.Locked();
                break;
            case PInvoke.WTS_SESSION_UNLOCK:
                lock (gate) locked = false;
                edges.Unlocked();
                break;
            // Disconnect clears active but leaves locked as it was, so a later connect restores
            // the earlier lock state.
            case ConsoleDisconnect or RemoteDisconnect:
                lock (gate) active = false;
                // A session the user switches away from is the same as a
                // locked one: nothing on it is being watched.
                edges.Locked();
                break;
            // A connect back to a screen that is still locked stays locked until the unlock.
            case ConsoleConnect or RemoteConnect:
                bool stillLocked;
                lock (gate) { active = true; stillLocked = locked; }
                if (!stillLocked) edges.Unlocked();
                break;
            // Other session codes (logon, logoff, remote control) are left to any later handler.
            default: return false;
        }
        return true;
    }

    public void Dispose()
    {
        if (disposed) return;
        disposed = true;
        messages.RemoveHandler(Handle);
        power?.Dispose();
        power = null;
        // Unregistering needs the same window handle and thread that registered.
        if (!sessionRegistered) return;
        messages.Post(() =>
        {
            _ = PInvoke.WTSUnRegisterSessionNotification(messages.Handle);
            sessionRegistered = false;
        });
        messages.Wait();
    }

    /// <param name="Locked">The session left the screen — locked, switched away, or disconnected.</param>
    /// <param name="Unlocked">The session is on screen again.</param>
    /// <param name="Suspending">Power is about to be suspended.</param>
    /// <param name="Resumed">The machine is running again after a suspend.</param>
    internal sealed record Edges(Action Locked, Action Unlocked, Action Suspending, Action Resumed);
}
