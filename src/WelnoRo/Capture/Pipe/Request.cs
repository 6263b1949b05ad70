using System.Text.Json;

namespace WelnoRo.Capture.Pipe;

/// <summary>One request from the app, a JSON object on a line of stdin.</summary>
internal sealed record Request(string Type, int? IntervalMs, string[]? Exclude, bool Icons, string? Identity)
{
    /// <summary>The request on the line, or null when the line is not a JSON object with a type.</summary>
    internal static Request? Parse(string line)
    {
        try
        {
            return JsonSerializer.Deserialize<Request>(line, PipeLine.Options) is { Type: not null } request
                ? request
                : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
