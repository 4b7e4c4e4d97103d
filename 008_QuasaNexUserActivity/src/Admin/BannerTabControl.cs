using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.UserActivity.Admin
{
    /// <summary>
    /// Hint strip shown at the top of a tab of PermBlockEditForm: one text line telling what the
    /// rights on that tab apply to.
    /// </summary>
    public class BannerTabControl : UserControl
    {
        public BannerTabControl(string caption)
        {
            Height = 40;
            BackColor = SystemColors.Info;
            Controls.Add(new Label { Text = caption, Dock = DockStyle.Fill, Padding = new Padding(4) });
        }
    }
}
