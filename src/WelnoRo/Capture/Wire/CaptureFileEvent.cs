namespace WelnoRo.Capture.Wire;

/// <summary>One file event of a files line.</summary>
internal sealed record CaptureFileEvent
{
    public long T { get; init; }
    public required string Kind { get; init; }
    public required string Basename { get; init; }
    public required string Folder { get; init; }
    public CaptureMarkApp? App { get; init; }
    public string? SourceHost { get; init; }
}
