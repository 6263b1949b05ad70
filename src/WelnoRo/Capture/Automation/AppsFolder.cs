using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.Shell;
using WelnoRo.Capture.Interop;

namespace WelnoRo.Capture.Automation;

/// <summary>
/// The machine's own directory of the apps it can show, as Explorer lists it:
/// <c>shell:AppsFolder</c>. Each entry is read for its display name, its parsing
/// name, its link target and, when asked for, its icon.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal static class AppsFolder
{
    /// <summary>The edge, in pixels, of the icons drawn for the entries.</summary>
    internal const int Side = 48;

    private const string FolderPrefix = "shell:AppsFolder\\";

    /// <summary>
    /// Reads the folder on a shell thread and renders the report of its entries.
    /// </summary>
    internal static string Report(bool icons)
    {
        // An empty list is the fallback when the read on the shell thread fails.
        var entries = OnShellThread(() => Read(icons), new List<AppsFolderItem>());
        return InstalledApps.Report(entries, icons);
    }

    /// <summary>
    /// Runs the read on a single-threaded apartment thread and waits for it. The read
    /// is guarded, so the thread's entry point never throws; on failure the fallback
    /// is the answer.
    /// </summary>
    internal static T OnShellThread<T>(Func<T> read, T fallback)
    {
        var answer = fallback;
        // Shell enumeration and image factories need an STA thread; the caller is blocked until
        // the join, so the answer is read only after the thread has written it.
        var thread = new Thread(() => answer = ShellReads.Guarded(read, fallback));
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        return answer;
    }

    internal static unsafe List<AppsFolderItem> Read(bool icons)
    {
        IShellItem? folder = null;
        object? opaque = null;
        try
        {
            if (PInvoke.SHGetKnownFolderItem(
                PInvoke.FOLDERID_AppsFolder,
                KNOWN_FOLDER_FLAG.KF_FLAG_DEFAULT,
                null,
                out folder).Failed || folder is null)
            {
                return [];
            }

            var listing = PInvoke.BHID_EnumItems;
            var shellItems = typeof(IEnumShellItems).GUID;
            folder.BindToHandler(null, &listing, &shellItems, out opaque);
            if (opaque is not IEnumShellItems entries)
            {
                // The handler is not the enumerator that was asked for; there is
                // nothing to read.
                return [];
            }

            // The one-slot array is cleared after each fetch, so an item handed on is never held
            // by the array too.
            var next = new IShellItem[1];
            return ShellReads.Each<IShellItem, AppsFolderItem>(
                () =>
                {
                    uint fetched = 0;
                    entries.Next(1, next, &fetched);
                    // A fetched count of 0 marks the end of the enumeration; null ends Each.
                    var handed = fetched == 0 ? null : next[0];
                    next[0] = null;
                    return handed;
                },
                item => Entry(item, icons),
                ComLifetime.Release);
        }
        catch (Exception exception) when (ShellReads.Survivable(exception))
        {
            return [];
        }
        finally
        {
            // The enumerator and the folder are released on every path, including the early
            // returns.
            ComLifetime.Release(opaque);
            ComLifetime.Release(folder);
        }
    }

    /// <summary>
    /// The icon of the item with the given parsing name, drawn by the shell's image
    /// factory at <see cref="Side"/> and encoded as PNG, or null when it cannot be had.
    /// </summary>
    internal static byte[]? Icon(string parsingName)
    {
        if (parsingName.Length == 0)
        {
            return null;
        }

        IShellItemImageFactory? factory = null;
        try
        {
            // "The windows version of HRESULT is returned, not throwing exceptions."
            var result = PInvoke.SHCreateItemFromParsingName(
                parsingName, null, out factory);
            return result.Failed || factory is null ? null : Draw(factory);
        }
        catch (Exception exception) when (ShellReads.Survivable(exception))
        {
            return null;
        }
        finally
        {
            ComLifetime.Release(factory);
        }
    }

    /// <summary>The AppsFolder parsing name of an app id, or an empty string for none.</summary>
    internal static string ParsingNameOf(string appId)
    {
        // For example, the app id "A!B" becomes "shell:AppsFolder\A!B".
        return appId.Length == 0 ? string.Empty : FolderPrefix + appId;
    }

    private static AppsFolderItem Entry(IShellItem item, bool icons)
    {
        var name = DisplayName(
            item, SIGDN.SIGDN_NORMALDISPLAY);
        var parsingName = DisplayName(
            item, SIGDN.SIGDN_PARENTRELATIVEPARSING);

        // Links are reported and not followed.
        var linkTarget = item is IShellItem2 item2 ? LinkTarget(item2) : null;

        // Icons are drawn only when asked for, because drawing is the costly part of each entry.
        var artwork = icons && item is IShellItemImageFactory factory ? Draw(factory) : null;
        return new AppsFolderItem(name, parsingName, linkTarget, artwork);
    }

    private static unsafe string DisplayName(
        IShellItem item, SIGDN form)
    {
        PWSTR text = default;
        try
        {
            item.GetDisplayName(form, &text);
            return text.Value == null ? string.Empty : text.ToString();
        }
        catch (Exception exception) when (ShellReads.Survivable(exception))
        {
            // One entry's failing path says nothing about the rest.
            return string.Empty;
        }
        finally
        {
            // GetDisplayName on a rejected path hands back a null string: free only
            // allocations that exist.
            if (text.Value != null)
            {
                PInvoke.CoTaskMemFree(text.Value);
            }
        }
    }

    /// <summary>
    /// <c>PKEY_Link_TargetParsingPath</c>'s string, read through <c>GetString</c>, or
    /// null when the item has none.
    /// </summary>
    private static unsafe string? LinkTarget(IShellItem2 item)
    {
        var key = PInvoke.PKEY_Link_TargetParsingPath;
        PWSTR text = default;
        try
        {
            item.GetString(&key, &text);
            return text.Value == null ? null : text.ToString();
        }
        catch (Exception exception) when (ShellReads.Survivable(exception))
        {
            // A property this item faults on is a fault for that item alone.
            return null;
        }
        finally
        {
            if (text.Value != null)
            {
                PInvoke.CoTaskMemFree(text.Value);
            }
        }
    }

    /// <summary>
    /// <c>GetImage</c>'s bitmap may be in any format, so the copy asks for 32-bit
    /// top-down BGRA, which Windows converts to regardless of source, and the
    /// premultiplied pixels are encoded as PNG.
    /// </summary>
    private static unsafe byte[]? Draw(IShellItemImageFactory factory)
    {
        HBITMAP bitmap = default;
        HDC screen = default;
        try
        {
            // SIIGBF_ICONONLY asks for the icon rather than a thumbnail of the content.
            factory.GetImage(new SIZE { cx = Side, cy = Side }, SIIGBF.SIIGBF_ICONONLY, &bitmap);
            var header = new BITMAPINFO
            {
                bmiHeader =
                {
                    biSize = (uint)sizeof(BITMAPINFOHEADER),
                    biWidth = Side,
                    biHeight = -Side,
                    biPlanes = 1,
                    biBitCount = 32,
                    biCompression = PInvoke.BI_RGB
                }
            };
            // 48 x 48 pixels x 4 bytes per pixel is 9216 bytes.
            var pixels = new byte[Side * Side * 4];
            screen = PInvoke.GetDC(HWND.Null);
            fixed (byte* destination = pixels)
            {
                // Anything other than all 48 rows copied counts as a failed draw.
                if (PInvoke.GetDIBits(screen, bitmap, 0, Side, destination, &header, DIB_USAGE.DIB_RGB_COLORS)
                    != Side)
                {
                    return null;
                }
            }

            return Png.Encode(Side, Side, Png.FromPremultipliedBgra(pixels));
        }
        catch (Exception exception) when (ShellReads.Survivable(exception))
        {
            return null;
        }
        finally
        {
            if (!screen.IsNull) PInvoke.ReleaseDC(HWND.Null, screen);
            // The screen DC and the bitmap are freed on every path, including a failed copy.
            if (!bitmap.IsNull) PInvoke.DeleteObject(bitmap);
        }
    }
}
