namespace WelnoRo.Capture.Instruments;

/// <summary>A watcher's event as noted on its thread: when, which path under which root, and
/// whether the path existed, and as a directory, when it was noted.</summary>
internal readonly record struct ObservedFileEvent(
    long T, string Path, string Root, FileChange Change, bool Exists, bool IsDirectory);
