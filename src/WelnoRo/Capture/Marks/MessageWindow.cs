using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace WelnoRo.Capture.Marks;

/// <summary>
/// A message-only window and the thread it lives on. Window-message
/// notifications reach only the window that registered for them, on the
/// thread that owns it, so registrations and unregistrations are posted here
/// and the window's messages are offered to the handlers added to it.
/// </summary>
internal sealed partial class MessageWindow : IDisposable
{
    /// <summary>
    /// Returns true to claim the message; result then becomes the window procedure's return value.
    /// </summary>
    internal delegate bool Handler(uint message, WPARAM wParam, LPARAM lParam, out nint result);

    /// <summary>
    /// Private message numbers in the WM_APP range, so they cannot collide with system messages.
    /// </summary>
    private const uint RunQueuedWork = 0x8001, StopLoop = 0x8002;
    /// <summary>
    /// -3 is HWND_MESSAGE, which makes the window message-only: it receives posted messages but is
    /// never shown or enumerated.
    /// </summary>
    private static readonly unsafe HWND MessageOnlyParent = new((void*)(nint)(-3));
    /// <summary>
    /// Kept in a static field so the delegate handed to native code is never collected while the
    /// window class uses it.
    /// </summary>
    private static readonly WNDPROC Procedure = WindowProcedure;
    /// <summary>
    /// Maps window handles to instances so the static procedure can find the state for a message.
    /// </summary>
    private static readonly ConcurrentDictionary<nint, MessageWindow> Windows = new();

    private readonly List<Handler> handlers = [];
    private readonly ConcurrentQueue<Action> queue = new();
    private readonly TaskCompletionSource<Exception?> ready = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly Thread thread;
    /// <summary>
    /// The process id keeps the class name distinct from other instances of the tool running in
    /// other processes.
    /// </summary>
    private readonly string className = $"WelnoRoCaptureMessageWindow.{Environment.ProcessId}";
    private HWND window;
    private ushort registeredClass;
    private bool disposed;

    private MessageWindow()
    {
        thread = new Thread(Pump) { Name = "welnoro-capture messages", IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
    }

    /// <summary>Creates the window on its own thread and waits until it is ready.</summary>
    internal static MessageWindow Start()
    {
        var window = new MessageWindow();
        window.thread.Start();
        var failure = window.ready.Task.GetAwaiter().GetResult();
        if (failure != null) { window.Dispose(); throw failure; }
        return window;
    }

    internal HWND Handle => window;

    /// <summary>Adds a consumer of this window's messages; the first to claim a message wins it.</summary>
    internal void AddHandler(Handler handler)
    {
        lock (handlers) handlers.Add(handler);
    }

    internal void RemoveHandler(Handler handler)
    {
        lock (handlers) handlers.Remove(handler);
    }

    internal int HandlerCount
    {
        get { lock (handlers) return handlers.Count; }
    }

    /// <summary>Runs <paramref name="work"/> on the thread that owns the window's messages.</summary>
    internal void Post(Action work)
    {
        // After dispose the window may be gone, so work is dropped rather than queued where
        // nothing would run it.
        if (disposed) return;
        queue.Enqueue(work);
        // One posted message drains the whole queue, so extra posts that find it empty are
        // harmless.
        _ = PInvoke.PostMessage(window, RunQueuedWork, default, default);
    }

    /// <summary>Blocks until everything posted before this has run.</summary>
    internal void Wait()
    {
        if (disposed) return;
        var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Post(() => done.TrySetResult());
        // Waits at most 5 s; on timeout the caller continues with whatever state the posted work
        // has reached.
        done.Task.Wait(TimeSpan.FromSeconds(5));
    }

    /// <summary>The window thread's body: the window is made, its messages pumped until
    /// WM_QUIT, and then it is destroyed and its class unregistered.</summary>
    private unsafe void Pump()
    {
        try
        {
            fixed (char* name = className)
            {
                var windowClass = new WNDCLASSEXW
                {
                    cbSize = (uint)sizeof(WNDCLASSEXW),
                    lpfnWndProc = Marshal.GetFunctionPointerForDelegate(Procedure),
                    lpszClassName = name,
                };
                registeredClass = PInvoke.RegisterClassEx(in windowClass);
            }
            if (registeredClass == 0) throw new Win32Exception(Marshal.GetLastWin32Error());
            window = PInvoke.CreateWindowEx(0, className, string.Empty, 0, 0, 0, 0, 0, MessageOnlyParent, default, default, null);
            if (window.IsNull) throw new Win32Exception(Marshal.GetLastWin32Error());
            Windows[(nint)window.Value] = this;
            ready.TrySetResult(null);
            // GetMessage gives 0 for WM_QUIT and -1 for a failure; both end the loop.
            while (PInvoke.GetMessage(out var message, HWND.Null, 0, 0).Value > 0)
            {
                _ = PInvoke.TranslateMessage(in message);
                _ = PInvoke.DispatchMessage(in message);
            }
        }
        catch (Win32Exception failure)
        {
            ready.TrySetResult(failure);
        }
        finally
        {
            if (!window.IsNull)
            {
                Windows.TryRemove((nint)window.Value, out _);
                _ = PInvoke.DestroyWindow(window);
            }
            if (registeredClass != 0) _ = PInvoke.UnregisterClass(className, default);
        }
    }

    private static unsafe LRESULT WindowProcedure(HWND window, uint message, WPARAM wParam, LPARAM lParam)
    {
        if (Windows.TryGetValue((nint)window.Value, out var state) && state != null)
        {
            if (message == RunQueuedWork)
            {
                while (state.queue.TryDequeue(out var work)) work();
                return new LRESULT(0);
            }
            if (message == StopLoop)
            {
                PInvoke.PostQuitMessage(0);
                return new LRESULT(0);
            }

            Handler[] offered;
            // Copied under the lock so handlers can be added or removed, even by a handler, while
            // messages are dispatched.
            lock (state.handlers) offered = [.. state.handlers];
            foreach (var handler in offered)
                if (handler(message, wParam, lParam, out var claimed))
                    return new LRESULT(claimed);
        }
        return PInvoke.DefWindowProc(window, message, wParam, lParam);
    }

    public void Dispose()
    {
        if (disposed) return;
        disposed = true;
        // The loop is ended from its own thread via PostQuitMessage; Join waits at most 5 s.
        if (!window.IsNull) _ = PInvoke.PostMessage(window, StopLoop, default, default);
        if (thread.IsAlive) thread.Join(TimeSpan.FromSeconds(5));
    }
}
