namespace RENBERIO.QuasaNex.SbisApi
{
    /// <summary>
    /// One certificate in the list sent to СБИС.СписокСертификатовДляАутентификации; the property
    /// names are the JSON names the service reads.
    /// </summary>
    public class CertObject
    {
        public string Отпечаток { get; set; }
        public string ДвоичныеДанные { get; set; }
    }
}
