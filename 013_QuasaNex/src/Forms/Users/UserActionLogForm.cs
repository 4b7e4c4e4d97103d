/*
 * Shows the user action log in a read-only grid, filtered by a date range and an optional user
 * name. LoadData fills the grid once when the form loads and again on each press of the show
 * button. Every fill asks UserActionLoggerFactory.GetAll anew, with criteria built from the
 * current picker and text box values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Logger;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// The log of user actions for a period (the last month at first), optionally for one user name.
    /// </summary>
    public class UserActionLogForm : Form
    {
        /// <summary>
        /// Starts one calendar month before today; on 31 March the range opens on 28 or 29
        /// February, because AddMonths clamps the day.
        /// </summary>
        private readonly DateTimePicker _from = new DateTimePicker { Value = DateTime.Today.AddMonths(-1), Width = 110, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker _to = new DateTimePicker { Value = DateTime.Today, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly TextBox _user = new TextBox { Width = 140 };
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public UserActionLogForm()
        {
            Text = "Журнал действий пользователей";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(900, 480);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            var show = new Button { Text = "Показать", AutoSize = true };
            show.Click += (s, e) => LoadData();
            bar.Controls.AddRange(new Control[] { new Label { Text = "с", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _from,
                new Label { Text = "по", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _to,
                new Label { Text = "пользователь", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _user, show });
            // The grid is added before the bar because the control added last docks first, so the
            // bar takes the top strip and the grid fills what remains.
            Controls.Add(_grid);
            Controls.Add(bar);
            Load += (s, e) => LoadData();
        }

        /// <summary>Reads the log of the chosen days (the end day included) into the grid.</summary>
        public void LoadData()
        {
            // Both dates are cut to midnight; a blank or whitespace-only name becomes null, and
            // any other name is trimmed.
            _grid.DataSource = new UserActionLoggerFactory().GetAll(new UserActionLogCriteria
            {
                StartLogDateTime = _from.Value.Date,
                EndLogDateTime = _to.Value.Date,
                AppUserName = string.IsNullOrWhiteSpace(_user.Text) ? null : _user.Text.Trim()
            });
        }
    }
}
