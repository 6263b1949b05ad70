/*
 * Mirrors the native VARIANT layout as a plain value type, so code can read and write a tagged COM
 * value directly in memory. A 2-byte type tag and three reserved words form an 8-byte header, and
 * a union at offset 8 holds the payload that the tag selects. A decimal can instead overlay the
 * whole structure from offset 0. Nothing here checks the tag, so callers must read vt first and
 * then touch only the member it names, and must set vt to match whatever member they write.
 */
using global::System.Diagnostics;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;
using global::Windows.Win32.System.Com;
namespace Windows.Win32.System.Variant
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct VARIANT_unmanaged
    {
        /// <summary>
        /// Every access goes through this field, for example v.Anonymous.Anonymous.vt for the tag
        /// and v.Anonymous.Anonymous.Anonymous.lVal for a 4-byte integer payload.
        /// </summary>
        internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged Anonymous;
        /// <summary>
        /// Explicit layout puts the header struct and decVal both at offset 0, so the size is the
        /// larger of the two: 16 bytes in a 32-bit process and 24 in a 64-bit one, where the header
        /// plus the two-pointer record payload exceeds the 16-byte decimal.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
        internal struct _Anonymous_e__Union_unmanaged
        {
            [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
            internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged Anonymous;
            /// <summary>
            /// Overlays the tag and the reserved words, so storing a decimal overwrites vt; write
            /// decVal first and set vt afterwards, or the tag is lost.
            /// </summary>
            [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
            internal Windows.Win32.Foundation.DECIMAL decVal;
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
            internal struct _Anonymous_e__Struct_unmanaged
            {
                /// <summary>
                /// Selects which union member below is valid; when the by-reference flag is
                /// combined with a base type, the matching pointer member (such as plVal for a
                /// 4-byte integer) is valid instead of the value member.
                /// </summary>
                internal Windows.Win32.System.Variant.VARENUM vt;
                /// <summary>
                /// The reserved words pad the header so the payload starts at offset 8; while
                /// decVal is in use they hold part of the decimal.
                /// </summary>
                internal ushort wReserved1;
                internal ushort wReserved2;
                internal ushort wReserved3;
                internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged._Anonymous_e__Union_unmanaged Anonymous;
                /// <summary>
                /// Every member starts at offset 0, so the union is as wide as its largest member:
                /// 8 bytes in a 32-bit process, where long, double and the record pair all take 8,
                /// and 16 in a 64-bit one, where the two record pointers take 16.
                /// </summary>
                [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
                [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
                internal struct _Anonymous_e__Union_unmanaged
                {
                    /// <summary>
                    /// Writing a narrower member leaves the higher bytes as they were: if llVal
                    /// held 0x100 and bVal is then set to 5, llVal reads 0x105 on a little-endian
                    /// machine, so zero the union before storing a small value if a wider read may
                    /// follow.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal long llVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal int lVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal byte bVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal short iVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal float fltVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal double dblVal;
                    /// <summary>
                    /// VARIANT_BOOL stores true as -1 (all bits set) and false as 0, so a 1 copied
                    /// in from a C-style BOOL is not the canonical true.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.Foundation.VARIANT_BOOL boolVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.Foundation.VARIANT_BOOL __OBSOLETE__VARIANT_BOOL;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal int scode;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.System.Com.CY cyVal;
                    /// <summary>
                    /// The whole part of the double counts days and the fraction is the time of
                    /// day; DateTime.FromOADate and ToOADate convert it.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal double date;
                    /// <summary>
                    /// A BSTR, interface pointer or SAFEARRAY stored by value belongs to the
                    /// VARIANT, and VariantClear frees or releases it; a bitwise copy of this
                    /// struct duplicates that ownership, so only one copy may be cleared.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.Foundation.BSTR bstrVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.IUnknown* punkVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.IDispatch_unmanaged* pdispVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.SAFEARRAY* parray;
                    /// <summary>
                    /// The p-prefixed members are by-reference forms that point at storage owned
                    /// elsewhere: VariantClear does not free the target, and the pointee must
                    /// outlive every use of this value.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe byte* pbVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe short* piVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe int* plVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe long* pllVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe float* pfltVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe double* pdblVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.Foundation.VARIANT_BOOL* pboolVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.Foundation.VARIANT_BOOL* __OBSOLETE__VARIANT_PBOOL;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe int* pscode;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.CY* pcyVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe double* pdate;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.Foundation.BSTR* pbstrVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.IUnknown** ppunkVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.IDispatch_unmanaged** ppdispVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.System.Com.SAFEARRAY** pparray;
                    /// <summary>
                    /// Points to another VARIANT, so a reader must follow it and then read that
                    /// value's own tag.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe VARIANT_unmanaged* pvarVal;
                    /// <summary>
                    /// Untyped view of the same pointer slot, useful for copying or null-checking
                    /// any by-reference payload without first decoding vt.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe void* byref;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.Foundation.CHAR cVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal ushort uiVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal uint ulVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal ulong ullVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal int intVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal uint uintVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe Windows.Win32.Foundation.DECIMAL* pdecVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal Windows.Win32.Foundation.PSTR pcVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe ushort* puiVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe uint* pulVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe ulong* pullVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe int* pintVal;
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal unsafe uint* puintVal;
                    /// <summary>
                    /// The record payload is two consecutive pointers, and it is the only union
                    /// member wider than one pointer.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
                    internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged Anonymous;
                    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
                    internal struct _Anonymous_e__Struct_unmanaged
                    {
                        internal unsafe void* pvRecord;
                        /// <summary>
                        /// Describes the type of pvRecord and is needed to copy or free it, so both
                        /// fields must be set together.
                        /// </summary>
                        internal unsafe Windows.Win32.System.Ole.IRecordInfo_unmanaged* pRecInfo;
                    }
                }
            }
        }
    }
}
