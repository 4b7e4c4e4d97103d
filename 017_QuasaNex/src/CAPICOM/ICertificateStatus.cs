/*
 * Declares the CAPICOM status object that ICertificate.IsValid returns, reduced to its Boolean
 * Result.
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
    [Guid("AB769053-6D38-49D4-86EF-5FA85ED3AF27")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Result")]
    public interface ICertificateStatus
    {
        /// <summary>
        /// DISPID 0 is the COM default value, which matches DefaultMember, so a late-bound read of
        /// the object itself yields Result.
        /// </summary>
        [DispId(0)]
        bool Result { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; }
    }

}
