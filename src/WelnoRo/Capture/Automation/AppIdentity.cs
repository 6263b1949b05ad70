using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.Win32.SafeHandles;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Threading;
using Windows.Win32.UI.Shell.PropertiesSystem;
using WelnoRo.Capture.Interop;

namespace WelnoRo.Capture.Automation;

/// <summary>
/// The identity of the application behind a window or process: the window's own
/// <c>ApplicationUserModelId</c> from <c>SHGetPropertyStoreForWindow</c>, the process's
/// from <c>GetApplicationUserModelId</c>, and the executable from
/// <c>QueryFullProcessImageNameW</c>.
///
/// The <see cref="Bundle"/> is chosen by <see cref="IdentityLadder"/> from the window's
/// model id, the process's model id and the executable, against the model ids known to
/// be installed. <see cref="Rungs"/> lists those candidates, lower-cased and distinct.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal readonly record struct AppIdentity
{
    /// <summary>
    /// Past this many remembered processes the whole cache is dropped rather than trimmed, so it
    /// stays bounded without any eviction order.
    /// </summary>
    private const int MostProcessesWorthRemembering = 512;

    /// <summary>Remembered per process, not re-read every time.</summary>
    private static readonly ConcurrentDictionary<uint, ProcessFacts> Remembered = new();

    internal string Bundle { get; init; }
    internal string Display { get; init; }
    internal string WindowModelId { get; init; }
    internal string ProcessModelId { get; init; }
    internal string Executable { get; init; }
    internal string ExecutablePath { get; init; }
    internal string Description { get; init; }

    /// <summary>
    /// Whether the identity names an application: it has a model id, a description,
    /// or a visible window of its own.
    /// </summary>
    internal bool IsApplication => WindowModelId.Length > 0 || ProcessModelId.Length > 0
        || Description.Length > 0 || HasVisibleWindow;

    /// <summary>
    /// Lower-casing happens before Distinct, so a window model id and a process model id that
    /// differ only in case collapse to one rung.
    /// </summary>
    internal IReadOnlyList<string> Rungs => new[] { WindowModelId, ProcessModelId, Executable }
        .Where(rung => rung.Length > 0)
        .Select(rung => rung.ToLowerInvariant())
        .Distinct(StringComparer.Ordinal)
        .ToArray();

    internal bool HasVisibleWindow { get; init; }

    internal static readonly AppIdentity Unknown = new()
    {
        Bundle = string.Empty,
        Display = string.Empty,
        WindowModelId = string.Empty,
        ProcessModelId = string.Empty,
        Executable = string.Empty,
        ExecutablePath = string.Empty,
        Description = string.Empty
    };

    /// <summary>
    /// The process's model id, image and description are read once per process and
    /// remembered. <see cref="Bundle"/> is decided by <see cref="IdentityLadder"/>;
    /// <see cref="WindowModelId"/> keeps the window's own model id as read.
    /// </summary>
    internal static AppIdentity Resolve(HWND window, uint processId)
    {
        // Process id 0 is the idle process and has nothing to read, so there is no need to open
        // it.
        if (processId == 0)
        {
            return Unknown;
        }

        var facts = FactsOf(processId);
        var owned = OwnsVisibleWindow(processId);

        // A null window skips the property-store read; the process's model id and the executable
        // can still decide the bundle.
        var windowModelId = window.IsNull ? string.Empty : WindowApplicationModelId(window);
        var ladder = IdentityLadder.Choose(windowModelId, facts.ProcessModelId, facts.Executable,
            InstalledModelIds.Known());
        // Telling InstalledModelIds about passed-over candidates lets it know its list of known
        // model ids missed something.
        if (ladder.PassedOver.Count > 0)
        {
            InstalledModelIds.Missed();
        }

        return new AppIdentity
        {
            Bundle = ladder.Identity,
            Display = facts.Description.Length > 0
                ? facts.Description
                : facts.Executable.Length > 0
                    ? Path.GetFileNameWithoutExtension(facts.Executable)
                    : string.Empty,
            WindowModelId = windowModelId,
            ProcessModelId = facts.ProcessModelId,
            Executable = facts.Executable,
            ExecutablePath = facts.ExecutablePath,
            Description = facts.Description,
            HasVisibleWindow = owned
        };
    }

    private static ProcessFacts FactsOf(uint processId)
    {
        var createdAt = CreationTime(processId);
        // A remembered entry is reused only when the creation time still matches, so a recycled
        // process id is read afresh.
        if (Remembered.TryGetValue(processId, out var remembered) && remembered.CreatedAt == createdAt)
        {
            return remembered;
        }

        var (processModelId, executablePath) = FromProcess(processId);
        var facts = new ProcessFacts(
            processModelId,
            executablePath.Length == 0 ? string.Empty : Path.GetFileName(executablePath).ToLowerInvariant(),
            executablePath,
            FileDescription(executablePath),
            createdAt);

        // A creation time of 0 means the process could not be opened; such facts are returned but
        // never remembered, so a later call can try again.
        if (createdAt == 0) return facts;
        // Clear runs before the insert, so the count can reach one past the limit before the next
        // call clears it.
        if (Remembered.Count > MostProcessesWorthRemembering) Remembered.Clear();
        Remembered[processId] = facts;

        return facts;
    }

    /// <summary>A PID is recycled, so the remembered entry names the creation time it was read at.</summary>
    private static long CreationTime(uint processId)
    {
        using var handle = OpenLimited(processId);
        // FILETIME's two 32-bit halves are joined into one 64-bit value; the low half is cast to
        // uint so its top bit is not sign-extended.
        return handle is null || handle.IsInvalid
            || !PInvoke.GetProcessTimes(handle, out var created, out _, out _, out _)
                ? 0
                : ((long)created.dwHighDateTime << 32) | (uint)created.dwLowDateTime;
    }

    /// <summary>
    /// <c>SHGetPropertyStoreForWindow</c> hands back the window's own
    /// <c>ApplicationUserModelId</c>, or an empty string when there is none.
    /// </summary>
    private static unsafe string WindowApplicationModelId(HWND window)
    {
        // "The windows version of HRESULT is returned, not throwing exceptions."
        var riid = typeof(IPropertyStore).GUID;
        var result = PInvoke.SHGetPropertyStoreForWindow(window, &riid, out var store);
        // A failed call or a store that is not an IPropertyStore both count as having no model id.
        if (result.Failed || store is not IPropertyStore propertyStore)
        {
            return string.Empty;
        }

        try
        {
            var key = PInvoke.PKEY_AppUserModel_ID;
            propertyStore.GetValue(&key, out var value);

            try
            {
                // A VT_EMPTY value is S_OK with a null string — not an error.
                PWSTR pwsz = default;
                // A failed conversion and a null string both come back empty, so a window without
                // the property is not treated as an error.
                if (PInvoke.PropVariantToStringAlloc(in value, &pwsz).Failed || pwsz.Value == null)
                {
                    return string.Empty;
                }

                try
                {
                    return pwsz.ToString();
                }
                finally
                {
                    // PropVariantToStringAlloc allocates with the COM allocator, so the copy is
                    // made before the buffer is freed.
                    PInvoke.CoTaskMemFree(pwsz.Value);
                }
            }
            finally
            {
                // The PROPVARIANT is cleared after the string is copied out, so the string is read
                // before it is freed.
                PInvoke.PropVariantClear(ref value);
            }
        }
        catch (COMException)
        {
            // HRESULT-returning calls do not throw, but cheap insurance for the few that do.
            return string.Empty;
        }
        finally
        {
            ComLifetime.Release(propertyStore);
        }
    }

    private static (string ProcessModelId, string ExecutablePath) FromProcess(uint processId)
    {
        using var handle = OpenLimited(processId);
        if (handle is null || handle.IsInvalid) return (string.Empty, string.Empty);

        var processModelId = string.Empty;
        // Each buffer holds 520 characters; a longer value makes the call fail and the value is
        // left empty.
        Span<char> identity = stackalloc char[520];
        var identityLength = (uint)identity.Length;
        // The returned length counts the terminating null, so a length of 1 or less means an empty
        // id, and one character is dropped from the copy.
        if (PInvoke.GetApplicationUserModelId(handle, ref identityLength, identity) == 0 && identityLength > 1)
        {
            processModelId = new string(identity[..((int)identityLength - 1)]);
        }

        var executablePath = string.Empty;
        Span<char> image = stackalloc char[520];
        var imageLength = (uint)image.Length;
        // For this call the length comes back without the null, so the whole counted span is
        // copied.
        if (PInvoke.QueryFullProcessImageName(handle, PROCESS_NAME_FORMAT.PROCESS_NAME_WIN32, image, ref imageLength)
            && imageLength > 0)
        {
            executablePath = new string(image[..(int)imageLength]);
        }

        return (processModelId, executablePath);
    }

    /// <summary>
    /// Even this handle is refused for some processes — services, the system's own
    /// protected processes — and then there is no handle to read from.
    /// </summary>
    private static SafeFileHandle? OpenLimited(uint processId)
    {
        try
        {
            // PROCESS_QUERY_LIMITED_INFORMATION is the smallest right that still allows the
            // process times, model id and image name to be read.
            return PInvoke.OpenProcess_SafeHandle(
                PROCESS_ACCESS_RIGHTS.PROCESS_QUERY_LIMITED_INFORMATION, false, processId);
        }
        catch (Exception exception) when (exception is COMException or UnauthorizedAccessException)
        {
            return null;
        }
    }

    /// <summary>
    /// The executable's own <c>FileDescription</c> version resource, or an empty string
    /// when it cannot be read.
    /// </summary>
    private static string FileDescription(string executablePath)
    {
        if (executablePath.Length == 0)
        {
            return string.Empty;
        }

        try
        {
            // A file with no version resource gives a null description, which becomes an empty
            // string.
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(executablePath).FileDescription?.Trim() ?? string.Empty;
        }
        catch (Exception exception) when (exception is
            IOException or UnauthorizedAccessException or ArgumentException)
        {
            return string.Empty;
        }
    }

    /// <summary>Whether some visible window on the desktop belongs to the process.</summary>
    private static bool OwnsVisibleWindow(uint processId)
    {
        var found = false;
        // The walk covers only top-level windows, and it stops at the first visible one the
        // process owns.
        _ = PInvoke.EnumWindows((window, _) =>
        {
            PInvoke.GetWindowThreadProcessId(window, out var owner);
            if (owner == processId && PInvoke.IsWindowVisible(window))
            {
                found = true;
                return false;
            }

            return true;
        }, default);

        return found;
    }

    private readonly record struct ProcessFacts(
        string ProcessModelId,
        string Executable,
        string ExecutablePath,
        string Description,
        long CreatedAt);
}
