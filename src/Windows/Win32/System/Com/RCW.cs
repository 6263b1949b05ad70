using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Ole;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Com
{
    [Flags]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum IDLFLAGS : ushort
    {
        IDLFLAG_NONE = 0,
        /// <summary>
        /// IDL attribute [in].
        /// </summary>
        IDLFLAG_FIN = 0x1,
        /// <summary>
        /// IDL attribute [out].
        /// </summary>
        IDLFLAG_FOUT = 0x2,
        /// <summary>
        /// IDL attribute [lcid].
        /// </summary>
        IDLFLAG_FLCID = 0x4,
        /// <summary>
        /// IDL attribute [retval].
        /// </summary>
        IDLFLAG_FRETVAL = 0x8
    }

    [ComImport]
    [Guid("00000102-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IEnumMoniker
    {
        [PreserveSig]
        unsafe HRESULT Next(uint celt, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0), Out] IMoniker[] rgelt, [Optional] uint* pceltFetched);
        [PreserveSig]
        HRESULT Skip(uint celt);
        void Reset();
        void Clone(out IEnumMoniker ppenum);
    }

    [ComImport]
    [Guid("00000101-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IEnumString
    {
        [PreserveSig]
        unsafe HRESULT Next(uint celt, PWSTR* rgelt, [Optional] uint* pceltFetched);
        [PreserveSig]
        HRESULT Skip(uint celt);
        void Reset();
        void Clone(out IEnumString ppenum);
    }

    [Flags]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum IMPLTYPEFLAGS : int
    {
        /// <summary>
        /// IMPLTYPEFLAG_FDEFAULT -> 0x1
        /// </summary>
        IMPLTYPEFLAG_FDEFAULT = 1,
        /// <summary>
        /// IMPLTYPEFLAG_FSOURCE -> 0x2
        /// </summary>
        IMPLTYPEFLAG_FSOURCE = 2,
        /// <summary>
        /// IMPLTYPEFLAG_FRESTRICTED -> 0x4
        /// </summary>
        IMPLTYPEFLAG_FRESTRICTED = 4,
        /// <summary>
        /// IMPLTYPEFLAG_FDEFAULTVTABLE -> 0x8
        /// </summary>
        IMPLTYPEFLAG_FDEFAULTVTABLE = 8
    }

    [ComImport]
    [Guid("0000000F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IMoniker : IPersistStream
    {
        unsafe void GetClassID(Guid* pClassID);
        [PreserveSig]
        HRESULT IsDirty();
        void Load(IStream pStm);
        void Save(IStream pStm, BOOL fClearDirty);
        void GetSizeMax(out ulong pcbSize);
        unsafe void BindToObject(IBindCtx pbc, [Optional] IMoniker pmkToLeft, Guid* riidResult, [MarshalAs(UnmanagedType.IUnknown)] out object ppvResult);
        unsafe void BindToStorage(IBindCtx pbc, [Optional] IMoniker pmkToLeft, Guid* riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObj);
        void Reduce(IBindCtx pbc, uint dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced);
        void ComposeWith(IMoniker pmkRight, BOOL fOnlyIfNotGeneric, out IMoniker ppmkComposite);
        void Enum(BOOL fForward, out IEnumMoniker ppenumMoniker);
        [PreserveSig]
        HRESULT IsEqual(IMoniker pmkOtherMoniker);
        void Hash(out uint pdwHash);
        void IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning);
        unsafe void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, FILETIME* pFileTime);
        void Inverse(out IMoniker ppmk);
        void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix);
        void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath);
        unsafe void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, PWSTR* ppszDisplayName);
        void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, PWSTR pszDisplayName, out uint pchEaten, out IMoniker ppmkOut);
        void IsSystemMoniker(out uint pdwMksys);
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum INVOKEKIND : int
    {
        /// <summary>
        /// INVOKE_FUNC -> 0x1
        /// </summary>
        INVOKE_FUNC = 1,
        /// <summary>
        /// INVOKE_PROPERTYGET -> 0x2
        /// </summary>
        INVOKE_PROPERTYGET = 2,
        /// <summary>
        /// INVOKE_PROPERTYPUT -> 0x4
        /// </summary>
        INVOKE_PROPERTYPUT = 4,
        /// <summary>
        /// INVOKE_PROPERTYPUTREF -> 0x8
        /// </summary>
        INVOKE_PROPERTYPUTREF = 8
    }

    [ComImport]
    [Guid("0000010C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IPersist
    {
        unsafe void GetClassID(Guid* pClassID);
    }

    [ComImport]
    [Guid("00000109-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IPersistStream : IPersist
    {
        unsafe void GetClassID(Guid* pClassID);
        [PreserveSig]
        HRESULT IsDirty();
        void Load(IStream pStm);
        void Save(IStream pStm, BOOL fClearDirty);
        void GetSizeMax(out ulong pcbSize);
    }

    [ComImport]
    [Guid("00000010-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IRunningObjectTable
    {
        void Register(ROT_FLAGS grfFlags, [MarshalAs(UnmanagedType.IUnknown)] object punkObject, IMoniker pmkObjectName, out uint pdwRegister);
        void Revoke(uint dwRegister);
        void IsRunning(IMoniker pmkObjectName);
        void GetObject(IMoniker pmkObjectName, [MarshalAs(UnmanagedType.IUnknown)] out object ppunkObject);
        unsafe void NoteChangeTime(uint dwRegister, FILETIME* pfiletime);
        unsafe void GetTimeOfLastChange(IMoniker pmkObjectName, FILETIME* pfiletime);
        void EnumRunning(out IEnumMoniker ppenumMoniker);
    }

    [ComImport]
    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface ISequentialStream
    {
        [PreserveSig]
        unsafe HRESULT Read(void* pv, uint cb, [Optional] uint* pcbRead);
        [PreserveSig]
        unsafe HRESULT Write(void* pv, uint cb, [Optional] uint* pcbWritten);
    }

    [ComImport]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    [SupportedOSPlatform("windows5.0")]
    internal interface IStream : ISequentialStream
    {
        [PreserveSig]
        unsafe HRESULT Read(void* pv, uint cb, [Optional] uint* pcbRead);
        [PreserveSig]
        unsafe HRESULT Write(void* pv, uint cb, [Optional] uint* pcbWritten);
        unsafe void Seek(long dlibMove, SeekOrigin dwOrigin, [Optional] ulong* plibNewPosition);
        void SetSize(ulong libNewSize);
        unsafe void CopyTo(IStream pstm, ulong cb, [Optional] ulong* pcbRead, [Optional] ulong* pcbWritten);
        void Commit([MarshalAs(UnmanagedType.U4)] STGC grfCommitFlags);
        void Revert();
        void LockRegion(ulong libOffset, ulong cb, [MarshalAs(UnmanagedType.U4)] LOCKTYPE dwLockType);
        void UnlockRegion(ulong libOffset, ulong cb, uint dwLockType);
        unsafe void Stat(STATSTG* pstatstg, [MarshalAs(UnmanagedType.U4)] STATFLAG grfStatFlag);
        void Clone(out IStream ppstm);
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum LOCKTYPE : int
    {
        /// <summary>
        /// LOCK_WRITE -> 0x1
        /// </summary>
        LOCK_WRITE = 1,
        /// <summary>
        /// LOCK_EXCLUSIVE -> 0x2
        /// </summary>
        LOCK_EXCLUSIVE = 2,
        /// <summary>
        /// LOCK_ONLYONCE -> 0x4
        /// </summary>
        LOCK_ONLYONCE = 4
    }

    [Flags]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum ROT_FLAGS : uint
    {
        /// <summary>
        /// ROTFLAGS_REGISTRATIONKEEPSALIVE -> 0x1
        /// </summary>
        ROTFLAGS_REGISTRATIONKEEPSALIVE = 1,
        /// <summary>
        /// ROTFLAGS_ALLOWANYCLIENT -> 0x2
        /// </summary>
        ROTFLAGS_ALLOWANYCLIENT = 2
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct SAFEARRAYBOUND
    {
        internal uint cElements;
        internal int lLbound;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum STATFLAG : int
    {
        STATFLAG_DEFAULT = 0,
        STATFLAG_NONAME = 1,
        STATFLAG_NOOPEN = 2
    }

    [Flags]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum STGC : int
    {
        STGC_DEFAULT = 0,
        STGC_OVERWRITE = 1,
        STGC_ONLYIFCURRENT = 2,
        STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4,
        STGC_CONSOLIDATE = 8
    }

    [Flags]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum STGM : uint
    {
        STGM_DIRECT = 0,
        STGM_TRANSACTED = 0x00010000,
        STGM_SIMPLE = 0x08000000,
        STGM_READ = 0x00000000,
        STGM_WRITE = 0x00000001,
        STGM_READWRITE = 0x00000002,
        STGM_SHARE_DENY_NONE = 0x00000040,
        STGM_SHARE_DENY_READ = 0x00000030,
        STGM_SHARE_DENY_WRITE = 0x00000020,
        STGM_SHARE_EXCLUSIVE = 0x00000010,
        STGM_PRIORITY = 0x00040000,
        STGM_DELETEONRELEASE = 0x04000000,
        STGM_NOSCRATCH = 0x00100000,
        STGM_CREATE = 0x00001000,
        STGM_CONVERT = 0x00020000,
        STGM_FAILIFTHERE = 0x00000000,
        STGM_NOSNAPSHOT = 0x00200000,
        STGM_DIRECT_SWMR = 0x00400000
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum SYSKIND : int
    {
        SYS_WIN16 = 0,
        SYS_WIN32 = 1,
        SYS_MAC = 2,
        SYS_WIN64 = 3
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct TLIBATTR
    {
        internal Guid guid;
        internal uint lcid;
        internal SYSKIND syskind;
        internal ushort wMajorVerNum;
        internal ushort wMinorVerNum;
        internal ushort wLibFlags;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct TYPEATTR
    {
        internal Guid guid;
        internal uint lcid;
        internal uint dwReserved;
        internal int memidConstructor;
        internal int memidDestructor;
        internal PWSTR lpstrSchema;
        internal uint cbSizeInstance;
        internal TYPEKIND typekind;
        internal ushort cFuncs;
        internal ushort cVars;
        internal ushort cImplTypes;
        internal ushort cbSizeVft;
        internal ushort cbAlignment;
        internal ushort wTypeFlags;
        internal ushort wMajorVerNum;
        internal ushort wMinorVerNum;
        internal TYPEDESC tdescAlias;
        internal IDLDESC idldescType;
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct TYPEDESC
    {
        internal TYPEDESC._Anonymous_e__Union Anonymous;
        internal VARENUM vt;
        [StructLayout(LayoutKind.Explicit)]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
        internal struct _Anonymous_e__Union
        {
            [FieldOffset(0)]
            internal unsafe TYPEDESC* lptdesc;
            [FieldOffset(0)]
            internal unsafe ARRAYDESC* lpadesc;
            [FieldOffset(0)]
            internal uint hreftype;
        }
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum TYPEKIND : int
    {
        TKIND_ENUM = 0,
        TKIND_RECORD = 1,
        TKIND_MODULE = 2,
        TKIND_INTERFACE = 3,
        TKIND_DISPATCH = 4,
        TKIND_COCLASS = 5,
        TKIND_ALIAS = 6,
        TKIND_UNION = 7,
        TKIND_MAX = 8
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal struct VARDESC_unmanaged
    {
        internal int memid;
        internal PWSTR lpstrSchema;
        internal VARDESC_unmanaged._Anonymous_e__Union_unmanaged Anonymous;
        internal ELEMDESC_unmanaged elemdescVar;
        internal VARFLAGS wVarFlags;
        internal VARKIND varkind;
        [StructLayout(LayoutKind.Explicit)]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
        internal struct _Anonymous_e__Union_unmanaged
        {
            [FieldOffset(0)]
            internal uint oInst;
            [FieldOffset(0)]
            internal unsafe VARIANT_unmanaged* lpvarValue;
        }
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum VARFLAGS : ushort
    {
        /// <summary>
        /// VARFLAG_FREADONLY -> 0x1
        /// </summary>
        VARFLAG_FREADONLY = 1,
        /// <summary>
        /// VARFLAG_FSOURCE -> 0x2
        /// </summary>
        VARFLAG_FSOURCE = 2,
        /// <summary>
        /// VARFLAG_FBINDABLE -> 0x4
        /// </summary>
        VARFLAG_FBINDABLE = 4,
        /// <summary>
        /// VARFLAG_FREQUESTEDIT -> 0x8
        /// </summary>
        VARFLAG_FREQUESTEDIT = 8,
        /// <summary>
        /// VARFLAG_FDISPLAYBIND -> 0x10
        /// </summary>
        VARFLAG_FDISPLAYBIND = 16,
        /// <summary>
        /// VARFLAG_FDEFAULTBIND -> 0x20
        /// </summary>
        VARFLAG_FDEFAULTBIND = 32,
        /// <summary>
        /// VARFLAG_FHIDDEN -> 0x40
        /// </summary>
        VARFLAG_FHIDDEN = 64,
        /// <summary>
        /// VARFLAG_FRESTRICTED -> 0x80
        /// </summary>
        VARFLAG_FRESTRICTED = 128,
        /// <summary>
        /// VARFLAG_FDEFAULTCOLLELEM -> 0x100
        /// </summary>
        VARFLAG_FDEFAULTCOLLELEM = 256,
        /// <summary>
        /// VARFLAG_FUIDEFAULT -> 0x200
        /// </summary>
        VARFLAG_FUIDEFAULT = 512,
        /// <summary>
        /// VARFLAG_FNONBROWSABLE -> 0x400
        /// </summary>
        VARFLAG_FNONBROWSABLE = 1024,
        /// <summary>
        /// VARFLAG_FREPLACEABLE -> 0x800
        /// </summary>
        VARFLAG_FREPLACEABLE = 2048,
        /// <summary>
        /// VARFLAG_FIMMEDIATEBIND -> 0x1000
        /// </summary>
        VARFLAG_FIMMEDIATEBIND = 4096
    }

    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.333+1404ffd3a1.RR")]
    internal enum VARKIND : int
    {
        VAR_PERINSTANCE = 0,
        VAR_STATIC = 1,
        VAR_CONST = 2,
        VAR_DISPATCH = 3
    }
}
