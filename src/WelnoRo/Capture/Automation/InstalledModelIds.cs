using System.Diagnostics;
using System.Runtime.Versioning;
using WelnoRo.Capture.Sampling;

namespace WelnoRo.Capture.Automation;

/// <summary>The model ids of the installed apps, read from the Apps folder the first time and
/// again after a miss once <see cref="Config.InstalledRefresh"/> has passed.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal static class InstalledModelIds
{
    private static readonly object Gate = new();
    private static IReadOnlySet<string>? known;
    private static long readAt;
    private static bool missed;

    internal static IReadOnlySet<string> Known()
    {
        lock (Gate)
        {
            if (known is null || (missed && Stopwatch.GetElapsedTime(readAt) >= Config.InstalledRefresh))
            {
                known = AppsFolder.OnShellThread(() => AppsFolder.Read(false), [])
                    .Select(entry => entry.AppId)
                    .Where(appId => appId.Contains('!'))
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);
                readAt = Stopwatch.GetTimestamp();
                missed = false;
            }

            return known;
        }
    }

    /// <summary>A model id was seen that the list did not hold.</summary>
    internal static void Missed()
    {
        lock (Gate) missed = true;
    }
}
