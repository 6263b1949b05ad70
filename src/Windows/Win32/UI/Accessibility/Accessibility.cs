/*
 * Declares the COM interfaces through which managed code uses Active Accessibility and UI
 * Automation. IAccessible is the dual-interface object that is queried with a child id.
 * IRawElementProviderSimple is what a provider exposes. IUIAutomation is the client entry point
 * that yields elements, tree walkers, conditions and cache requests, and registers event handlers.
 * Each interface is a ComImport declaration, so the runtime maps its members to vtable slots
 * strictly in declaration order, turns failing HRESULTs into exceptions and returns the native out
 * value as the method result. ElementFromIAccessible bridges the two models.
 */
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Runtime.Versioning;
using global::Windows.Win32.Foundation;
using global::Windows.Win32.System.Com;
namespace Windows.Win32.UI.Accessibility
{
    /// <include file='UIAutomation.xml' path='doc/member[@name="AutomationElementMode"]/*' />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum AutomationElementMode
    {
        /// <summary>
        /// Elements built with this mode carry only cached properties and patterns and hold no live
        /// reference to the UI, so calls that need the live element fail.
        /// </summary>
        AutomationElementMode_None = 0,
        /// <summary>
        /// Cached elements keep a live reference, so current properties can still be queried beyond
        /// what was cached.
        /// </summary>
        AutomationElementMode_Full = 1,
    }
    /// <include file='UIAutomation.xml' path='doc/member[@name="IAccessible"]/*' />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.Runtime.InteropServices.ComImportAttribute]
    [global::System.Runtime.InteropServices.GuidAttribute("618736E0-3C3D-11CF-810C-00AA00389B71")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    internal interface IAccessible
    {
        /// <summary>
        /// Declaration order fixes slots: a dual interface starts after the three IUnknown and four
        /// IDispatch slots, so this getter is slot 7 and each member takes the next one; inserting,
        /// removing or reordering members sends native calls to the wrong function.
        /// </summary>
        new object accParent
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        new int accChildCount
        {
            get;
        }
        /// <summary>
        /// For a simple-element child the call succeeds with S_FALSE and no object, so the result
        /// is null rather than an exception, and that child is then addressed through varChild on
        /// this object.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object get_accChild([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// varChild is marshaled as a VARIANT: integer 0 (CHILDID_SELF) means the object itself and
        /// a positive integer names a simple child. By COM convention the caller owns the returned
        /// BSTR and must free it.
        /// </summary>
        Windows.Win32.Foundation.BSTR get_accName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        Windows.Win32.Foundation.BSTR get_accValue([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        Windows.Win32.Foundation.BSTR get_accDescription([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// Usually an integer role constant but may be a string for custom roles, so check the type
        /// before casting.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_accRole([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// Holds a bit set of state flags, so test individual bits rather than comparing for
        /// equality.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_accState([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        Windows.Win32.Foundation.BSTR get_accHelp([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// The int result is the help context id; the help file path comes back through
        /// pszHelpFile, and the caller must free it.
        /// </summary>
        unsafe int get_accHelpTopic(Windows.Win32.Foundation.BSTR* pszHelpFile, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        Windows.Win32.Foundation.BSTR get_accKeyboardShortcut([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// Empty when neither the object nor a child has focus, an integer for a focused simple
        /// child, or an object for a focused child object.
        /// </summary>
        new object accFocus
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// May be empty, a single child id or object, or an enumerator object when several children
        /// are selected.
        /// </summary>
        new object accSelection
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        Windows.Win32.Foundation.BSTR get_accDefaultAction([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        void accSelect(int flagsSelect, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// Reports screen coordinates as left, top, width and height, so the right edge is pxLeft +
        /// pcxWidth, for example 100 + 50 = 150.
        /// </summary>
        void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object accNavigate(int navDir, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varStart);
        /// <summary>
        /// Takes screen coordinates and returns empty outside the object, integer 0 on the object
        /// itself, another child id, or a child object.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object accHitTest(int xLeft, int yTop);
        void accDoDefaultAction([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild);
        /// <summary>
        /// The BSTR passed in stays owned by the caller, by the COM rule for input parameters.
        /// </summary>
        void put_accName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild, Windows.Win32.Foundation.BSTR szName);
        void put_accValue([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varChild, Windows.Win32.Foundation.BSTR szValue);
    }
    /// <include file='UIAutomation.xml' path='doc/member[@name="IRawElementProviderSimple"]/*' />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.1.2600")]
    [global::System.Runtime.InteropServices.ComImportAttribute]
    [global::System.Runtime.InteropServices.GuidAttribute("D6DD68D1-86FD-4332-8666-9ABEDEA2D24C")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IRawElementProviderSimple
    {
        /// <summary>
        /// This getter is slot 3, directly after the three IUnknown slots, and the following
        /// members keep declaration order.
        /// </summary>
        ProviderOptions ProviderOptions
        {
            get;
        }
        /// <summary>
        /// A null result means the pattern is not supported, which is a normal outcome and not an
        /// error.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetPatternProvider(UIA_PATTERN_ID patternId);
        /// <summary>
        /// An empty VARIANT tells UI Automation that this provider does not supply the property, so
        /// it falls back to the host provider or a default.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetPropertyValue(UIA_PROPERTY_ID propertyId);
        /// <summary>
        /// Non-null only for providers rooted in a window; the host provider supplies the window's
        /// default properties, and this provider's values take precedence.
        /// </summary>
        IRawElementProviderSimple HostRawElementProvider
        {
            get;
        }

    }
    /// <include file='UIAutomation.xml' path='doc/member[@name="IUIAutomation"]/*' />
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
    [global::System.Runtime.InteropServices.ComImportAttribute]
    [global::System.Runtime.InteropServices.GuidAttribute("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IUIAutomation
    {
        /// <summary>
        /// Tests whether both elements refer to the same piece of UI, which comparing the managed
        /// wrapper references cannot tell.
        /// </summary>
        new Windows.Win32.Foundation.BOOL CompareElements(IUIAutomationElement el1, IUIAutomationElement el2);
        unsafe new Windows.Win32.Foundation.BOOL CompareRuntimeIds(Windows.Win32.System.Com.SAFEARRAY* runtimeId1, Windows.Win32.System.Com.SAFEARRAY* runtimeId2);
        new IUIAutomationElement GetRootElement();
        new IUIAutomationElement ElementFromHandle(Windows.Win32.Foundation.HWND hwnd);
        /// <summary>
        /// System.Drawing.Point is passed by value in place of the native POINT, which works
        /// because both are two 32-bit ints in x, y order.
        /// </summary>
        new IUIAutomationElement ElementFromPoint(global::System.Drawing.Point pt);
        new IUIAutomationElement GetFocusedElement();
        /// <summary>
        /// The BuildCache variants fetch what the cache request names in the same cross-process
        /// call, so later cached reads need no further round trips.
        /// </summary>
        new IUIAutomationElement GetRootElementBuildCache(IUIAutomationCacheRequest cacheRequest);
        new IUIAutomationElement ElementFromHandleBuildCache(Windows.Win32.Foundation.HWND hwnd, IUIAutomationCacheRequest cacheRequest);
        new IUIAutomationElement ElementFromPointBuildCache(global::System.Drawing.Point pt, IUIAutomationCacheRequest cacheRequest);
        new IUIAutomationElement GetFocusedElementBuildCache(IUIAutomationCacheRequest cacheRequest);
        new IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition pCondition);
        new IUIAutomationTreeWalker ControlViewWalker
        {
            get;
        }
        new IUIAutomationTreeWalker ContentViewWalker
        {
            get;
        }
        new IUIAutomationTreeWalker RawViewWalker
        {
            get;
        }
        new IUIAutomationCondition RawViewCondition
        {
            get;
        }
        new IUIAutomationCondition ControlViewCondition
        {
            get;
        }
        new IUIAutomationCondition ContentViewCondition
        {
            get;
        }
        new IUIAutomationCacheRequest CreateCacheRequest();
        new IUIAutomationCondition CreateTrueCondition();
        new IUIAutomationCondition CreateFalseCondition();
        /// <summary>
        /// value is marshaled as a VARIANT and must have the type the property expects, for example
        /// an int for a control-type property.
        /// </summary>
        new IUIAutomationCondition CreatePropertyCondition(UIA_PROPERTY_ID propertyId, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        new IUIAutomationCondition CreatePropertyConditionEx(UIA_PROPERTY_ID propertyId, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object value, PropertyConditionFlags flags);
        new IUIAutomationCondition CreateAndCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        unsafe new IUIAutomationCondition CreateAndConditionFromArray(Windows.Win32.System.Com.SAFEARRAY* conditions);
        /// <summary>
        /// SizeParamIndex = 1 ties the array length to conditionCount, so it must equal
        /// conditions.Length; three conditions with a count of 3 give one And condition over all
        /// three.
        /// </summary>
        new IUIAutomationCondition CreateAndConditionFromNativeArray([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 1)] IUIAutomationCondition[] conditions, int conditionCount);
        new IUIAutomationCondition CreateOrCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        unsafe new IUIAutomationCondition CreateOrConditionFromArray(Windows.Win32.System.Com.SAFEARRAY* conditions);
        new IUIAutomationCondition CreateOrConditionFromNativeArray([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 1)] IUIAutomationCondition[] conditions, int conditionCount);
        new IUIAutomationCondition CreateNotCondition(IUIAutomationCondition condition);
        new void AddAutomationEventHandler(UIA_EVENT_ID eventId, IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationEventHandler handler);
        /// <summary>
        /// Removal needs the same eventId, element and handler object that were registered, or the
        /// handler stays active.
        /// </summary>
        new void RemoveAutomationEventHandler(UIA_EVENT_ID eventId, IUIAutomationElement element, IUIAutomationEventHandler handler);
        /// <summary>
        /// propertyArray must point to propertyCount ids and stay valid for the duration of the
        /// call; the SAFEARRAY overload below takes the same ids as an array object.
        /// </summary>
        unsafe new void AddPropertyChangedEventHandlerNativeArray(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationPropertyChangedEventHandler handler, UIA_PROPERTY_ID* propertyArray, int propertyCount);
        unsafe new void AddPropertyChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationPropertyChangedEventHandler handler, Windows.Win32.System.Com.SAFEARRAY* propertyArray);
        new void RemovePropertyChangedEventHandler(IUIAutomationElement element, IUIAutomationPropertyChangedEventHandler handler);
        new void AddStructureChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationStructureChangedEventHandler handler);
        new void RemoveStructureChangedEventHandler(IUIAutomationElement element, IUIAutomationStructureChangedEventHandler handler);
        new void AddFocusChangedEventHandler(IUIAutomationCacheRequest cacheRequest, IUIAutomationFocusChangedEventHandler handler);
        new void RemoveFocusChangedEventHandler(IUIAutomationFocusChangedEventHandler handler);
        /// <summary>
        /// Drops every handler registered through this object at once, without needing the handler
        /// objects.
        /// </summary>
        new void RemoveAllEventHandlers();
        unsafe new Windows.Win32.System.Com.SAFEARRAY* IntNativeArrayToSafeArray([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 1)] int[] array, int arrayCount);
        /// <summary>
        /// Returns the number of ints written into a new buffer stored through array, and the
        /// caller then owns that buffer.
        /// </summary>
        unsafe new int IntSafeArrayToNativeArray(Windows.Win32.System.Com.SAFEARRAY* intArray, int** array);
        /// <summary>
        /// Packs the RECT into four doubles in left, top, width, height order; left 10, top 20,
        /// right 110, bottom 70 becomes 10, 20, 100, 50.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object RectToVariant(Windows.Win32.Foundation.RECT rc);
        new Windows.Win32.Foundation.RECT VariantToRect([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object @var);
        /// <summary>
        /// Reads the doubles in groups of four and returns how many RECTs it wrote to the new
        /// buffer at rectArray.
        /// </summary>
        unsafe new int SafeArrayToRectNativeArray(Windows.Win32.System.Com.SAFEARRAY* rects, Windows.Win32.Foundation.RECT** rectArray);
        new IUIAutomationProxyFactoryEntry CreateProxyFactoryEntry(IUIAutomationProxyFactory factory);
        new IUIAutomationProxyFactoryMapping ProxyFactoryMapping
        {
            get;
        }
        new Windows.Win32.Foundation.BSTR GetPropertyProgrammaticName(UIA_PROPERTY_ID property);
        new Windows.Win32.Foundation.BSTR GetPatternProgrammaticName(UIA_PATTERN_ID pattern);
        /// <summary>
        /// Both out arrays are created by the call and belong to the caller, which must destroy
        /// them.
        /// </summary>
        unsafe new void PollForPotentialSupportedPatterns(IUIAutomationElement pElement, Windows.Win32.System.Com.SAFEARRAY** patternIds, Windows.Win32.System.Com.SAFEARRAY** patternNames);
        unsafe new void PollForPotentialSupportedProperties(IUIAutomationElement pElement, Windows.Win32.System.Com.SAFEARRAY** propertyIds, Windows.Win32.System.Com.SAFEARRAY** propertyNames);
        /// <summary>
        /// True when value is the sentinel from ReservedNotSupportedValue, meaning the element
        /// lacks the property.
        /// </summary>
        new Windows.Win32.Foundation.BOOL CheckNotSupported([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        new object ReservedNotSupportedValue
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
        }
        new object ReservedMixedAttributeValue
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
        }
        /// <summary>
        /// childId 0 (CHILDID_SELF) wraps the accessible object itself, and a positive id wraps
        /// that simple child.
        /// </summary>
        new IUIAutomationElement ElementFromIAccessible(IAccessible accessible, int childId);
        new IUIAutomationElement ElementFromIAccessibleBuildCache(IAccessible accessible, int childId, IUIAutomationCacheRequest cacheRequest);
    }
}
