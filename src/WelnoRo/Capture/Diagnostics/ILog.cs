namespace WelnoRo.Capture.Diagnostics;

/// <summary>Where the sampler's log entries go: a message with named fields.</summary>
internal interface ILog
{
    void Write(LogLevel level, string message, params LogField[] fields);
}
