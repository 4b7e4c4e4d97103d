/*
 * A panel preset with a FloralWhite background and docked to the top of its parent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Core.AlteredControl
{
    public class TopPanel : Panel
    {
        public TopPanel()
        {
            BackColor = Color.FloralWhite;
            Dock = DockStyle.Top;
        }
    }
}
