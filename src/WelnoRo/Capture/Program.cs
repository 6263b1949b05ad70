using System;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Pipe;
using WelnoRo.Capture.Sampling;
using Windows.Win32;

namespace WelnoRo.Capture;

/// <summary>the Windows sampler entrypoint: the sampler is the app's
/// child on a pipe, JSON lines on stdin and stdout with the log on
/// stderr, --log-level info or debug is the whole argument list, a
/// closed stdin or a cancel signal is the stop, and an internal
/// failure is logged and ends the run with EX_SOFTWARE</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        LogLevel level = LogLevel.Info;
        // Help is only recognised as the sole argument; combined with anything else it falls
        // through to the usage error.
        if (args.Length == 1 && (args[0] == "--help" || args[0] == "-h"))
        {
            Console.Error.WriteLine(
                "welnoro-capture: the Windows sampler, the app's" +
                " child on a pipe (JSON lines on stdin and stdout, the" +
                " log on stderr; stdin closed is the stop). Takes only" +
                " --log-level info|debug.");
            return 0;
        }
        if (args.Length == 2 && args[0] == "--log-level" && args[1] == "debug")
        {
            level = LogLevel.Debug;
        }
        else if (args.Length != 0 &&
            !(args.Length == 2 && args[0] == "--log-level" &&
                args[1] == "info"))
        {
            Console.Error.WriteLine(
                "welnoro-capture: the Windows sampler, the app's " +
                "child on a pipe (JSON lines on stdin and stdout, the " +
                "log on stderr; stdin closed is the stop). Takes only " +
                "--log-level info|debug.");
            // 64 is EX_USAGE: any argument list other than none, help, or --log-level info|debug
            // ends here before anything is opened.
            return 64;
        }

        // the process declares per-monitor-v2 dpi awareness itself so
        // the sizes the sampler reports are physical pixels; the
        // call's result is ignored
        DeclareDpiAwareness();

        // UTF8Encoding(false) writes no byte order mark, which would otherwise precede the first
        // JSON line.
        using var stdout = new StreamWriter(
            Console.OpenStandardOutput(), new UTF8Encoding(false));
        using var stdin = new StreamReader(
            Console.OpenStandardInput(), new UTF8Encoding(false));
        // the app reads this sampler's stdout as JSON lines; a stray
        // write to console standard output would corrupt the stream,
        // so console output goes to the standard error stream instead
        Console.SetOut(Console.Error);
        using var pipe = new PipeOut(stdout);
        var log = new StandardErrorLog(level, TimeProvider.System, null);
        using var signalled = new CancellationTokenSource();
        // The handler only cancels the token; the host's run returns normally, so a signalled stop
        // still logs "stopped" and exits 0.
        Console.CancelKeyPress += (_, signal) =>
        {
            // a cancel signal stops the host instead of ending the
            // process
            signal.Cancel = true;
            signalled.Cancel();
        };
        try
        {
            // The host gets a factory rather than a running sampler, so sampling starts only once
            // the first request arrives and is built from it; the hello line carries the build
            // version, platform and process id.
            await new SamplerHost(
                    stdin, pipe, PipeLine.Hello(
                        BuildVersion(), SamplerPlatform.Windows,
                        Environment.ProcessId),
                    first => Sampler.Start(first, pipe, log,
                        TimeProvider.System, null), new Requests(),
                    log)
                .RunAsync(signalled.Token).ConfigureAwait(false);
            log.Write(LogLevel.Info, "stopped");
            return 0;
        }
        catch (Exception failure) when (failure is not OutOfMemoryException)
        {
            log.Write(LogLevel.Info, "stopped on an internal failure",
                LogField.Identity("type", failure.GetType().Name));
            return 70;
        }
    }

    private static void DeclareDpiAwareness()
    {
        try
        {
            // SetProcessDpiAwarenessContext fails if awareness was already set, and that failure
            // is tolerated.
            _ = PInvoke.SetProcessDpiAwarenessContext(
                Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT
                    .DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
        }
        // the entry point is absent on some hosts
        catch (EntryPointNotFoundException)
        {
        }
    }

    /// <summary>
    /// Falls back to "unknown" when the assembly carries no informational version.
    /// </summary>
    private static string BuildVersion() =>
        typeof(Program).Assembly
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()
            ?.InformationalVersion ?? "unknown";
}
