/*
 * Extends ISigner as the next CAPICOM signer version while still exposing only the certificate
 * property.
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
    [Guid("625B1F55-C720-41D6-9ECF-BA59F9B85F17")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ISigner2 : ISigner
    {
        /// <summary>
        /// Redeclared with new so that calls made through an ISigner2 reference bind to this
        /// interface's own DISPID 0 member instead of the hidden base one.
        /// </summary>
        [DispId(0)]
        new ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }
}
