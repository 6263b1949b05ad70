namespace WelnoRo.Capture.Diagnostics;

/// <summary>One named value of a log entry, written as name=value.</summary>
internal readonly record struct LogField(string Name, string Value)
{
    /// <summary>A value written as it is: a type name, a code or an identity.</summary>
    internal static LogField Identity(string name, string value) => new(name, value);
}
