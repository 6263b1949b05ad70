namespace WelnoRo.Capture.Diagnostics;

/// <summary>How much a log entry matters; entries below the log's level are not written.</summary>
internal enum LogLevel
{
    Debug,
    Info,
    Warning,
    Error,
}
