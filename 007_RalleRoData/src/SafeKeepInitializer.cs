using System;
using System.Collections;
using System.Data.Entity;
using System.Globalization;
using System.Xml.Linq;

namespace RalleRo.Data
{
    /// <summary>
    /// Creates a missing database from the model and fills it with the rows the programs need at
    /// start, read from data\SafeKeepSeed.xml (embedded in this assembly): each element is an
    /// entity named by its class, its attributes the property values; a child element fills the
    /// navigation property of the same name (a collection gets one more item).
    /// </summary>
    public class SafeKeepInitializer : CreateDatabaseIfNotExists<SafeKeepEntities>
    {
        protected override void Seed(SafeKeepEntities context)
        {
            using (var stream = typeof(SafeKeepInitializer).Assembly.GetManifestResourceStream("RalleRo.Data.SafeKeepSeed.xml"))
                foreach (var element in XDocument.Load(stream).Root.Elements())
                    context.Set(EntityType(element)).Add(Build(element));
            context.SaveChanges();
        }

        private static Type EntityType(XElement e) => typeof(SafeKeepEntities).Assembly.GetType("RalleRo.Data." + e.Name.LocalName, true);

        private static object Build(XElement e)
        {
            var item = Activator.CreateInstance(EntityType(e));
            foreach (var a in e.Attributes())
            {
                var p = item.GetType().GetProperty(a.Name.LocalName);
                p.SetValue(item, Convert.ChangeType(a.Value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (var c in e.Elements())
            {
                var p = item.GetType().GetProperty(c.Name.LocalName);
                if (p.GetValue(item) is IEnumerable items)
                    items.GetType().GetMethod("Add").Invoke(items, new[] { Build(c) });
                else
                    p.SetValue(item, Build(c));
            }
            return item;
        }
    }
}
