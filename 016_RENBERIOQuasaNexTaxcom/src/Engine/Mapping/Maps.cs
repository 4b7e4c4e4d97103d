/*
 * Holds static lookup tables that turn transaction-type and document codes into Russian display
 * names, plus a selector that picks one table by reglament code, direction and a resign flag. Each
 * table is built on the first read of its property from a list of (outer key, inner key, text)
 * triples. cnt trims each triple, and assignDictionaryFromCNT groups them by outer key, keeping
 * the first text when an inner key repeats. getReglamentDict finds the single matching row in
 * ReglementDictionaryItems and calls that row's deferred getter, so only tables that are asked for
 * get built. TypeNameByTransCode_2 looks in transCodeTypeName and then in the merged
 * transactionNames, and NameByReglamentCode reads a fixed code-to-name map.
 */
using QuasaNex.Domain.Items.TaxCom;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Mapping
{
    /// <summary>
    /// Static only, so each table, once built, lives for the rest of the process and the same
    /// instance goes to every caller; a caller that adds or removes entries changes what every
    /// later lookup sees.
    /// </summary>
    public static class Maps
    {
        /// <summary>
        /// Fallback text returned by NameByReglamentCode for an unlisted code, and by
        /// TypeNameByTransCode_2 when a known reglament code has no entry for the transaction code
        /// in either table.
        /// </summary>
        const string unknownDocType = "Неизвестный тип документа";

        /// <summary>
        /// One row of the selector table: the three values getReglamentDict matches on (code,
        /// direction, resign flag), plus a getter for the table to hand back.
        /// </summary>
        private struct ReglementDictionaryItem
        {
            /// <summary>
            /// Compared with ordinal string equality in getReglamentDict, so it must match
            /// cInvoince, cFormalized or cNonFormalized exactly, letter case included.
            /// </summary>
            public string ReglamentCode;
            /// <summary>
            /// Display name taken from one of the group-name constants; getReglamentDict does not
            /// compare it.
            /// </summary>
            public string ReglamentDocsName;
            /// <summary>
            /// Exchange side; in the shown rows each code appears once with tcdIn and once with
            /// tcdOut for each flag value it carries.
            /// </summary>
            public TaxComDirection direction;
            /// <summary>
            /// True only for the two-sided groups in the shown rows; invoice rows carry false, so
            /// asking for an invoice table with true matches no row.
            /// </summary>
            public bool ResignRequired;
            /// <summary>
            /// Deferred so that building the list does not build the tables; the lambda reads the
            /// property, whose getter builds the table on that first read.
            /// </summary>
            public Func<Dictionary<string, Dictionary<string, string>>> getDict;
        }

        /// <summary>
        /// A single table entry before grouping, created only through cnt, so all three strings
        /// arrive trimmed.
        /// </summary>
        private struct CNT
        {
            /// <summary>
            /// Outer key of the target table, for example a transaction type such as ReceiveNotice
            /// or a reglament code such as Invoice.
            /// </summary>
            public string c;
            /// <summary>
            /// Inner key under c; it may be an empty string, as in the resign rows, and a repeat
            /// under the same c is ignored.
            /// </summary>
            public string n;
            /// <summary>
            /// Display text stored for the pair c and n.
            /// </summary>
            public string t;
        }

        /// <summary>
        /// One-sided Formalized: getReglamentDict picks the receiver table for tcdOut and the
        /// sender table for tcdIn. Each of these backing fields stays null until its property is
        /// first read.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _sender1FormalizedCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _receiver1FormalizedCodeTypeName;

        /// <summary>
        /// Selected for one-sided Nonformalized: the sender table for tcdOut and the receiver table
        /// for tcdIn.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _sender1NonFormalizedCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _receiver1NonFormalizedCodeTypeName;

        /// <summary>
        /// Selected for two-sided Nonformalized: the receiver table for tcdOut and the sender table
        /// for tcdIn.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _sender2NonFormalizedCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _receiver2NonFormalizedCodeTypeName;

        /// <summary>
        /// Selected for two-sided Formalized: the receiver table for tcdOut and the sender table
        /// for tcdIn.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _senderFormalizedCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _receiverFormalizedCodeTypeName;


        /// <summary>
        /// Invoice tables: the seller table for tcdOut and the buyer table for tcdIn, both reached
        /// only with the resign flag false.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _sellerInvoiceCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _buyerInvoiceCodeTypeName;

        /// <summary>
        /// Not referenced by ReglementDictionaryItems; their properties build them only when read
        /// directly.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _receivingCodeTypeName;
        private static Dictionary<string, Dictionary<string, string>> _sendingCodeTypeName;

        /// <summary>
        /// Used as a reglament code in the selector rows and as an outer or inner key inside
        /// several tables, so changing its value changes keys in many places at once.
        /// </summary>
        private const string cInvoince = "Invoice";

        /// <summary>
        /// transCodeTypeName has no outer key with this value, so TypeNameByTransCode_2 returns an
        /// empty string for it.
        /// </summary>
        private const string cFormalized = "Formalized";
        /// <summary>
        /// Lowercase f, matching the Nonformalized key in _docCodesReglament and the outer key in
        /// transCodeTypeName; every lookup here is case-sensitive.
        /// </summary>
        private const string cNonFormalized = "Nonformalized";

        /// <summary>
        /// Group display names stored in ReglamentDocsName; nothing in this class compares them.
        /// </summary>
        private const string cInvoinceName = "Счета-Фактуры";
        private const string c2FormalizedName = "Двухсторонние формализованные документы";
        /// <summary>
        /// The names with the c2 prefix label the two-sided groups, which are the rows with the
        /// resign flag set in ReglementDictionaryItems.
        /// </summary>
        private const string c2NonFormalizedName = "Двухсторонние неформализованные документы";
        private const string cFormalizedName = "Односторонние формализованные документы";
        private const string cNonFormalizedName = "Односторонние неформализованные документы";

        /// <summary>
        /// Ten rows, one for each distinct (code, direction, resign flag) combination, so First in
        /// getReglamentDict can match at most one row. Example: (cNonFormalized, tcdIn, true)
        /// resolves to sender2NonFormalizedCodeTypeName.
        /// </summary>
        private static IList<ReglementDictionaryItem> ReglementDictionaryItems = new List<ReglementDictionaryItem>
        { 
           rdi(cInvoince, cInvoinceName,             TaxComDirection.tcdIn,  false, () => buyerInvoiceCodeTypeName),
           rdi(cInvoince, cInvoinceName,             TaxComDirection.tcdOut, false, () => sellerInvoiceCodeTypeName),
           rdi(cFormalized, c2FormalizedName,        TaxComDirection.tcdOut, true, () => receiverFormalizedCodeTypeName),
           rdi(cFormalized, c2FormalizedName,        TaxComDirection.tcdIn,  true, () => senderFormalizedCodeTypeName),
           rdi(cNonFormalized, c2NonFormalizedName,  TaxComDirection.tcdOut, true, () => receiver2NonFormalizedCodeTypeName),
           rdi(cNonFormalized, c2NonFormalizedName,  TaxComDirection.tcdIn,  true, () => sender2NonFormalizedCodeTypeName),
           rdi(cFormalized, cFormalizedName,         TaxComDirection.tcdOut, false, () => receiver1FormalizedCodeTypeName),
           rdi(cFormalized, cFormalizedName,         TaxComDirection.tcdIn,  false, () => sender1FormalizedCodeTypeName),
           rdi(cNonFormalized, cNonFormalizedName,   TaxComDirection.tcdIn,  false, () => receiver1NonFormalizedCodeTypeName),
           rdi(cNonFormalized, cNonFormalizedName,   TaxComDirection.tcdOut, false, () => sender1NonFormalizedCodeTypeName),
        };

        /// <summary>
        /// Shorthand constructor for a selector row, so the list above stays at one line per row.
        /// </summary>
        private static ReglementDictionaryItem rdi(string c, string n, TaxComDirection d, bool rr, Func<Dictionary<string, Dictionary<string, string>>> gd)
        {
            // Fills the struct through an object initializer; the delegate is stored, not invoked.
            return new ReglementDictionaryItem { ReglamentCode = c, ReglamentDocsName = n,
                direction = d, ResignRequired = rr, getDict = gd };
        }

        /// <summary>
        /// Builds an entry with all three parts trimmed. String.Trim removes Unicode white space at
        /// both ends, U+00A0 included, so an inner key written as U+00A0, space, DP_PDOTPR is
        /// stored as DP_PDOTPR and collides with a plain DP_PDOTPR under the same outer key.
        /// Non-breaking spaces between words are kept.
        /// </summary>
        private static CNT cnt(string c, string n, string t)
        {
            return new CNT { c = c.Trim(), n = n.Trim(), t = t.Trim() };
        }


        /// <summary>
        /// Built in transCodeTypeName; its outer key is a reglament or transaction-type code and
        /// its inner key a document type code.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _transCodeTypeName;

        /// <summary>
        /// наименования транзакций обмена счетами-фактурами
        /// </summary>
        private static Dictionary<string, string> _transNames;

        /// <summary>
        /// наименования всех типов контейнеров обмена счетами-фактурами, 
        /// в том числе собственно и счетами-фактурами
        /// </summary>
        private static IDictionary<TaxComDirection, Dictionary<string, string>> _invoiceTransactInOut;

        /// <summary>
        /// Resolves a display name in two stages. If reglamentCode is not an outer key of
        /// transCodeTypeName, the result is an empty string, not the unknown-type text. Otherwise
        /// the transaction code is looked up inside that entry first, then in transactionNames, and
        /// unknownDocType comes back only if both miss. Examples: (Invoice, ExpInvoice) gives the
        /// VAT invoice text from transCodeTypeName; (Invoice, ReceiveNotice) falls through to
        /// transactionNames; (Invoice, Foo) gives unknownDocType.
        /// </summary>
        public static string TypeNameByTransCode_2(string reglamentCode, string transCode)
        {
            // Stays empty when reglamentCode is not an outer key, because the nested ifs are then
            // skipped.
            var type_name = string.Empty;

            // Both following ifs belong to this one, without braces. A failed TryGetValue sets
            // type_name to null, and the next TryGetValue or the fallback overwrites it.
            if (transCodeTypeName.ContainsKey(reglamentCode)) // reglamentCode like Invoice, 
            
                if(!transCodeTypeName[reglamentCode].TryGetValue(transCode, out type_name))
                    if (!transactionNames.TryGetValue(transCode, out type_name) )
                        type_name = unknownDocType;
            // Lookups are ordinal and case-sensitive; a null argument makes ContainsKey or
            // TryGetValue throw ArgumentNullException.
            return type_name;
        }

        /// <summary>
        /// Maps a reglament code to a document kind name from _docCodesReglament, or to
        /// unknownDocType. Pricat, Orders and Advert all give the same EDI text; a null code makes
        /// ContainsKey throw.
        /// </summary>
        public static string NameByReglamentCode(string reglamentCode)
        {
            // The check goes through the property and the read through the field; both are the
            // same dictionary instance.
            if (ReglamentDocsCodes.ContainsKey(reglamentCode))
                return _docCodesReglament[reglamentCode];
            else
                return unknownDocType;
        }




        /// <summary>
        /// Appends grouped entries to an existing table: each distinct c becomes an outer key and
        /// each n an inner key. Nothing is cleared first. A (c, n) pair that is already present
        /// keeps its first text, so later duplicates are dropped without an exception. Example: two
        /// rows for (CancellationOffer, DP_PRANNUL) leave only the first row's text.
        /// </summary>
        private static void assignDictionaryFromCNT(Dictionary<string, Dictionary<string, string>> DD, IEnumerable<CNT> cnts)
        {
            // Entries are handled in array order, and that order decides which text wins for a
            // repeated (c, n) pair.
            foreach (var item in cnts)
            {
                // Inner table for this entry's outer key, either found in DD or newly created.
                Dictionary<string, string> d = null;
                // The inner table is created on the first entry with this c, so later entries with
                // the same c add to it.
                if (!DD.ContainsKey(item.c))
                {
                    d = new Dictionary<string, string>();
                    // Stored before any inner entry is added; the reference is shared, so the adds
                    // below land in the table kept in DD.
                    DD.Add(item.c, d);
                }
                else
                    d = DD[item.c];

                // First-wins guard; Dictionary.Add would throw ArgumentException on a repeated
                // key, and many tables below contain repeats.
                if (!d.ContainsKey(item.n))
                    d.Add(item.n, item.t);
            }
        }

        /// <summary>
        /// справочник соответствия кодов и имён типов транзакций, используемых 
        /// при передаче электронных сообщений со счётами-фактурами.
        /// Ключи - реглаиентные коды Counteragent-ов 
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> sender1FormalizedCodeTypeName
        {
            // Lazy getter, repeated by the table properties below: the null check, construction
            // and fill run once, and every later read returns the cached instance.
            get
            {
                // Null means not yet built; these fields are assigned only inside their getters,
                // so once built a table is not rebuilt.
                if (_sender1FormalizedCodeTypeName == null)
                {
                    // Assigned before filling, so the cached field already points at this instance
                    // while assignDictionaryFromCNT adds to it.
                    _sender1FormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // t transaction name n - name, c - code
                    assignDictionaryFromCNT(_sender1FormalizedCodeTypeName, new CNT[]
                    {
                    cnt("VendorTitle","DP_REZRUISP","Отправка документа о передаче результатов работ"),
                    cnt("VendorTitle","ON_CHETOP","Отправка Счета на оплату или Счета-оферты"),
                    cnt("PostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                    cnt("ReceiveNotice","DP_IZVPOL","Получение Извещения о получении документа"),
                    cnt("MainDocumentReject","DP_UVUTOCH","Получение Уведомления об уточнении документа"),
                    cnt("MainDocumentRejectSendConfirmation","\u00A0 DP_PDOTPR","\u00A0Получение подтверждения даты отправки"),
                    cnt("CancellationOffer","DP_PRANNUL","\u00A0Получение предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                    cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                    });
                }

                // After trimming and first-wins, the six cancellation rows become three entries:
                // CancellationOffer under DP_PRANNUL keeps the receiving text, while
                // CancellationOfferResign under an empty inner key and CancellationOfferReject
                // under DP_UVUTOCH keep the sending texts.
                return _sender1FormalizedCodeTypeName;
            }         
        }


        
        /// <summary>
        /// Used by getReglamentDict for one-sided Formalized with tcdOut. Outer keys written with a
        /// leading U+00A0, such as SendConfirmation and MainDocumentRejectPostDateConfirmation, are
        /// stored without it once cnt trims them.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> receiver1FormalizedCodeTypeName
        {
            get
            {
                if (_receiver1FormalizedCodeTypeName == null)
                {
                    _receiver1FormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();

                    // The last three cancellation rows repeat the keys of the first three after
                    // trimming, so CancellationOffer keeps the sending text, and Resign and Reject
                    // keep the receiving texts.
                    assignDictionaryFromCNT(_receiver1FormalizedCodeTypeName, new CNT[]
                    {
                    cnt("VendorTitle","ON_AKTREZRABP","Получение акта о приемке выполненных работ (информация подрядчика)"),
                    cnt("VendorTitle","DP_REZRUISP","Получение документа о передаче результатов работ (Титула исполнителя)"),
                    cnt("VendorTitle","DP_TOVTORGPR","Получение документа о передаче товаров при торговых операциях \u00A0(Титула продавца)"),
                    cnt("VendorTitle","ON_AKTSVEROTP","Получение акта сверки (информация отправителя)"),
                    cnt("VendorTitle","ON_CHETOP","Получение Счета на оплату или Счета-оферты"),
                    cnt("\u00A0SendConfirmation","\u00A0DP_PDOTPR","Получение подтверждения даты отправки (ПДО)"),
                    cnt("ReceiveNotice","DP_IZVPOL","Отправка Извещения о получении документа"),
                    cnt("MainDocumentReject","DP_UVUTOCH","Отправка уведомления об уточнении документа"),
                    cnt("\u00A0MainDocumentRejectPostDateConfirmation","\u00A0DP_PDPOL","Получение подтверждения даты получения (ПДП)"),
                    cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                    cnt("CancellationOffer","\u00A0 DP_PRANNUL","Получение предложения об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    });
                }
                return _receiver1FormalizedCodeTypeName;
            }
        }

        /// <summary>
        /// Used for one-sided Nonformalized with tcdOut. MainDocument sits under an empty inner
        /// key, so a lookup must pass an empty string, not null, which Dictionary rejects.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> sender1NonFormalizedCodeTypeName
        {
            get
            {
                if(_sender1NonFormalizedCodeTypeName == null)
                {
                    _sender1NonFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Cancellation rows collapse as in the formalized tables: CancellationOffer
                    // keeps the receiving text with its inner non-breaking space intact, and
                    // Reject and Resign keep the sending texts. Since Trim touches only the ends,
                    // any comparison against these texts must allow for spaces like that.
                    assignDictionaryFromCNT(_sender1NonFormalizedCodeTypeName, new CNT[]
                    {
                    cnt("MainDocument","","Отправка Документа"),
                    cnt("PostDateConfirmation","DP_PDPOL","Получение подтверждения даты получения (ПДП)"),
                    cnt("ReceiveNotice","DP_IZVPOL","Получение извещения о получении документа"),
                    cnt("MainDocumentReject","DP_UVUTOCH","Получение уведомления об уточнении документа"),
                    cnt("MainDocumentRejectSendConfirmation","\u00A0 DP_PDOTPR","\u00A0Получение подтверждения даты отправки (ПДО)"),
                    cnt("CancellationOffer","DP_PRANNUL","Получение\u00A0 предложения об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Отправка согласия на\u00A0 предложение об аннулировании"),
                    cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                    cnt("CancellationOfferReject","DP_UVUTOCH","Получение\u00A0 отказа от предложения об аннулировании"),
                    cnt("CancellationOfferResign","","Получение согласия на\u00A0 предложение об аннулировании"),
                    });
                }
                return _sender1NonFormalizedCodeTypeName;
            }
        }

        /// <summary>
        /// Used for one-sided Nonformalized with tcdIn. It mirrors
        /// sender1NonFormalizedCodeTypeName: MainDocument under the empty inner key gives the
        /// receiving text.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> receiver1NonFormalizedCodeTypeName
        {
            get
            {
                if(_receiver1NonFormalizedCodeTypeName == null)
                {
                    _receiver1NonFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // The padded inner key under SendConfirmation trims to DP_PDOTPR. Among the
                    // cancellation rows, CancellationOffer keeps its sending text, and Reject and
                    // Resign keep the texts listed first.
                    assignDictionaryFromCNT(_receiver1NonFormalizedCodeTypeName, new CNT[]
                    {
                        cnt("MainDocument","","Получение Документа"),
                        cnt("SendConfirmation","\u00A0 DP_PDOTPR","Получение подтверждения даты отправки (ПДО)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Отправка Извещения о получении документа"),
                        cnt("MainDocumentReject","DP_UVUTOCH","Отправка Уведомления об уточнении документа"),
                        cnt("MainDocumentRejectPostDateConfirmation","\u00A0 DP_PDPOL","Получение подтверждения даты получения (ПДП)"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Прлучение отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Прлучение согласия на предложение об аннулировании"),
                        cnt("CancellationOffer","DP_PRANNUL","Прлучение предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    });
                }
                return _receiver1NonFormalizedCodeTypeName;
            }
        }

        /// <summary>
        /// Used for two-sided Nonformalized with tcdIn. Compared with the one-sided sender table,
        /// it adds MainDocumentResign under an empty inner key.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> sender2NonFormalizedCodeTypeName
        {
            get
            {
                if(_sender2NonFormalizedCodeTypeName == null)
                {
                    _sender2NonFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // The last CancellationOfferReject row has a padded inner key that trims to
                    // DP_UVUTOCH, so it is dropped as a duplicate and the earlier sending text
                    // stays.
                    assignDictionaryFromCNT(_sender2NonFormalizedCodeTypeName, new CNT[]
                    {
                        cnt("MainDocument","","Отправка Документа"),
                        cnt("PostDateConfirmation","DP_PDPOL","Получение Подтверждение даты получения (ПДП)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Получение Извещения о получении документа"),
                        cnt("MainDocumentResign","","Получение Подписи покупателя*"),
                        cnt("MainDocumentReject","DP_UVUTOCH","Получение Уведомления об уточнении документа"),
                        cnt("MainDocumentRejectSendConfirmation","\u00A0 DP_PDOTPR","Получение подтверждения даты отправки (ПДО)"),
                        cnt("CancellationOffer","DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferReject","\u00A0 DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании")
                    });
                }

                return _sender2NonFormalizedCodeTypeName;
            }
        }

        /// <summary>
        /// Used for two-sided Nonformalized with tcdOut; it holds the receiving-side texts,
        /// including MainDocumentResign under an empty inner key.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> receiver2NonFormalizedCodeTypeName
        {
            get
            {
                if(_receiver2NonFormalizedCodeTypeName == null)
                {
                    _receiver2NonFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Here the MainDocumentRejectPostDateConfirmation row has no padding, so
                    // trimming leaves it unchanged; the cancellation rows again keep only the
                    // first text for each key.
                    assignDictionaryFromCNT(_receiver2NonFormalizedCodeTypeName, new CNT[]
                    {
                        cnt("MainDocument","","Получение Документа"),
                        cnt("SendConfirmation","\u00A0 DP_PDOTPR","Получение подтверждения даты отправки (ПДО)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Отправка извещения о получении"),
                        cnt("MainDocumentResign","","Отправка подписи покупателя*"),
                        cnt("MainDocumentReject","DP_UVUTOCH","Отправка Уведомления об уточнении документа"),
                        cnt("MainDocumentRejectPostDateConfirmation","DP_PDPOL","Получение подтверждения даты получения (ПДП)"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                        cnt("CancellationOffer","DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    });
                }

                return _receiver2NonFormalizedCodeTypeName;
        }
        }

        /// <summary>
        /// Used for two-sided Formalized with tcdIn. VendorTitle holds four document codes for the
        /// sending side and CustomerTitle six codes for the counterpart's titles; each is a
        /// separate inner key, so all of them survive grouping.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> senderFormalizedCodeTypeName
        {
            get
            {
                if(_senderFormalizedCodeTypeName == null)
                {
                    _senderFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Padding appears on outer keys such as CustomerTitleSendConfirmation and on
                    // inner keys such as DP_PDOTPR and DP_PRANNUL, and all of it is trimmed.
                    // Because the first CancellationOffer row's padded DP_PRANNUL trims to the
                    // same key as the later plain row, the receiving text wins.
                    assignDictionaryFromCNT(_senderFormalizedCodeTypeName, new CNT[]
                    {
                        cnt("VendorTitle","ON_AKTREZRABP","Отправка акта о приемке выполненных работ (информация подрядчика)"),
                        cnt("VendorTitle","DP_REZRUISP","Отправка документа о передаче результатов работ"),
                        cnt("VendorTitle","DP_TOVTORGPR","Отправка документа о передаче товаров при торговых операциях"),
                        cnt("VendorTitle","ON_AKTSVEROTP","Отправка акта сверки (информация отправителя)"),
                        cnt("PostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Получение Извещения о получении документа"),
                        cnt("CustomerTitle","DP_ZAKTPRM","Получение Титула заказчика с ЭП заказчика в ответ на Акт о выполнении работ (Титул исполнителя)"),
                        cnt("CustomerTitle","ON_AKTREZRABZ","Получение Акта о приемке выполненных работ (информация заказчика) с ЭП заказчика в ответ на Акт о приемке выполненных работ (информация подрядчика)"),
                        cnt("CustomerTitle","DP_PTORG12","Получение Титула покупателя с ЭП покупателя \u00A0в ответ на ТОРГ-12 (Титул продавца)"),
                        cnt("CustomerTitle","DP_REZRUZAK","Получение Титула заказчика с ЭП заказчика в ответ на документ о передаче результатов работ (Титул исполнителя)"),
                        cnt("CustomerTitle","DP_TOVTORGPOK","Получение Титула покупателя с ЭП покупателя в ответ на документ о передаче товаров при торговых операциях (Титул продавца)"),
                        cnt("CustomerTitle","ON_AKTSVERPOL","Получение Акта сверки (информация получателя) с ЭП получателя \u00A0в ответ на Акт сверки (информация отправителя)"),
                        cnt("\u00A0CustomerTitleSendConfirmation","\u00A0DP_PDOTPR","\u00A0Получение подтверждения даты отправки"),
                        cnt("\u00A0CustomerTitleReceiveNotice","\u00A0DP_IZVPOL","\u00A0Отправка извещения о получении титула"),
                        cnt("MainDocumentReject","\u00A0DP_UVUTOCH","Получение Уведомления об уточнении документа"),
                        cnt("MainDocumentRejectSendConfirmation","\u00A0\u00A0 DP_PDOTPR","\u00A0 Получение подтверждения даты отправки"),
                        cnt("CancellationOffer","\u00A0DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                    });
                }

                return _senderFormalizedCodeTypeName;
            }
        }
        /// <summary>
        /// Used for two-sided Formalized with tcdOut; it is the receiving-side counterpart of
        /// senderFormalizedCodeTypeName, and its CustomerTitle rows describe titles sent back.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> receiverFormalizedCodeTypeName
        {
            get
            {
                if(_receiverFormalizedCodeTypeName == null)
                {
                    _receiverFormalizedCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // CancellationOffer keeps the sending text because its padded second row trims
                    // to the same DP_PRANNUL key; Resign and Reject keep the receiving texts
                    // listed first.
                    assignDictionaryFromCNT(_receiverFormalizedCodeTypeName, new CNT[]
                    {
                        cnt("VendorTitle","ON_AKTREZRABP","Получение акта о приемке выполненных работ (информация подрядчика)"),
                        cnt("VendorTitle","DP_REZRUISP","Получение документа о передаче результатов работ (Титула исполнителя)"),
                        cnt("VendorTitle","DP_TOVTORGPR","Получение документа о передаче товаров при торговых операциях \u00A0(Титула продавца)"),
                        cnt("VendorTitle","ON_AKTSVEROTP","Получение акта сверки (информация отправителя)"),
                        cnt("\u00A0SendConfirmation","\u00A0DP_PDOTPR","\u00A0Получение подтверждения даты отправки (ПДО)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Отправка Извещения о получении документа"),
                        cnt("CustomerTitle","DP_ZAKTPRM","Отправка Титула заказчика с ЭП заказчика в ответ на Акт о выполнении работ (Титул исполнителя)"),
                        cnt("CustomerTitle","ON_AKTREZRABZ","Отправка Акта о приемке выполненных работ (информация заказчика) с ЭП заказчика в ответ на Акт о приемке выполненных работ (информация подрядчика)"),
                        cnt("CustomerTitle","DP_PTORG12","Отправка Титула покупателя с ЭП покупателя в ответ на ТОРГ-12 (Титул продавца)"),
                        cnt("CustomerTitle","DP_REZRUZAK_","Отправка Титула заказчика с ЭП заказчика в ответ на документ о передаче результатов работ (Титул исполнителя)"),
                        cnt("CustomerTitle","DP_TOVTORGPOK_","Отправка Титула покупателя с ЭП покупателя в ответ на документ о передаче товаров при торговых операциях (Титул продавца)"),
                        cnt("CustomerTitle","ON_AKTSVERPOL","Отправка Акта сверки (информация получателя) с ЭП получателя \u00A0в ответ на Акт сверки (информация отправителя)"),
                        cnt("CustomerTitlePostDateConfirmation","\u00A0DP_PDPOL","\u00A0Получение подтверждения даты получения (ПДП)"),
                        cnt("CustomerTitleReceiveNotice","\u00A0DP_IZVPOL","Получение извещения о получении титула"),
                        cnt("MainDocumentReject","DP_UVUTOCH","Отправка уведомления об уточнении документа"),
                        cnt("MainDocumentRejectPostDateConfirmation","\u00A0DP_PDPOL","\u00A0Получение подтверждения даты получения (ПДП)"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOffer","\u00A0 DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    });
                }
                return _receiverFormalizedCodeTypeName;
            }
        }
        /// <summary>
        /// Used for invoices with tcdOut. Invoice holds five inner codes, one for each invoice
        /// format, and CustomerInformation holds four, so a lookup needs both the transaction type
        /// and the format code.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> sellerInvoiceCodeTypeName
        {
            get
            {
                if (_sellerInvoiceCodeTypeName == null)
                {
                    _sellerInvoiceCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Unlike the document tables, each cancellation key appears once here, so no
                    // row is dropped. The UniversalMessage keys share the inner code
                    // DP_UNISOOBSCH, but they are distinct outer keys, so all of them are kept.
                    assignDictionaryFromCNT(_sellerInvoiceCodeTypeName, new CNT[]{
                        cnt(cInvoince,       "ON_SFAKT","Отправка счёта-фактуры с типом\u00A0Invoice"),
                        cnt(cInvoince,       "ON_SCHFDOPPR","Отправка счёта-фактуры с типом\u00A0ExpInvoice, ExpInvoiceAndPrimary"),
                        cnt(cInvoince,       "ON_NSCHFDOPPR","Отправка счёта-фактуры с типом\u00A0 AccountingDocumentVendor, PrimaryAccountingDocumentVendor"),
                        cnt(cInvoince,       "ON_KORSCHFDOPPR","Отправка счёта-фактуры с типом CorExpInvoice, CorExpInvoiceAndPrimary"),
                        cnt(cInvoince,       "ON_NKORSCHFDOPPR","Отправка счёта-фактуры с типом AccountingDocumentVendor , CorPrimaryAccountingDocumentVendor"),
                        cnt("PostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Получение Извещения о получении счёта-фактуры"),
                        cnt("ReceiveNoticeSendConfirmation","DP_PDOTPR","\u00A0Получение Подтверждения даты отправки (ПДО)"),
                        cnt("UniversalMessageReceiveNotice","DP_UNISOOBSCH","Получение универсального сообщения (УС) - Извещения о получении счёта-фактуры"),
                        cnt("CorrectionNotice","DP_UVUTOCH","Получение Уведомления об уточнении счёта-фактуры"),
                        cnt("UniversalMessageCorrectionNotice","DP_UNISOOBSCH","Получение универсального сообщения (УС) - Уведомления об уточнении счёта-фактуры"),
                        cnt("\u00A0CorrectionNoticeSendConfirmation","DP_PDOTPR","\u00A0Получение Подтверждения даты отправки (ПДО)"),
                        cnt("CustomerInformation","ON_SCHFDOPPOK","Получение информации покупателя\u00A0ExpInvoiceAndPrimary"),
                        cnt("CustomerInformation","ON_NSCHFDOPPOK","Получение информации покупателя\u00A0AccountingDocumentCustomer\u00A0или\u00A0PrimaryAccountingDocumentCustomer"),
                        cnt("CustomerInformation","ON_KORSCHFDOPPOK","Получение информации покупателя\u00A0CorExpInvoiceAndPrimary"),
                        cnt("CustomerInformation","ON_NKORSCHFDOPPOK","Получение информации покупателя\u00A0AccountingDocumentCustomer\u00A0или\u00A0CorPrimaryAccountingDocumentCustomer"),
                        cnt("CustomerInformationSendConfirmation","DP_PDOTPR","\u00A0Получение Подтверждения даты отправки (ПДО)"),
                        cnt("CancellationOffer","DP_PRANNUL","Предложение об аннулировании"),
                        cnt("CancellationOfferResign","","Принятие предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отказ от предложения об аннулировании"),
                        cnt("UniversalMessageRejectionNotice","DP_UNISOOBSCH","Отправка/получение универсального сообщения (УС) - Отказ в принятии"),
                        cnt("UniversalMessageAdditionalInformation","DP_UNISOOBSCH","Отправка/получение универсального сообщения (УС) - Дополнительная информация"),
                    });
                }

                return _sellerInvoiceCodeTypeName;
            }
        }
        /// <summary>
        /// Receiving-side counterpart of sellerInvoiceCodeTypeName; the trailing non-breaking space
        /// on the ON_SFAKT text is removed by cnt.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> buyerInvoiceCodeTypeName
        {
            // Selected for invoices in direction Received. Inner keys are stored as written after
            // trimming.
            get
            {
                if (_buyerInvoiceCodeTypeName == null)
                {
                    _buyerInvoiceCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Adds steps the seller table lacks, such as SendConfirmation,
                    // ReceiveNoticePostDateConfirmation and CorrectionNoticePostDateConfirmation;
                    // the last is written with a leading U+00A0 that trimming removes.
                    assignDictionaryFromCNT(_buyerInvoiceCodeTypeName, new CNT[]{
                        cnt(cInvoince,       "ON_SFAKT","Получение счёта-фактуры с типом\u00A0Invoice\u00A0"),
                        cnt(cInvoince,       "ON_SCHFDOPPR","Получение счёта-фактуры с типом\u00A0ExpInvoice, ExpInvoiceAndPrimary"),
                        cnt(cInvoince,       "ON_NSCHFDOPPR","Получение счёта-фактуры с типом\u00A0AccountingDocumentVendor, PrimaryAccountingDocumentVendor"),
                        cnt(cInvoince,       "ON_KORSCHFDOPPR","Получение счёта-фактуры с типом\u00A0CorExpInvoice, CorExpInvoiceAndPrimary"),
                        cnt(cInvoince,       "ON_NKORSCHFDOPPR","Получение счёта-фактуры с типом\u00A0AccountingDocumentVendor , CorPrimaryAccountingDocumentVendor"),
                        cnt("SendConfirmation","DP_PDOTPR","Получение Подтверждения даты отправки (ПДО)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Отправка Извещения о получении Счёта-фактуры"),
                        cnt("ReceiveNoticePostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("UniversalMessageReceiveNotice","DP_UNISOOBSCH","Отправка универсального сообщения (УС) - Извещения о получении счёта-фактуры"),
                        cnt("CustomerInformation","ON_SCHFDOPPOK","Отправка информации покупателя\u00A0ExpInvoiceAndPrimary"),
                        cnt("CustomerInformation","ON_NSCHFDOPPOK","Отправка информации покупателя\u00A0AccountingDocumentCustomer\u00A0или\u00A0PrimaryAccountingDocumentCustomer"),
                        cnt("CustomerInformation","ON_KORSCHFDOPPOK","Отправка информации покупателя\u00A0CorExpInvoiceAndPrimary"),
                        cnt("CustomerInformation","ON_NKORSCHFDOPPOK","Отправка информации покупателя\u00A0AccountingDocumentCustomer\u00A0или\u00A0CorPrimaryAccountingDocumentCustomer\u00A0\u00A0в ответ на"),
                        cnt("UniversalMessageCorrectionNotice","DP_UNISOOBSCH","Отправка универсального сообщения (УС) - Уведомления об уточнении счёта-фактуры"),
                        cnt("CustomerInformationPostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("CorrectionNotice","DP_UVUTOCH","Отправка Уведомления об уточнении счёта-фактуры"),
                        cnt("\u00A0CorrectionNoticePostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("CancellationOffer","DP_PRANNUL","Предложение об аннулировании"),
                        cnt("CancellationOfferResign","","Принятие предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отказ от предложения об аннулировании"),
                        cnt("UniversalMessageRejectionNotice","DP_UNISOOBSCH","Отправка/получение универсального сообщения (УС) - Отказ в принятии"),
                        cnt("UniversalMessageAdditionalInformation","DP_UNISOOBSCH","Отправка/получение универсального сообщения (УС) - Дополнительная информация"),
                    });
                }

                return _buyerInvoiceCodeTypeName;
            }
        }

        #region Извещения о Получении документооборота
        /// <summary>
        /// наименования типов документов по регламентным кодам
        /// </summary>
        private static Dictionary<string, string> _docCodesReglament = new Dictionary<string, string>()
        {
            { "Invoice", "Счет-фактура" },
            { "Formalized", "Формализованный документ" },
            { "Nonformalized", "Неформализованный документ" },
                        { "Pricat", "EDI-сообщение" },
                        { "Orders", "EDI-сообщение" },
                        { "Advert", "EDI-сообщение" }
        };

        /// <summary>
        /// Read-only property over _docCodesReglament; it returns the mutable instance itself, so
        /// the check and the read in NameByReglamentCode hit the same data.
        /// </summary>
        private static Dictionary<string, string> ReglamentDocsCodes
        {
            get { return _docCodesReglament; }
        }
        #endregion

        /// <summary>
        /// Same entries, in the same order, as receiverFormalizedCodeTypeName, but cached in its
        /// own field, so the two are separate instances and a change to one does not show in the
        /// other. No selector row points here.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> receivingCodeTypeName
        {
            get
            {
                if(_receivingCodeTypeName == null)
                {
                    _receivingCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    assignDictionaryFromCNT(_receivingCodeTypeName, new CNT[]
                    {
                        cnt("VendorTitle","ON_AKTREZRABP","Получение акта о приемке выполненных работ (информация подрядчика)"),
                        cnt("VendorTitle","DP_REZRUISP","Получение документа о передаче результатов работ (Титула исполнителя)"),
                        cnt("VendorTitle","DP_TOVTORGPR","Получение документа о передаче товаров при торговых операциях \u00A0(Титула продавца)"),
                        cnt("VendorTitle","ON_AKTSVEROTP","Получение акта сверки (информация отправителя)"),
                        cnt("\u00A0SendConfirmation","\u00A0DP_PDOTPR","\u00A0Получение подтверждения даты отправки (ПДО)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Отправка Извещения о получении документа"),
                        cnt("CustomerTitle","DP_ZAKTPRM","Отправка Титула заказчика с ЭП заказчика в ответ на Акт о выполнении работ (Титул исполнителя)"),
                        cnt("CustomerTitle","ON_AKTREZRABZ","Отправка Акта о приемке выполненных работ (информация заказчика) с ЭП заказчика в ответ на Акт о приемке выполненных работ (информация подрядчика)"),
                        cnt("CustomerTitle","DP_PTORG12","Отправка Титула покупателя с ЭП покупателя в ответ на ТОРГ-12 (Титул продавца)"),
                        cnt("CustomerTitle","DP_REZRUZAK_","Отправка Титула заказчика с ЭП заказчика в ответ на документ о передаче результатов работ (Титул исполнителя)"),
                        cnt("CustomerTitle","DP_TOVTORGPOK_","Отправка Титула покупателя с ЭП покупателя в ответ на документ о передаче товаров при торговых операциях (Титул продавца)"),
                        cnt("CustomerTitle","ON_AKTSVERPOL","Отправка Акта сверки (информация получателя) с ЭП получателя \u00A0в ответ на Акт сверки (информация отправителя)"),
                        cnt("CustomerTitlePostDateConfirmation","\u00A0DP_PDPOL","\u00A0Получение подтверждения даты получения (ПДП)"),
                        cnt("CustomerTitleReceiveNotice","\u00A0DP_IZVPOL","Получение извещения о получении титула"),
                        cnt("MainDocumentReject","DP_UVUTOCH","Отправка уведомления об уточнении документа"),
                        cnt("MainDocumentRejectPostDateConfirmation","\u00A0DP_PDPOL","\u00A0Получение подтверждения даты получения (ПДП)"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Получение согласия на предложение об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOffer","\u00A0 DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","","Отправка согласия на предложение об аннулировании"),
                    });
                }

                return _receivingCodeTypeName;
            }
        }
        /// <summary>
        /// Matches senderFormalizedCodeTypeName except that both CancellationOfferResign rows use
        /// the inner key "не регламентируется" instead of an empty string, so a resign lookup here
        /// must pass that text. getReglamentDict does not reach this table.
        /// </summary>
        public static Dictionary<string, Dictionary<string,string>> sendingCodeTypeName
        {
            get
            {
                if (_sendingCodeTypeName == null)
                {
                    _sendingCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // The two Resign rows share that inner key, so the first, sending text is
                    // kept; CancellationOffer keeps the receiving text because its padded
                    // DP_PRANNUL trims to the same key as the later row.
                    assignDictionaryFromCNT(_sendingCodeTypeName, new CNT[]
                    {
                        cnt("VendorTitle","ON_AKTREZRABP","Отправка акта о приемке выполненных работ (информация подрядчика)"),
                        cnt("VendorTitle","DP_REZRUISP","Отправка документа о передаче результатов работ"),
                        cnt("VendorTitle","DP_TOVTORGPR","Отправка документа о передаче товаров при торговых операциях"),
                        cnt("VendorTitle","ON_AKTSVEROTP","Отправка акта сверки (информация отправителя)"),
                        cnt("PostDateConfirmation","DP_PDPOL","Получение Подтверждения даты получения (ПДП)"),
                        cnt("ReceiveNotice","DP_IZVPOL","Получение Извещения о получении документа"),
                        cnt("CustomerTitle","DP_ZAKTPRM","Получение Титула заказчика с ЭП заказчика в ответ на Акт о выполнении работ (Титул исполнителя)"),
                        cnt("CustomerTitle","ON_AKTREZRABZ","Получение Акта о приемке выполненных работ (информация заказчика) с ЭП заказчика в ответ на Акт о приемке выполненных работ (информация подрядчика)"),
                        cnt("CustomerTitle","DP_PTORG12","Получение Титула покупателя с ЭП покупателя \u00A0в ответ на ТОРГ-12 (Титул продавца)"),
                        cnt("CustomerTitle","DP_REZRUZAK","Получение Титула заказчика с ЭП заказчика в ответ на документ о передаче результатов работ (Титул исполнителя)"),
                        cnt("CustomerTitle","DP_TOVTORGPOK","Получение Титула покупателя с ЭП покупателя в ответ на документ о передаче товаров при торговых операциях (Титул продавца)"),
                        cnt("CustomerTitle","ON_AKTSVERPOL","Получение Акта сверки (информация получателя) с ЭП получателя \u00A0в ответ на Акт сверки (информация отправителя)"),
                        cnt("CustomerTitleSendConfirmation","\u00A0DP_PDOTPR","\u00A0Получение подтверждения даты отправки"),
                        cnt("CustomerTitleReceiveNotice","\u00A0DP_IZVPOL","\u00A0Отправка извещения о получении титула"),
                        cnt("MainDocumentReject","\u00A0DP_UVUTOCH","Получение Уведомления об уточнении документа"),
                        cnt("MainDocumentRejectSendConfirmation","\u00A0\u00A0 DP_PDOTPR","\u00A0 Получение подтверждения даты отправки"),
                        cnt("CancellationOffer","\u00A0DP_PRANNUL","Получение предложения об аннулировании"),
                        cnt("CancellationOfferResign","не регламентируется","Отправка согласия на предложение об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Отправка отказа от предложения об аннулировании"),
                        cnt("CancellationOffer","DP_PRANNUL","Отправка предложения об аннулировании"),
                        cnt("CancellationOfferReject","DP_UVUTOCH","Получение отказа от предложения об аннулировании"),
                        cnt("CancellationOfferResign","не регламентируется","Получение согласия на предложение об аннулировании"),
                    });
                }

                return _sendingCodeTypeName;
            }
        }

        /// <summary>
        /// Names of invoice transaction types for each direction. It is not built through cnt, so
        /// keys and texts are stored exactly as written, and the collection initializer calls Add,
        /// which throws on a repeated key instead of keeping the first.
        /// </summary>
        public static IDictionary<TaxComDirection, Dictionary<string, string>> invoiceTransactInOut
        {
            get
            {
                // Null only before the first read; the whole two-level map is created in one
                // initializer expression and then cached.
                if (_invoiceTransactInOut == null)
                {
                    // Both inner maps share Invoice, ReceiveNotice, CorrectionNotice,
                    // CustomerInformation and the cancellation keys. The confirmation keys differ
                    // by side: tcdIn has SendConfirmation and the PostDateConfirmation-suffixed
                    // steps, while tcdOut has PostDateConfirmation and the
                    // SendConfirmation-suffixed steps.
                    _invoiceTransactInOut = new Dictionary<TaxComDirection, Dictionary<string, string>>
                    {
                        {
                            TaxComDirection.tcdIn,
                            new Dictionary<string, string>
                            {
                                { cInvoince,    "Счёта-фактура" },                                    //  7. формат счёта-фактуры имеет код-тип транзакции Invoice 
                                { "SendConfirmation",    "Подтверждение даты отправки" },
                                { "ReceiveNotice",   "Извещение о получении Счёта-фактуры" },
                                { "ReceiveNoticePostDateConfirmation",   "Подтверждение даты получения" },
                                { "CustomerInformation", "Отправка информации покупателя" },
                                { "CustomerInformationPostDateConfirmation", "Подтверждение даты получения" },
                                { "CorrectionNotice", "Уведомление об уточнении счёта-фактуры"},                        // 17 поставщик извещает покупателя о наличии ошибок
                                { "CorrectionNoticePostDateConfirmation", "Подтверждение даты получения"},
                                { "CancellationOffer", "Предложение об аннулировании" },                          // 23 в зависимости от этапа обработки транзакций Предложение об аннулировании счёта-фактуры
                                { "CancellationOfferResign", "Принятие предложения об аннулировании" }, // 25 Подтверждение об аннулировании счет-фактуры, завершает процедуру аннулирования
                                { "CancellationOfferReject", "Отказ от предложения об аннулировании" }  // 24 Отклонение предложения об аннулировании, прерывает процедуру аннулирования
                            }
                        },
                        {
                            TaxComDirection.tcdOut,
                            new Dictionary<string, string>
                            {
                                { cInvoince,    "Счёт-фактура" },                    //  7. формат счёта-фактуры имеет код-тип транзакции Invoice 
                                {"PostDateConfirmation", "Подтверждение даты получения (ПДП)"},       // получено подтверждение даты получения                     
                                { "ReceiveNotice",    "Извещение о получении счёта-фактуры" },
                                { "ReceiveNoticeSendConfirmation",    "Подтверждение даты отправки" },
                                { "CorrectionNotice", "Уведомление об уточнении" },
                                { "CorrectionNoticeSendConfirmation", "Подтверждение даты отправки" },
                                { "CustomerInformation", "Информация покупателя" },
                                { "CustomerInformationSendConfirmation", "Подтверждение даты отправки" },
                                { "CancellationOffer", "Предложение об аннулировании" },              // 15 предложения аннулирования со стороны получателя
                                { "CancellationOfferResign", "Принятие предложения об аннулировании" }, // 16 Согласие поставщика на аннулирование ранее полученного документа
                                { "CancellationOfferReject", "Отказ от предложения об аннулировании" }  // 17 Отклонение поставщиком предложения аннулирования полученного документов 
                            }
                        },
                    };
                }

                return _invoiceTransactInOut;
            }
        }

        #region таблицы контейнеров, зависящих от транзакций

        /// <summary>
        /// все документальные контейнеры, наименования
        /// </summary>
        public static Dictionary<string, string> transactionNames
        {
            // Built once by getTransNames and cached; TypeNameByTransCode_2 falls back to it when
            // transCodeTypeName has no entry for the code.
            get
            {
                // Built on first use; getTransNames does not depend on any other lazily built
                // table.
                if (_transNames == null)
                    _transNames = getTransNames();
                return _transNames;
            }
        }

        /// <summary>
        /// Merges the incoming and outgoing invoice names into one flat map. The incoming set goes
        /// in first, and the outgoing set only adds keys not yet present, so shared keys keep the
        /// incoming text; Invoice, for example, gets the incoming wording. PostDateConfirmation,
        /// ReceiveNoticeSendConfirmation, CorrectionNoticeSendConfirmation and
        /// CustomerInformationSendConfirmation come only from the outgoing set, giving 15 keys in
        /// all.
        /// </summary>
        private static Dictionary<string, string> getTransNames()
        {
            // Same entries as the tcdIn map of invoiceTransactInOut, written out again rather than
            // read from it, so editing one does not update the other.
            Dictionary<string, string> res = new Dictionary<string, string>
            {
                { cInvoince,    "Счёта-фактура" },            
                { "SendConfirmation",    "Подтверждение даты отправки" },           
                { "ReceiveNotice",   "Извещение о получении Счёта-фактуры" },
                { "ReceiveNoticePostDateConfirmation",   "Подтверждение даты получения" },
                { "CustomerInformation", "Отправка информации покупателя" },
                { "CustomerInformationPostDateConfirmation", "Подтверждение даты получения" },
                { "CorrectionNotice", "Уведомление об уточнении счёта-фактуры"},  
                { "CorrectionNoticePostDateConfirmation", "Подтверждение даты получения"},
                { "CancellationOffer", "Предложение об аннулировании" },   
                { "CancellationOfferResign", "Принятие предложения об аннулировании" },
                { "CancellationOfferReject", "Отказ от предложения об аннулировании" }
            };

            // Same entries as the tcdOut map of invoiceTransactInOut; this temporary dictionary
            // exists only to be iterated.
            foreach (var item in new Dictionary<string, string>()
            {
                { cInvoince,    "Счёт-фактура" },            
                {"PostDateConfirmation", "Подтверждение даты получения (ПДП)"},                                      
                { "ReceiveNotice",    "Извещение о получении счёта-фактуры" },
                { "ReceiveNoticeSendConfirmation",    "Подтверждение даты отправки" },
                { "CorrectionNotice", "Уведомление об уточнении" },                         
                { "CorrectionNoticeSendConfirmation", "Подтверждение даты отправки" },                      
                { "CustomerInformation", "Информация покупателя" },
                { "CustomerInformationSendConfirmation", "Подтверждение даты отправки" },
                { "CancellationOffer", "Предложение об аннулировании" },           
                { "CancellationOfferResign", "Принятие предложения об аннулировании" },
                { "CancellationOfferReject", "Отказ от предложения об аннулировании" }
            })
            {
                // Skipping keys already present keeps the incoming text and avoids the exception
                // Add throws on a duplicate.
                if (!res.ContainsKey(item.Key))
                    res.Add(item.Key, item.Value);
            }

            return res;
        }


        /// <summary>
        /// код документа и код транзакции
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> transCodeTypeName
        {
            // Lazily built master table that TypeNameByTransCode_2 consults first. Its outer keys
            // mix reglament codes (Invoice, Nonformalized) with transaction types (CustomerTitle,
            // MainDocument, ReceiveNotice and others); its inner keys are document type codes.
            get
            {
                if (_transCodeTypeName == null)
                {
                    _transCodeTypeName = new Dictionary<string, Dictionary<string, string>>();
                    // Several outer keys share one inner code, as SendingTimeConfirmation does
                    // under four confirmation types; that is allowed because inner keys need to be
                    // unique only within one outer key. Many MainDocument codes share the same
                    // generic text. The Nonformalized group uses transaction-type names as inner
                    // keys, so (Nonformalized, ReceiveNotice) resolves in this table.
                    assignDictionaryFromCNT(_transCodeTypeName, new CNT[]{
                        cnt(cInvoince,       cInvoince,          "Счёт-фактура"),
                        cnt(cInvoince,       "CorrectiveInvoice","Корректировочный счёт-фактура"),
                        cnt(cInvoince,       "ExpInvoice","Счет-фактура, применяемый при расчетах на добавленную стоимость"),
                        cnt(cInvoince,       "CorExpInvoice","Корректировочный счет-фактура применяемый при расчетах по налогу на добавленную стоимость"),
                        cnt(cInvoince,       "PrimaryAccountingDocumentVendor","Документ об отгрузке товаров"),
                        cnt(cInvoince,       "CorExpInvoiceAndPrimaryAccountingDocumentVendor","Корректировочный счет-фактура и документ об изменении стоимости"),
                        cnt(cInvoince,       "CorPrimaryAccountingDocumentVendor","Документ об изменении стоимости"),
                        cnt(cInvoince,       "ExpInvoiceAndPrimaryAccountingDocumentVendor","Счет-фактура и отгрузка товаров. Титул продавца."),
    
                        cnt("CustomerInformation","ExpInvoiceAndPrimaryAccountingDocumentCustomer","Счет-фактура и отгрузка товаров. Титул покупателя."),
                        cnt("CustomerInformation","PrimaryAccountingDocumentCustomer","Документ об отгрузке товаров (выполнении работ)"),
                        cnt("CustomerInformation","CorExpInvoiceAndPrimaryAccountingDocumentCustomer","Корректировочный счет-фактура и документ об изменении стоимости. Информация покупателя"),
                        cnt("CustomerInformation","CorPrimaryAccountingDocumentCustomer","Документ об изменении стоимости. Информация покупателя"),
                        cnt("CustomerTitle","FormalizedWorkResultCustomer","Документ о передаче результатов работ - титул заказчика"),
                        cnt("CustomerTitle","FormalizedStatementCustomer","Акт о выполнении работ (оказании услуг) – титул покупателя"),
                        cnt("CustomerTitle","FormalizedTradingCustomer","Документ о передаче товаров при торговых операциях - титул покупателя"),
                        cnt("CustomerTitle","FormalizedKC2Customer","Акт о приемке выполненных работ (информация заказчика)"),
                        cnt("CustomerTitle","FormalizedReconciliationActReceiver","Акт сверки взаимных расчетов (информация получателя)"),
                        cnt("CustomerTitle","FormalizedConsignmentCustomer","Товарная накладная (ТОРГ-12) – титул покупателя"),
                        cnt("VendorTitle","FormalizedWorkResultVendor","Документ о передаче результатов работ - титул исполнителя"),
                        cnt("VendorTitle","FormalizedConsignmentVendor","Товарная накладная (ТОРГ-12) – титул продавца"),
                        cnt("VendorTitle","FormalizedTradingVendor","Документ о передаче товаров при торговых операциях - титул продавца"),
                        cnt("VendorTitle","FormalizedStatementVendor","Акт о выполнении работ (оказании услуг) – титул продавца"),
                        cnt("VendorTitle","FormalizedReconciliationActSender","Акт сверки взаимных расчетов (информация отправителя)"),
                        cnt("VendorTitle","FormalizedKC2Contractor","Акт о приемке выполненных работ (информация подрядчика)"),

                        cnt("EPDDocument","T1_TRNACLGROT","Транспортная накладная (информация грузоотправителя)"),
                        cnt("EPDDocument","T2_TRNACLPPRIN","Транспортная накладная (информация перевозчика, принявшего груз)"),
                        cnt("EPDDocument","T3_TRNACLGRPO","Транспортная накладная (информация грузополучателя)"),
                        cnt("EPDDocument","T4_TRNACLPVYN","Транспортная накладная (информация перевозчика, выдавшего груз грузополучателю)"),
                        cnt("EPDDocument","T5_TRNPUDPER","Транспортная накладная (информация перевозчика об изменении финансового состояния в результате перевозки)"),
                        cnt("EPDDocument","T6_TRNPUDGO","Транспортная накладная (информация грузоотправителя о согласии со стоимостью услуг перевозки)"),
                        cnt("EPDDocument","T7_TRNPEREADR","Транспортная накладная (информация о переадресовке)"),
                        cnt("EPDDocument","T8_TRNZAMEN","Транспортная накладная (информация о заменах водителя (водителей) и (или) транспортного средства)"),
                        cnt("MainDocument","Consignment","Товарная накладная"),
                        cnt("MainDocument","Account","Счёт"),
                        cnt("MainDocument","PaymentOrder","Платёжное поручение"),
                        cnt("MainDocument","Contract","Договор, соглашение"),
                        cnt("MainDocument","Statement","Акт"),
                        cnt("MainDocument","StatementAppendix","Приложение к акту"),
                        cnt("MainDocument","GuaranteeLetter","Гарантийное письмо"),
                        cnt("MainDocument","ReconciliationStatement","Другие типы документов"),
                        cnt("MainDocument","OffsettingStatement","Другие типы документов"),
                        cnt("MainDocument","Ks11","Другие типы документов"),
                        cnt("MainDocument","Ks2","Другие типы документов"),
                        cnt("MainDocument","Ks3","Другие типы документов"),
                        cnt("MainDocument","Report","Другие типы документов"),
                        cnt("MainDocument","Notification","Другие типы документов"),
                        cnt("MainDocument","Sheet","Другие типы документов"),
                        cnt("MainDocument","EdoAgreement","Другие типы документов"),
                        cnt("MainDocument","Registry","Другие типы документов"),
                        cnt("MainDocument","InvoiceForPayment","Другие типы документов"),
                        cnt("MainDocument","Other","Другие типы документов"),
                        cnt("MainDocument","Specification","Другие типы документов"),
                        cnt("MainDocument","AdditionalAgreement","Другие типы документов"),
                        cnt("PostDateConfirmation","SendingTimeConfirmation","Подтверждение (служебное сообщение)"),
                        cnt("SendConfirmation","SendingTimeConfirmation","Подтверждение (служебное сообщение)"),
                        cnt("ReceiveNoticePostDateConfirmation","SendingTimeConfirmation","Подтверждение (служебное сообщение)"),
                        cnt("CustomerInformationPostDateConfirmation","SendingTimeConfirmation","Подтверждение (служебное сообщение)"),
                        cnt("PostDateConfirmationReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("SendConfirmationReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("ReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("ReceiveNoticePostDateConfirmationReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("CustomerInformationPostDateConfirmationReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("CorrectionNoticeReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("CustomerTitleReceiveNotice","ReceiveNotification","Извещение (служебное сообщение)"),
                        cnt("CorrectionNotice","SpecificationNotice","Извещение (служебное сообщение)"),
                        cnt("MainDocumentReject","SpecificationNotice","Уведомление об уточнении.(служебное сообщение)"),	
                        cnt("CancellationOffer","CancellationOffer","Предложение об аннулировании (служебное сообщение)"),
                        cnt("CancellationOfferResign","SpecificationNotice","Подтверждении аннулирования (служебное сообщение)"),
                        cnt("CancellationOfferReject","SpecificationNotice","Отклонение аннулирования (служебное сообщение)"),
                        cnt("TracingAccepted","TracingAccepted","Квитанция о приеме от системы ИС МП (служебное сообщение)"),
                        cnt("TracingRejected","TracingRejected","Уведомление об ошибке от системы ИС МП (служебное сообщение)"),
                        cnt("TracingAcceptedMod","TracingAcceptedMod","Квитанция о положительной проверке МОД от системы ИС МТ (служебное сообщение)."),
                        cnt("TracingRejectedMod","TracingRejectedMod","Уведомление об ошибке при проверке МОД\u00A0 от системы ИС МТ (служебное сообщение)."),
                        cnt("TracingCancellationAccepted","TracingCancellationAccepted","Квитанция о приеме Предложения об аннулировании от ИС МП.(служебное сообщение)"),
                        cnt("TracingCancellationRejected","TracingCancellationRejected","Уведомление об ошибке Предложения об аннулировании от ИС МП(служебное сообщение)"),

                        cnt(cNonFormalized,"MainDocument","Документ"),
                        cnt(cNonFormalized,"PostDateConfirmation","Подтверждение даты получения (ПДП)"),
                        cnt(cNonFormalized,"ReceiveNotice","Извещения о получении документа"),
                        cnt(cNonFormalized,"MainDocumentReject","Уведомления об уточнении документа"),
                        cnt(cNonFormalized,"MainDocumentRejectSendConfirmation","\u00A0Подтверждение даты отправки (ПДО)"),
                        cnt(cNonFormalized,"CancellationOffer","Предложение об аннулировании"),
                        cnt(cNonFormalized,"CancellationOfferReject","Отказ от предложения об аннулировании"),
                        cnt(cNonFormalized,"CancellationOfferResign","Согласие на\u00A0 предложение об аннулировании"),
                        cnt(cNonFormalized,"SendConfirmation","Подтверждение даты отправки (ПДО)"),
                        cnt(cNonFormalized,"MainDocumentRejectPostDateConfirmation","Подтверждение даты получения (ПДП)"),
                        cnt(cNonFormalized,"MainDocumentResign","Подпись покупателя"),
                    });
                }

                return _transCodeTypeName;
            }
        }

        #endregion

        /// <summary>
        /// Picks the code-to-name table for a reglament code, direction and resign flag by matching
        /// all three against ReglementDictionaryItems. Enumerable.First throws
        /// InvalidOperationException when no row matches, for example for an unknown code or for
        /// Invoice with rsgnRq true. Example: (Formalized, tcdOut, false) returns
        /// receiver1FormalizedCodeTypeName.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> getReglamentDict(string rglCde, TaxComDirection direction, bool rsgnRq)
        {
            // The row is a struct, so First returns a copy of it; only its delegate is used.
            var itm = ReglementDictionaryItems.First(f => rglCde == f.ReglamentCode && direction == f.direction && f.ResignRequired == rsgnRq);
            // Invoking the delegate runs the property getter, which builds the table on its first
            // call and afterwards returns the cached, shared instance.
            return itm.getDict();
        }
    }
}
