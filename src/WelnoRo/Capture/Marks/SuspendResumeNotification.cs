using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Power;
using Windows.Win32.UI.WindowsAndMessaging;

namespace WelnoRo.Capture.Marks;

/// <summary>
/// Registers for machine suspend and resume, whose callback runs on a system
/// thread rather than a window's message loop. The instance is reached
/// through a GC handle passed as the callback's context.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed partial class SuspendResumeNotification : IDisposable
{
    private readonly Action onSuspend, onResume;
    private GCHandle self;
    private unsafe void* registration;

    private SuspendResumeNotification(Action onSuspend, Action onResume)
    {
        this.onSuspend = onSuspend;
        this.onResume = onResume;
    }

    /// <summary>
    /// Registers the callbacks; null, with the Win32 error, when the registration fails.
    /// </summary>
    internal static unsafe SuspendResumeNotification? Register(Action onSuspend, Action onResume, out uint error)
    {
        var made = new SuspendResumeNotification(onSuspend, onResume);
        made.self = GCHandle.Alloc(made);
        var parameters = new DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
        {
            Callback = &Deliver,
            Context = (void*)GCHandle.ToIntPtr(made.self),
        };
        void* registration;
        error = (uint)PInvoke.PowerRegisterSuspendResumeNotification(
            REGISTER_NOTIFICATION_FLAGS.DEVICE_NOTIFY_CALLBACK, (HANDLE)(nint)(&parameters), &registration);
        if (error != 0)
        {
            made.self.Free();
            return null;
        }
        made.registration = registration;
        return made;
    }

    /// <summary>
    /// Called from native code on a system thread; the context is the GCHandle pointer of the
    /// instance.
    /// </summary>
    [UnmanagedCallersOnly]
    private static unsafe uint Deliver(void* context, uint kind, void* setting)
    {
        // A freed or mismatched handle yields no target and the notification is ignored.
        if (context == null || GCHandle.FromIntPtr((nint)context).Target is not SuspendResumeNotification target)
            return 0;

        switch (kind)
        {
            case PInvoke.PBT_APMSUSPEND: target.onSuspend(); break;
            // Both resume kinds give the same edge, so one resume can report twice.
            case PInvoke.PBT_APMRESUMEAUTOMATIC or PInvoke.PBT_APMRESUMESUSPEND: target.onResume(); break;
        }
        return 0;
    }

    public unsafe void Dispose()
    {
        // Unregistered before the handle is freed, so no callback can arrive with a stale context.
        if (registration != null)
        {
            _ = PInvoke.PowerUnregisterSuspendResumeNotification((HPOWERNOTIFY)(nint)registration);
            registration = null;
        }
        if (self.IsAllocated) self.Free();
    }
}
