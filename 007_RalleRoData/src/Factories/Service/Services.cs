/*
 * Looks for groups of repeated documents in the DocFlow_DiadocFlow table and returns every
 * document in each group. The flags in CriteriaDadocSearchSimilar choose which columns must match
 * for two documents to count as repeats, and its dates limit SendTimestamp. Services runs two
 * queries in order: the first groups on the chosen columns and keeps groups with more than one
 * row, then the second runs once per group and fetches that group's rows with counteragent names.
 * ItemDadocSearchSimilar holds both kinds of rows, since Entity Framework maps result columns to
 * its properties by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RalleRo.Data.Factories.FactMedia;


namespace RalleRo.Data.Factories.Service
{
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;

    using QuasaNex.Core;
    using QuasaNex.Core.Extensions;

    public class CriteriaDadocSearchSimilar
    {
        /// <summary>
        /// использовать в запросе  Id CounteragentId
        /// </summary>
        public bool byCounteragentId { get; set; }

        /// <summary>
        /// использовать в запросе  названия документов
        /// </summary>
        public bool byTitle { get; set; }

        /// <summary>
        /// использовать в запросе  тип документов
        /// </summary>
        public bool byType { get; set; }

        /// <summary>
        /// использовать в запросе  номера документов
        /// </summary>
        public bool byDocumentNumber { get; set; }

        /// <summary>
        /// использовать в запросе  даты документов
        /// </summary>
        public bool byDocumentDate { get; set; }

        /// <summary>
        /// использовать в запросе  даты отправки
        /// </summary>
        public bool bySendTimestamp { get; set; }

        /// <summary>
        /// использовать в запросе  имя файла 
        /// </summary>
        public bool byFileName{ get; set; }

        /// <summary>
        /// дата от
        /// </summary>
        public DateTime dateFrom { get; set; }

        /// <summary>
        /// дата по
        /// </summary>
        public DateTime dateTo { get; set; }

        /// <summary>
        /// By default every flag is on, dateFrom is today at midnight and dateTo is the first day
        /// of the current month. For example, on the 15th dateFrom is the 15th and dateTo is the
        /// 1st.
        /// </summary>
        public CriteriaDadocSearchSimilar()
        {
            byCounteragentId = true;
            byTitle = true;
            byType = true;
            byDocumentNumber = true;
            byDocumentDate = true;
            bySendTimestamp = true;
            byFileName = true;
            dateFrom = DateTime.Now.Date;
            dateTo = new DateTime(dateFrom.Year, dateFrom.Month, 1);
        }
    }

    public class ItemDadocSearchSimilar
    {
        public long Id { get; set; }
        public int CounteragentId { get; set; }
        public string Counteragent { get; set; }
        public string Title { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDate { get; set; }
        public DateTime DocumentDateTimeStamp { get; set; }
        public DateTime? SendTimestamp { get; set; }
        public string Type { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// Rows from the grouping query have only the grouped columns, so the other properties keep
        /// these defaults, for example Id 0 and an empty Counteragent.
        /// </summary>
        public ItemDadocSearchSimilar()
        {
            Id = 0;
            CounteragentId = 0;
            Counteragent = string.Empty;
            Title = string.Empty;
            DocumentNumber = string.Empty;
            DocumentDate = string.Empty;
            SendTimestamp = null;
            Type = string.Empty;
            DocumentDateTimeStamp = DateTime.MinValue;
            FileName = string.Empty;
        }


        /// <summary>
        /// With no criteria, every field except Id and DocumentDateTimeStamp must match. With
        /// criteria, CounteragentId and Counteragent are always compared, even when
        /// byCounteragentId is off, and each other field only when its flag is set. Two
        /// SendTimestamp values match when both are null, or both are set and equal. The first test
        /// returns false as soon as only one side is null, so .Value is never read on a null.
        /// </summary>
        public bool isEq(ItemDadocSearchSimilar other, CriteriaDadocSearchSimilar c = null)
        {
            if (c == null)
                return this.CounteragentId == other.CounteragentId
                       && this.Counteragent == other.Counteragent
                       && this.Title == other.Title
                       && this.DocumentNumber == other.DocumentNumber
                       && this.DocumentDate == other.DocumentDate
                       && this.Type == other.Type
                       && this.FileName == other.FileName
                       && (this.SendTimestamp != null == (other.SendTimestamp != null)) && (this.SendTimestamp == null || this.SendTimestamp.Value.Equals(other.SendTimestamp.Value));


            return this.CounteragentId == other.CounteragentId
                       && this.Counteragent == other.Counteragent
                       && (!c.byTitle || (c.byTitle && this.Title == other.Title))
                       && (!c.byDocumentNumber || (c.byDocumentNumber && this.DocumentNumber == other.DocumentNumber))
                       && (!c.byDocumentDate || (c.byDocumentDate && this.DocumentDate == other.DocumentDate))
                       && (!c.byType || (c.byType && this.Type == other.Type))
                       && (!c.byFileName || (c.byFileName && this.FileName == other.FileName))
                       && (!c.bySendTimestamp || (c.bySendTimestamp && this.SendTimestamp != null == (other.SendTimestamp != null)
                       && (this.SendTimestamp == null || this.SendTimestamp.Value.Equals(other.SendTimestamp.Value))));
        }
    }


    public class Services
    {
        /// <summary>
        /// The criteria passed to the constructor. Both query texts are built from its flags and
        /// cached on first use, so later changes to its flags have no effect on this instance.
        /// </summary>
        private readonly CriteriaDadocSearchSimilar C;


        private string fields ;

        /// <summary>
        /// Builds the comma-separated list of enabled columns, always in the same order, and caches
        /// it in fields. For example, with only byCounteragentId and byTitle on it is
        /// "f.CounteragentId,df.Title".
        /// </summary>
        private string firstFieldList
        {
            get
            {
                if (string.IsNullOrEmpty(fields))
                {
                    IList<KeyValuePair<string,bool>> _fies = new List<KeyValuePair<string, bool>>
                    {
                        new KeyValuePair<string, bool>("f.CounteragentId", C.byCounteragentId)
                        ,new KeyValuePair<string, bool>("df.[Type]", C.byType)
                        ,new KeyValuePair<string, bool>("df.Title", C.byTitle)
                        ,new KeyValuePair<string, bool>("df.DocumentNumber", C.byDocumentNumber)
                        ,new KeyValuePair<string, bool>("df.DocumentDate", C.byDocumentDate)
                        ,new KeyValuePair<string, bool>("df.FileName", C.byFileName)
                        ,new KeyValuePair<string, bool>("df.SendTimestamp", C.bySendTimestamp)
                    };

                    fields = string.Join(",", _fies.Where(w=>w.Value).Select(s=>s.Key));

                }
                return fields;
            }
        }



        private string firstQueryText
        {
            get
            {
                // The same list is both selected and grouped on, so each result row is one group
                // key of repeated documents within the send-date range.
                return @" SELECT " + firstFieldList +
@" FROM    DocFlow_DiadocFlow df " +
@"    join DocFlow f on df.id = f.Id " +
@"  where 1 = 1 " +
@"  and SendTimestamp between @d1 and @d2 " +
@"  group by " + firstFieldList + " having  count(1) > 1 ";
            }
        }


        private string _secondQueryText =string.Empty;
        private string secondQueryText
        {
            get
            {
                // Each W call adds a filter only for an enabled flag, so the @-parameters in this
                // text are exactly those given non-null entries in par2. The string filters match
                // SQL NULL to NULL as well as equal values. A NULL @SendTimestamp matches any send
                // time.
                if (string.IsNullOrEmpty(_secondQueryText))
                {
                    _secondQueryText = @" SELECT " +
@"   f.CounteragentId   " +
@"  ,df.[Type]  " +
@"  ,df.Title  " +
@"  ,df.DocumentNumber  " +
@"  ,df.DocumentDate  " +
@"  ,df.SendTimestamp  " +
@"  ,df.FileName  " +
@"  ,df.SendTimestamp  " +
@"  ,f.Id  " +
@"  ,s.Full_Name as Counteragent  " +
@"  FROM   " +
@"  DocFlow_DiadocFlow  df   " +
@"  join DocFlow f on df.id = f.Id   " +
@"  join Subjects s on f.CounteragentId = s.Id  where 1 = 1    " +
@"  and SendTimestamp between @d1 and @d2   " +
                    W("  and  @CounteragentId = CounteragentId ", C.byCounteragentId) +
                    W("  and  (@Type  = Type or (@Type is NULL and Type is NULL)) ", C.byType) +
                    W("  and  (@Title = Title or (@Title is NULL and Title is NULL)) ", C.byTitle) +
                    W("  and  (@DocumentNumber = DocumentNumber or (@DocumentNumber is NULL and DocumentNumber is NULL))  ", C.byDocumentNumber) +
                    W("  and  (@DocumentDate   = DocumentDate or (@DocumentDate is NULL and DocumentDate is NULL))   ", C.byDocumentDate) +
                    W("  and  (@FileName   = FileName or (@FileName is NULL and FileName is NULL))   ", C.byFileName) +
                    W("  and ( @SendTimestamp is NULL or  @SendTimestamp = SendTimestamp )  ", C.bySendTimestamp) +
                    @"  ";
                }
                return _secondQueryText;
            }
        }

        /// <summary>
        /// Returns s when b is true and an empty string otherwise, so a disabled condition adds
        /// nothing to the query.
        /// </summary>
        private string W(string s, bool b )
        {
            if (b) return s;
            return string.Empty;
        }

        public Services( CriteriaDadocSearchSimilar criteria)
        {
            // An empty fields makes firstFieldList build the column list on first use.
            fields = string.Empty;;
            C = criteria;
        }


        /// <summary>
        /// Runs one grouping query and then one detail query per group it returns, adding all
        /// detail rows to a single list. The list is empty when no group has more than one
        /// document.
        /// </summary>
        public IList<ItemDadocSearchSimilar> diadocSearchSimilar()
        {
            IList<ItemDadocSearchSimilar> retu = new List<ItemDadocSearchSimilar>();
            using (var context = DbContextBuilder.Build())
            {
                // Both dates are sent as DateTime2 and bound to the BETWEEN bounds @d1 and @d2.
                var par1 = new object[]
                {
                    new SqlParameter("d1", SqlDbType.DateTime2) {SqlValue = C.dateFrom},
                    new SqlParameter("d2", SqlDbType.DateTime2) {SqlValue = C.dateTo}
                };
                var listRow = context.Database.SqlQuery<ItemDadocSearchSimilar>(firstQueryText, par1).ToList();
                foreach (var row in listRow)
                {
                    // Each parameter takes its value from the group row. Null strings become
                    // DBNull.Value, because a SqlParameter whose value is null is not sent at all,
                    // while DBNull sends SQL NULL, which the "is NULL" branches match. Null
                    // entries for disabled flags are then removed, so only the parameters the
                    // query uses are passed.
                    var par2 = new object[]
                    {
                        new SqlParameter("d1", SqlDbType.DateTime2) { SqlValue = C.dateFrom},
                        new SqlParameter("d2", SqlDbType.DateTime2) { SqlValue = C.dateTo},
                        C.byCounteragentId ? new SqlParameter("CounteragentId", row.CounteragentId) : null,
                        C.byType ? new SqlParameter("Type", (object)row.Type ?? DBNull.Value) : null,
                        C.byTitle ? new SqlParameter("Title", (object)row.Title ?? DBNull.Value) : null,
                        C.byDocumentNumber ? new SqlParameter("DocumentNumber", (object)row.DocumentNumber ?? DBNull.Value) : null,
                        C.byDocumentDate ? new SqlParameter("DocumentDate", (object)row.DocumentDate ?? DBNull.Value) : null,
                        C.byFileName ? new SqlParameter("FileName", (object)row.FileName ?? DBNull.Value) : null,
                        C.bySendTimestamp ? new SqlParameter("SendTimestamp", SqlDbType.DateTime2) {IsNullable = true, SqlValue = (object)row.SendTimestamp ?? DBNull.Value } : null
                    }.Where(w => w != null).ToArray();
                    
                    // Rows of one group come back together, so the returned list holds each
                    // group's documents in a contiguous block.
                    var rows = context.Database.SqlQuery<ItemDadocSearchSimilar>(secondQueryText, par2).ToList();
                    foreach (var tmp in rows)
                    {
                        retu.Add(tmp);
                    }
                }

            }
            return retu;
        }


       
    }
}
