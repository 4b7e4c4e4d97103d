/*
 * Builds a fixed dialog whose buttons each open one setup form modally over it. A check box beside
 * them writes LocalSettings.Instance.LaunchStartWizard directly whenever it is toggled. The wizard
 * itself keeps no state between steps, and the steps can be opened in any order and more than
 * once.
 */
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Forms.NsiForms.Department;
using QuasaNex.Forms.Other.Profiles;
using QuasaNex.NsiForms;

namespace QuasaNex.Forms.Other.StartWizard
{
    /// <summary>
    /// The first-start screen: leads to what the program needs before work (my organizations, their
    /// profiles and departments, the settings). Unchecking "show at start" stores LaunchStartWizard.
    /// </summary>
    public class StartWizardForm : Form
    {
        public StartWizardForm()
        {
            Text = "Начало работы";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 260);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            panel.Controls.Add(new Label { Text = "Для начала работы заполните сведения о своих организациях и настройте программу.", Size = new Size(390, 36) });
            // The factory delegate runs on every click, so each click builds a fresh form, and the
            // using block disposes it once its modal dialog closes.
            void Step(string text, System.Func<Form> form)
            {
                var b = new Button { Text = text, Size = new Size(390, 28) };
                b.Click += (s, e) => { using (var f = form()) f.ShowDialog(this); };
                panel.Controls.Add(b);
            }
            // The order of the Step calls sets the button order in the top-down panel, which
            // matches the numbers in their texts.
            Step("1. Мои организации", () => new OrganizationForm(OrgFormOpenMode.EditMyOrg, "", false));
            Step("2. Профили организаций", () => new ProfileForm());
            Step("3. Подразделения", () => new DepartmentForm());
            Step("4. Настройки программы", () => new OptionsForm());
            var show = new CheckBox { Text = "Показывать при запуске", Checked = LocalSettings.Instance.LaunchStartWizard, AutoSize = true };
            // The setting changes on each toggle rather than on close, so closing through the
            // title-bar button still keeps the choice.
            show.CheckedChanged += (s, e) => LocalSettings.Instance.LaunchStartWizard = show.Checked;
            var close = new Button { Text = "Закрыть", DialogResult = DialogResult.OK };
            panel.Controls.AddRange(new Control[] { show, close });
            Controls.Add(panel);
            // Close serves as both accept and cancel button, so Enter and Escape both close the
            // dialog with its OK result.
            AcceptButton = CancelButton = close;
        }
    }
}
