/*
 * Declares the host's encounter COM interface in the shared interop assembly CSS_Encounter, which
 * RenbeLia and the host reference alike (no embedded TypeIdentifier copy: the compiler hides such
 * types from other assemblies, and Mono has no type equivalence). Each call reaches the host
 * object through the dispatch ID listed on the member.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CSS_Encounter
{
    [Guid("34B70871-AA05-4B23-8499-AF39F3D836BF")]
    [ComImport]
    
    public interface ICSS_Encounter
    {
        /// <summary>
        /// DispIds need not run in order, but each must match the host's ID for that member,
        /// because a wrong ID calls a different member or fails.
        /// </summary>
        [DispId(6)]
        string ProviderName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(6)] get; }

        [DispId(7)]
        int Provider { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(7)] get; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        bool Prepare([In] TxOptionFlags SelectionFlag);

        [DispId(13)]
        bool Prepared { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(13)] get; }

        [DispId(14)]
        string VisitStr { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(14)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(14)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Handle can be both read and written here, while the user interface exposes its Handle as
        /// read-only.
        /// </summary>
        [DispId(15)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(15)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(15)] [param: In] set; }
    }
}
