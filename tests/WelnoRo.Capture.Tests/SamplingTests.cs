using System.Text.Json;
using WelnoRo.Capture.Automation;
using WelnoRo.Capture.Instruments;
using WelnoRo.Capture.Signals;
using WelnoRo.Capture.Wire;

namespace WelnoRo.Capture.Tests;

public class SamplingTests
{
    [Fact]
    public async Task SamplerWritesASampleEachInterval()
    {
        var lines = new Lines();
        using (lines.Start("""{"type":"start","interval_ms":200}"""))
        {
            var first = await lines.Next("sample");
            var second = await lines.Next("sample");
            Assert.True(second.GetProperty("t").GetInt64() > first.GetProperty("t").GetInt64());
            Assert.Equal(JsonValueKind.Number, second.GetProperty("idle_ms").ValueKind);
            Assert.False(second.GetProperty("held_awake").GetBoolean());
        }
    }

    [Fact]
    public void LadderChoosesAnInstalledModelIdThenTheExecutableThenAnyModelId()
    {
        string[] known = ["Contoso.Notes_8wekyb3d8bbwe!App"];
        var window = IdentityLadder.Choose("contoso.notes_8wekyb3d8bbwe!APP", "Other!App", "notes.exe", known);
        Assert.Equal("contoso.notes_8wekyb3d8bbwe!app", window.Identity);
        Assert.Empty(window.PassedOver);

        var process = IdentityLadder.Choose("Unknown!App", "Contoso.Notes_8wekyb3d8bbwe!App", "notes.exe", known);
        Assert.Equal("contoso.notes_8wekyb3d8bbwe!app", process.Identity);
        Assert.Equal(["unknown!app"], process.PassedOver);

        var executable = IdentityLadder.Choose("Unknown!App", "", "notes.exe", known);
        Assert.Equal("notes.exe", executable.Identity);
        Assert.Equal(["unknown!app"], executable.PassedOver);

        Assert.Equal("unknown!app", IdentityLadder.Choose("", "Unknown!App", "", known).Identity);
        Assert.Equal("", IdentityLadder.Choose("", "", "", known).Identity);
    }

    [Fact]
    public void MarkAppNeedsAnApplicationWithABundle()
    {
        Assert.Null(CaptureMarkApp.Of(AppIdentity.Unknown with { Bundle = "svchost.exe" }, "title"));
        Assert.Null(CaptureMarkApp.Of(AppIdentity.Unknown with { Description = "Notes" }, "title"));
        Assert.Equal(new CaptureMarkApp("notes.exe", "Notes", "todo.txt"),
            CaptureMarkApp.Of(AppIdentity.Unknown with { Description = "Notes", Display = "Notes", Bundle = "notes.exe" }, "todo.txt"));
    }

    [Fact]
    public void SessionAtStartIsLockedOnlyForTheLockFlag()
    {
        Assert.Equal(new SessionState(true, true), SessionState.AtStart(false, 0));
        Assert.True(SessionState.AtStart(false, 1).MaySample);
        Assert.True(SessionState.AtStart(false, -1).MaySample);
        Assert.False(SessionState.AtStart(true, 1).MaySample);
        Assert.False(new SignalGate([]).Admits(0));
    }
}
