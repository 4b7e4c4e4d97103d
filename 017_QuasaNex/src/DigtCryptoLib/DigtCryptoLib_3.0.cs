/*
 * Embeds enums and COM interfaces from one type library. Each enum carries the same TypeIdentifier
 * scope GUID plus its full name, so matching embedded copies in other assemblies count as one
 * type. ICertificateStore opens a store and exposes a Certificates collection, which ICertificates
 * walks by Count and index. IPKCS7Message loads, signs and saves a message, with DATA_TYPE and
 * FORMAT choosing the content kind and the encoding. Every member is bound by the DispId it
 * carries.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DigtCryptoLib
{
	[Guid("FD3C0D5A-086B-4466-8362-3AEDFC088043")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.DATA_TYPE")]
	public enum DATA_TYPE
	{
		/// <summary>
		/// The values are explicit and not contiguous (-2, -1, 0, 2, 3, 6), and COM receives the
		/// integer rather than the name, so existing members must keep their numbers.
		/// </summary>
		DT_EMPTY_SIGNED_DATA = -2,
		DT_AUTO_DETECT = -1,
		DT_PLAIN_DATA = 0,
		DT_SIGNED_DATA = 2,
		DT_ENVELOPED_DATA = 3,
		DT_ENCRYPTED_DATA = 6,
	}
	[Guid("7D487DCF-4929-406E-B09D-58D55131A20F")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.FORMAT")]
	public enum FORMAT
	{
		UNKNOWN_TYPE = -1,
		BASE64_TYPE = 0,
		DER_TYPE = 1,
		XML_TYPE = 2,
		HEX_TYPE = 3,
		/// <summary>
		/// BINARY_TYPE has the same value 1 as DER_TYPE, so the two are aliases and ToString on 1
		/// may print either name.
		/// </summary>
		BINARY_TYPE = 1,
		UNICODE_STRING_TYPE = 4,
	}
	[Guid("CFBE733A-8490-4FBE-A677-FAE493AE5E4B")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.TIME_STAMP_TYPE")]
	public enum TIME_STAMP_TYPE
	{
		/// <summary>
		/// The values after NONE are distinct powers of two and can be OR-ed together. The enum has
		/// no [Flags] attribute, so CONTENT | SIGNATURE is 3 and ToString prints "3".
		/// </summary>
		TIME_STAMP_TYPE_NONE = 0,
		TIME_STAMP_TYPE_CONTENT = 1,
		TIME_STAMP_TYPE_SIGNATURE = 2,
		TIME_STAMP_TYPE_ESC = 4,
	}
	[Guid("F121218E-DCE0-4309-997D-6A16C803F706")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.CA_TYPE")]
	public enum CA_TYPE
	{
		CA_TYPE_CMS = 1,
		CA_TYPE_CRYPTO_PRO = 2,
		CA_TYPE_WEB_SERVICE = 4,
	}
	[Guid("40E2BEDD-D153-44B8-845B-6CC8654013AD")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.CERTIFICATE_LIST_TYPE")]
	public enum CERTIFICATE_LIST_TYPE
	{
		CERTIFICATE_LIST_NO_ITEMS = 1,
		CERTIFICATE_LIST_END_ENTITY = 2,
		CERTIFICATE_LIST_CHAIN_EXCEPT_ROOT = 4,
		CERTIFICATE_LIST_WHOLE_CHAIN = 8,
	}
	[Guid("5726976F-5D65-4A0E-8811-3AA12C7D19BD")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.CERTTYPE")]
	public enum CERTTYPE
	{
		CERT_FOR_ENCRYPT = 0,
		CERT_FOR_DECRYPT = 1,
		CERT_FOR_SIGN = 2,
		CERT_SENDER = 3,
	}
	[Guid("847EEB14-3B25-4CAC-B701-211DFF24DB43")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.STORETYPE")]
	public enum STORETYPE
	{
		/// <summary>
		/// UNKNOWN and AUTO_DETECT are both -1. LOCAL_MACHINE_STORE is 0, so default(STORETYPE) is
		/// LOCAL_MACHINE_STORE rather than an unknown marker.
		/// </summary>
		STORE_TYPE_UNKNOWN = -1,
		STORE_TYPE_AUTO_DETECT = -1,
		LOCAL_MACHINE_STORE = 0,
		CURRENT_USER_STORE = 1,
		STORE_TYPE_SYSTEM = 4,
		STORE_TYPE_MEMORY = 8,
		STORE_TYPE_PKCS7 = 16,
		STORE_TYPE_SST = 32,
		STORE_TYPE_PFX = 64,
		STORE_TYPE_ACTIVE_DIRECTORY = 128,
		STORE_TYPE_SMART_CARD = 256,
	}
	[Guid("1B973B9F-3970-49FE-A464-DC00886ECC7B")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.WIZARD_TYPE")]
	public enum WIZARD_TYPE
	{
		/// <summary>
		/// Each wizard kind is a single bit, and the numbering skips from 8 to 64 and then to 1024.
		/// </summary>
		SIGN_WIZARD_TYPE = 1,
		ADD_SIGN_WIZARD_TYPE = 2,
		COSIGN_WIZARD_TYPE = 4,
		CONNECT_KEYCARRIER_WIZARD_TYPE = 8,
		ENCRYPT_WIZARD_TYPE = 64,
		DECRYPT_WIZARD_TYPE = 1024,
		VERIFY_SIGNATURE_WIZARD_TYPE = 2048,
		DECRYPT_VERIFY_SIGNATURE_WIZARD_TYPE = 4096,
		DROP_SIGNATURE_WIZARD_TYPE = 8192,
		VIEW_DOCUMENT_WIZARD_TYPE = 16384,
		OPEN_MANAGERS_WIZARD_TYPE = 32768,
		ADD_SIGN_WIZARD_TYPE_WITH_FILES = 65536,
	}
	[Guid("243CF830-9C2C-4E47-9EF9-2F9FADFCD3B1")]
	[ComImport]
	[TypeIdentifier]
	public interface ICertificate
	{
		[DispId(5)]
		string SerialNumber
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(19)]
		string PublicKeyAlg
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(19)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
	[Guid("50AFC3A5-8F1D-4FD3-8D38-8021187128E1")]
	[ComImport]
	[TypeIdentifier]
	public interface ICertificates
	{
		[DispId(1)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}

		[DispId(2)]
		Certificate this[[In] int lIndex]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[Guid("0440DABC-BFFB-4AF6-9AF9-06FD52B0B5B8")]
	[ComImport]
	[TypeIdentifier]
	public interface IPKCS7Message
	{
		[DispId(1)]
		Profile Profile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		bool Load([In] DATA_TYPE dtType, [In] [MarshalAs(UnmanagedType.BStr)] string bstrSourceURI, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDetachedSourceURI = "");

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void Save([In] DATA_TYPE dtType, [In] FORMAT fFormat, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDestURI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		void Sign();
	}
	[Guid("4D1B7C12-ED0D-44C7-9B07-CEBDA66E6E35")]
	[TypeIdentifier("c1753959-91dc-48d0-8c24-4065f65e60c8", "DigtCryptoLib.PROFILEEXITFORMAT")]
	public enum PROFILEEXITFORMAT
	{
		/// <summary>
		/// These match the numbers of FORMAT.BASE64_TYPE and FORMAT.DER_TYPE, but this is a
		/// separate type, so passing one where the other is expected needs a cast.
		/// </summary>
		BASE64 = 0,
		DER = 1,
	}
	[Guid("4B115A3E-2212-483A-B7AB-8FDE57BE2586")]
	[ComImport]
	[TypeIdentifier]
	public interface ICertificateStore
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void Open([In] STORETYPE stType, [In] [MarshalAs(UnmanagedType.BStr)] string bstrName = "");

		[DispId(6)]
		Certificates Store
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
