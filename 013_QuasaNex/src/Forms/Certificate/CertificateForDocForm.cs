/*
 * Loads certificate details for those of the given documents that still lack them. The constructor
 * counts these documents once, before the form is shown. The start button toggles: the first click
 * runs the async load with progress and a cancellation token, and a click during the run cancels
 * it. While the load runs, the close button is disabled and the form ignores closing by the user.
 */
using NLog;
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.SignaturesActions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.Certificate
{
    public partial class CertificateForDocForm : Form
    {
        /// <summary>
        /// Set for the whole duration of StartProcess. It decides whether the start button cancels
        /// and whether a user close is refused.
        /// </summary>
        private bool inProgress = false;

        CertificateFactory certificateFactory = new CertificateFactory();
        CancellationTokenSource CancellationTokenSource;

        public long[] DocIds { get; }
        long[] DocsWithoutCertificates { get; set; }

        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public CertificateForDocForm(long[] docIds)
        {
            InitializeComponent();

            DocIds = docIds;

            Analize();
        }

        private void Analize ()
        {
            Cursor = Cursors.WaitCursor;
            // Computed once here. The progress text and the start of the load both use this same
            // set.
            DocsWithoutCertificates = CertificateFactory.DocsWithoutCertificates(DocIds);

            labelInfo.Text = $"Документов для извлечения сведений о сертификатах: {DocsWithoutCertificates.Count()}";

            Cursor = Cursors.Default;
        }

        private async void buttonStart_Click ( object sender, EventArgs e )
        {
            // The running load gets the cancellation through the token passed to LoadA.
            if ( inProgress ) CancellationTokenSource.Cancel();
            else
            {
                inProgress = true;

                await StartProcess();

                inProgress = false;
            }
        }

        private async Task StartProcess ()
        {
            try
            {
                lblBreak.Visible = false;
                buttonClose.Enabled = false;
                buttonStart.Text = "Прервать";

                // Progress is created on the UI thread, so the callback updates the label there.
                // Its value is the number of documents processed.
                IProgress<int> p = new Progress<int>(per =>
                {
                    labelInfo.Text = $"Обработано документов {per} из {DocsWithoutCertificates.Count()}.";
                });

                CancellationTokenSource = new CancellationTokenSource();

                await SignaturesActions.LoadA(DocsWithoutCertificates, p, CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation only shows the "interrupted" label. Other errors are logged and
                // shown in a message box.
                lblBreak.Visible = true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при загрузке сведений о сертификатах.");
                lblBreak.Visible = false;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Both exceptions are caught, so the buttons are restored on every path.
            buttonStart.Text = "Начать";
            buttonClose.Enabled = true;
        }

        private void BlockButton(bool inProress)
        {
            foreach (var b in Controls)
            {
                if (b is Button)
                {
                    (b as Button).Enabled = !inProress;
                }
            }
        }

        private void CertificateForDocForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are refused during a run, and other close reasons go
            // through.
            if (inProgress && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
