using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Nomenclature;

namespace QuasaNex.Forms.NomenclatureForms.RuleCheck
{
    public class ConflictNomencDeploysEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Panel over the allocation form listing the documents that the rules of several sections would
    /// file, each with those sections; Close hands back through ControlHasBeenClosed.
    /// </summary>
    public class ConflictNomencDeploys : UserControl
    {
        public event EventHandler<ConflictNomencDeploysEventArgs> ControlHasBeenClosed;

        public ConflictNomencDeploys(Dictionary<long, List<int>> intersections, List<NomenclatureRow> nomencList)
        {
            BorderStyle = BorderStyle.FixedSingle;
            var list = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            foreach (var pair in intersections ?? new Dictionary<long, List<int>>())
                list.Items.Add($"Документ {pair.Key}: " + string.Join("; ", pair.Value.Select(id =>
                    nomencList?.FirstOrDefault(f => f.Id == id) is NomenclatureRow n ? $"{n.IndexNmc} - {n.Name}" : id.ToString())));
            var close = new Button { Text = "Закрыть", Dock = DockStyle.Bottom };
            close.Click += (s, e) => ControlHasBeenClosed?.Invoke(this, new ConflictNomencDeploysEventArgs());
            Controls.Add(list);
            Controls.Add(close);
            Controls.Add(new Label { Text = "Документы, попадающие по правилам в несколько разделов", Dock = DockStyle.Top, Height = 30 });
        }
    }

    public static class NomencIntersectionExtensions
    {
        /// <summary>
        /// The documents found for more than one section: document id -> the sections that found it.
        /// </summary>
        public static Dictionary<long, List<int>> GetValueIntersections(this Dictionary<int, List<long>> found) =>
            found.Where(p => p.Value != null).SelectMany(p => p.Value.Distinct().Select(doc => (doc, p.Key)))
                .GroupBy(g => g.doc).Where(g => g.Count() > 1)
                .ToDictionary(g => g.Key, g => g.Select(s => s.Key).ToList());

        public static string FirstCharToUpper(this string text) =>
            string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
    }
}
