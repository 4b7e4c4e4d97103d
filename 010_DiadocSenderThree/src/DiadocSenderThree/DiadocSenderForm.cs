/*
 * Builds the layout in the constructor and does the rest in InitOrganizations on Load. It first
 * makes sure the shared DiadocInstance.CurrentApi is connected by certificate: it tries automatic
 * init, then the DiadocInitForm dialog, and closes the form with a warning if neither works. Once
 * connected, it shows the connection status and fills the left panel with one OrganizationControl
 * per organisation of the account. The right panel starts empty and the "Организации" button
 * starts disabled.
 */
using System.Drawing;
using System.Windows.Forms;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;

namespace DiadocSenderThree
{
    /// <summary>
    /// "Отправить через Диадок": the organizations of the Diadoc account on the left (OrganizationControl); the send
    /// button of one opens its SenderFilesControl on the right and folds the list away, "Организации" unfolds it.
    /// Sending signs files, so the form needs a sign-in by certificate.
    /// </summary>
    public class DiadocSenderForm : Form
    {
        private readonly SplitContainer splitContainerSingle = new SplitContainer { Name = "splitContainerSingle", Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel toolStripStatusLabel1 = new ToolStripStatusLabel { Name = "toolStripStatusLabel1" };

        public DiadocSenderForm()
        {
            Text = "Отправка документов через Диадок";
            Size = new Size(1000, 600);
            StartPosition = FormStartPosition.CenterParent;
            var statusStripFirst = new StatusStrip { Name = "statusStripFirst" };
            statusStripFirst.Items.Add(toolStripStatusLabel1);
            // Disabled at start. When clicked, it sets the splitter back to 200, the same width
            // set below.
            var buttonCounterSpread = new Button { Name = "buttonCounterSpread", Text = "Организации", Dock = DockStyle.Top, Enabled = false };
            buttonCounterSpread.Click += (s, e) => splitContainerSingle.SplitterDistance = 200;
            // The split container is added first, so it docks last and fills the space between the
            // top button and the status strip.
            Controls.Add(splitContainerSingle);
            Controls.Add(buttonCounterSpread);
            Controls.Add(statusStripFirst);
            splitContainerSingle.SplitterDistance = 200;
            // This runs on Load instead of in the constructor, so the sign-in dialog and the
            // message box get the shown form as owner.
            Load += (s, e) => InitOrganizations();
        }

        private void InitOrganizations()
        {
            var api = DiadocInstance.CurrentApi;
            // Each step runs only while the connection is still not by certificate: first
            // automatic init, then the dialog, then giving up.
            if (api.ConnectionBy != ConnectionMethod.ByCertificate) api.AutoInitDiadoc(true);
            if (api.ConnectionBy != ConnectionMethod.ByCertificate) new DiadocInitForm(true).ShowDialog(this);
            if (api.ConnectionBy != ConnectionMethod.ByCertificate)
            {
                MessageBox.Show("Для отправки документов необходимо войти в Диадок по сертификату.", "Вход в Диадок", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Closing from Load ends the form; return skips the organisation fetch.
                Close();
                return;
            }
            toolStripStatusLabel1.Text = api.ConnectStatus;
            var organizations = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            // Organisations are fetched synchronously on the UI thread, and each one gets its own
            // control in the scrolling panel.
            foreach (var organization in new OrganizationCommand().GetMyOrganizations().Organizations)
                organizations.Controls.Add(new OrganizationControl(organization));
            splitContainerSingle.Panel1.Controls.Add(organizations);
        }
    }
}
