using System;
using System.Collections.Generic;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms
{
    /// <summary>
    /// File information window. showText lists lines of text, such as the requested documents the
    /// archive does not hold.
    /// </summary>
    public partial class FileInfoForm
    {
        public static void showText(IEnumerable<string> lines) =>
            new TextView("Сведения", string.Join(Environment.NewLine, lines)).ShowDialog();
    }
}
