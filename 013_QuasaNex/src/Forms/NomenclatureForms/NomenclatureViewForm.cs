/*
 * Shows one nomenclature row: its name, organisation and department in labels on the docked top
 * panel, and a NomencDocBand for its Id filling panelAll below. Each constructor runs
 * InitializeComponent before Init, because Init writes into the designer-created controls.
 */
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactNomenclature;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Forms.NomenclatureForms.UserControls;

namespace QuasaNex.Forms.NomenclatureForms
{
    public partial class NomenclatureViewForm : Form
    {
        private Panel panelAll;
        private Panel panelTop;
        private Label labelNomencDep;
        private Label labelNomencOwner;
        private Label labelNomencName;

        public int NomencId { get; }
        public NomenclatureRow Nomenc { get; }
        public NomenclatureViewForm(int nomencId)
        {
            InitializeComponent();
     
            NomencId = nomencId;
            // A null list gives a null Nomenc, and so does an empty one through FirstOrDefault.
            Nomenc = new NomenclatureFactory().FetchNomenclatureList(nomencId)?.FirstOrDefault();
            Init();
        }
        public NomenclatureViewForm(NomenclatureRow nomenc)
        {
            InitializeComponent();
           
            // NomencId stays 0 on this path; the band is keyed by Nomenc.Id instead.
            Nomenc = nomenc;
            Init();
        }
        private void Init()
        {
            labelNomencName.Text = Nomenc.Name;
            labelNomencOwner.Text = Nomenc.DisplayOrgName;
            // A null or empty department name shows the placeholder text.
            labelNomencDep.Text = string.IsNullOrEmpty(Nomenc.DisplayDepartName) ? "Подразделение не выбрано" : Nomenc.DisplayDepartName;
            

            panelAll.Controls.Clear();

            var docBand = new NomencDocBand(Nomenc.Id) { Dock = System.Windows.Forms.DockStyle.Fill };
            panelAll.Controls.Add(docBand);


        }
    }
}
