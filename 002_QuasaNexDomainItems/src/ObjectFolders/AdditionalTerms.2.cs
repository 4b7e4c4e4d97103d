using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuasaNex.Core;

namespace QuasaNex.Domain.Items.ObjectFolders
{
    //
    //Содержит дополнительные свойства хранимых в Папках документов,обязательные поля 
    //которых уже заполнены в TOMC таблицах БД.
    //
    public class AdditionalTerms
    {
        /// <summary>
        /// Starts as an empty array, never null, so callers can enumerate it without a null check;
        /// an empty array means no user is listed.
        /// </summary>
        public int[] HasAccessUserID { get; set; } = new int[] { };
    }
}
