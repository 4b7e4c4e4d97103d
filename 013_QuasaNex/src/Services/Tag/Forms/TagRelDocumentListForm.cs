/*
 * Lists the tags attached to one document in a read-only grid, and lets the user add or edit a tag
 * through TagRelDocumentEditForm or delete the selected tag. Each grid row wraps a
 * TagRelDocumentEdit that TagFactory reads for the stored document id. The list is reloaded after
 * an edit dialog returns OK and after a delete.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;

namespace QuasaNex.Services.Tag.Forms
{
    /// <summary>
    /// The tags of one document: added and changed through TagRelDocumentEditForm, removed here.
    /// </summary>
    public class TagRelDocumentListForm : Form
    {
        private readonly long _docId;
        /// <summary>
        /// AutoGenerateColumns is off, so only the two columns added in the constructor appear,
        /// bound by DataPropertyName to the Row properties.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public TagRelDocumentListForm(long docId)
        {
            _docId = docId;
            Text = "Теги документа";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "TagName", HeaderText = "Тег", DataPropertyName = "TagName" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", HeaderText = "Значение", DataPropertyName = "Value" });
            var tools = new ToolStrip();
            // Id 0 opens the edit dialog for a new tag; "Изменить" does nothing when no row is
            // current.
            tools.Items.Add("Добавить", null, (s, e) => Edit(0));
            tools.Items.Add("Изменить", null, (s, e) => { if (Current != null) Edit(Current.Id); });
            tools.Items.Add("Удалить", null, (s, e) => Delete());
            _grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Edit(Current.Id); };
            Controls.Add(_grid);
            Controls.Add(tools);
            // The first load happens on Load, not in the constructor.
            Load += (s, e) => RefreshList();
        }

        /// <summary>
        /// The grid is bound to Row wrappers, so the tag is taken from the current row's
        /// DataBoundItem; null when no row is current.
        /// </summary>
        private TagRelDocumentEdit Current => (_grid.CurrentRow?.DataBoundItem as Row)?.Tag;

        private class Row
        {
            public TagRelDocumentEdit Tag { get; set; }
            public string TagName => Tag.TagName;
            /// <summary>
            /// The shown field depends on the tag type: a Timestamp shows its short date, a
            /// DecimalNumber shows its number, and any other type shows the text value. A missing
            /// date or number gives null.
            /// </summary>
            public string Value => Tag.TypeOfTag == TagType.Timestamp ? Tag.TagTimestampValue?.ToShortDateString()
                : Tag.TypeOfTag == TagType.DecimalNumber ? Tag.TagDecimalValue?.ToString() : Tag.TagValue;
        }

        /// <summary>
        /// Each call creates a factory, reads every tag of the document again and replaces the
        /// whole data source.
        /// </summary>
        private void RefreshList() =>
            _grid.DataSource = new TagFactory().GetAllTagRelDoc(_docId).Select(t => new Row { Tag = t }).ToList();

        private void Edit(long id)
        {
            // The dialog gets the tag id (0 for a new tag) and the document id; the grid reloads
            // only on OK, so a cancelled edit leaves the rows as shown.
            using (var form = new TagRelDocumentEditForm(id, _docId))
                if (form.ShowDialog(this) == DialogResult.OK) RefreshList();
        }

        private void Delete()
        {
            var tag = Current;
            // Nothing is deleted without a current row and a Yes in the confirmation.
            if (tag == null || MessageBox.Show($"Удалить тег «{tag.TagName}» документа?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes) return;
            new TagFactory().DeleteTagRel(tag.Id);
            RefreshList();
        }
    }
}
