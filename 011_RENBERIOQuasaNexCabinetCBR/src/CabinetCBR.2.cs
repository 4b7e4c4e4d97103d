/*
 * Window form that only builds its designer-defined layout on construction.
 */
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    public partial class CabinetCBR : Form
    {
        public CabinetCBR()
        {
            InitializeComponent();
        }
    }
}
