namespace WelnoRo.Capture.Instruments;

/// <summary>Whether the session is connected and whether its screen is locked.</summary>
internal readonly record struct SessionState(bool Active, bool ScreenLocked)
{
    /// <summary>WTS_SESSIONSTATE_LOCK; WTS_SESSIONSTATE_UNLOCK is 1 and unknown is -1.</summary>
    private const int SessionStateLock = 0;

    /// <summary>Samples are taken only from a connected, unlocked session.</summary>
    internal bool MaySample => Active && !ScreenLocked;

    /// <summary>The state read at start; an unknown lock state counts as unlocked.</summary>
    internal static SessionState AtStart(bool disconnected, int sessionFlags) =>
        new(!disconnected, sessionFlags == SessionStateLock);
}
