using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using WelnoRo.Capture.Automation;
using WelnoRo.Capture.Pipe;

namespace WelnoRo.Capture.Tests;

public class AppsIconTests
{
    private const string AppPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\";

    private static string Answer(string type, string? identity = null)
    {
        var line = System.Text.Json.JsonDocument.Parse(new Requests().Answer(new Request(type, null, null, false, identity)).ToString());
        Assert.Equal("report", line.RootElement.GetProperty("type").GetString());
        return line.RootElement.GetProperty("text").GetString()!;
    }

    /// <summary>Wine's IShellItemImageFactory.GetImage is a stub that draws a 1x1 bitmap, so under
    /// Wine every icon that is found fails to draw and reads "no icon".</summary>
    private static readonly bool UnderWine =
        NativeLibrary.TryGetExport(NativeLibrary.Load("ntdll.dll"), "wine_get_version", out _);

    private static void AssertIcon(string line)
    {
        const string Prefix = "data:image/png;base64,";
        if (UnderWine && line == "no icon") return;
        Assert.StartsWith(Prefix, line);
        var png = Convert.FromBase64String(line[Prefix.Length..]);
        Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A], png[..8]);
        Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
        Assert.Equal(48, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(48, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
    }

    [Fact]
    public void IconsComeFromAppPathsAndRunningProcesses()
    {
        const string MadeUp = "welnoro-made-up-tool.exe";
        using (var key = Registry.CurrentUser.CreateSubKey(AppPaths + MadeUp)) key.SetValue(null, $" \"{Environment.ProcessPath}\" ");
        try
        {
            AssertIcon(Answer("icon", MadeUp));
            AssertIcon(Answer("icon", Path.GetFileName(Environment.ProcessPath)!));
            Assert.Equal("no icon", Answer("icon", "welnoro-nowhere.exe"));
            Assert.Equal("0 apps", Answer("apps"));
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(AppPaths + MadeUp);
        }
    }

    [Fact]
    public void PngHoldsCheckedChunksAndTheUnfilteredRows()
    {
        byte[] rgba = [.. Enumerable.Range(0, 2 * 3 * 4).Select(value => (byte)value)];
        var png = Png.Encode(2, 3, rgba);
        Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A], png[..8]);
        Dictionary<string, byte[]> chunks = [];
        for (var at = 8; at < png.Length;)
        {
            var length = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(at));
            var typed = png.AsSpan(at + 4, 4 + length);
            Assert.Equal(Crc32.HashToUInt32(typed), BinaryPrimitives.ReadUInt32BigEndian(png.AsSpan(at + 8 + length)));
            chunks[System.Text.Encoding.ASCII.GetString(typed[..4])] = typed[4..].ToArray();
            at += 12 + length;
        }
        Assert.Equal(["IHDR", "IDAT", "IEND"], chunks.Keys);
        Assert.Equal([0, 0, 0, 2, 0, 0, 0, 3, 8, 6, 0, 0, 0], chunks["IHDR"]);
        using var inflated = new MemoryStream();
        new ZLibStream(new MemoryStream(chunks["IDAT"]), CompressionMode.Decompress).CopyTo(inflated);
        Assert.Equal([0, .. rgba[..8], 0, .. rgba[8..16], 0, .. rgba[16..]], inflated.ToArray());

        Assert.Equal([255, 64, 128, 128, 0, 0, 0, 0], Png.FromPremultipliedBgra([64, 32, 128, 128, 10, 10, 10, 0]));
    }

    private static readonly AppsFolderItem[] Entries =
    [
        new("paint", @"{1AC14E77-02E7-4E5D-B744-2EB1AE5198B7}\mspaint.exe", null, null),
        new("Notes", "Contoso.Notes_8wekyb3d8bbwe!App", null, [1]),
        new("Tool", "Contoso.Tool", @"C:\Tools\Tool.exe", null),
    ];

    [Fact]
    public void EntryIsFoundByModelIdOrByTheExecutableItNames()
    {
        Assert.Same(Entries[1], InstalledApps.EntryFor("contoso.notes_8wekyb3d8bbwe!app", Entries));
        Assert.Same(Entries[2], InstalledApps.EntryFor("tool.EXE", Entries));
        Assert.Same(Entries[0], InstalledApps.EntryFor("MSPaint.exe", Entries));
        Assert.Null(InstalledApps.EntryFor("Tool", Entries));
        Assert.Null(InstalledApps.EntryFor("other.exe", Entries));
    }

    [Fact]
    public void ReportCountsAndSortsTheEntries()
    {
        Assert.Equal(
            "3 apps\nNotes\tContoso.Notes_8wekyb3d8bbwe!App\n" +
            "paint\t{1AC14E77-02E7-4E5D-B744-2EB1AE5198B7}\\mspaint.exe\nTool\tContoso.Tool\tC:\\Tools\\Tool.exe",
            InstalledApps.Report(Entries, false));
        Assert.Equal(
            ["3 apps", "Notes\tContoso.Notes_8wekyb3d8bbwe!App\tdata:image/png;base64,AQ=="],
            InstalledApps.Report(Entries, true).Split('\n')[..2]);
        Assert.EndsWith("\tC:\\Tools\\Tool.exe\tno icon", InstalledApps.Report(Entries, true));
    }

    [Fact]
    public void EachLeavesOutAFailedReadAndReleasesEveryItem()
    {
        var items = new Queue<string>(["a", "bad", "c"]);
        List<string> released = [];
        var read = ShellReads.Each<string, string>(
            () => items.TryDequeue(out var item) ? item : null,
            item => item == "bad" ? throw new COMException("unreadable") : item.ToUpperInvariant(),
            released.Add);
        Assert.Equal(["A", "C"], read);
        Assert.Equal(["a", "bad", "c"], released);
    }
}
