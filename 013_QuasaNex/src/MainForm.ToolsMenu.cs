/*
 * Handlers for the main form's Tools menu, plus the form's Dispose override. Most handlers open a
 * modal dialog or start a login exchange that is passed this form. The handlers at 33 and 64 call
 * TreeViewModeChange once their dialog closes. The WatchFact export handler writes the recorded
 * timings to a temporary text file and opens Explorer on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuasaNex.Core.Classes;
using QuasaNex.Forms.ArchiveForm;
using QuasaNex.Forms.DiadocDownloadForms;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Forms.NomenclatureForms.DocAllocation;
using QuasaNex.Forms.SimilarSearch;
using QuasaNex.Forms.TaxCom;
using QuasaNex.UserActivity.Report;

namespace QuasaNex
{
    public partial class MainForm : Form
    {
        void getTaxComDocsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TaxComLoginExchangeForm.execTaxComLoginExchange(this);
        }

        void miSimilarSearch_Click(object sender, EventArgs e)
        {
            using (var f = new SimilarSearchForm()) f.ShowDialog();
        }

        void toolStripMenuItemGetDocUrl_Click(object sender, EventArgs e)
        {
                new DiadocDownloadSingleDoc().ShowDialog();
                // ShowDialog blocks until the dialog closes, so the tree view is refreshed only
                // afterwards.
                TreeViewModeChange();
        }

        void ToolStripMenuItemWatchFactsExport_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Elapsing item in WatchFact.Elapsings)
            {
                // Left-aligned fixed columns: Info is padded to 80 characters, Start to 20 and
                // Count to 10. Longer values are not cut, so they push the later columns to the
                // right.
                sb.AppendLine($"{item.Info,-80} {item.Start,-20} {item.Count,-10}");
                foreach (KeyValuePair<string, string> element in item.ElapsePoint)
                {
                    // Each elapse point is listed under its entry, with the same 80 and 20 widths
                    // so the columns line up.
                    sb.AppendLine($"{element.Key,-80} {element.Value,-20}");
                }
                sb.AppendLine();
            }

            // GetTempFileName creates a new empty file with a unique name and returns its path;
            // WriteAllText then overwrites that file.
            var path = System.IO.Path.GetTempFileName();

            System.IO.File.WriteAllText(path, sb.ToString());

            // The /select switch opens Explorer with the file highlighted. The quotes keep a path
            // that contains spaces as one argument.
            System.Diagnostics.Process.Start("explorer.exe", $"/select, \"{path}\"");
        }

        void ToolStripMenuItemBadAttitude_Click(object sender, EventArgs e)
        {
            new AttitudeForm(new long[] { 23772, 23773, 23774 }, 0).ShowDialog();
        }

        void получениеДокументовИзКИАСToolStripMenuItem_Click(object sender, EventArgs e)
        {
                new QuasaNex.Forms.KiasForm.Kias1().ShowDialog();
                TreeViewModeChange();
        }

        void tsMenuItemAssocDoc_Click(object sender, EventArgs e)
        {
            new ViewAssociationDocForm().ShowDialog();
        }

        void tsmiKE_Click(object sender, EventArgs e)
        {
                new QuasaNex.Forms.KiasForm.KE_List().ShowDialog();
        }

        void miUserPermission_Click(object sender, EventArgs e)
        {
            new UserCarbonReport().GetUserPermission();
        }
        void tsmiCentralBankCorrespond_Click(object sender, EventArgs e)
        {
            QuasaNex.Forms.Cabinet_CB.CabinetCbLoginExchange.execCabinetCbLoginExchange(this);
        }

        void автоблокировкаПользователейToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes, including closing the box, returns without calling
            // BlockLazyUser.
            if (MessageBox.Show("Будет проведена блокировка неактивных пользователей (90 дней отсутствия активности). Продолжить?", "Блокировка", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            RalleRo.Data.Factories.Security.UserFactory.BlockLazyUser();
        }

        private void формаПравилДляНоменклатурыДелToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            new NomencDocAllocation().ShowDialog();
        }
        /// <summary>
        /// Opens the same form as the handler above.
        /// </summary>
        private void tsmiNomencAllocation_Click(object sender, EventArgs e)
        {
            new NomencDocAllocation().ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components. base.Dispose runs in
            // every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
