using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Subject;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Forms.Other.Profiles
{
    /// <summary>The status text the main window shows for the current profile.</summary>
    public class ProfileInfoArgs : EventArgs
    {
        public string StatusInfo { get; set; }
    }

    /// <summary>
    /// The organization profiles (the keys the program works with for each of my organizations): edit
    /// a profile's Diadoc key, remove a profile, and choose the current profile, which is kept in the
    /// user's settings and reported through ProfileInfo.
    /// </summary>
    public class ProfileForm : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };

        public event EventHandler<ProfileInfoArgs> ProfileInfo;

        public ProfileForm()
        {
            Text = "Профили организаций";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 360);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Inn", HeaderText = "ИНН", Width = 110 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Kpp", HeaderText = "КПП", Width = 90 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ShortName", HeaderText = "Организация", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            var tools = new ToolStrip();
            tools.Items.Add("Изменить", null, (s, e) => EditProfile());
            tools.Items.Add("Удалить", null, (s, e) => RemoveProfile());
            tools.Items.Add("Сделать текущим", null, (s, e) => SetCurrent());
            Controls.Add(_grid);
            Controls.Add(tools);
            _grid.CellDoubleClick += (s, e) => EditProfile();
            LoadData();
        }

        private ProfileSubject Current => _grid.CurrentRow?.DataBoundItem as ProfileSubject;

        private void LoadData() => _grid.DataSource = new ProfileFactory().GetProfileList().OrderBy(o => o.ShortName).ToList();

        private void EditProfile()
        {
            if (Current == null) return;
            if (new ProfileEdit(Current).ShowDialog(this) == DialogResult.OK)
            {
                new ProfileFactory().UpdateProfile(Current);
                LoadData();
            }
        }

        private void RemoveProfile()
        {
            if (Current == null || MessageBox.Show("Удалить профиль " + Current.DisplayName + "?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            new ProfileFactory().RemoveProfile(Current.Id);
            LoadData();
        }

        /// <summary>Makes the selected profile the current one and tells the main window.</summary>
        public void SetCurrent()
        {
            if (Current == null) return;
            LocalSettings.Instance.CurrentProfileInn = Current.Inn;
            ProfileInfo?.Invoke(this, new ProfileInfoArgs { StatusInfo = " Текущий профиль - " + Current.Inn });
        }
    }
}
