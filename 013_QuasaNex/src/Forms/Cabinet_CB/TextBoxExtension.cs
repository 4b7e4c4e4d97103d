/*
 * Binds a TextBox's Text to a named BindingSource property via an extension method, optionally
 * setting a format string.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuasaNex.Forms.Cabinet_CB
{
	public static class TextBoxExtension
	{
		public static void bind(this TextBox box, string propName, BindingSource bs, string format = null) 
		{
            // A null format skips setting FormatString entirely.
            if (format == null) 
            {
                box.DataBindings.Add(new Binding("Text", bs, propName));
                return;
            }
            box.DataBindings.Add(new Binding("Text", bs, propName) { FormatString = format });
        }
	}
}
