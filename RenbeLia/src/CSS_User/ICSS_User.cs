/*
 * Declares the host user COM interface, exposing only a read-only Handle at dispatch ID 8, in the
 * shared interop assembly CSS_User that RenbeLia and the host reference alike.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CSS_User
{
    [Guid("CCF4F3DF-678D-415B-A677-00084F2052A3")]
    [ComImport]
    public interface ICSS_User
    {
        [DispId(8)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [DispId(8)] get; }
    }
}
