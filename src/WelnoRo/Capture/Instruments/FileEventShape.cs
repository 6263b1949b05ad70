using System.IO;

namespace WelnoRo.Capture.Instruments;

/// <summary>How an observed file event is written on the wire: its kind, basename and folder.</summary>
internal static class FileEventShape
{
    /// <summary>The wire kind, or null for a directory and for a path gone before it was seen.</summary>
    internal static string? Kind(FileChange change, bool exists, bool isDirectory)
    {
        if (isDirectory) return null;
        if (change == FileChange.Deleted) return "deleted";
        if (!exists) return null;
        return change switch
        {
            FileChange.Created => "created",
            FileChange.Changed => "modified",
            _ => "renamed",
        };
    }

    /// <summary>The path's last segment, "" for a root.</summary>
    internal static string Basename(string path) => Path.GetFileName(path);

    /// <summary>The parent folder: under home as "~/..." with '/' separators, elsewhere as it is.</summary>
    internal static string Folder(string path, string home)
    {
        var folder = Path.GetDirectoryName(path) ?? path;
        home = home.TrimEnd('\\', '/');
        return home.Length > 0
            && folder.StartsWith(home, StringComparison.OrdinalIgnoreCase)
            && (folder.Length == home.Length || folder[home.Length] is '\\' or '/')
                ? "~" + folder[home.Length..].Replace('\\', '/')
                : folder;
    }

    /// <summary>Only a file that arrives, by creation or rename, carries its download's host.</summary>
    internal static bool ReadsSourceHost(string kind) => kind is "created" or "renamed";
}
