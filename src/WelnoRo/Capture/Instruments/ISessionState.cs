namespace WelnoRo.Capture.Instruments;

/// <summary>The desktop session's state as it is now.</summary>
internal interface ISessionState
{
    SessionState Read();
}
