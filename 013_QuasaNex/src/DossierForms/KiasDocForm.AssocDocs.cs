/*
 * Handles the associated-documents part of the document form. A double-click on the grid opens the
 * chosen document, but only after a permission check. AppendDocs links selected document flows to
 * an association. It either extends the association already shown or creates a new one that
 * includes the current document. The grid is reloaded through GetAssocDocData afterwards.
 * Cancelling a union asks for confirmation, calls the media factory and then refreshes the media
 * list.
 */
using RalleRo.Data.Factories.FactAssociationDocFlow;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.FormHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.DossierForms
{
    public partial class KiasDocForm : Form
    {
        /// <summary>
        /// Обработка двойного клика по записи документа
        /// </summary>
        private void dataGridViewAssocDoc_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // The finally block restores the default cursor on every exit, including the early
                // return after a denied permission check and any exception.
                Cursor = Cursors.WaitCursor;
                if (dataGridViewAssocDoc.CurrentRow != null)
                {
                    // The document opened is taken from the grid's current row, not from the
                    // clicked cell's row index; rows bound to another item type are ignored.
                    var row = dataGridViewAssocDoc.CurrentRow.DataBoundItem as DocFlowBriefDataExp;
                    if (row != null)
                    {
                        // Opening needs the See permission for that document flow; without it a
                        // warning is shown and nothing opens.
                        if (!SecContext.Obj.IsGrantForDoc(DocPermissions.See, row.DocFlowId))
                        {
                            MessageBox.Show(
                                @"Недостаточно полномочий для выполнения данной операции." + "\n" +
                                @"Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                @"Баланс-2: Архив ЭДО. Проверка полномочий",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        ViewDocumentHelper.ShowDocForm(row.DocFlowId, (short)row.Flowtype);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Добавление выбранных документов к объединению
        /// </summary>
        private void AppendDocs(long[] iDs)
        {
            // Only the ids returned by this check are linked; a null or empty result stops with a
            // message and nothing is saved.
            var checkIns = new AssociationDocFlowRelFactory().CheckIncluding(iDs);
            if (checkIns == null || checkIns.Length == 0)
            {
                MessageBox.Show(@"Выбранные документы уже привязаны к другим документам.",
                    @"Связанные документы", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var factory = new AssociationDocFlowFactory();
            // A list data source is treated as an existing association: the new ids are added to
            // the first association fetched for KiasRow.FlowId and saved with UpdateAssociation.
            if (bindingSourceAssocDoc.DataSource is List<DocFlowBriefDataExp>)
            {
                var assoc = factory.Fetch(KiasRow.FlowId).FirstOrDefault();
                var row = new AssocationDocFlowRow { DocFlowId = assoc.DocFlowId, Name = assoc.Name };
                foreach (var id in checkIns)
                {
                    row.RelRows.Add(new AssociationDocFlowRelRow { AssociationId = assoc.Id, DocFlowId = id });
                }
                factory.UpdateAssociation(row);
                GetAssocDocData();
                return;
            }
            // Otherwise a new association is built, named by the document number and owned by the
            // current flow id.
            var rowNew = new AssocationDocFlowRow { DocFlowId = KiasRow.FlowId, Name = KiasRow.DocNo };
            foreach (var id in checkIns)
            {
                rowNew.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = id });
            }
            // The current document is added as a member as well, so the new association covers it
            // together with the selected ones.
            rowNew.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = KiasRow.FlowId });
            factory.SetAssociation(rowNew);
            GetAssocDocData();
        }

        /// <summary>
        /// Отмена объединения документов
        /// </summary>
        private void tsButtonUnionCancel_Click(object sender, EventArgs e)
        {
            // Button2 makes No the default, so pressing Enter keeps the union; any answer other
            // than Yes returns without changes.
            if (MessageBox.Show(@"Будет произведена отмена объединения документов, с возвратом их в исходное состояние.", @"Отмена объединения документов",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            new MediaFactory().CancelUnion(KiasRow.FlowId);
            // The media list is reloaded so it shows the documents after the union is cancelled.
            GetMediaList();
        }

        /// <summary>
        /// Designer components are released only when disposing is true; the base form is disposed
        /// in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
