/*
 * Creates a detached CMS signature over a byte array with a given certificate, identifying the
 * signer by issuer and serial number. Errors are shown to the user in a message box, and the
 * method then returns an empty array instead of throwing.
 */
using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace QuasaNex.Core.Crypto
{
	public class SignLocal
	{
		public static byte[] SignByCertificate(byte[] fileForSign, X509Certificate2 x509)
		{
			byte[] result = new byte[0];
			try
			{
				SignedCms signedCms = new SignedCms(new ContentInfo(fileForSign), detached: true);
				CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, x509);
				// silent false lets the platform prompt the user, for example for a key container
				// password, while signing.
				signedCms.ComputeSignature(signer, silent: false);
				result = signedCms.Encode();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка подписания файла", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return result;
		}
	}
}
