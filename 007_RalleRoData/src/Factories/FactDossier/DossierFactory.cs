/*
 * Dossier operations over ScanFlowRow that read and write no storage. Each returns a fixed result,
 * namely 0, a new empty row, false or a new empty list, and UpdateDossier does nothing.
 */
using QuasaNex.Domain.Items.Dossier;

namespace RalleRo.Data.Factories.FactDossier
{
    public class DossierFactory
    {
        public int SetDossier(ScanFlowRow row)
        {
            return 0;
        }

        public ScanFlowRow GetDossier(int id)
        {
            var row = new ScanFlowRow
            {
            };
            return row;
        }

        public void UpdateDossier(ScanFlowRow dossierRow)
        {
        }

        public bool RemoveDossier(int dossierId)
        {
            return false;
        }

        public ScanFlowList FetchList( )
        {
            var scanFlowList = new ScanFlowList();

            return scanFlowList;
        }
    }
}
