/*
 * Predicates that test a document type or a department against the ids held on KiasRow.
 */
using System.Windows.Forms;

using QuasaNex.Domain.Items.DocumentType;

namespace QuasaNex.DossierForms
{
    public partial class KiasDocForm : Form
    {
        /// <summary>
        /// Each check compares only the Id, so a match depends on KiasRow's current values.
        /// </summary>
        private bool IsKiasDocType(GeneralDocType f)
        {
            return f.Id == KiasRow.DocTypeGenId;
        }
        private bool IsKiasDepartment(GeneralDepart f)
        {
            return f.Id == KiasRow.DepartmentId.Value;
        }
	}
}
