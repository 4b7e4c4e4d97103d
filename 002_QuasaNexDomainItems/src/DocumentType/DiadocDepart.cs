using System;
using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Справочник бд Diadoc
    /// </summary>
    public class DiadocDepart
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary> 
        /// Идентификатор организации субъекта в Diadoc
        /// </summary>
        public int SubjectDiadocOrgId { get; set; }

        /// <summary>
        /// Идентификатор подразделения
        /// </summary>
        public string DepartmentId { get; set; }

        /// <summary>
        /// Идентификатор родительского подразделения
        /// </summary>
        public string ParentDepartmentId { get; set; }
        /// <summary>
        /// Department name as held in the Diadoc list.
        /// </summary>
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// Kept as a string rather than a number, so leading zeros are preserved.
        /// </summary>
        public string Kpp { get; set; }
        /// <summary>
        /// Nullable, so a record may carry no creation time; readers must handle null.
        /// </summary>
        public DateTime? CreationTimestamp { get; set; }
    }
}
