/*
 * Declares the base CAPICOM signer interface, whose only member here is the certificate it
 * carries; ISigner2 and the CAdESCOM ICPSigner chain build on it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
// 
// The following binding logic is obtained from CAPICOM 2.1.0.2 SDK Redistributable
// http://www.microsoft.com/downloads/details.aspx?FamilyID=860ee43a-a843-4df1-9120-b2e28a7a4a93&displaylang=en
// 

namespace CAPICOM
{
    [Guid("51017B88-1913-49AD-82BE-6BB7C417DCF2")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ISigner
    {
        /// <summary>
        /// Both accessors pass the certificate as a COM interface pointer under DISPID 0, the
        /// default member.
        /// </summary>
        [DispId(0)]
        ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }
}
