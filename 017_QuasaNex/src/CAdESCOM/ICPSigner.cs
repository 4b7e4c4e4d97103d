/*
 * Declares the CAdESCOM signer interfaces ICPSigner to ICPSigner4, each extending the previous one
 * and, through it, the CAPICOM ISigner2, while exposing only the certificate as the default
 * member.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CAPICOM;

namespace CAdESCOM
{
    [Guid("771BEF1E-3857-4769-9B4B-0F04903230F4")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ICPSigner : ISigner2
    {
        /// <summary>
        /// Redeclared with new at DISPID 0 so that the getter and setter bind through ICPSigner;
        /// ICPSigner2 to ICPSigner4 repeat the same pattern. The type is written as
        /// CAPICOM.ICertificate so these signers use the same certificate interface as the CAPICOM
        /// declarations.
        /// </summary>
        [DispId(0)]
        new CAPICOM.ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }



    [Guid("AF1E9D40-68D6-4B25-800D-6F8CBDF13392")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ICPSigner2 : ICPSigner
    {
        [DispId(0)]
        new CAPICOM.ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }



    [Guid("0696D6A9-013A-4A64-8BA5-71727D0D1C4F")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ICPSigner3 : ICPSigner2
    {
        [DispId(0)]
        new CAPICOM.ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }



    [Guid("893B73A2-FC0D-4781-87E5-CD93BF02AC19")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificate")]
    public interface ICPSigner4 : ICPSigner3
    {
        /// <summary>
        /// ICPSigner4 is the most derived signer declared here; through inheritance, it can be used
        /// wherever an ISigner is expected.
        /// </summary>
        [DispId(0)] new CAPICOM.ICertificate Certificate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }

}
