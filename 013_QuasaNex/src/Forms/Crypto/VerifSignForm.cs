using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using GostCryptography.Pkcs;
using QuasaNex.Core.Crypto;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms.Crypto
{
    /// <summary>Checks a detached signature against the signed file and shows the result with the signers' certificates.</summary>
    public class VerifSignForm : TextView
    {
        public VerifSignForm(string signName, byte[] sign, string fileName, byte[] data)
            : base("Проверка электронной подписи", Report(signName, sign, fileName, data)) { }

        public static void VerifyDetachedSign(string signName, byte[] sign, string fileName, byte[] data)
            => new VerifSignForm(signName, sign, fileName, data).ShowDialog();

        private static string Report(string signName, byte[] sign, string fileName, byte[] data)
        {
            var head = $"Файл: {fileName}\r\nПодпись: {signName}\r\n\r\n";
            try
            {
                var cms = new GostSignedCms(new ContentInfo(data ?? new byte[1]), true);
                cms.Decode(SignFilesHelperDecode(sign));
                return head + string.Join("\r\n\r\n", CryptoHelper.GetSignatureInfo(cms).Select(s =>
                    $"{s.VerifyStatus}\r\nДата подписи: {s.CreateDateTime}\r\nВладелец: {s.SubjectString}\r\nИздатель: {s.IssuerString}\r\n" +
                    $"Серийный номер: {s.CertSerial}\r\nСертификат действителен с {s.CertBeginDate.ToLocalTime():dd.MM.yyyy} до {s.CertEndDate.ToLocalTime():dd.MM.yyyy}"));
            }
            catch (Exception ex)
            {
                return head + "Подпись не верна: " + ex.Message;
            }
        }

        private static byte[] SignFilesHelperDecode(byte[] sign) => CryptoHelper.ConvertBase64ToBytes(sign) ?? sign;
    }
}
