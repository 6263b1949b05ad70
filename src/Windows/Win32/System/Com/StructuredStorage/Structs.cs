using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices.ComTypes;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com.StructuredStorage
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct BSTRBLOB
    {
        internal uint cbSize;
        internal unsafe byte* pData;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CABOOL
    {
        internal uint cElems;
        internal unsafe VARIANT_BOOL* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CABSTR
    {
        internal uint cElems;
        internal unsafe BSTR* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CABSTRBLOB
    {
        internal uint cElems;
        internal unsafe BSTRBLOB* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAC
    {
        internal uint cElems;
        internal PSTR pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CACLIPDATA
    {
        internal uint cElems;
        internal unsafe CLIPDATA* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CACLSID
    {
        internal uint cElems;
        internal unsafe Guid* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CACY
    {
        internal uint cElems;
        internal unsafe CY* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CADATE
    {
        internal uint cElems;
        internal unsafe double* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CADBL
    {
        internal uint cElems;
        internal unsafe double* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAFILETIME
    {
        internal uint cElems;
        internal unsafe FILETIME* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAFLT
    {
        internal uint cElems;
        internal unsafe float* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAH
    {
        internal uint cElems;
        internal unsafe long* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAI
    {
        internal uint cElems;
        internal unsafe short* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAL
    {
        internal uint cElems;
        internal unsafe int* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CALPSTR
    {
        internal uint cElems;
        internal unsafe PSTR* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CALPWSTR
    {
        internal uint cElems;
        internal unsafe PWSTR* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAPROPVARIANT_unmanaged
    {
        internal uint cElems;
        internal unsafe PROPVARIANT_unmanaged* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CASCODE
    {
        internal uint cElems;
        internal unsafe int* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAUB
    {
        internal uint cElems;
        internal unsafe byte* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAUH
    {
        internal uint cElems;
        internal unsafe ulong* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAUI
    {
        internal uint cElems;
        internal unsafe ushort* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CAUL
    {
        internal uint cElems;
        internal unsafe uint* pElems;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct CLIPDATA
    {
        internal uint cbSize;
        internal int ulClipFmt;
        internal unsafe byte* pClipData;
    }
}
