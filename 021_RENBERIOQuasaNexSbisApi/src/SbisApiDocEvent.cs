/*
 * Plain data holder for one document event; every property is settable and starts out null.
 */
namespace RENBERIO.QuasaNex.SbisApi
{
    public class SbisApiDocEvent
    {
        public string SbisDocId { get; set; }
        public string CounteragentInn { get; set; }
        public string CounteragentKpp { get; set; }
        public string OrgInn { get; set; }
        public string OrgKpp { get; set; }
        /// <summary>
        /// Nullable, so an absent time stays null instead of defaulting to DateTime.MinValue.
        /// </summary>
        public System.DateTime? EventDateTime { get; set; }
        public string EventId { get; set; }
    }
}
