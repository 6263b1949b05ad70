using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.System.Threading;

namespace WelnoRo.Capture.Automation;

/// <summary>Facts about running processes.</summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal static class ProcessTree
{
    /// <summary>The process's image path, or "" when it can't be read.</summary>
    internal static string ImagePath(int processId)
    {
        using var handle = PInvoke.OpenProcess_SafeHandle(
            PROCESS_ACCESS_RIGHTS.PROCESS_QUERY_LIMITED_INFORMATION, false, (uint)processId);
        if (handle.IsInvalid) return string.Empty;
        Span<char> image = stackalloc char[1024];
        var length = (uint)image.Length;
        return PInvoke.QueryFullProcessImageName(handle, PROCESS_NAME_FORMAT.PROCESS_NAME_WIN32, image, ref length)
            ? new string(image[..(int)length])
            : string.Empty;
    }
}
