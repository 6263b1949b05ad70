namespace WelnoRo.Capture.Instruments;

/// <summary>Reads the host a downloaded file came from.</summary>
internal interface IZoneIdentifier
{
    string? ReadSourceHost(string path);
}
