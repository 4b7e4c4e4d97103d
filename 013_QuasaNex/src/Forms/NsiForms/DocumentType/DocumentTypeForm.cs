/*
 * Keeps a grid bound to the document type list from GeneralDocumentTypeFactory and fetches it
 * again after each add, edit, removal or hierarchy change. Adding and editing both go through
 * DocTypeEdit, which changes the GeneralDocType in place. The form then inserts the type when its
 * Id is 0 and updates it otherwise. The hierarchy dialog edits the same list objects, and
 * afterwards every type is written back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Forms.Other;
using RalleRo.Data.Factories.DocumentTypes;

namespace QuasaNex.Forms.NsiForms.DocumentType
{
    /// <summary>
    /// The program's document types: created, edited and removed (the factory refuses a type in use),
    /// arranged into a hierarchy (DocumentTypeHierarchy) and bound to the types of the EDO operators
    /// (DocumentTypeBind).
    /// </summary>
    public class DocumentTypeForm : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public DocumentTypeForm()
        {
            Text = "Типы документов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 440);
            foreach (var (prop, header, width) in new[] { ("Name", "Наименование", 240), ("ParentName", "Входит в", 180), ("StoragePeriodYear", "Срок хранения, лет", 90),
                         ("DocumentCount", "Документов", 80), ("Description", "Описание", 150) })
                _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = prop, HeaderText = header, Width = width });
            var tools = new ToolStrip();
            tools.Items.Add("Добавить", null, (s, e) => EditType(new GeneralDocType()));
            tools.Items.Add("Изменить", null, (s, e) => { if (Current != null) EditType(Current); });
            tools.Items.Add("Удалить", null, (s, e) => RemoveType());
            tools.Items.Add("Иерархия", null, (s, e) => EditHierarchy());
            tools.Items.Add("Связь с типами ЭДО", null, (s, e) => new DocumentTypeBind().ShowDialog(this));
            Controls.Add(_grid);
            Controls.Add(tools);
            _grid.CellDoubleClick += (s, e) => { if (Current != null) EditType(Current); };
            LoadData();
        }

        private GeneralDocType Current => _grid.CurrentRow?.DataBoundItem as GeneralDocType;
        /// <summary>
        /// The cast assumes DataSource is still the List set by LoadData. DocTypeEdit and
        /// DocumentTypeHierarchy receive this very list, so their in-place changes reach the
        /// objects bound to the grid.
        /// </summary>
        private List<GeneralDocType> Types => (List<GeneralDocType>)_grid.DataSource;

        private void LoadData() => _grid.DataSource = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

        private void EditType(GeneralDocType type)
        {
            // Only an OK result is saved. "Добавить" passes a fresh GeneralDocType with Id 0,
            // which sends it to SetDocumentType below.
            if (new DocTypeEdit(type, Types).ShowDialog(this) != DialogResult.OK) return;
            if (type.Id == 0) new GeneralDocumentTypeFactory().SetDocumentType(type);
            else new GeneralDocumentTypeFactory().UpdateDocumentType(type);
            LoadData();
        }

        private void RemoveType()
        {
            if (Current == null || MessageBox.Show("Удалить тип документов " + Current.Name + "?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            // On refusal, the factory's own error text is shown as a warning; the grid is reloaded
            // either way.
            if (!new GeneralDocumentTypeFactory().RemoveDocumentType(Current.Id, out var error))
                MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            LoadData();
        }

        private void EditHierarchy()
        {
            var types = Types;
            if (new DocumentTypeHierarchy(types).ShowDialog(this) != DialogResult.OK) return;
            var factory = new GeneralDocumentTypeFactory();
            // Every type in the list is updated, one call each, whether or not the hierarchy
            // dialog changed it.
            types.ForEach(fe => factory.UpdateDocumentType(fe));
            LoadData();
        }
    }

    /// <summary>
    /// Edits a document type's names, description and storage period (entered in years, kept in
    /// months); a name another type holds is refused.
    /// </summary>
    public class DocTypeEdit : FieldsForm
    {
        private readonly GeneralDocType _type;
        private readonly List<GeneralDocType> _types;
        private readonly TextBox _name, _fullName, _description, _years;

        public DocTypeEdit(GeneralDocType type, List<GeneralDocType> types) : base("Тип документов")
        {
            _type = type;
            _types = types;
            _name = AddField("Наименование", type.Name);
            _fullName = AddField("Полное наименование", type.FullName);
            _description = AddField("Описание", type.Description);
            _years = AddField("Срок хранения, лет", type.StoragePeriodYear?.ToString());
        }

        protected override string Check()
        {
            if (_name.Text.Trim().Length == 0) return "Укажите наименование типа.";
            // The edited type is skipped by its Id, so keeping its own name passes. The comparison
            // ignores case, so "Акт" and "акт" count as the same name.
            if (_types.Any(a => a.Id != _type.Id && string.Equals(a.Name, _name.Text.Trim(), System.StringComparison.OrdinalIgnoreCase)))
                return "Тип с таким наименованием уже есть.";
            // An empty period is allowed; otherwise it must parse as a whole number of 0 or more.
            // For example, "5" passes, while "-1" and "2.5" are refused.
            return _years.Text.Trim().Length > 0 && !(int.TryParse(_years.Text.Trim(), out var y) && y >= 0) ? "Срок хранения - целое число лет." : null;
        }

        protected override void Apply()
        {
            _type.Name = _name.Text.Trim();
            _type.FullName = _fullName.Text.Trim();
            _type.Description = _description.Text.Trim();
            // Years become months, so "5" is stored as 60. Both 0 and an empty field store null,
            // so a zero period is not kept as 0.
            _type.StoragePeriod = int.TryParse(_years.Text.Trim(), out var years) && years > 0 ? years * 12 : (int?)null;
        }
    }
}
