using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Power;
using Windows.Win32.System.SystemServices;
using WindowsAndMessaging = Windows.Win32.UI.WindowsAndMessaging;

namespace WelnoRo.Capture.Marks;

/// <summary>
/// Watches the monitor's display power state and the active power scheme's
/// monitor timeouts, on the message loop the window lives on so notifications
/// deliver there too. The registrations are released explicitly on dispose.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class DisplayStateReader : IDisposable
{
    private readonly MessageWindow messages;
    private readonly object gate = new();
    private HPOWERNOTIFY registration, schemeRegistration;
    private MONITOR_DISPLAY_STATE state = MONITOR_DISPLAY_STATE.PowerMonitorOn;
    private TimeSpan? timeoutOnMains, timeoutOnBattery;
    private bool disposed;

    private DisplayStateReader(MessageWindow messages) => this.messages = messages;

    /// <summary>
    /// Registers for display-state and power-scheme changes on the window's thread and reads the
    /// scheme's timeouts once; returns null, with the Win32 error, when the display registration
    /// fails.
    /// </summary>
    internal static unsafe DisplayStateReader? Start(MessageWindow messages, out uint error)
    {
        var reader = new DisplayStateReader(messages);
        uint failure = 0;
        // The handler is added before registering so the first display-state message, which can
        // arrive right after registration, is not missed.
        messages.AddHandler(reader.Handle);
        messages.Post(() =>
        {
            var monitor = PInvoke.GUID_CONSOLE_DISPLAY_STATE;
            reader.registration = PInvoke.RegisterPowerSettingNotification(
                (HANDLE)(nint)messages.Handle.Value, &monitor, WindowsAndMessaging.REGISTER_NOTIFICATION_FLAGS.DEVICE_NOTIFY_WINDOW_HANDLE);
            if (reader.registration.IsNull) { failure = (uint)Marshal.GetLastWin32Error(); return; }
            var scheme = PInvoke.GUID_POWERSCHEME_PERSONALITY;
            reader.schemeRegistration = PInvoke.RegisterPowerSettingNotification(
                (HANDLE)(nint)messages.Handle.Value, &scheme, WindowsAndMessaging.REGISTER_NOTIFICATION_FLAGS.DEVICE_NOTIFY_WINDOW_HANDLE);
        });
        // The registration runs on the window thread, so the result is only read after Wait has
        // let the posted work finish.
        messages.Wait();
        error = failure;
        // A failed scheme registration alone is not fatal; timeouts are then read only here at
        // start.
        if (reader.registration.IsNull) { reader.Dispose(); return null; }
        reader.ReadScheme();
        return reader;
    }

    /// <summary>The monitor is still on although the idle time has passed the plan's monitor timeout.</summary>
    internal bool HeldAwake(TimeSpan idle, TimeSpan sampleInterval)
    {
        MONITOR_DISPLAY_STATE current;
        TimeSpan? threshold;
        lock (gate)
        {
            current = state;
            // The battery check is made at call time, so a plug or unplug between scheme reads
            // picks the right timeout.
            threshold = OnBattery() ? timeoutOnBattery : timeoutOnMains;
        }
        if (current != MONITOR_DISPLAY_STATE.PowerMonitorOn) return false;

        // A timeout of zero means the plan never turns the monitor off.
        return threshold is { Ticks: > 0 } && idle > threshold.Value + sampleInterval;
    }

    private unsafe bool Handle(uint message, WPARAM wParam, LPARAM lParam, out nint result)
    {
        result = 0;
        if (message != PInvoke.WM_POWERBROADCAST) return false;
        if (wParam.Value != PInvoke.PBT_POWERSETTINGCHANGE) return false;

        var setting = (POWERBROADCAST_SETTING*)lParam.Value;
        // Data holds the MONITOR_DISPLAY_STATE value as its first byte; shorter payloads are left
        // unclaimed.
        if (setting == null) return false;
        if (setting->PowerSetting == PInvoke.GUID_CONSOLE_DISPLAY_STATE && setting->DataLength >= 4)
        {
            lock (gate) state = (MONITOR_DISPLAY_STATE)setting->Data[0];
            result = 1;
            return true;
        }
        if (setting->PowerSetting == PInvoke.GUID_POWERSCHEME_PERSONALITY)
        {
            ReadScheme();
            result = 1;
            return true;
        }
        return false;
    }

    private unsafe void ReadScheme()
    {
        // The scheme GUID is allocated by the system and has to be freed with LocalFree, which the
        // finally block does.
        var error = PInvoke.PowerGetActiveScheme((SafeHandle?)null, out var scheme);
        if (error != WIN32_ERROR.ERROR_SUCCESS || scheme == null) return;
        try
        {
            var activeScheme = *scheme;
            var video = PInvoke.GUID_VIDEO_SUBGROUP;
            var timeout = PInvoke.GUID_VIDEO_POWERDOWN_TIMEOUT;
            // A failed read leaves that timeout null, which HeldAwake treats as no threshold.
            TimeSpan? ac = PInvoke.PowerReadACValueIndex(
                ((SafeHandle?)null)!, activeScheme, video, timeout, out var seconds) != WIN32_ERROR.ERROR_SUCCESS
                    ? null
                    : TimeSpan.FromSeconds(seconds);
            TimeSpan? dc = PInvoke.PowerReadDCValueIndex(
                ((SafeHandle?)null)!, activeScheme, video, timeout, out var dcSeconds) != WIN32_ERROR.ERROR_SUCCESS
                    ? null
                    : TimeSpan.FromSeconds(dcSeconds);
            lock (gate) { timeoutOnMains = ac; timeoutOnBattery = dc; }
        }
        finally
        {
            PInvoke.LocalFree((HLOCAL)(nint)scheme);
        }
    }

    private static bool OnBattery()
    {
        // ACLineStatus 0 means offline; unknown status (255) counts as mains.
        return PInvoke.GetSystemPowerStatus(out var status) && status.ACLineStatus == 0;
    }

    public void Dispose()
    {
        if (disposed) return;
        disposed = true;
        messages.RemoveHandler(Handle);
        // Nothing was registered, so there is no need to post to the window thread.
        if (registration.IsNull && schemeRegistration.IsNull) return;
        // Unregistering runs on the window thread, the same one that registered.
        messages.Post(() =>
        {
            if (!registration.IsNull)
            {
                _ = PInvoke.UnregisterPowerSettingNotification(registration);
                registration = HPOWERNOTIFY.Null;
            }
            if (!schemeRegistration.IsNull)
            {
                _ = PInvoke.UnregisterPowerSettingNotification(schemeRegistration);
                schemeRegistration = HPOWERNOTIFY.Null;
            }
        });
        messages.Wait();
    }
}
