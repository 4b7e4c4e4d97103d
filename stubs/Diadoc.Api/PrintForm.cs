// Stand-in for the Diadoc service's print forms (Diadoc SDK, Diadoc.Api): renders an attachment into a PDF through PdfPig.
// A PDF is handed back as it is; XML is written out element by element with its attributes and text; other content is
// described by type and size. Cyrillic needs a TrueType font: DejaVu Sans (Debian's fonts-dejavu-core) or Windows' Arial.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Diadoc.Api
{
    internal static class PrintForm
    {
        public static byte[] Render(string documentType, byte[] content)
        {
            if (content.Length > 4 && Encoding.ASCII.GetString(content, 0, 4) == "%PDF") return content;
            var lines = new List<string> { "Печатная форма: " + documentType, "" };
            XDocument xml = null;
            try { xml = XDocument.Load(new MemoryStream(content)); } catch (System.Xml.XmlException) { }
            if (xml?.Root != null)
                foreach (var element in xml.Root.DescendantsAndSelf())
                {
                    var indent = new string(' ', 2 * element.Ancestors().Count());
                    lines.Add(indent + element.Name.LocalName + string.Concat(element.Attributes().Select(a => $" {a.Name.LocalName}=\"{a.Value}\"")));
                    var text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
                    if (text.Length > 0) lines.Add(indent + "  " + text);
                }
            else
                lines.Add($"Файл не является XML-документом, {content.Length} байт.");

            using (var builder = new PdfDocumentBuilder())
            {
                var fontFile = new[] { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf") }.FirstOrDefault(File.Exists);
                var font = fontFile != null ? builder.AddTrueTypeFont(File.ReadAllBytes(fontFile)) : builder.AddStandard14Font(Standard14Font.Helvetica);
                PdfPageBuilder page = null;
                double y = 0;
                foreach (var line in lines.SelectMany(l => Enumerable.Range(0, Math.Max(1, (l.Length + 109) / 110)).Select(i => l.Substring(i * 110, Math.Min(110, l.Length - i * 110)))))
                {
                    if (page == null || y < 40) { page = builder.AddPage(PageSize.A4); y = 800; }
                    var shown = fontFile != null ? line : new string(line.Select(c => c < 128 ? c : '?').ToArray());
                    if (shown.Length > 0) page.AddText(shown, 8, new PdfPoint(30, y), font);
                    y -= 11;
                }
                return builder.Build();
            }
        }
    }
}
