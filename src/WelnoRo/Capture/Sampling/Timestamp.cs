namespace WelnoRo.Capture.Sampling;

/// <summary>The wire's time: Unix milliseconds.</summary>
internal static class Timestamp
{
    internal static long Now(TimeProvider time) => time.GetUtcNow().ToUnixTimeMilliseconds();
}
