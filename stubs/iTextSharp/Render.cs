// Stand-in for iTextSharp 5 (not served): draws the document model (Text.cs, Pdf.cs) into a PDF
// through PDFsharp: imported pages as forms, text and table cells with the fonts given by BaseFont.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace iTextSharp.text
{
    internal class Render : IFontResolver
    {
        private static readonly Dictionary<string, byte[]> Fonts = new Dictionary<string, byte[]>();

        internal static void Register(BaseFont font)
        {
            lock (Fonts)
            {
                Fonts[font.Name] = font.Data;
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new Render();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            var name = Fonts.ContainsKey(familyName) ? familyName : Fonts.Keys.FirstOrDefault();
            return name == null ? null : new FontResolverInfo(name, bold, italic);
        }

        public byte[] GetFont(string faceName) => Fonts[faceName];

        private static XFont XFont(Font font)
        {
            // A font without a BaseFont is drawn in DejaVu Sans, taken from the system fonts,
            // while iText falls back to Helvetica.
            if (font.BaseFont == null) BaseFont.CreateFont("DejaVuSans.ttf", BaseFont.IDENTITY_H, true);
            var name = font.BaseFont?.Name ?? "DejaVuSans";
            // Only BOLD is kept and ITALIC is dropped here, whereas iText slants the text of an
            // italic Font.
            var style = (font.Style & Font.BOLD) != 0 ? XFontStyleEx.Bold : XFontStyleEx.Regular;
            return new XFont(name, font.Size, style, new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode));
        }

        private static List<string> Lines(Phrase phrase, float width)
        {
            var lines = new List<string>();
            if (phrase.Text.Length == 0) return lines;
            var font = XFont(phrase.Font);
            var measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            foreach (var paragraph in phrase.Text.Split('\n'))
            {
                var line = "";
                foreach (var word in paragraph.Split(' '))
                {
                    var next = line.Length == 0 ? word : line + " " + word;
                    // Lines break only at spaces, so a word wider than the cell runs past its
                    // edge, while iText splits such a word.
                    if (line.Length > 0 && measure.MeasureString(next, font).Width > width) { lines.Add(line); line = word; }
                    else line = next;
                }
                lines.Add(line);
            }
            return lines;
        }

        private static float CellWidth(PdfPTable table, PdfPCell cell, float width) => width / table.NumberOfColumns * cell.Colspan;

        internal static float RowHeight(PdfPTable table, List<PdfPCell> row, float width) =>
            row.Max(c => c.PaddingTop + c.PaddingBottom + Lines(c.Phrase, CellWidth(table, c, width) - c.PaddingLeft - c.PaddingRight).Count * c.Phrase.Leading);

        internal static void Write(Document document, Stream os)
        {
            using (var pdf = new PdfSharp.Pdf.PdfDocument())
            {
                // PDFsharp's own zlib output is cut short under Mono: write new streams uncompressed.
                pdf.Options.NoCompression = true;
                pdf.Options.CompressContentStreams = false;
                var forms = new Dictionary<PdfReader, XPdfForm>();
                var imports = new Dictionary<PdfReader, PdfSharp.Pdf.PdfDocument>();
                foreach (var model in document.Pages)
                {
                    var items = model.Items.ToList();
                    PdfSharp.Pdf.PdfPage page;
                    // A page that starts with a source page drawn as it is becomes a copy of that page
                    // (its streams kept as they are); blank text drawn before it shows nothing.
                    if (items.FirstOrDefault(i => !(i is PdfPage.Text x && x.S.Trim().Length == 0)) is PdfPage.Template first
                        && first.M.SequenceEqual(new float[] { 1, 0, 0, 1, 0, 0 }))
                    {
                        if (!imports.TryGetValue(first.P.Reader, out var source))
                            imports[first.P.Reader] = source = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(first.P.Reader.Bytes), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                        page = pdf.AddPage(source.Pages[first.P.PageNumber - 1]);
                        items.Remove(first);
                    }
                    else
                    {
                        page = pdf.AddPage();
                        page.Width = XUnit.FromPoint(model.Size.Width);
                        page.Height = XUnit.FromPoint(model.Size.Height);
                    }
                    double h = page.Height.Point;
                    using (var g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                    {
                        foreach (var item in items)
                        {
                            switch (item)
                            {
                                case PdfPage.Template t:
                                    if (!forms.TryGetValue(t.P.Reader, out var form))
                                        forms[t.P.Reader] = form = XPdfForm.FromStream(new MemoryStream(t.P.Reader.Bytes));
                                    form.PageNumber = t.P.PageNumber;
                                    double fh = form.PointHeight, fw = form.PointWidth;
                                    var m = t.M;
                                    // page flip * template matrix * form flip, all in one matrix
                                    var state = g.Save();
                                    g.MultiplyTransform(new XMatrix(m[0], -m[1], -m[2], m[3], m[2] * fh + m[4], h - m[3] * fh - m[5]));
                                    g.DrawImage(form, 0, 0, fw, fh);
                                    g.Restore(state);
                                    break;
                                case PdfPage.Text x:
                                    if (x.S.Trim().Length > 0)
                                        g.DrawString(x.S, XFont(x.F), new XSolidBrush(XColor.FromArgb(x.F.Color.Color.ToArgb())), x.X, h - x.Y, XStringFormats.TopLeft);
                                    break;
                                case PdfPage.Table t:
                                    DrawTable(g, t.T, t.X, h - t.Y, t.W);
                                    break;
                            }
                        }
                    }
                }
                // The output stream is left open here, unlike iText, where Document.Close also
                // closes it unless the writer's CloseStream is false.
                pdf.Save(os, false);
                foreach (var source in imports.Values) source.Dispose();
            }
        }

        private static void DrawTable(XGraphics g, PdfPTable table, double x, double top, float width)
        {
            foreach (var row in table.Rows())
            {
                var height = RowHeight(table, row, width);
                var left = x;
                foreach (var cell in row)
                {
                    var w = CellWidth(table, cell, width);
                    var color = XColor.FromArgb(cell.BorderColor.Color.ToArgb());
                    void Border(float bw, double x1, double y1, double x2, double y2) { if (bw > 0) g.DrawLine(new XPen(color, bw), x1, y1, x2, y2); }
                    Border(cell.BorderWidthTop, left, top, left + w, top);
                    Border(cell.BorderWidthBottom, left, top + height, left + w, top + height);
                    Border(cell.BorderWidthLeft, left, top, left, top + height);
                    Border(cell.BorderWidthRight, left + w, top, left + w, top + height);
                    var font = XFont(cell.Phrase.Font);
                    var brush = new XSolidBrush(XColor.FromArgb(cell.Phrase.Font.Color.Color.ToArgb()));
                    var y = top + cell.PaddingTop;
                    foreach (var line in Lines(cell.Phrase, w - cell.PaddingLeft - cell.PaddingRight))
                    {
                        var lw = g.MeasureString(line, font).Width;
                        var lx = cell.HorizontalAlignment == PdfPCell.ALIGN_RIGHT ? left + w - cell.PaddingRight - lw
                            : cell.HorizontalAlignment == PdfPCell.ALIGN_CENTER ? left + (w - lw) / 2 : left + cell.PaddingLeft;
                        g.DrawString(line, font, brush, lx, y + cell.Phrase.Leading - font.Size, XStringFormats.TopLeft);
                        y += cell.Phrase.Leading;
                    }
                    left += w;
                }
                top += height;
            }
        }
    }
}
