/*
 * Embeds two enums and the ITSPProfile COM interface from a time-stamp client type library, with
 * both enums sharing one TypeIdentifier scope GUID. ITSPProfile is a set of read-write settings
 * bound by DispId. They cover nonce use, the TSA address, TSA and proxy authentication, the hash
 * algorithm and whether to request the TSA certificate.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DigtTSPClientLib
{
	[Guid("466BBE4A-CE27-4344-A28E-9372310D6EF8")]
	[TypeIdentifier("17ffd115-6659-4390-86c7-a574fff6b4f8", "DigtTSPClientLib.HASH_ALGORITHM")]
	public enum HASH_ALGORITHM
	{
		/// <summary>
		/// The values run from 0 to 6 with no gaps and name single choices, not bit flags. These
		/// numbers are what crosses to COM, so members must not be renumbered.
		/// </summary>
		HASH_ALGORITHM_SHA1 = 0,
		HASH_ALGORITHM_MD2 = 1,
		HASH_ALGORITHM_MD4 = 2,
		HASH_ALGORITHM_MD5 = 3,
		HASH_ALGORITHM_GOST3411 = 4,
		HASH_ALGORITHM_GOST3411_12_256 = 5,
		HASH_ALGORITHM_GOST3411_12_512 = 6,
	}
	[Guid("C094F224-65AB-4EF6-BEFF-2BDA440D892E")]
	[TypeIdentifier("17ffd115-6659-4390-86c7-a574fff6b4f8", "DigtTSPClientLib.TSP_AUTH_TYPE")]
	public enum TSP_AUTH_TYPE
	{
		TSP_AUTH_TYPE_ANONYMOUS = 0,
		TSP_AUTH_TYPE_BASIC = 1,
		TSP_AUTH_TYPE_DIGEST = 2,
		TSP_AUTH_TYPE_NTLM = 3,
		TSP_AUTH_TYPE_NEGOTIATE = 4,
	}
	[Guid("B90D1FDC-E249-4525-829B-DB24A0C532E7")]
	[ComImport]
	[TypeIdentifier]
	public interface ITSPProfile
	{
		[DispId(2)]
		bool UseNonce
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: In]
			set;
		}

		[DispId(3)]
		string TSAAddress
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// TSAAuthType and ProxyAuthType use the same enum, so the TSA server and the proxy can
		/// each be given a different scheme.
		/// </summary>
		[DispId(4)]
		TSP_AUTH_TYPE TSAAuthType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: In]
			set;
		}

		[DispId(8)]
		TSP_AUTH_TYPE ProxyAuthType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[param: In]
			set;
		}

		[DispId(14)]
		HASH_ALGORITHM HashAlg
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			[param: In]
			set;
		}

		[DispId(15)]
		bool RequestTSACertificate
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(15)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(15)]
			[param: In]
			set;
		}
	}
}
