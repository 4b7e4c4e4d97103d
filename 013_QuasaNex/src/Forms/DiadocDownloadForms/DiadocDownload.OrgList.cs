// ProgressInfo (the texts the load reports to the form's labels) and TakeOrgList, called on every connection change.
// It fills the tree (one root, the Diadoc organizations of the connection beneath it, checks restored from the
// local settings), the organizations list of the load and the licences that the load checks.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DiadocApiAction.ApiCommand;
using RalleRo.Data.Factories.License;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Download.Diadoc;

namespace QuasaNex.Forms.DiadocDownloadForms
{
    public partial class DiadocDownload
    {
        private void TakeOrgList()
        {
            treeViewOrg.Nodes.Clear();
            var root = new TreeNode("Мои организации") { Tag = new NodeTag { CanChecked = true } };
            treeViewOrg.Nodes.Add(root);
            subjectList = new List<SubjectDiadocRow>();
            Lics = Licensing.GetAccessibleLicenses();
            orgList = IsDiadocConnect ? new OrganizationCommand().GetMyOrganizations() : null;
            if (orgList == null) return;
            var checks = LocalSettings.GetDiadocOrgCheckList();
            var diadocOrg = new DiadocOrganization();
            foreach (var org in orgList.Organizations.OrderBy(o => o.ShortName))
            {
                var row = diadocOrg.GetSubjectRow(org, true);
                diadocOrg.SaveOrganization(row);
                subjectList.Add(row);
                var licensed = Lics.Any(a => a.Inn == org.Inn);
                root.Nodes.Add(new TreeNode(org.ShortName)
                {
                    Tag = new NodeTag { OrgId = org.OrgId, CanChecked = licensed },
                    ToolTipText = licensed ? org.FullName : "Отсутствует действующая лицензия",
                    Checked = licensed && checks.Any(a => a.OrganizationId == org.OrgId && a.IsChecked)
                });
            }
            root.Checked = root.Nodes.Cast<TreeNode>().Any(a => a.Checked);
            buttonLoad.Enabled = root.Checked;
            root.Expand();
        }
    }

    /// <summary>Ход загрузки: тексты надписей формы (пустой текст надпись не меняет)</summary>
    public class ProgressInfo
    {
        public string LabelToDownload { get; set; }
        public string LabelCurrent { get; set; }
    }
}
