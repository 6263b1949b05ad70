using System.Globalization;
using System.IO;
using System.Text;

namespace WelnoRo.Capture.Diagnostics;

/// <summary>The log on stderr: one line an entry at or above the level, such as
/// <c>2026-12-14T07:32:17.123Z info stopped type=IOException</c>.</summary>
internal sealed class StandardErrorLog(LogLevel threshold, TimeProvider time, TextWriter? writer) : ILog
{
    private readonly TextWriter output = writer ?? Console.Error;

    public void Write(LogLevel level, string message, params LogField[] fields)
    {
        if (level < threshold) return;
        var line = new StringBuilder()
            .Append(time.GetUtcNow().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture))
            .Append(' ').Append(level.ToString().ToLowerInvariant())
            .Append(' ').Append(message);
        foreach (var field in fields) line.Append(' ').Append(field.Name).Append('=').Append(field.Value);
        // Entries come from the ticks, the watchers and the pipe at once; the lock keeps each
        // one a whole line.
        lock (output)
        {
            output.WriteLine(line.ToString());
            output.Flush();
        }
    }
}
