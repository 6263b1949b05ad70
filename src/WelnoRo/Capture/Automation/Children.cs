using System.Runtime.Versioning;
using Windows.Win32.UI.Accessibility;
using WelnoRo.Capture.Interop;

namespace WelnoRo.Capture.Automation;

/// <summary>
/// Walks the children of an element with a tree walker, building the cache for each,
/// one at a time. Every element handed out is kept and released when the walk is
/// disposed; the walk ends at the first missing sibling.
/// </summary>
[SupportedOSPlatform("windows10.0.17763.0")]
internal sealed class Children(
    IUIAutomationTreeWalker walker,
    IUIAutomationCacheRequest cache,
    IUIAutomationElement parent) : IDisposable
{
    private readonly List<IUIAutomationElement> read = [];
    private bool ended;

    internal IUIAutomationElement? Next()
    {
        if (ended)
        {
            return null;
        }

        // The walk is marked ended before the call, so a null or a throwing call leaves it ended
        // and later calls return null.
        ended = true;
        var element = read.Count == 0
            ? walker.GetFirstChildElementBuildCache(parent, cache)
            : walker.GetNextSiblingElementBuildCache(read[^1], cache);

        if (element == null)
        {
            return null;
        }

        read.Add(element);
        ended = false;
        return element;
    }

    public void Dispose()
    {
        // Disposing releases every element handed out, so callers must not use them after the walk
        // is disposed.
        foreach (var item in read)
        {
            ComLifetime.Release(item);
        }

        read.Clear();
    }
}
