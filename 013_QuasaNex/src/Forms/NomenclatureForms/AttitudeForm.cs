/*
 * Lists the nomenclature sections returned for the year, sorted by index. On "Отнести" it writes
 * one nomenclature history record per given document for the selected section, stamped with the
 * current user and time. DialogResult becomes OK only after all records are written; with no
 * section selected the click does nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Nomenclature;
using RalleRo.Data.Factories.FactNomenclature;

namespace QuasaNex.Forms.NomenclatureForms
{
    /// <summary>
    /// Files the given documents under a nomenclature section chosen from the sections of the year
    /// (all years when year is 0).
    /// </summary>
    public class AttitudeForm : Form
    {
        private readonly long[] _docIds;
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(NomenclatureRow.Name) };

        public AttitudeForm(long[] docIds, int year)
        {
            _docIds = docIds;
            Text = $"Отнесение документов ({docIds.Length}) к разделу номенклатуры дел";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 420);
            // Each section is shown as "index - name (start year)". Any item that is not a
            // NomenclatureRow keeps its default text.
            _list.Format += (s, e) => e.Value = e.ListItem is NomenclatureRow n ? $"{n.IndexNmc} - {n.Name} ({n.BeginDate:yyyy})" : e.Value;
            _list.Items.AddRange(new NomenclatureFactory().FetchNomenclatureList(year, 0, 0).OrderBy(o => o.IndexNmc).ToArray<object>());
            var ok = new Button { Text = "Отнести", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                if (!(_list.SelectedItem is NomenclatureRow nomenc)) return;
                var factory = new NomenclatureStoryFactory();
                // The records are written one SetNomenclature call at a time, in the order of
                // _docIds, all for the same section.
                foreach (var id in _docIds)
                    factory.SetNomenclature(new NomenclatureStoryRow { DocFlowId = id, NomenclatureId = nomenc.Id, UserId = ApplicationProperty.UserId, InDate = DateTime.Now });
                DialogResult = DialogResult.OK;
            };
            Controls.Add(_list);
            Controls.Add(ok);
        }
    }
}
