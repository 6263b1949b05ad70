using System.Text.Json;
using System.Text.Json.Serialization;
using WelnoRo.Capture.Sampling;
using WelnoRo.Capture.Wire;

namespace WelnoRo.Capture.Pipe;

/// <summary>One JSON line out on stdout; <see cref="ToString"/> is its text.</summary>
internal sealed class PipeLine
{
    /// <summary>The wire's one set of options: snake_case keys and enum values, nulls written.</summary>
    internal static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower) },
    };

    private readonly string text;

    private PipeLine(object line) => text = JsonSerializer.Serialize(line, Options);

    internal static PipeLine Hello(string version, SamplerPlatform platform, int processId) =>
        new(new { Type = "hello", Version = version, Platform = platform, Pid = processId });

    internal static PipeLine Sample(long t, CaptureMarkApp? app, TimeSpan idle, bool heldAwake) =>
        new(new { Type = "sample", T = t, App = app, IdleMs = (long)idle.TotalMilliseconds, HeldAwake = heldAwake });

    internal static PipeLine Mark(long t, string mark) => new(new { Type = "mark", T = t, Mark = mark });

    internal static PipeLine Files(IReadOnlyList<CaptureFileEvent> events) => new(new { Type = "files", Events = events });

    internal static PipeLine Report(string request, string text) =>
        new(new { Type = "report", Request = request, Text = text });

    internal static PipeLine Error(string message) => new(new { Type = "error", Message = message });

    public override string ToString() => text;
}
