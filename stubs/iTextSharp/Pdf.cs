// Stand-in for iTextSharp 5 (not served), namespace iTextSharp.text.pdf: reader of an existing PDF
// (page count, sizes, rotation through PDFsharp), writer, imported pages, fonts and tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf.IO;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        /// <summary>
        /// Never read in this stub, so setting it changes nothing; in iText it lets the reader open
        /// PDFs whose owner password restricts them.
        /// </summary>
        public static bool unethicalreading;
        private readonly PdfSharp.Pdf.PdfDocument _document;

        public PdfReader(byte[] pdfIn)
        {
            Bytes = pdfIn;
            _document = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(pdfIn), PdfDocumentOpenMode.Import);
        }

        internal byte[] Bytes { get; }
        public int NumberOfPages => _document.PageCount;

        public Rectangle GetPageSize(int index)
        {
            var box = _document.Pages[index - 1].MediaBox;
            return new Rectangle((float)box.X1, (float)box.Y1, (float)box.X2, (float)box.Y2);
        }

        public int GetPageRotation(int index) => ((_document.Pages[index - 1].Elements.GetInteger("/Rotate") % 360) + 360) % 360;

        public Rectangle GetPageSizeWithRotation(int index)
        {
            var size = GetPageSize(index);
            return GetPageRotation(index) % 180 == 0 ? size : size.Rotate();
        }

        public void Close() => _document.Dispose();
        public void Dispose() => Close();
    }

    public class PdfImportedPage
    {
        internal PdfImportedPage(PdfReader reader, int pageNumber) { Reader = reader; PageNumber = pageNumber; }
        internal PdfReader Reader { get; }
        internal int PageNumber { get; }
    }

    /// <summary>Draws on the document's current page.</summary>
    public class PdfContentByte
    {
        private readonly Document _document;
        internal PdfContentByte(Document document) { _document = document; }
        internal PdfPage Page => _document.Current;

        /// <summary>Places the page under the matrix [a b c d e f], in PDF coordinates.</summary>
        public void AddTemplate(PdfImportedPage page, float a, float b, float c, float d, float e, float f)
        {
            Page.Items.Add(new PdfPage.Template(page, new[] { a, b, c, d, e, f }));
        }
    }

    public class PdfWriter
    {
        private readonly Stream _os;
        private PdfWriter(Document document, Stream os) { _os = os; DirectContent = new PdfContentByte(document); }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            var writer = new PdfWriter(document, os);
            document.Writer = writer;
            return writer;
        }

        public PdfContentByte DirectContent { get; }
        public PdfImportedPage GetImportedPage(PdfReader reader, int pageNumber) => new PdfImportedPage(reader, pageNumber);

        internal void Write(Document document) => Render.Write(document, _os);
    }

    public class BaseFont
    {
        public const string IDENTITY_H = "Identity-H";
        private BaseFont(string name, byte[] data) { Name = name; Data = data; }
        internal string Name { get; }
        internal byte[] Data { get; }

        /// <summary>
        /// Loads a TrueType file. Where the file is missing (a Windows fonts folder under Mono), the
        /// system font of the same name, else a serif system font, is taken.
        /// </summary>
        public static BaseFont CreateFont(string name, string encoding, bool embedded)
        {
            // The encoding and embedded arguments are ignored here, while iText uses them to
            // choose the encoding and whether the font is embedded.
            var file = File.Exists(name) ? name : SystemFont(Path.GetFileName(name));
            if (file == null)
                throw new IOException(name + " not found as file or resource.");
            var font = new BaseFont(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            Render.Register(font);
            return font;
        }

        private static string SystemFont(string fileName)
        {
            var dirs = new[] { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) }
                .Where(d => d != "" && Directory.Exists(d));
            var files = dirs.SelectMany(d => Directory.GetFiles(d, "*.ttf", SearchOption.AllDirectories)).ToList();
            return files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase))
                   ?? files.FirstOrDefault(f => Path.GetFileName(f).Equals("DejaVuSerif.ttf", StringComparison.OrdinalIgnoreCase))
                   ?? files.FirstOrDefault(f => f.IndexOf("Serif", StringComparison.OrdinalIgnoreCase) >= 0) ?? files.FirstOrDefault();
        }
    }

    public class PdfPCell
    {
        public const int ALIGN_LEFT = 0, ALIGN_CENTER = 1, ALIGN_RIGHT = 2;
        public PdfPCell(Phrase phrase) { Phrase = phrase; }
        public Phrase Phrase { get; }
        public int Colspan { get; set; } = 1;
        public int HorizontalAlignment { get; set; }
        public BaseColor BorderColor { get; set; } = BaseColor.BLACK;
        public float BorderWidthLeft { get; set; } = 0.5f;
        public float BorderWidthRight { get; set; } = 0.5f;
        public float BorderWidthTop { get; set; } = 0.5f;
        public float BorderWidthBottom { get; set; } = 0.5f;
        public float PaddingTop { get; set; } = 2;
        public float PaddingBottom { get; set; } = 2;
        public float PaddingLeft { get; set; } = 2;
        public float PaddingRight { get; set; } = 2;

        public float BorderWidth
        {
            get => BorderWidthTop;
            set => BorderWidthLeft = BorderWidthRight = BorderWidthTop = BorderWidthBottom = value;
        }

        /// <summary>0 draws no border (iText's Rectangle.NO_BORDER).</summary>
        public int Border
        {
            get => BorderWidthTop > 0 ? 15 : 0;
            // Nonzero values are ignored here, unlike iText, where the bits of the value choose
            // which sides get a border (15 for all four).
            set { if (value == 0) BorderWidth = 0; }
        }
    }

    public class PdfPTable : IElement
    {
        private readonly List<PdfPCell> _cells = new List<PdfPCell>();
        public PdfPTable(int numColumns) { NumberOfColumns = numColumns; }
        public int NumberOfColumns { get; }
        public float TotalWidth { get; set; }
        public float WidthPercentage { get; set; } = 80;
        public bool LockedWidth { get; set; }
        public float TotalHeight => HeightFor(TotalWidth);

        public void AddCell(PdfPCell cell) => _cells.Add(cell);

        /// <summary>Cells in rows: each row holds NumberOfColumns columns, a cell taking Colspan of them.</summary>
        internal List<List<PdfPCell>> Rows()
        {
            var rows = new List<List<PdfPCell>>();
            var used = NumberOfColumns;
            foreach (var cell in _cells)
            {
                if (used + cell.Colspan > NumberOfColumns) { rows.Add(new List<PdfPCell>()); used = 0; }
                rows.Last().Add(cell);
                used += cell.Colspan;
            }
            return rows;
        }

        internal float HeightFor(float width) => Rows().Sum(r => Render.RowHeight(this, r, width));

        /// <summary>Draws all rows with the table's top-left corner at (xPos, yPos) on the canvas's page.</summary>
        public float WriteSelectedRows(int rowStart, int rowEnd, float xPos, float yPos, PdfContentByte canvas)
        {
            // rowStart and rowEnd are ignored here and every row is drawn, unlike iText, which
            // draws only the rows from rowStart up to rowEnd.
            canvas.Page.Items.Add(new PdfPage.Table(this, xPos, yPos, TotalWidth));
            return yPos - TotalHeight;
        }
    }

    /// <summary>One output page and what was put on it, in PDF coordinates (origin bottom left).</summary>
    internal class PdfPage
    {
        public PdfPage(Document document) { Size = document.PageSize; Cursor = document.Top; }
        public Rectangle Size;
        public float Cursor;
        public readonly List<object> Items = new List<object>();
        public bool Empty => Items.Count == 0;

        public class Text { public Text(float x, float y, string s, Font f) { X = x; Y = y; S = s; F = f; } public float X, Y; public string S; public Font F; }
        public class Table { public Table(PdfPTable t, float x, float y, float w) { T = t; X = x; Y = y; W = w; } public PdfPTable T; public float X, Y, W; }
        public class Template { public Template(PdfImportedPage p, float[] m) { P = p; M = m; } public PdfImportedPage P; public float[] M; }
    }
}
