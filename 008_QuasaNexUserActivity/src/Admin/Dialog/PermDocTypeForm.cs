/*
 * Edits a PermMultiBlockEdit in place. The constructor builds the layout, lists every general
 * document type sorted by name, ticks each one that already has a PermDocTypeEdit row, and checks
 * the radio button that matches DocAreaType. Only the OK handler writes back: it sets the area
 * and, unless the area is All, brings PermDocTypes in line with the ticks. Cancel closes the form
 * without touching the edit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using RalleRo.Data.Factories.DocumentTypes;

namespace QuasaNex.UserActivity.Admin.Dialog
{
    /// <summary>
    /// Document-type rule of a permission block: the area (all types, only the listed ones, all
    /// but the listed ones) and the list of general document types. OK writes both into the rule.
    /// </summary>
    public class PermDocTypeForm : Form
    {
        private readonly PermMultiBlockEdit _edit;
        private readonly RadioButton rbAllDocs = new RadioButton { Text = "Все типы документов", AutoSize = true };
        private readonly RadioButton rbSelectedDocs = new RadioButton { Text = "Только выбранные типы документов", AutoSize = true };
        private readonly RadioButton rbExceptSelectedDocs = new RadioButton { Text = "Все типы документов, кроме выбранных", AutoSize = true };
        /// <summary>
        /// DisplayMember shows each item's Name, but the item itself stays the document-type
        /// object, which btnOk_Click casts back to read its Id.
        /// </summary>
        private readonly CheckedListBox clbDocTypes = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
        private readonly Button btnOk = new Button { Text = "OK" };
        private readonly Button btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };

        public PermDocTypeForm(PermMultiBlockEdit edit)
        {
            _edit = edit;
            Text = "Типы документов";
            Size = new System.Drawing.Size(500, 450);
            StartPosition = FormStartPosition.CenterParent;
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            top.Controls.AddRange(new Control[] { rbAllDocs, rbSelectedDocs, rbExceptSelectedDocs });
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            bottom.Controls.AddRange(new Control[] { btnCancel, btnOk });
            // The list is first in the collection, so it is docked last and fills only the space
            // left between the top and bottom panels.
            Controls.AddRange(new Control[] { clbDocTypes, top, bottom });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // A type is ticked when any stored row has its Id. Stored rows whose id matches no
            // fetched type get no item, so they can never be ticked and OK removes them.
            foreach (var docType in new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().OrderBy(t => t.Name))
            {
                clbDocTypes.Items.Add(docType, _edit.PermDocTypes.Any(p => p.DocTypeId == docType.Id));
            }

            // The handler is attached before Checked is set, so setting rbAllDocs fires it and the
            // list starts disabled for All. Checking another button in the same panel unchecks
            // rbAllDocs, which fires it again and re-enables the list.
            rbAllDocs.CheckedChanged += (s, e) => clbDocTypes.Enabled = !rbAllDocs.Checked;
            // At most one comparison is true. If DocAreaType is none of the three, no button is
            // checked and OK treats the rule as All.
            rbAllDocs.Checked = _edit.DocAreaType == PermDocAreaType.All;
            rbSelectedDocs.Checked = _edit.DocAreaType == PermDocAreaType.List;
            rbExceptSelectedDocs.Checked = _edit.DocAreaType == PermDocAreaType.AllExceptList;
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no button checked, both tests fail and the area falls through to All.
            _edit.DocAreaType = rbSelectedDocs.Checked ? PermDocAreaType.List : rbExceptSelectedDocs.Checked ? PermDocAreaType.AllExceptList : PermDocAreaType.All;
            // For All the list is left as it was, as PermNomencForm does for nomenclature.
            if (_edit.DocAreaType != PermDocAreaType.All)
            {
                // The cast assumes every item is a GeneralDocType, as added by the constructor.
                var ids = clbDocTypes.CheckedItems.Cast<QuasaNex.Domain.Items.DocumentType.GeneralDocType>().Select(t => t.Id).ToList();
                // Stored rows still ticked keep their ids; unticked ones go, newly ticked ones are added.
                _edit.PermDocTypes.RemoveAll(p => !ids.Contains(p.DocTypeId));
                // Example: stored {3, 5}, ticked {5, 7}. RemoveAll drops 3, this loop adds 7, and
                // row 5 stays as it was.
                foreach (var id in ids.Where(id => _edit.PermDocTypes.All(p => p.DocTypeId != id)))
                {
                    // The new row is linked to the block through _edit.Id.
                    _edit.PermDocTypes.Add(new PermDocTypeEdit { DocTypeId = id, PermMultiBlockId = _edit.Id });
                }
            }
            // Setting DialogResult closes the modal form and returns OK to the ShowDialog caller.
            DialogResult = DialogResult.OK;
        }
    }
}
