namespace WelnoRo.Capture.Sampling;

/// <summary>The sampler's fixed timings.</summary>
internal static class Config
{
    /// <summary>The sample interval when the start request gives none.</summary>
    internal static readonly TimeSpan SampleInterval = TimeSpan.FromSeconds(5);

    /// <summary>How long observed file events wait before they are handed to the sink.</summary>
    internal static readonly TimeSpan FileLatency = TimeSpan.FromSeconds(1);

    /// <summary>How long the installed model ids stay trusted after a miss.</summary>
    internal static readonly TimeSpan InstalledRefresh = TimeSpan.FromMinutes(1);
}
