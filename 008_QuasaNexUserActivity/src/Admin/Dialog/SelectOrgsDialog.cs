/*
 * Lists the organisations that FetchOrgsInRole returns for the block's role and id, and ticks
 * those already present in PermObjects. The list items are plain strings, so _orgs is kept to map
 * a ticked position back to its organisation. OK reconciles PermObjects with the ticks and then
 * calls PermBlockFactory.RefreshDisplayText. Cancel closes without changing the block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Perm;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.UserActivity.Admin.Dialog
{
    /// <summary>
    /// Picks the «my organisations» a RoleInOrgs (OrgBlock) block applies to. Organisations already
    /// covered by another block of the same role are marked. OK rewrites the block's PermObjects.
    /// </summary>
    public class SelectOrgsDialog : Form
    {
        private readonly PermBlockEdit _block;
        /// <summary>
        /// Same order as the list items: item i is _orgs[i]. The lookup in btnOk_Click depends on
        /// this.
        /// </summary>
        private readonly List<OrgInRoleEdit> _orgs;
        private readonly CheckedListBox clbOrgs = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Button btnOk = new Button { Text = "OK" };
        private readonly Button btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };

        public SelectOrgsDialog(PermBlockEdit block)
        {
            _block = block;
            Text = "Организации";
            Size = new System.Drawing.Size(500, 450);
            StartPosition = FormStartPosition.CenterParent;
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            bottom.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.AddRange(new Control[] { clbOrgs, bottom });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            _orgs = new SubjectFactory().FetchOrgsInRole(block.RoleId, block.Id);
            foreach (var org in _orgs)
            {
                // The marker only changes the text. The tick still comes from the block's own
                // PermObjects.
                clbOrgs.Items.Add(org.Name + (org.IsUseInRole ? " (есть в другом блоке роли)" : string.Empty), block.PermObjects.Any(p => p.ObjectId == org.Id));
            }
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The cast makes ids a List<long>, which Contains then compares with ObjectId.
            // Example: ticks at positions 0 and 2 give the ids of _orgs[0] and _orgs[2].
            var ids = clbOrgs.CheckedIndices.Cast<int>().Select(i => (long)_orgs[i].Id).ToList();
            // Rows still ticked keep their ids, so only the changes reach the database.
            _block.PermObjects.RemoveAll(p => !ids.Contains(p.ObjectId));
            // Only ids not yet stored get a new row, so a ticked organisation never gets a second
            // row.
            foreach (var id in ids.Where(id => _block.PermObjects.All(p => p.ObjectId != id)))
            {
                _block.PermObjects.Add(new PermObjectEdit { ObjectId = id, PermBlockId = _block.Id });
            }
            // This runs only on OK, after PermObjects holds the final set. Cancel skips it along
            // with the changes.
            PermBlockFactory.RefreshDisplayText(_block);
            DialogResult = DialogResult.OK;
        }
    }
}
