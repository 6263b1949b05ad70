using System.IO;
using System.Text.Json;
using WelnoRo.Capture.Files;
using WelnoRo.Capture.Instruments;
using WelnoRo.Capture.Sampling;

namespace WelnoRo.Capture.Tests;

public class FileEventTests
{
    /// <summary>The event of that kind and basename, from the files lines read so far or still to come.</summary>
    private static async Task<JsonElement> Event(Lines lines, List<JsonElement> seen, string kind, string basename)
    {
        while (true)
        {
            foreach (var captured in seen)
            {
                if (captured.GetProperty("kind").GetString() == kind && captured.GetProperty("basename").GetString() == basename)
                    return captured;
            }
            seen.AddRange((await lines.Next("files")).GetProperty("events").EnumerateArray());
        }
    }

    [Fact]
    public async Task FilesInDocumentsAreEventsAfterTheSample()
    {
        var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        var name = $"welnoro-{Guid.NewGuid():N}.txt";
        var lines = new Lines();
        List<JsonElement> seen = [];
        using (lines.Start("""{"type":"start","interval_ms":200}"""))
        {
            File.WriteAllText(Path.Combine(documents, name), "notes");
            var created = await Event(lines, seen, "created", name);
            Assert.Equal("~/Documents", created.GetProperty("folder").GetString());
            Assert.Equal(JsonValueKind.Null, created.GetProperty("source_host").ValueKind);

            File.Move(Path.Combine(documents, name), Path.Combine(documents, "renamed-" + name));
            await Event(lines, seen, "deleted", name);
            await Event(lines, seen, "renamed", "renamed-" + name);
            File.Delete(Path.Combine(documents, "renamed-" + name));
        }
    }

    [Fact]
    public void KindFollowsTheChangeUnlessThePathIsADirectoryOrGone()
    {
        Assert.Equal("created", FileEventShape.Kind(FileChange.Created, true, false));
        Assert.Equal("modified", FileEventShape.Kind(FileChange.Changed, true, false));
        Assert.Equal("renamed", FileEventShape.Kind(FileChange.Renamed, true, false));
        Assert.Equal("deleted", FileEventShape.Kind(FileChange.Deleted, false, false));
        Assert.Null(FileEventShape.Kind(FileChange.Created, true, true));
        Assert.Null(FileEventShape.Kind(FileChange.Created, false, false));
        Assert.Equal("", FileEventShape.Basename(@"C:\"));
    }

    [Fact]
    public void FolderIsTildeUnderHomeAndAsItIsElsewhere()
    {
        Assert.Equal("~/Documents/notes", FileEventShape.Folder(@"C:\Users\Ana\Documents\notes\a.txt", @"C:\users\ana"));
        Assert.Equal("~", FileEventShape.Folder(@"C:\Users\Ana\a.txt", @"C:\Users\Ana\"));
        Assert.Equal(@"C:\Users\Anabel", FileEventShape.Folder(@"C:\Users\Anabel\a.txt", @"C:\Users\Ana"));
        Assert.Equal(@"D:\Shared", FileEventShape.Folder(@"D:\Shared\a.txt", @"C:\Users\Ana"));
    }

    [Fact]
    public void SourceHostIsTheHostOfTheFirstHostUrl()
    {
        Assert.Equal("example.com", ZoneIdentifier.HostIn("[ZoneTransfer]\r\nZoneId=3\r\nHostUrl=https://example.com/a.zip\r\n"));
        Assert.Equal("example.com", ZoneIdentifier.HostIn("  hosturl=  https://example.com/a.zip  "));
        Assert.Null(ZoneIdentifier.HostIn("HostUrl=\r\nHostUrl=https://example.com/"));
        Assert.Null(ZoneIdentifier.HostIn("HostUrl=/downloads/a.zip"));
        Assert.Null(ZoneIdentifier.HostIn("ZoneId=3"));
    }

    [Fact]
    public void FlushWritesNothingWhenNothingIsPending()
    {
        var lines = new Lines();
        new Batcher(lines.Pipe).Flush();
        Assert.Empty(lines.Drain());
    }
}
