using System.IO;
using System.Text;
using WelnoRo.Capture.Instruments;

namespace WelnoRo.Capture.Files;

/// <summary>The ":Zone.Identifier" alternate data stream, read as a plain file: a "HostUrl="
/// line yields the URL's host; a missing or unreadable stream, or no parseable HostUrl,
/// yields no host.</summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class ZoneIdentifier : IZoneIdentifier
{
    /// <summary>
    /// Appending this to the file path opens the alternate data stream as if it were a file.
    /// </summary>
    private const string StreamName = ":Zone.Identifier";
    private const string HostUrlPrefix = "HostUrl=";

    // A zone-identifier stream is a short block; only its first 8 KiB are read.
    private const int MaxStreamBytes = 8 * 1024;

    /// <summary>The HostUrl's host when the file at path carries a parseable zone
    /// identifier, null otherwise.</summary>
    public string? ReadSourceHost(string path)
    {
        if (path.Length == 0)
        {
            return null;
        }

        string body;
        try
        {
            using var stream = new FileStream(
                path + StreamName,
                new FileStreamOptions
                {
                    Mode = FileMode.Open,
                    Access = FileAccess.Read,
                    Share = FileShare.Read | FileShare.Write | FileShare.Delete,
                    Options = FileOptions.SequentialScan,
                });
            Span<byte> buffer = stackalloc byte[MaxStreamBytes];
            // `ReadAtLeast` reads until the buffer is full or the stream ends, so a short stream
            // gives all its bytes, and a longer one is cut at 8 KiB.
            var read = stream.ReadAtLeast(buffer, buffer.Length, throwOnEndOfStream: false);
            body = Encoding.UTF8.GetString(buffer[..read]);
        }
        catch (Exception exception) when (
            exception is IOException or UnauthorizedAccessException
            or NotSupportedException or ArgumentException)
        {
            // A missing or unreadable stream means no host, never a guess.
            return null;
        }

        return HostIn(body);
    }

    // The first line starting with "HostUrl=" (case-insensitive) decides: the host of its
    // value when that is an absolute URI with a host, otherwise none.
    internal static string? HostIn(string body)
    {
        foreach (var line in body.AsSpan().EnumerateLines())
        {
            // Trimming both the line and the value accepts padding around "HostUrl=" and around
            // the URL.
            var trimmed = line.Trim();
            if (trimmed.StartsWith(HostUrlPrefix, StringComparison.OrdinalIgnoreCase))
            {
                var url = trimmed[HostUrlPrefix.Length..].Trim();
                return url.Length == 0
                    || !Uri.TryCreate(url.ToString(), UriKind.Absolute, out var parsed)
                    || parsed.Host.Length == 0
                        ? null
                        : parsed.Host;
            }
        }

        return null;
    }
}
