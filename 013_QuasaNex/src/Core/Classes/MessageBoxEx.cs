using System.Windows.Forms;

namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// A message box that belongs to the given window, so it opens over it and blocks only it.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption = "",
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
            => MessageBox.Show(owner, text, caption, buttons, icon);
    }
}
