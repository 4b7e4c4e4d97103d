/*
 * Exposes the log, progress bar, stage label and stop button of the getting step so the wizard can
 * drive them; Init clears them before a run.
 */
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard
{
    /// <summary>
    /// Шаг "Получение": журнал, индикатор и название текущего этапа
    /// </summary>
    public class GettingProcessView : UserControl
    {
        public RichTextBox LogBox { get; } = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        public ProgressBar ProgressBar { get; } = new ProgressBar { Dock = DockStyle.Bottom, Height = 20 };
        public Label CurrentProcessLabel { get; } = new Label { Dock = DockStyle.Top, Height = 25 };
        /// <summary>
        /// Starts disabled, and nothing in this class enables it.
        /// </summary>
        public Button BreakProcess { get; } = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Прервать", Enabled = false };

        public GettingProcessView()
        {
            Controls.AddRange(new Control[] { LogBox, CurrentProcessLabel, ProgressBar, BreakProcess });
        }

        /// <summary>
        /// Resets the view for a new run: the log and label are emptied, the label is shown again
        /// and the bar goes back to zero.
        /// </summary>
        public void Init()
        {
            LogBox.Clear();
            CurrentProcessLabel.Text = string.Empty;
            CurrentProcessLabel.Visible = true;
            ProgressBar.Value = 0;
        }
    }
}
