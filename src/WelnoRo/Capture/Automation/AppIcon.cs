using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace WelnoRo.Capture.Automation;

/// <summary>Read one surface's own application icon: from its Apps folder entry, or, for a
/// bare executable name, from its App Paths registration or a running process's image.
/// Every read runs on the shell thread.</summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows10.0.17763.0")]
internal static class AppIcon
{
    private const string AppPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\";

    /// <summary>One display line for the icon of the surface named by identity.</summary>
    internal static string Report(string identity)
    {
        return AppIcons.Line(AppsFolder.OnShellThread<byte[]?>(() => Find(identity.Trim()), null));
    }

    /// <summary>The icon from the first rung that yields one, or null. An identity that is
    /// not an executable is looked up in the Apps folder only; an executable name that is
    /// not found there, and that names no directory, falls through to its App Paths
    /// registration and then to a running process of that name.</summary>
    internal static byte[]? Find(string identity)
    {
        if (!AppIcons.IsExecutable(identity))
        {
            // A name that is not an executable has no file to fall back on, so only the Apps
            // folder is tried.
            return Rung(() => FromStartMenu(identity));
        }

        var icon = Rung(() => FromStartMenu(identity));
        if (icon is null)
        {
            // An identity that carries a directory part stops here: the App Paths key and process
            // matching take bare file names only.
            if (Path.GetFileName(identity) != identity)
            {
                return null;
            }

            icon = Rung(() => FromFile(Registered(identity)))
                ?? Rung(() => FromFile(Running(identity)));
        }

        return icon;
    }

    /// <summary>
    /// Each rung is guarded on its own, so a failing rung gives null and the next rung is still
    /// tried.
    /// </summary>
    private static byte[]? Rung(Func<byte[]?> rung) =>
        ShellReads.Guarded(rung, null);

    private static byte[]? FromStartMenu(string identity)
    {
        var entry = InstalledApps.EntryFor(identity, AppsFolder.Read(false));
        if (entry is null)
        {
            return null;
        }

        return AppsFolder.Icon(AppsFolder.ParsingNameOf(entry.AppId));
    }

    private static byte[]? FromFile(string? path)
    {
        if (path is null || path.Length <= 0 || !File.Exists(path))
        {
            return null;
        }

        return AppsFolder.Icon(path);
    }

    // An App Paths registration: HKCU first, then HKLM. An absent or unreadable
    // registration yields no path, never a crash.
    private static string? Registered(string executable)
    {
        foreach (var hive in (RegistryKey[])[Registry.CurrentUser, Registry.LocalMachine])
        {
            try
            {
                using var key = hive.OpenSubKey(AppPaths + executable);
                if (key?.GetValue(null) is string raw && raw.Length > 0)
                {
                    // Registered defaults are often quoted paths, so whitespace and surrounding
                    // quotes are stripped before the file check.
                    return raw.Trim().Trim('"');
                }
            }
            catch (Exception exception) when (ShellReads.Survivable(exception))
            {
            }
        }

        return null;
    }

    // The image path of a running process whose image file name is the executable.
    private static string? Running(string executable)
    {
        // The process lookup takes the name without its extension, so each image name is checked
        // again against the full executable name.
        var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executable));
        try
        {
            foreach (var process in processes)
            {
                var image = ProcessTree.ImagePath(process.Id);
                if (image.Length > 0 &&
                    string.Equals(Path.GetFileName(image), executable, StringComparison.OrdinalIgnoreCase))
                {
                    return image;
                }
            }

            return null;
        }
        finally
        {
            // Every process handle returned is disposed, including any left over after an early
            // match.
            foreach (var process in processes)
            {
                process.Dispose();
            }
        }
    }
}
