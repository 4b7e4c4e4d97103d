/*
 * Declares the base CAPICOM signed-data interface with only its Content string, which the CAdESCOM
 * ICPSignedData chain extends.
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
    [Guid("AE9C454B-FC65-4C10-B130-CD9B45BA948B")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ISignedData
    {
        /// <summary>
        /// Content is the default member (DISPID 0) and is marshalled as a BSTR in both the getter
        /// and the setter.
        /// </summary>
        [DispId(0)]
        string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }

}
