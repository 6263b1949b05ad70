namespace WelnoRo.Capture.Instruments;

/// <summary>What a folder watcher saw happen to a path.</summary>
internal enum FileChange
{
    Created,
    Changed,
    Deleted,
    Renamed,
}
