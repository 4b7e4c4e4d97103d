/*
 * Turns one unpacked container, given as a map of file names to streams, into a document flow row
 * and a container row in the database. Save picks out the meta and card streams and parses them.
 * saveContainer then resolves the own-organisation and counteragent subjects into fields, builds
 * the flow from those fields, fills the flow and the container from both parsed files, and hands
 * them with all the streams to the flow factory. The direction given at construction decides which
 * side of the card counts as the own organisation. Static helpers store the last exchange dates
 * and check for an already stored document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using RENBERIO.QuasaNex.Taxcom.Engine.Mapping;
using RalleRo.Data;
using RalleRo.Data.Factories.TaxCom;
using RalleRo.Data.Factories.Values;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.TaxCom;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.DocFlow;
using RENBERIO.QuasaNex.Taxcom.Engine.Helpers;

namespace RENBERIO.QuasaNex.Taxcom.Engine.DataExchange
{
    public class DBWriter
    {
        /// <summary>
        /// Direction of the exchange this writer handles; it picks which card party counts as the
        /// own organisation and is copied to the container.
        /// </summary>
        private readonly TaxComDirection direction;
        private readonly Dictionary<string, Stream> mediaFiles;
        private readonly Settings settings;

        #region SetOrgIDs
        /// <summary>
        /// _organisationId and _counteragentId are filled by setOrgID and setContrID and read by
        /// createFlow, so both setters must run before the flow is built.
        /// </summary>
        private long? _organisationId, _containerSender_ID, _containerReceiver_ID, _counteragentId;
        #endregion

        /// <summary>
        /// Loads both stored date values for the organisation named in the settings, overwrites
        /// each with the matching date from the settings and saves it; First throws if either key
        /// is not returned.
        /// </summary>
        public static void saveLastExchangeDate(Settings sets)
        {
            var vals = ValuesFactory.getValues(ValuesFactory.cTaxcomSettings, sets.OrgName,
                new string[] { "LastInboundDate", "LastOutboundDate" });

            var lastIn = vals.First(f => f.KeyName == "LastInboundDate");
            lastIn.Value = sets.LastInboundDateTime;
            ValuesFactory.saveValue(lastIn);

            var lastOut = vals.First(f => f.KeyName == "LastOutboundDate");
            lastOut.Value = sets.LastOutboundDateTime;
            ValuesFactory.saveValue(lastOut);

        }

        public DBWriter(TaxComDirection direction, Settings settings, Dictionary<string,Stream> mediaFiles) {
            this.settings = settings;
            this.mediaFiles = mediaFiles;
            this.direction = direction;
        }

        public static bool documentExsists(string docFlowId, string internalId)
        {
            TaxComFlowFactory flf = new TaxComFlowFactory();
            return flf.exsistDocument(docFlowId, internalId);
        }

        public void Save() 
        {
            // Matches on the lower-cased file name ending, so any name ending in meta.xml or
            // card.xml qualifies; with several matches the first one in dictionary order wins.
            var sMeta = mediaFiles.FirstOrDefault(f => Path.GetFileName(f.Key).ToLower().EndsWith(Engine.Common.xmlMeta));
            var sCard = mediaFiles.FirstOrDefault(f => Path.GetFileName(f.Key).ToLower().EndsWith(Engine.Common.xmlCard));

            // A missing entry comes back as the default pair, so the save is skipped silently
            // unless both files are present.
            if (sMeta.Equals(default(KeyValuePair<string, Stream>))) return;
            if (sCard.Equals(default(KeyValuePair<string, Stream>))) return;

            var meta = InfoMeta.InfoMetaFromStream(sMeta.Value);
            var card = InfoCard.InfoCardFromStream(sCard.Value);

            saveContainer(card, meta);
        }

        /// <summary>
        /// Write container and flow to database
        /// </summary>
        /// <returns>Id of container item</returns>
        private long saveContainer(InfoCard card, InfoMeta meta)
        {
            // Both ids are resolved before createFlow, which copies them into the flow.
            setOrgID(card);
            setContrID(card);

            var flow = createFlow();

            // Meta sets the flow id and reglament code, and the card sets the document date and
            // number; Direction and Name are assigned after these two calls, so their values
            // stand.
            meta.toTaxComFlow(flow);
            card.toTaxComFlow(flow);
            flow.Direction = (meta.isMainDocument()) ? (int?)card.getFlowDirection(settings.INN, settings.KPP) : null; //Только для основных документов

            // Requires meta to hold at least one document, otherwise First throws; the card title
            // is appended to the name mapped from the first document's reglament code.
            flow.Name = Maps.NameByReglamentCode(meta.Documents.First().ReglamentCode) + card.getDocTitle();

            var container = createContainer(card, meta);

            var fabr = new TaxComFlowFactory();
            // Hands the flow, the container and every media stream to the factory, which returns
            // the stored container id.
            return fabr.saveContainer(flow, container, mediaFiles);
        }

        private TaxComContainer createContainer(InfoCard card, InfoMeta meta)
        {
            var container = new TaxComContainer();

            // The container takes the writer's own direction, while the flow direction is derived
            // from the card's receiver.
            container.Direction = (int)direction;

            meta.toTaxComContainer(container);
            card.toTaxComContainer(container);

            // Set after card.toTaxComContainer, which writes the description comment, so this
            // mapped type name replaces it.
            container.Comment = Maps.TypeNameByTransCode_2(
                meta.Documents.First().ReglamentCode,
                meta.Documents.First().TransactionCode);

            // Also set after the card mapping, which clears both ids to null.
            container.Receiver_ID = getContainreReceiverID(card);
            container.Sender_ID = getContainreSenderID(card);
            
            return container;
        }

        /// <summary>
        /// Prefers the receiver abonent over the receiver organization and returns the TaxCom
        /// subject row id; the result is null when neither party is present or no row comes back.
        /// </summary>
        private long? getContainreReceiverID(InfoCard card) 
        {
            if (card.Receiver != null)
                return findTaxComSubjectId(card.Receiver);
            else if (card.ReceiverOrganization != null)
                return findTaxComSubjectId(card.ReceiverOrganization);

            return null;
        }

        private long? getContainreSenderID(InfoCard card) 
        {
            if (card.Sender != null)
                return findTaxComSubjectId(card.Sender);
            else if (card.SenderOrganization != null)
                return findTaxComSubjectId(card.SenderOrganization);

            return null;
        }

        /// <summary>
        /// For outgoing exchanges the own organisation is the sender, for incoming ones the
        /// receiver. The value starts as KnownSubjects.Other and keeps it only when the relevant
        /// party is absent or the direction is neither; a party whose row has no linked subject
        /// gives null.
        /// </summary>
        private void setOrgID(InfoCard c)
        {
            _organisationId = (long)KnownSubjects.Other;
            if (TaxComDirection.tcdOut == direction)
            {
                if (c.Sender != null) {
                    var se = c.Sender;
                    _organisationId = findSubjectIdByTaxCom(se);
                }
                else if (c.SenderOrganization != null) {
                    var so = c.SenderOrganization;
                    _organisationId = findSubjectIdByTaxCom(so);
                }
            }
            else if (TaxComDirection.tcdIn == direction)
            {
                if (c.Receiver != null)
                {
                    var re = c.Receiver;
                    _organisationId = findSubjectIdByTaxCom(re);
                }
                else if (c.ReceiverOrganization != null)
                {
                    var ro = c.ReceiverOrganization;
                    _organisationId = findSubjectIdByTaxCom(ro);
                }
            }
        }

        /// <summary>
        /// Mirror of setOrgID: for incoming exchanges the counteragent is the sender, for outgoing
        /// ones the receiver, with the same default and null rules.
        /// </summary>
        private void setContrID(InfoCard c)
        {
            _counteragentId = (long)KnownSubjects.Other;
            if (TaxComDirection.tcdIn == direction)
            {
                if (c.Sender != null)
                {
                    var se = c.Sender;
                    _counteragentId = findSubjectIdByTaxCom(se);
                }
                else if (c.SenderOrganization != null)
                {
                    var so = c.SenderOrganization;
                    _counteragentId = findSubjectIdByTaxCom(so);
                }
            }
            else if (TaxComDirection.tcdOut == direction)
            {
                if (c.Receiver != null)
                {
                    var re = c.Receiver;
                    _counteragentId = findSubjectIdByTaxCom(re);
                }
                else if (c.ReceiverOrganization != null)
                {
                    var ro = c.ReceiverOrganization;
                    _counteragentId = findSubjectIdByTaxCom(ro);
                }
            }
        }

        /// <summary>
        /// Returns the general subject id linked to the party's TaxCom row, unlike
        /// findTaxComSubjectId, which returns the TaxCom row's own id.
        /// </summary>
        private long? findSubjectIdByTaxCom(TaxComOrgAbonent subj)
        {
            var row = GetSubjectTaxComRow(subj);

            if (row == null) return null;

            if (row.Subject_Id == null) return null;

            return (long)row.Subject_Id;
        }
        private long? findTaxComSubjectId(TaxComOrgAbonent subj)
        {
            var row = GetSubjectTaxComRow(subj);

            if (row == null) return null;

            return row.SubjectTaxCom_Id;
        }
        private SubjectTaxComRow GetSubjectTaxComRow(TaxComOrgAbonent subj)
        {
            return SubjectTaxComFactory.GetOrAppendAbonentSubjTaxComRow(subj, true);
        }
        
        /// <summary>
        /// Builds a flow with common defaults and the resolved subject ids; the name, document
        /// fields, direction and type start as null and are filled from the parsed files.
        /// </summary>
        private TaxComDocFlow createFlow() 
        {
            var fl = new TaxComDocFlow();

            //Common for EDO
            fl.FlowType = (short)FlowType.TaxComFlow;
            fl.OrganiztionId = (int?)_organisationId;
            fl.CounteragentId = (int?)_counteragentId;
            fl.LoadDate = System.DateTime.Now;
            fl.LoadUserId = SecContext.Obj.CurrentUser.UserId;
            fl.Scheme = null;
            fl.DocFlowDate = System.DateTime.Now;
            fl.IsArchive = false;
            fl.StorageDate = System.DateTime.Now;
            fl.StorageReason = null;
            fl.HasMRPoA = false;

            fl.Name = null;
            fl.DocDate = null;
            fl.DocNum = null;
            fl.Direction = null;
            fl.DocType = null;
            fl.DocTypeId = null;

            return fl;
        }
    }
}
