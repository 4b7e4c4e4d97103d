/*
 * Declares the CAPICOM certificate collection as an enumerable COM interface, so the certificates
 * a store exposes can be walked with foreach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    [Guid("68646716-BDA0-4046-AB82-4444BC93B84A")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public interface ICertificates : IEnumerable
    {

        /// <summary>
        /// DISPID -4 is the standard COM enumerator slot; the custom marshaler wraps the returned
        /// IEnumVARIANT as a .NET IEnumerator, and each item arrives typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler,
            MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }
}
