// Stands in for CsWin32's generated declarations: Windows.Win32.UI.Accessibility.
using System.Runtime.InteropServices;

namespace Windows.Win32.UI.Accessibility;

[Flags]
internal enum ProviderOptions : int { }

internal enum TreeScope : int { }

internal enum PropertyConditionFlags : int { }

internal enum UIA_PATTERN_ID : int { }

internal enum UIA_PROPERTY_ID : int { }

internal enum UIA_EVENT_ID : int { }

internal enum UIA_CONTROLTYPE_ID : int { }

[ComImport, Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationElement { }

[ComImport, Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationCacheRequest { }

[ComImport, Guid("352FFBA8-0973-437C-A61F-F64CAFD81DF9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationCondition { }

[ComImport, Guid("146C3C17-F12E-4E22-8C27-F894B9B79C69"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationEventHandler { }

[ComImport, Guid("40CD37D4-C756-4B0C-8C6F-BDDFEEB13B50"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationPropertyChangedEventHandler { }

[ComImport, Guid("E81D1B4E-11C5-42F8-9754-E7036C79F054"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationStructureChangedEventHandler { }

[ComImport, Guid("C270F6B5-5C69-4290-9745-7A7F97169468"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationFocusChangedEventHandler { }

[ComImport, Guid("85B94ECD-849D-42B6-B94D-D6DB23FDF5A4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationProxyFactory { }

[ComImport, Guid("D50E472E-B64B-490C-BCA1-D30696F9F289"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationProxyFactoryEntry { }

[ComImport, Guid("09E31E18-872D-4873-93D1-1E541EC133FD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationProxyFactoryMapping { }

[ComImport, Guid("4042C624-389C-4AFC-A630-9DF854A541FC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IUIAutomationTreeWalker
{
    IUIAutomationElement GetParentElement(IUIAutomationElement element);
    IUIAutomationElement GetFirstChildElement(IUIAutomationElement element);
    IUIAutomationElement GetLastChildElement(IUIAutomationElement element);
    IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element);
    IUIAutomationElement GetPreviousSiblingElement(IUIAutomationElement element);
    IUIAutomationElement NormalizeElement(IUIAutomationElement element);
    IUIAutomationElement GetParentElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest);
    IUIAutomationElement GetFirstChildElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest);
    IUIAutomationElement GetLastChildElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest);
    IUIAutomationElement GetNextSiblingElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest);
}
