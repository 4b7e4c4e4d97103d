/*
 * Declares the part of the CAPICOM certificate COM interface this program calls: reading the
 * thumbprint, asking whether a private key is present, and getting a validity status object.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
// 
// The following binding logic is obtained from CAPICOM 2.1.0.2 SDK Redistributable
// http://www.microsoft.com/downloads/details.aspx?FamilyID=860ee43a-a843-4df1-9120-b2e28a7a4a93&displaylang=en
// 

namespace CAPICOM
{
    [Guid("0BBA0B86-766C-4755-A443-243FF2BD8D29")]
    [ComImport]
    [TypeIdentifier]
    public interface ICertificate
    {
        [DispId(7)]
        string Thumbprint { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; }


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        bool HasPrivateKey();

        /// <summary>
        /// Returns an ICertificateStatus rather than a bool, so the verdict has to be read from
        /// that object's Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICertificateStatus IsValid();

    }
}
