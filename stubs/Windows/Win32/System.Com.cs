// Stands in for CsWin32's generated declarations: Windows.Win32.System.Com, .Ole, .Variant and .Com.StructuredStorage.
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Windows.Win32.System.Com
{
    internal struct CY { internal long int64; }

    internal struct IUnknown { }

    internal struct IDispatch_unmanaged { }

    internal struct SAFEARRAY { }

    internal struct ELEMDESC_unmanaged
    {
        internal TYPEDESC tdesc;
        internal _Anonymous_e__Union Anonymous;

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Anonymous_e__Union
        {
            [FieldOffset(0)] internal ComTypes.IDLDESC idldesc;
            [FieldOffset(0)] internal ComTypes.PARAMDESC paramdesc;
        }
    }
}

namespace Windows.Win32.System.Ole
{
    internal struct ARRAYDESC { }

    internal struct IRecordInfo_unmanaged { }
}

namespace Windows.Win32.System.Variant
{
    internal enum VARENUM : ushort { }
}

namespace Windows.Win32.System.Com.StructuredStorage
{
    using Windows.Win32.System.Variant;

    internal struct PROPVARIANT
    {
        internal VARENUM vt;
        internal ushort wReserved1, wReserved2, wReserved3;
        internal nint Anonymous, Anonymous2;
    }

    internal struct PROPVARIANT_unmanaged { }
}

namespace Windows.Win32
{
    using Windows.Win32.Foundation;
    using Windows.Win32.System.Com.StructuredStorage;

    internal static unsafe partial class PInvoke
    {
        [DllImport("OLE32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void CoTaskMemFree(void* pv);

        [DllImport("OLE32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HRESULT PropVariantClear(ref PROPVARIANT pvar);
    }
}
