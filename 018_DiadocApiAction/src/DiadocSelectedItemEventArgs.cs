using System;
using System.Windows.Forms;

namespace DiadocApiAction
{
    /// <summary>
    /// Result of choosing a Diadoc document type: ShortTypeData is (title, type name).
    /// </summary>
    public class DiadocSelectedItemEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public (string Title, string Name) ShortTypeData { get; set; }
    }

    /// <summary>
    /// Result of choosing a Diadoc department: ShortTypeData is (department id, name).
    /// </summary>
    public class DiadocDepartSelectedItemEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public (string Id, string Name) ShortTypeData { get; set; }
    }
}
