using System.Collections.Generic;
using System.Linq;
using QuasaNex.Core;

namespace QuasaNex.Forms.Other.Options
{
    /// <summary>
    /// Edits one database connection of the settings list; with no connection given, OK adds a new one
    /// to the list. Names are the keys of the list, so a name already used by another entry is refused.
    /// </summary>
    public class B2DbConnectionForm : FieldsForm
    {
        private readonly B2DbConnectionValue _value;
        private readonly IList<B2DbConnectionValue> _list;
        private readonly System.Windows.Forms.TextBox _name, _connStr;

        public B2DbConnectionForm(B2DbConnectionValue value, IList<B2DbConnectionValue> list)
            : base(value == null ? "Новое подключение к БД" : "Подключение к БД")
        {
            _value = value;
            _list = list;
            _name = AddField("Наименование", value?.Name);
            _connStr = AddField("Строка подключения", value?.ConnectionString);
        }

        protected override string Check()
        {
            if (string.IsNullOrWhiteSpace(_name.Text) || string.IsNullOrWhiteSpace(_connStr.Text))
                return "Укажите наименование и строку подключения.";
            return _list.Any(a => !ReferenceEquals(a, _value) && a.Name == _name.Text.Trim())
                ? "Подключение с таким наименованием уже есть." : null;
        }

        protected override void Apply()
        {
            var value = _value ?? new B2DbConnectionValue();
            value.Name = _name.Text.Trim();
            value.ConnectionString = _connStr.Text.Trim();
            if (_value == null) _list.Add(value);
        }
    }
}
