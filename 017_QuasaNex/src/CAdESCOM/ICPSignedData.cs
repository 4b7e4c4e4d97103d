/*
 * Declares the CAdESCOM signed-data interfaces ICPSignedData to ICPSignedData6, each extending the
 * previous one and each redeclaring Content. ICPSignedData6 adds CAdES signing, verification and
 * enhancement plus a content-encoding property. The three enums below supply the numbers these
 * methods take for signature type, content encoding and output encoding.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CAPICOM;

namespace CAdESCOM
{
    [Guid("3CE3D3E5-0815-4CCE-BAA6-F058A0EFF643")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData : ISignedData
    {
        /// <summary>
        /// Each interface in the chain hides the inherited Content under the same DISPID 0, so
        /// whichever version the caller holds binds to its own declaration.
        /// </summary>
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }


    [Guid("7CEE3429-9E4F-44F4-B640-BB902786C811")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData2 : ICPSignedData
    {
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }


    [Guid("782964D8-94BF-4C1D-A6CF-FA9360E5C54F")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData3 : ICPSignedData2
    {
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }


    [Guid("42A8CA34-7BF4-48EB-958A-20A6BD26BC42")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData4 : ICPSignedData3
    {
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }


    [Guid("16801082-CB55-455B-8BE1-8F25303EDAC9")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData5 : ICPSignedData4
    {
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }


    [Guid("16801082-CB55-455B-8BE1-8F25303EDACA")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Content")]
    public interface ICPSignedData6 : ICPSignedData5
    {
        [DispId(0)] new string Content { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Signer travels as a VARIANT (UnmanagedType.Struct) and is Optional, so it may be left
        /// out; with the remaining defaults, SignCades(signer) asks for CADESCOM_CADES_DEFAULT, an
        /// attached signature (bDetached false) and Base64 output, returned as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(258)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SignCades([MarshalAs(UnmanagedType.Struct), In, Optional] object Signer, [In]
        CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, [In]
        bool bDetached = false, [In]
        CAPICOM_ENCODING_TYPE EncodingType = CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);

        /// <summary>
        /// Returns nothing: under COM interop, a failing HRESULT from the object is raised as an
        /// exception, so any failure it reports reaches the caller as a throw. bDetached defaults
        /// to false here too, as in SignCades.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(260)]
        void VerifyCades([In, MarshalAs(UnmanagedType.BStr)] string SignedMessage, [In]
        CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, [In]
        bool bDetached = false);

        /// <summary>
        /// CadesType takes a value from CADESCOM_CADES_TYPE, and EncodingType sets the encoding of
        /// the returned string, Base64 by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(261)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string EnhanceCades([In]
        CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, [In, MarshalAs(UnmanagedType.BStr)]
        string TSAAddress = "", [In]
        CAPICOM_ENCODING_TYPE EncodingType = CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);

        /// <summary>
        /// Declared without MarshalAs, so the value crosses the COM boundary as the plain integer 0
        /// or 1 of CADESCOM_CONTENT_ENCODING_TYPE.
        /// </summary>
        [DispId(262)]
        CADESCOM_CONTENT_ENCODING_TYPE ContentEncoding { [MethodImpl(MethodImplOptions.InternalCall), DispId(262)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(262)] [param: In] set; }

    }


    /// <summary>
    /// These numbers are passed straight to the COM object and are not consecutive; for example,
    /// CADESCOM_CADES_T is 5 and CADESCOM_CADES_A is 221, so a new entry must copy the library's
    /// value rather than continue from the last one.
    /// </summary>
    [TypeIdentifier("e00b169c-ae7f-45d5-9c56-672e2b8942e0", "CAdESCOM.CADESCOM_CADES_TYPE")]
    public enum CADESCOM_CADES_TYPE
    {
        CADESCOM_CADES_DEFAULT = 0,
        CADESCOM_CADES_BES = 1,
        CADESCOM_CADES_T = 5,
        CADESCOM_CADES_X_LONG_TYPE_1 = 93,
        CADESCOM_CADES_A = 221,
        CADESCOM_PKCS7_TYPE = 65535
    }

    [TypeIdentifier("e00b169c-ae7f-45d5-9c56-672e2b8942e0", "CAdESCOM.CADESCOM_CONTENT_ENCODING_TYPE")]
    public enum CADESCOM_CONTENT_ENCODING_TYPE
    {
        CADESCOM_STRING_TO_UCS2LE = 0,
        CADESCOM_BASE64_TO_BINARY = 1
    }

    /// <summary>
    /// Although named like a CAPICOM type, this enum's identifier points to the CAdESCOM type
    /// library; ANY is -1, so the underlying type must stay a signed int.
    /// </summary>
    [TypeIdentifier("e00b169c-ae7f-45d5-9c56-672e2b8942e0", "CAdESCOM.CAPICOM_ENCODING_TYPE")]
    public enum CAPICOM_ENCODING_TYPE
    {
        CAPICOM_ENCODE_BASE64 = 0,
        CAPICOM_ENCODE_BINARY = 1,
        CAPICOM_ENCODE_ANY = -1
    }

}
