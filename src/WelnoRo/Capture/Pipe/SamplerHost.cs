using System.IO;
using System.Runtime.Versioning;
using WelnoRo.Capture.Diagnostics;
using WelnoRo.Capture.Sampling;

namespace WelnoRo.Capture.Pipe;

/// <summary>The session on the pipe: hello first, then one request a line until stdin ends or
/// the stop is signalled. The first request must be start, which builds the sampler.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class SamplerHost(
    StreamReader input, PipeOut pipe, PipeLine hello, Func<Request, Sampler> start, Requests requests, ILog log)
{
    internal async Task RunAsync(CancellationToken stop)
    {
        pipe.Write(hello);
        Sampler? sampler = null;
        try
        {
            while (await ReadLine(stop).ConfigureAwait(false) is { } line)
            {
                if (line.Trim().Length == 0) continue;
                if (Request.Parse(line) is not { } request)
                {
                    log.Write(LogLevel.Warning, "a line that is not a request");
                    pipe.Write(PipeLine.Error("not a JSON object with a type"));
                    continue;
                }
                log.Write(LogLevel.Debug, "request", LogField.Identity("type", request.Type));
                if (request.Type == "start")
                {
                    if (sampler != null) pipe.Write(PipeLine.Error("sampling has already started"));
                    else if (request.IntervalMs is < 1) pipe.Write(PipeLine.Error("interval_ms must be at least 1"));
                    else sampler = start(request);
                }
                else if (sampler is null) pipe.Write(PipeLine.Error("the first request must be start"));
                else pipe.Write(requests.Answer(request));
            }
        }
        finally
        {
            sampler?.Dispose();
        }
    }

    /// <summary>The next line, or null at the end of input or once stop is cancelled: a console
    /// read does not see the token, so the wait is left and the read abandoned.</summary>
    private async Task<string?> ReadLine(CancellationToken stop)
    {
        try
        {
            return await input.ReadLineAsync(stop).AsTask().WaitAsync(stop).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (stop.IsCancellationRequested)
        {
            return null;
        }
    }
}
