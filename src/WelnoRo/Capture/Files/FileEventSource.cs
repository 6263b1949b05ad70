using System.Collections.Concurrent;
using System.IO;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Instruments;
using WelnoRo.Capture.Sampling;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;

namespace WelnoRo.Capture.Files;

/// <summary>The file system as the user exercises it: one watcher per per-user root, with
/// events queued on the watcher threads and handed to the sink by a single delivery loop.
///
/// A root whose watcher cannot be created or armed is simply not watched; the others still are.</summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class FileEventSource : IDisposable
{
    /// <summary>
    /// 64 KiB per watcher: a larger internal buffer makes an overrun, and so a Rebuild that loses
    /// events, less likely during bursts.
    /// </summary>
    private const int WatcherBuffer = 65536;

    private readonly IFileEventSink sink;
    private readonly TimeProvider time;
    private readonly ILog log;
    private readonly IReadOnlyList<string> roots;
    private readonly List<FileSystemWatcher> watchers = [];
    private readonly ConcurrentQueue<ObservedFileEvent> pending = new();
    private readonly CancellationTokenSource stopping = new();
    private Task? delivery;
    private bool disposed;
    private int overflows;
    private int failed;

    private FileEventSource(IFileEventSink sink, TimeProvider time, ILog log, IReadOnlyList<string> roots)
    {
        this.sink = sink;
        this.time = time;
        this.log = log;
        this.roots = roots;
    }

    internal static FileEventSource Start(IFileEventSink sink, TimeProvider time, ILog log)
    {
        var roots = Roots();
        var source = new FileEventSource(sink, time, log, roots);
        foreach (var root in roots)
        {
            source.Watch(root);
        }

        // The loop starts only after every root has been tried, so the watchers' early events wait
        // in the queue until it runs.
        source.delivery = Task.Run(source.Deliver);
        return source;
    }

    /// <summary>The per-user roots found at Start, distinct and existing when they were listed.</summary>
    internal IReadOnlyList<string> WatchedRoots => roots;

    /// <summary>How many times a root's watcher reported an error and was rebuilt.</summary>
    internal int Overflows => Volatile.Read(ref overflows);

    /// <summary>
    /// How many events the sink failed to take, plus one if the delivery loop itself stopped.
    /// </summary>
    internal int Failed => Volatile.Read(ref failed);

    // Desktop, Documents, Downloads, Screenshots. Each goes through SHGetKnownFolderPath
    // rather than USERPROFILE plus an assumed layout.
    internal static IReadOnlyList<string> Roots()
    {
        List<string> roots = [];
        HashSet<string> distinct = new(StringComparer.OrdinalIgnoreCase);
        foreach (var folder in (Guid[])[
            PInvoke.FOLDERID_Desktop,
            PInvoke.FOLDERID_Documents,
            PInvoke.FOLDERID_Downloads,
            PInvoke.FOLDERID_Screenshots])
        {
            var path = KnownFolder(folder);
            // Two folders can resolve to the same path, and a case-insensitive set keeps only the
            // first; an empty path means the lookup failed.
            if (path.Length != 0 && distinct.Add(path) && Directory.Exists(path))
            {
                roots.Add(path);
            }
        }

        return roots;
    }

    private static unsafe string KnownFolder(Guid folder)
    {
        PWSTR raw = default;
        if (PInvoke.SHGetKnownFolderPath(&folder, KNOWN_FOLDER_FLAG.KF_FLAG_DEFAULT, default, &raw).Failed ||
            raw.Value == null)
        {
            return string.Empty;
        }

        try
        {
            // The trailing separator is trimmed so the same folder compares equal however the
            // shell spells it.
            return raw.ToString().TrimEnd(Path.DirectorySeparatorChar);
        }
        finally
        {
            // The shell allocates the path string, and it must be freed whether or not the
            // conversion succeeds.
            PInvoke.CoTaskMemFree(raw.Value);
        }
    }

    private void Watch(string root)
    {
        FileSystemWatcher watcher;
        try
        {
            watcher = new FileSystemWatcher(root)
            {
                IncludeSubdirectories = true,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite,
                InternalBufferSize = WatcherBuffer,
            };
        }
        catch (Exception exception) when (exception is IOException or ArgumentException)
        {
            // The watcher rejected its root, so there is nothing to dispose: the root is
            // simply not watched, and the session keeps the ones that are.
            return;
        }

        // Each handler captures its own root so that every event carries the root it was seen
        // under.
        watcher.Created += (_, change) => Note(root, change.FullPath, FileChange.Created);
        watcher.Changed += (_, change) => Note(root, change.FullPath, FileChange.Changed);
        watcher.Deleted += (_, change) => Note(root, change.FullPath, FileChange.Deleted);
        watcher.Renamed += (_, change) =>
        {
            // A rename becomes a delete of the old path followed by a rename at the new one, in
            // that order, so consumers see the old name go before the new one appears.
            Note(root, change.OldFullPath, FileChange.Deleted);
            Note(root, change.FullPath, FileChange.Renamed);
        };
        // The handler captures this watcher so Rebuild removes exactly the instance that failed.
        watcher.Error += (_, problem) => Rebuild(root, watcher, problem);
        try
        {
            watcher.EnableRaisingEvents = true;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Arming can fail after construction; the root never entered `watchers`, and
            // the session keeps the roots that armed.
            watcher.Dispose();
            return;
        }

        lock (watchers)
        {
            // A replacement armed while Dispose ran is disposed here, as Dispose has already
            // cleared the list.
            if (disposed)
            {
                watcher.Dispose();
                return;
            }

            watchers.Add(watcher);
        }
    }

    // Runs on a watcher thread: reads whether the path is a file or a directory and queues
    // the event for the delivery loop.
    private void Note(string root, string path, FileChange change)
    {
        if (disposed)
        {
            return;
        }

        bool file, directory;
        try
        {
            // A path that was deleted or renamed away before this check reads as neither file nor
            // directory.
            directory = Directory.Exists(path);
            // A directory also counts as a file here, so `file` is true for anything that exists.
            file = directory || File.Exists(path);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            file = directory = false;
        }

        // The timestamp is taken when the event is noted on the watcher thread, not when it is
        // delivered.
        pending.Enqueue(new ObservedFileEvent(Timestamp.Now(time), path, root, change, file, directory));
    }

    // A watcher that overran or failed is disposed and replaced, and the run records the loss.
    private void Rebuild(string root, FileSystemWatcher failedWatcher, ErrorEventArgs problem)
    {
        // The count and the sink's notice come first, so the loss is recorded even if the
        // replacement fails to arm.
        Interlocked.Increment(ref overflows);
        sink.Overflowed();
        lock (watchers)
        {
            watchers.Remove(failedWatcher);
        }

        failedWatcher.Dispose();
        // After Dispose no replacement is made, so a late error does not leave a watcher running.
        if (!disposed)
        {
            Watch(root);
        }
    }

    private async Task Deliver()
    {
        try
        {
            while (!stopping.IsCancellationRequested)
            {
                // Events are delivered in batches once per latency period, and cancellation ends
                // the wait at once.
                await Task.Delay(Config.FileLatency, time, stopping.Token).ConfigureAwait(false);
                while (pending.TryDequeue(out var change))
                {
                    try
                    {
                        sink.Observed(change);
                    }
                    catch (Exception exception) when (exception is not OutOfMemoryException)
                    {
                        // One report that fails must not end file observing for the session;
                        // the miss is counted instead.
                        Interlocked.Increment(ref failed);
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception) when (exception is not OutOfMemoryException)
        {
            Interlocked.Increment(ref failed);
            log.Write(LogLevel.Error, "the file delivery loop stopped",
                LogField.Identity("failure", exception.GetType().Name));
        }
    }

    public void Dispose()
    {
        if (disposed)
        {
            return;
        }

        // Setting the flag first makes late watcher callbacks stop queueing and keeps Rebuild from
        // replacing a watcher.
        disposed = true;
        stopping.Cancel();
        lock (watchers)
        {
            foreach (var watcher in watchers)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
            }

            watchers.Clear();
        }

        // Waits for at most two seconds; a sink call still running then does not hold up shutdown.
        delivery?.Wait(TimeSpan.FromSeconds(2));
        stopping.Dispose();
    }
}
