using System.IO;

namespace WelnoRo.Capture.Automation;

/// <summary>The Apps folder's entries: finding an identity's entry, and the apps report.</summary>
internal static class InstalledApps
{
    /// <summary>The entry whose app id is the identity; for an executable, else the first whose
    /// app id or link target names that file; else null.</summary>
    internal static AppsFolderItem? EntryFor(string identity, IEnumerable<AppsFolderItem> entries)
    {
        var all = entries.ToList();
        return all.FirstOrDefault(entry => string.Equals(entry.AppId, identity, StringComparison.OrdinalIgnoreCase))
            ?? (AppIcons.IsExecutable(identity)
                ? all.FirstOrDefault(entry => Names(entry.AppId, identity) || Names(entry.LinkTarget, identity))
                : null);
    }

    /// <summary>"N apps", then a line an entry by name: name, app id, link target, icon line,
    /// tab-separated.</summary>
    internal static string Report(IEnumerable<AppsFolderItem> entries, bool icons)
    {
        var sorted = entries.OrderBy(entry => entry.Name, StringComparer.OrdinalIgnoreCase).ToList();
        var lines = sorted.Select(entry => string.Join('\t', new[]
            {
                entry.Name, entry.AppId, entry.LinkTarget, icons ? AppIcons.Line(entry.Icon) : null,
            }.OfType<string>()));
        return string.Join('\n', lines.Prepend($"{sorted.Count} apps"));
    }

    private static bool Names(string? path, string executable) =>
        path is not null && string.Equals(Path.GetFileName(path), executable, StringComparison.OrdinalIgnoreCase);
}
