/*
 * Deletes a set of stored documents, each through the factory that matches its flow type. Each
 * successful deletion is logged as a user action. A summary text with the removed and failed
 * counts is returned.
 */
using System.Collections.Generic;
using RalleRo.Data.Factories.CabinetCB;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Sbis;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.UserActivity.Logger;

namespace QuasaNex.DocumentOperation
{
    public class DocOperation
    {
        /// <summary>
        /// Удаление документов из хранилища
        /// </summary>
        public string RemoveDocuments(Dictionary<long, (FlowType, string)> toDelete)
        {
            // Each key is a document id. Item1 picks the factory and Item2 is the text written to
            // the action log. A flow type with no case here is counted neither as removed nor as
            // failed.
            int removedCount = 0;
            int failedCount = 0;
            foreach (KeyValuePair<long, (FlowType, string)> item in toDelete)
            {
                switch (item.Value.Item1)
                {
                    case FlowType.Scan:
                        if (new ScanFlowFactory().RemoveScanFlow(item.Key))
                        {
                            // The action is logged only after the removal returned true.
                            UserActionLogger.Obj.Write(UserActionType.DeleteDocument, item.Value.Item2);
                            removedCount++;
                        }
                        else
                        {
                            failedCount++;
                        }
                        break;
                    case FlowType.Diadoc:
                        if (new DiadocFlowFactory().RemoveDiadocFlow(item.Key))
                        {
                            UserActionLogger.Obj.Write(UserActionType.DeleteDocument, item.Value.Item2);
                            removedCount++;
                        }
                        else
                        {
                            failedCount++;
                        }
                        break;
                    case FlowType.Sbis:
                        if (new SbisFlowFactory().RemoveDocument(item.Key))
                        {
                            UserActionLogger.Obj.Write(UserActionType.DeleteDocument, item.Value.Item2);
                            removedCount++;
                        }
                        else
                        {
                            failedCount++;
                        }
                        break;
                    case FlowType.CabinetCb:
                        // The CabinetCb factory is called statically, with null as its second
                        // argument.
                        if (CabinetCbFlowFactory.removeDocument(item.Key, null))
                        {
                            UserActionLogger.Obj.Write(UserActionType.DeleteDocument, item.Value.Item2);
                            removedCount++;
                        }
                        else
                        {
                            failedCount++;
                        }
                        break;
                }
            }
            // Example: 3 removed and 1 failed gives "Удалено документов: 3." followed directly by
            // the failure sentence with 1 and its hint about portfolios and archive acts. With no
            // failures only the first part is returned.
            string failedText = failedCount > 0
                ? string.Format("Не удалось удалить: {0}.\nВозможно эти документы включены в состав портфелей или в акты архивного хранения.", failedCount)
                : string.Empty;
            return string.Format("Удалено документов: {0}.{1}", removedCount, failedText);
        }
    }
}
