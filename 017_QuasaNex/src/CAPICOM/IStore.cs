/*
 * Declares the base CAPICOM certificate store interface, reduced to reading its certificate
 * collection.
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
    [Guid("E860EF75-1B63-4254-AF47-960DAA3DD337")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificates")]
    public interface IStore
    {
        /// <summary>
        /// Read-only default member (DISPID 0) that returns the store's certificates as an
        /// enumerable ICertificates.
        /// </summary>
        [DispId(0)]
        ICertificates Certificates { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

}
