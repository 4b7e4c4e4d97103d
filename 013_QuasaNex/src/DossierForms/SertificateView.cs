/*
 * Parses the signature bytes as CMS and gives each certificate found one text block (owner,
 * issuer, serial number, and the validity bounds in local time), with the blocks separated by a
 * blank line.
 */
using System.Linq;
using QuasaNex.Core.Crypto;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.DossierForms
{
    /// <summary>The certificates of a signature file (who signed, serial, validity), shown as text.</summary>
    public class SertificateView : TextView
    {
        public SertificateView(byte[] sign)
            : base("Сертификат электронной подписи", string.Join("\r\n\r\n", CryptoHelper.GetSignatureInfo(CryptoHelper.GetCms(sign)).Select(s =>
                $"Владелец: {s.SubjectString}\r\nИздатель: {s.IssuerString}\r\nСерийный номер: {s.CertSerial}\r\n" +
                $"Действителен с {s.CertBeginDate.ToLocalTime():dd.MM.yyyy HH:mm:ss} до {s.CertEndDate.ToLocalTime():dd.MM.yyyy HH:mm:ss}"))) { }
    }
}
