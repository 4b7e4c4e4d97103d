/*
 * Declares two COM interfaces that extend a signer interface chain. ICPSigner5 adds a Certificate
 * property on dispatch id 0, and ICPSigner6 declares it again and adds Options and TSAAddress.
 * Casting a COM object to one of these interfaces queries it by the interface's Guid, so each Guid
 * must match the interface the object implements.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CAPICOM;

namespace CAdESCOM
{
	[Guid("A23B42C3-2D57-4811-9968-674BEA1408F1")]
	[ComImport]
	[TypeIdentifier]
	[DefaultMember("Certificate")]
	public interface ICPSigner5 : ICPSigner4
	{
		[DispId(0)]
		CAPICOM.ICertificate Certificate
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
	[Guid("0FD68D28-1AAB-4AFE-B2C3-DC9CEF7B6BB4")]
	[ComImport]
	[TypeIdentifier]
	[DefaultMember("Certificate")]
	public interface ICPSigner6 : ICPSigner5
	{
		/// <summary>
		/// The new modifier hides the inherited Certificate, so calls through ICPSigner6 bind to
		/// this declaration. Dispatch id 0 is the default member for late-bound callers, which is
		/// why DefaultMember names Certificate.
		/// </summary>
		[DispId(0)]
		new CAPICOM.ICertificate Certificate
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(3)]
		CAPICOM_CERTIFICATE_INCLUDE_OPTION Options
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: In]
			[param: Optional]
			set;
		}

		[DispId(260)]
		string TSAAddress
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(260)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(260)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
