using System.IO;
using System.Runtime.InteropServices;

namespace WelnoRo.Capture.Automation;

/// <summary>The failures a shell read may survive, and the guards that survive them.</summary>
internal static class ShellReads
{
    /// <summary>Failures of one read that say nothing about the next: COM and Win32 errors,
    /// refused casts, bad arguments, denied or failing files, objects in the wrong state.</summary>
    internal static bool Survivable(Exception exception) =>
        exception is ExternalException or InvalidCastException or ArgumentException
            or UnauthorizedAccessException or IOException or InvalidOperationException;

    internal static T Guarded<T>(Func<T> read, T fallback)
    {
        try
        {
            return read();
        }
        catch (Exception exception) when (Survivable(exception))
        {
            return fallback;
        }
    }

    /// <summary>Reads each item that next hands out until it hands out null. An item whose read
    /// fails is left out; every item is released.</summary>
    internal static List<TResult> Each<TItem, TResult>(Func<TItem?> next, Func<TItem, TResult> read, Action<TItem> release)
        where TItem : class
    {
        List<TResult> results = [];
        while (next() is { } item)
        {
            try
            {
                results.Add(read(item));
            }
            catch (Exception exception) when (Survivable(exception))
            {
            }
            finally
            {
                release(item);
            }
        }

        return results;
    }
}
