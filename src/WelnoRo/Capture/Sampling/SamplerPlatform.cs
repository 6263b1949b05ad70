namespace WelnoRo.Capture.Sampling;

/// <summary>The platform the hello line names; written in snake case ("windows").</summary>
internal enum SamplerPlatform
{
    Windows,
}
