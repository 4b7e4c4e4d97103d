/*
 * Reversibly scrambles strings into Base64 and back. Shuffle prepends ten random characters,
 * encodes the text as UTF-16, runs a byte-wise XOR whose key is chained through each ciphertext
 * byte, and Base64-encodes the result. Unshuffle reverses the same steps and strips the prefix.
 * Because the key depends on earlier bytes, the random prefix changes every following byte, so
 * equal inputs usually give different outputs.
 */
using System;
using System.Text;

namespace QuasaNex.Core.Crypto
{
	public class CryptoShuffle
	{
		/// <summary>
		/// Prefix length in characters; Unshuffle must strip the same count.
		/// </summary>
		private const int ImitoLength = 10;

		private const ushort KeyBegin = 55665;

		private const ushort Key1 = 52845;

		private const ushort Key2 = 22719;

		private static string GetRandomImitoString(int length)
		{
			char[] array = new char[length];
			Random random = new Random(Environment.TickCount);
			for (int i = 0; i < length; i++)
			{
				array[i] = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZйцукенгшщзхъфывапролджэячсмитьбюЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮ0123456789"[random.Next(0, "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZйцукенгшщзхъфывапролджэячсмитьбюЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮ0123456789".Length)];
			}
			return new string(array);
		}

		public string Shuffle(string plainText)
		{
			try
			{
				if (string.IsNullOrEmpty(plainText))
				{
					return string.Empty;
				}
				plainText = GetRandomImitoString(10) + plainText;
				byte[] array = Encoding.Unicode.GetBytes(plainText);
				EncodeData(array);
				return Convert.ToBase64String(array);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		private void EncodeData(byte[] plain)
		{
			// The first byte is XORed with the high byte of 55665, which is 217. The ushort cast
			// keeps the key update within 16 bits.
			ushort num = 55665;
			for (int i = 0; i < plain.Length; i++)
			{
				byte value = Convert.ToByte(plain[i] ^ Convert.ToByte(num >> 8));
				// The key advances with the ciphertext byte just produced. DecodeData advances
				// with the same byte, so the two stay in step.
				num = (ushort)((value + num) * 52845 + 22719);
				plain[i] = value;
			}
		}

		public string Unshuffle(string cipherText)
		{
			try
			{
				if (string.IsNullOrEmpty(cipherText))
				{
					return string.Empty;
				}
				byte[] array = Convert.FromBase64String(cipherText);
				DecodeData(array);
				string @string = Encoding.Unicode.GetString(array);
				// Input that decodes to ten characters or fewer holds only prefix, so it yields an
				// empty string. Bad Base64 also gives an empty string, through the catch.
				if (string.IsNullOrEmpty(@string) || @string.Length <= 10)
				{
					return string.Empty;
				}
				return @string.Substring(10);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		private void DecodeData(byte[] cipher)
		{
			ushort num = 55665;
			for (int i = 0; i < cipher.Length; i++)
			{
				byte value = Convert.ToByte(cipher[i] ^ Convert.ToByte(num >> 8));
				// Uses the incoming ciphertext byte, before it is overwritten, to match the key
				// sequence of EncodeData.
				num = (ushort)((cipher[i] + num) * 52845 + 22719);
				cipher[i] = value;
			}
		}
	}
}
