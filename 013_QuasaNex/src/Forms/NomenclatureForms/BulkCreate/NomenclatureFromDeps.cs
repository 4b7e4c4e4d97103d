using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.FactNomenclature;

namespace QuasaNex.Forms.NomenclatureForms.BulkCreate
{
    /// <summary>
    /// Creates the sections of the file plan (nomenclature) of a company for a year from its
    /// departments: one section of the department kind per checked department that has no section
    /// for that year yet, named after the department and indexed by its alias.
    /// </summary>
    public class NomenclatureFromDeps : Form
    {
        private readonly int _subjectId;
        private readonly NumericUpDown _year = new NumericUpDown { Minimum = 2000, Maximum = 2100, Value = DateTime.Today.Year, Location = new Point(60, 10), Width = 80 };
        private readonly CheckedListBox _deps = new CheckedListBox { Location = new Point(10, 40), Size = new Size(400, 220), CheckOnClick = true, DisplayMember = "Name" };

        public NomenclatureFromDeps(int subjectId)
        {
            _subjectId = subjectId;
            Text = "Разделы номенклатуры дел по подразделениям";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 305);
            foreach (var dep in new GeneralDepartmentFactory().FetchGeneralDepartmentsList(subjectId).OrderBy(o => o.Name))
                _deps.Items.Add(dep, true);
            var create = new Button { Text = "Создать", Location = new Point(250, 270) };
            var close = new Button { Text = "Закрыть", Location = new Point(335, 270), DialogResult = DialogResult.Cancel };
            create.Click += (s, e) =>
                MessageBox.Show("Создано разделов: " + Create((int)_year.Value, _deps.CheckedItems.Cast<GeneralDepart>().ToArray()), Text);
            Controls.AddRange(new Control[] { new Label { Text = "Год", Location = new Point(10, 13), AutoSize = true }, _year, _deps, create, close });
            CancelButton = close;
        }

        /// <summary>Creates the missing sections of the year and returns how many were made.</summary>
        public int Create(int year, GeneralDepart[] departments)
        {
            var factory = new NomenclatureFactory();
            return departments.Count(dep => factory.FetchNomenclatureList(year, _subjectId, dep.Id)?.Count == 0 &&
                factory.SetNomenclature(new NomenclatureRow
                {
                    Name = dep.Name, IndexNmc = dep.Alias, Kind = 1, SubjectId = _subjectId, DepartamentId = dep.Id, Year = year,
                    BeginDate = new DateTime(year, 1, 1), EndDate = new DateTime(year, 12, 31)
                }) > 0);
        }
    }
}
