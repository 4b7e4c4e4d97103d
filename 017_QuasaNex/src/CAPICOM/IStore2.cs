/*
 * Adds the second CAPICOM store interface between IStore and IStore3, repeating only the
 * Certificates getter.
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
    [Guid("4DA6ABC4-BDCD-4317-B650-262075B93A9C")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificates")]
    public interface IStore2 : IStore
    {
        /// <summary>
        /// Hides IStore.Certificates with the same DISPID 0, so a reference typed as IStore2
        /// reaches its own declaration.
        /// </summary>
        [DispId(0)] new ICertificates Certificates { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
