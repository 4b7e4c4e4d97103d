/*
 * Shows the tags from TagFactory.GetAllTagRef filtered by the text box, and reloads them on every
 * change of the filter and after each save or delete. In Select mode the only action is choosing a
 * row from the toolbar or by double click, which closes the form with OK so the caller can read
 * SelectedObj. In Edit mode the toolbar adds, changes or deletes tags. Edits go through a small
 * modal dialog built in code before TagFactory.SaveTagRef stores them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;

namespace QuasaNex.Forms.Tag
{
    /// <summary>
    /// The directory of document tags. Opened to Edit, it adds, renames and removes tags (system
    /// tags and tags in use stay); opened to Select, OK returns the chosen tag as SelectedObj.
    /// </summary>
    public class TagDocumentRefListForm : Form
    {
        private readonly TagDocRefFormOpenMode _mode;
        private readonly TextBox _filter = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// With AutoGenerateColumns off, only the two columns defined in the constructor appear.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        /// <summary>
        /// This is read from the current row each time, and it is null when there is no row or the
        /// bound item is not a TagDocumentRefEdit.
        /// </summary>
        public TagDocumentRefEdit SelectedObj => _grid.CurrentRow?.DataBoundItem as TagDocumentRefEdit;

        public TagDocumentRefListForm(TagDocRefFormOpenMode mode)
        {
            _mode = mode;
            Text = mode == TagDocRefFormOpenMode.Select ? "Выбор тега" : "Справочник тегов документов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 380);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "TagName", HeaderText = "Тег", DataPropertyName = "TagName" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "TagType", HeaderText = "Тип", DataPropertyName = "TagType" });
            var tools = new ToolStrip();
            if (mode == TagDocRefFormOpenMode.Select)
                tools.Items.Add("Выбрать", null, (s, e) => Choose());
            else
            {
                // A new tag goes through the same Edit dialog as an existing one.
                tools.Items.Add("Добавить", null, (s, e) => Edit(new TagFactory().CreateTagRef()));
                tools.Items.Add("Изменить", null, (s, e) => { if (SelectedObj != null) Edit(SelectedObj); });
                tools.Items.Add("Удалить", null, (s, e) => Delete());
            }
            // Each keystroke in the filter reloads the list from the factory.
            _filter.TextChanged += (s, e) => RefreshList();
            _grid.CellDoubleClick += (s, e) =>
            {
                // A row index of -1 is the header row, which is ignored.
                if (e.RowIndex < 0) return;
                if (_mode == TagDocRefFormOpenMode.Select) Choose(); else Edit(SelectedObj);
            };
            // The grid is added first so that it fills what remains. The toolbar, added last and
            // docked Top by default, sits above the filter box.
            Controls.Add(_grid);
            Controls.Add(_filter);
            Controls.Add(tools);
            Load += (s, e) => RefreshList();
        }

        private void RefreshList() => _grid.DataSource = new TagFactory().GetAllTagRef(_filter.Text);

        private void Choose()
        {
            // Without a selected row nothing happens and the form stays open.
            if (SelectedObj != null) DialogResult = DialogResult.OK;
        }

        private void Edit(TagDocumentRefEdit tag)
        {
            // System tags are turned away before the dialog opens.
            if (tag.IsSystem)
            {
                MessageBox.Show("Системный тег изменить нельзя.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A tag with Id 0 gets the title for a new tag.
            using (var form = new Form { Text = tag.Id == 0 ? "Новый тег" : "Тег " + tag.TagName, ClientSize = new Size(320, 100),
                FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false })
            {
                var name = new TextBox { Text = tag.TagName, Location = new Point(8, 8), Width = 304 };
                var type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 36), Width = 304,
                    DataSource = new[] { TagType.StringType, TagType.DecimalType, TagType.DateType, TagType.Logik } };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 68) };
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(237, 68) };
                form.Controls.AddRange(new Control[] { name, type, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // The selection is set on Load, once the combo is bound to its data source.
                form.Load += (s, e) => type.SelectedItem = tag.TagType == TagType.None ? TagType.StringType : tag.TagType;
                // Validation runs while the dialog closes, so a bad name cancels the close and
                // keeps what was typed. It is skipped for Cancel and the close box.
                form.FormClosing += (s, e) =>
                {
                    if (form.DialogResult != DialogResult.OK) return;
                    // The trimmed name is checked together with the tag's own Id.
                    if (string.IsNullOrWhiteSpace(name.Text) || new TagFactory().CheckExistTagRefName(name.Text.Trim(), tag.Id))
                    {
                        MessageBox.Show("Имя тега пустое или уже есть в справочнике.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                };
                // On cancel the tag is left unchanged and nothing is saved.
                if (form.ShowDialog(this) != DialogResult.OK) return;
                // Values go into the tag only after OK, and the name is trimmed just as it was
                // when checked.
                tag.TagName = name.Text.Trim();
                tag.TagType = (TagType)type.SelectedItem;
            }
            new TagFactory().SaveTagRef(tag);
            RefreshList();
        }

        private void Delete()
        {
            var tag = SelectedObj;
            if (tag == null) return;
            // System tags are refused outright, and for other tags TagFactory.CanDeleteTagRef
            // decides.
            if (tag.IsSystem || !new TagFactory().CanDeleteTagRef(tag.Id))
            {
                MessageBox.Show("Тег системный или присвоен документам, удалить его нельзя.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Confirmation is asked only after the rule checks have passed.
            if (MessageBox.Show($"Удалить тег «{tag.TagName}»?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            new TagFactory().DeleteTagRef(tag.Id);
            RefreshList();
        }
    }
}
