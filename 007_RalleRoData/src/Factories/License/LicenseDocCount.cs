/*
 * Holds a document-limit check result: current count, limits, and flags for met and unlimited.
 */
namespace RalleRo.Data.Factories.License
{
    public class LicenseDocCount
    {
        public bool Meets { get; set; }

        public bool NonLimit { get; set; }

        public int CountDocument { get; set; }

        public int MaxDocument { get; set; }

        public int MaxPriorDocument { get; set; }
    }
}
