using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Pipe;
using WelnoRo.Capture.Sampling;

namespace WelnoRo.Capture.Tests;

public class PipeSessionTests
{
    private static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

    private static Process Run(params string[] arguments)
    {
        var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "welnoro-capture.exe"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var argument in arguments) start.ArgumentList.Add(argument);
        return Process.Start(start)!;
    }

    private static async Task<JsonElement> Next(Process capture, string type)
    {
        while (true)
        {
            var line = await capture.StandardOutput.ReadLineAsync().WaitAsync(Patience);
            Assert.NotNull(line);
            var parsed = JsonDocument.Parse(line).RootElement;
            if (parsed.GetProperty("type").GetString() == type) return parsed;
        }
    }

    [Fact]
    public async Task SessionRunsFromHelloToClosedInput()
    {
        using var capture = Run();
        var log = capture.StandardError.ReadToEndAsync();
        var hello = JsonDocument.Parse((await capture.StandardOutput.ReadLineAsync().WaitAsync(Patience))!).RootElement;
        Assert.Equal("hello", hello.GetProperty("type").GetString());
        Assert.Equal("windows", hello.GetProperty("platform").GetString());
        Assert.Equal(capture.Id, hello.GetProperty("pid").GetInt32());

        await capture.StandardInput.WriteLineAsync("""{"type":"start","interval_ms":200}""");
        await Next(capture, "sample");
        await capture.StandardInput.WriteLineAsync("not json");
        await Next(capture, "error");
        await Next(capture, "sample");
        capture.StandardInput.Close();

        await capture.WaitForExitAsync().WaitAsync(Patience);
        Assert.Equal(0, capture.ExitCode);
        Assert.Contains(" info stopped", await log);
    }

    [Fact]
    public async Task ArgumentsOtherThanHelpAndLogLevelAreRefused()
    {
        using var help = Run("--help");
        Assert.Contains("--log-level", await help.StandardError.ReadToEndAsync());
        await help.WaitForExitAsync().WaitAsync(Patience);
        Assert.Equal(0, help.ExitCode);

        using var wrong = Run("--log-level", "verbose");
        Assert.Equal("", await wrong.StandardOutput.ReadToEndAsync());
        await wrong.WaitForExitAsync().WaitAsync(Patience);
        Assert.Equal(64, wrong.ExitCode);
    }

    [Fact]
    public async Task HostAnswersEachMistakeWithAnErrorAndGoesOn()
    {
        var lines = new Lines();
        var input = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(string.Join('\n',
            """{"type":"apps"}""", "not json", """{"interval_ms":5}""", "", """{"type":"start","interval_ms":0}""",
            """{"type":"start","interval_ms":60000}""", """{"type":"start"}""", """{"type":"bogus"}""",
            """{"type":"icon"}"""))));
        var starts = 0;
        await new SamplerHost(input, lines.Pipe, PipeLine.Hello("1.0.0", SamplerPlatform.Windows, 1),
            first => { starts++; return lines.Start(first); }, new Requests(), lines.Logger).RunAsync(CancellationToken.None);

        var answered = lines.Drain().Where(line => line.GetProperty("type").GetString() is not ("sample" or "mark" or "files"));
        Assert.Equal(["hello", "error", "error", "error", "error", "error", "error", "error"],
            answered.Select(line => line.GetProperty("type").GetString()));
        Assert.Equal(1, starts);

        // A cancelled stop lets go of a read that is still pending, and the run returns normally.
        using var silent = new AnonymousPipeServerStream(PipeDirection.Out);
        using var stop = new CancellationTokenSource();
        var run = new SamplerHost(new StreamReader(new AnonymousPipeClientStream(PipeDirection.In, silent.ClientSafePipeHandle)),
            lines.Pipe, PipeLine.Hello("1.0.0", SamplerPlatform.Windows, 1), lines.Start, new Requests(), lines.Logger).RunAsync(stop.Token);
        stop.Cancel();
        await run.WaitAsync(Patience);
    }

    [Fact]
    public void LogWritesOneLineAnEntryAtOrAboveItsLevel()
    {
        var written = new StringWriter();
        var log = new StandardErrorLog(LogLevel.Info, new FixedTime(), written);
        log.Write(LogLevel.Debug, "not written");
        log.Write(LogLevel.Warning, "stopped", LogField.Identity("type", "IOException"));
        Assert.Equal("2026-12-14T07:32:17.123Z warning stopped type=IOException" + Environment.NewLine, written.ToString());
    }

    private sealed class FixedTime : TimeProvider
    {
        public override DateTimeOffset GetUtcNow() => new(2026, 12, 14, 7, 32, 17, 123, TimeSpan.Zero);
    }
}
