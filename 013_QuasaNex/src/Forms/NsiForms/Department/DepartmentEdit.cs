using System;
using System.Linq;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Forms.Other;

namespace QuasaNex.Forms.NsiForms.Department
{
    /// <summary>
    /// Edits a department's name and alias. The names and aliases of all departments are given so that
    /// a value another department already holds is refused; the department's own values may stay.
    /// OK writes the values into the department; the caller saves it.
    /// </summary>
    public class DepartmentEdit : FieldsForm
    {
        private readonly GeneralDepart _department;
        private readonly (string[] names, string[] aliases) _used;
        private readonly System.Windows.Forms.TextBox _name, _alias;

        public DepartmentEdit(GeneralDepart department, (string[] names, string[] aliases) used) : base("Подразделение")
        {
            _department = department;
            _used = used;
            _name = AddField("Наименование", department.Name);
            _alias = AddField("Сокращение", department.Alias);
        }

        protected override string Check()
        {
            var name = _name.Text.Trim();
            var alias = _alias.Text.Trim();
            if (name.Length == 0)
                return "Укажите наименование подразделения.";
            if (!string.Equals(name, _department.Name, StringComparison.OrdinalIgnoreCase) &&
                _used.names.Any(a => string.Equals(a, name, StringComparison.OrdinalIgnoreCase)))
                return "Подразделение с таким наименованием уже есть.";
            if (alias.Length > 0 && !string.Equals(alias, _department.Alias, StringComparison.OrdinalIgnoreCase) &&
                _used.aliases.Any(a => string.Equals(a, alias, StringComparison.OrdinalIgnoreCase)))
                return "Подразделение с таким сокращением уже есть.";
            return null;
        }

        protected override void Apply()
        {
            _department.Name = _name.Text.Trim();
            _department.Alias = _alias.Text.Trim();
        }
    }
}
