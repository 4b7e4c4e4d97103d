/*
 * Manages the grid of documents linked to the current dossier. Its context menu adds document ids
 * from a search dialog or from the clipboard, and removes the selected rows. Both add paths first
 * filter the candidate ids through CheckIncluding. If the grid's data source is a
 * List<DocFlowBriefDataExp>, they extend the dossier's existing association with
 * UpdateAssociation; otherwise they create a new one with SetAssociation. Each add or remove then
 * calls GetAssocDocData, which reloads the grid from the first association fetched for
 * DossierRow.Id. Double-clicking a row opens that document only after a See permission check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Forms.FormHelper;
using QuasaNex.SearchForm;
using RalleRo.Data.Factories.FactAssociationDocFlow;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.DossierForms
{
	public partial class DossierDocForm : Form
	{
		#region Привязанные документы

		private void dataGridViewAssocDoc_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
		{
			// Clicks on the row header (column index -1) get no menu.
			if (e.ColumnIndex == -1) return;
			ContextMenuStrip menu;
			menu = new ContextMenuStrip();
			menu.Items.Add(new ToolStripMenuItem("Добавить связанные документы из режима поиска", null, FindAddAssocDos_Click));
			// The clipboard check runs each time the menu opens. An empty clipboard also passes,
			// because splitting it yields no entries.
			menu.Items.Add(new ToolStripMenuItem("Добавить связанные документы из буфера обмена", null, AddAssocDos_Click) { Enabled = CheckClipboard() });
			if (e.RowIndex >= 0)
			{
				menu.Items.Add(new ToolStripSeparator());
				menu.Items.Add(new ToolStripMenuItem("Удалить выделенные документы из списка", null, RemoveAssocDos_Click) { Visible = bindingSourceAssocDoc.Count >= 0 });
				// Marking the clicked row as selected means the remove command also acts on the
				// row under the cursor.
				dataGridViewAssocDoc.Rows[e.RowIndex].Selected = true;
			}
			e.ContextMenuStrip = menu;
		}

		private void FindAddAssocDos_Click(object sender, EventArgs e)
		{
			var findForm = new FileFindForm { ReturnMode = true };
			findForm.ItemsHasBeenReturned += Find_ItemsHasBeenReturned;
			// ShowDialog blocks, so results arrive through the event while the dialog is open, and
			// the handler is detached only after it closes.
			findForm.ShowDialog();
			findForm.ItemsHasBeenReturned -= Find_ItemsHasBeenReturned;
		}

		private void Find_ItemsHasBeenReturned(object sender, FileFindItemEventArgs e)
		{
			// Any exception from AppendDocs is swallowed, so the user sees no message and the grid
			// stays as it was.
			if (e.Result == DialogResult.OK && e.DocFlowIds.Count > 0)
				try
				{
					AppendDocs(e.DocFlowIds.ToArray());
				}
				catch { }
		}

		private bool CheckClipboard()
		{
			try
			{
				// For example, "12;34;" gives ["12","34"] and returns true, while "12;ab" throws
				// at long.Parse and returns false.
				var ss = Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				ss.Aggregate(new List<long>(), (o, a) =>
				{
					o.Add(long.Parse(a));
					return o;
				});
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void RemoveAssocDos_Click(object sender, EventArgs e)
		{
			var remIds = dataGridViewAssocDoc.SelectedRows.Cast<DataGridViewRow>().Select(s => (s.DataBoundItem as DocFlowBriefDataExp).DocFlowId).ToArray();
			if (remIds == null) return;

			if (MessageBox.Show("Удалить выделенные документы из списка?", "Связанные документы", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Removes the rows by the dossier id plus the selected DocFlowIds, then reloads
				// the grid so it matches the stored relations.
				new AssociationDocFlowRelFactory().RemoveAssociation(DossierRow.Id, remIds);
				GetAssocDocData();
			}
		}

		private void AddAssocDos_Click(object sender, EventArgs e)
		{
			try
			{
				var ss = Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				var ids = ss.Aggregate(new List<long>(), (o, a) =>
				{
					o.Add(long.Parse(a));
					return o;
				}).ToArray();

				// Adds the dossier's own id to the set passed to CheckIncluding, and drops
				// duplicates. For example, clipboard ids {5,7,5} with dossier 3 become {5,7,3}.
				ids = ids.Concat(new[] { DossierRow.Id }).Distinct().ToArray();

				var uniqIds = new AssociationDocFlowRelFactory().CheckIncluding(ids);
				var assDosFactory = new AssociationDocFlowFactory();
				if (bindingSourceAssocDoc.DataSource is List<DocFlowBriefDataExp>)
				{
					// Reaching this branch means a list is already bound from an earlier fetch.
					// The code takes the first association here without a null check.
					var armAss = assDosFactory.Fetch(DossierRow.Id).FirstOrDefault();
					var ass = new AssocationDocFlowRow { DocFlowId = DossierRow.Id, Name = DossierRow.Name };
					foreach (var item in uniqIds)
					{
						ass.RelRows.Add(new AssociationDocFlowRelRow { AssociationId = armAss.Id, DocFlowId = item });
					}
					assDosFactory.UpdateAssociation(ass);
					GetAssocDocData();
				}
				else
				{
					var ass = new AssocationDocFlowRow { DocFlowId = DossierRow.Id, Name = DossierRow.Name };
					foreach (var item in uniqIds)
					{
						ass.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = item });
					}
					// The dossier is added as a member only when CheckIncluding did not already
					// return it, so it never gets a duplicate relation row.
					if (!uniqIds.Contains(DossierRow.Id))
						ass.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = DossierRow.Id });
					assDosFactory.SetAssociation(ass);
					GetAssocDocData();
				}
			}
			catch (Exception)
			{
			}
		}

		private void GetAssocDocData()
		{
			var assRows = new AssociationDocFlowFactory().Fetch(DossierRow.Id);
			// Only the first fetched association is shown; any others are ignored.
			var assId = assRows.FirstOrDefault();
			if (assId == null)
			{
				// A null data source is what tells the add paths to create a new association
				// rather than update one.
				bindingSourceAssocDoc.DataSource = null;
				return;
			}

			var ids = assId.RelRows.Select(s => s.DocFlowId).ToArray();

			var assDocs = new DocFlowFactory().GetDocumentBriefDataExp(ids);

			bindingSourceAssocDoc.DataSource = assDocs;
		}

		private void dataGridViewAssocDoc_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				if (dataGridViewAssocDoc.CurrentRow != null)
				{
					var docFlowRow = dataGridViewAssocDoc.CurrentRow.DataBoundItem as DocFlowBriefDataExp;
					if (docFlowRow != null)
					{
						// When permission is denied, the method returns before opening the
						// document, and the finally block still restores the cursor.
						if (!SecContext.Obj.IsGrantForDoc(DocPermissions.See, docFlowRow.DocFlowId))
						{
							MessageBox.Show(
								"Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
								"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
							return;
						}
						ViewDocumentHelper.ShowDocForm(docFlowRow.DocFlowId, (short)docFlowRow.Flowtype);
					}
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void AppendDocs(long[] iDs)
		{
			var uniqIds = new AssociationDocFlowRelFactory().CheckIncluding(iDs);
			// An empty result means every chosen document is already linked elsewhere, so nothing
			// is saved.
			if (uniqIds != null && uniqIds.Count() == 0)
			{
				MessageBox.Show("Выбранные документы уже привязаны к другим документам.", "Связанные документы", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			var assDosFactory = new AssociationDocFlowFactory();
			if (bindingSourceAssocDoc.DataSource is List<DocFlowBriefDataExp>)
			{
				var armAss = assDosFactory.Fetch(DossierRow.Id).FirstOrDefault();
				// Unlike the clipboard path, the owner id and name come from the stored
				// association rather than from DossierRow.
				var ass = new AssocationDocFlowRow { DocFlowId = armAss.DocFlowId, Name = armAss.Name };
				foreach (var item in uniqIds)
				{
					ass.RelRows.Add(new AssociationDocFlowRelRow { AssociationId = armAss.Id, DocFlowId = item });
				}
				assDosFactory.UpdateAssociation(ass);
				GetAssocDocData();
			}
			else
			{
				var ass = new AssocationDocFlowRow { DocFlowId = DossierRow.Id, Name = DossierRow.Name };
				foreach (var item in uniqIds)
				{
					ass.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = item });
				}
				// In a new association the dossier is always added as a member here, with no check
				// against uniqIds.
				ass.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = DossierRow.Id });
				assDosFactory.SetAssociation(ass);
				GetAssocDocData();
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// Only owned components are disposed, and only when disposing explicitly; the base
			// class then releases the form itself.
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}
	}
}
