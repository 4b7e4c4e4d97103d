/*
 * TaxComMediaRow holds one media entry with its media id, optional direction and date, transaction
 * code, type, file name, content type and comment.
 */
namespace QuasaNex.Domain.Items.Media
{
    using System;

    public class TaxComMediaRow
    {
        public long Media_Id { get; set; }

        public int? Direction { get; set; }

        public DateTime? DocDate { get; set; }

        public string TransactionCode { get; set; }

        public string Type { get; set; }

        public string FileName { get; set; }

        public string contentType { get; set; }

        public string Comment { get; set; }

    }
}
