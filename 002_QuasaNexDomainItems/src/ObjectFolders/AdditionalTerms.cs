/*
 * Holds the IDs of users who have access.
 */
using System.ComponentModel.DataAnnotations;
using QuasaNex.Core;

namespace QuasaNex.Domain.Items.ObjectFolders
{
    public class AdditionalTerms
    {
        public int[] HasAccessUserID { get; set; } = new int[] { };
    }
}
