/*
 * Carries the year, subject id and correlation value used to select cabinet records.
 */
namespace RalleRo.Data.Factories.CabinetCB
{
    public class CabinetCbCriteria
    {
        public int Year { get; set; }

        public long SubjectId { get; set; }

        public string СorrelationId { get; set; }
    }
}
