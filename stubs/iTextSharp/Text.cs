// Stand-in for iTextSharp 5 (not served), namespace iTextSharp.text: the document model the code builds
// (pages, text chunks, tables). The pages are drawn by PDFsharp when the document is closed (Render.cs).
using System;
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace iTextSharp.text
{
    public interface IElement { }

    public class Rectangle : IElement
    {
        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = Math.Min(llx, urx); Right = Math.Max(llx, urx); Bottom = Math.Min(lly, ury); Top = Math.Max(lly, ury);
        }
        public float Left { get; }
        public float Right { get; }
        public float Bottom { get; }
        public float Top { get; }
        public float Width => Right - Left;
        public float Height => Top - Bottom;
        public Rectangle Rotate() => new Rectangle(Bottom, Left, Top, Right);
    }

    public static class PageSize
    {
        public static readonly Rectangle A4 = new Rectangle(0, 0, 595, 842);
    }

    public class BaseColor
    {
        public static readonly BaseColor BLACK = new BaseColor(System.Drawing.Color.Black);
        public BaseColor(System.Drawing.Color color) { Color = color; }
        public System.Drawing.Color Color { get; }
    }

    public class Font
    {
        public const int NORMAL = 0, BOLD = 1, ITALIC = 2;
        public Font(BaseFont bf, float size, int style, BaseColor color) { BaseFont = bf; Size = size; Style = style; Color = color ?? BaseColor.BLACK; }
        public Font() : this(null, 12, NORMAL, null) { }
        public BaseFont BaseFont { get; }
        public float Size { get; }
        public int Style { get; }
        public BaseColor Color { get; }
    }

    public class Chunk : IElement
    {
        public Chunk(string content, Font font = null) { Content = content; Font = font ?? new Font(); }
        public string Content { get; }
        public Font Font { get; }
    }

    public class Phrase : IElement
    {
        public Phrase(string text, Font font) { Text = text ?? ""; Font = font; Leading = font.Size * 1.5f; }
        public Phrase(Phrase phrase) { Text = phrase.Text; Font = phrase.Font; Leading = phrase.Leading; }
        public string Text { get; }
        public Font Font { get; }
        public float Leading { get; }
    }

    public class Paragraph : List<IElement>, IElement
    {
        public float SpacingAfter { get; set; }
    }

    public class Document : IDisposable
    {
        internal readonly List<PdfPage> Pages = new List<PdfPage>();
        internal PdfWriter Writer;
        public Document() : this(text.PageSize.A4) { }
        public Document(Rectangle pageSize) { PageSize = pageSize; }
        public Rectangle PageSize { get; private set; }
        public float LeftMargin { get; } = 36;
        public float RightMargin { get; } = 36;
        public float TopMargin { get; } = 36;
        public float BottomMargin { get; } = 36;
        public float Bottom => PageSize.Bottom + BottomMargin;
        public float Top => PageSize.Top - TopMargin;
        internal PdfPage Current => Pages[Pages.Count - 1];

        public void Open()
        {
            if (Pages.Count == 0) Pages.Add(new PdfPage(this));
        }

        public bool SetPageSize(Rectangle pageSize) { PageSize = pageSize; return true; }

        /// <summary>As in iText, an empty page is not left behind: it only takes the new size.</summary>
        public bool NewPage()
        {
            if (Current.Empty) { Current.Size = PageSize; Current.Cursor = Top; return false; }
            Pages.Add(new PdfPage(this));
            return true;
        }

        public bool Add(IElement element)
        {
            var page = Current;
            switch (element)
            {
                case Chunk chunk:
                    // Each chunk gets its own line here, 1.5 times its size below the previous
                    // one, while iText runs chunks on one after another on the same line.
                    page.Items.Add(new PdfPage.Text(LeftMargin, page.Cursor, chunk.Content, chunk.Font));
                    page.Cursor -= chunk.Font.Size * 1.5f;
                    break;
                case Paragraph paragraph:
                    foreach (var item in paragraph) Add(item);
                    Current.Cursor -= paragraph.SpacingAfter;
                    break;
                case PdfPTable table:
                    var width = table.LockedWidth ? table.TotalWidth : (PageSize.Width - LeftMargin - RightMargin) * table.WidthPercentage / 100;
                    page.Items.Add(new PdfPage.Table(table, LeftMargin, page.Cursor, width));
                    // No new page is started when the cursor passes Bottom, unlike iText, which
                    // breaks to a new page and splits the table across pages.
                    page.Cursor -= table.HeightFor(width);
                    break;
                default:
                    throw new NotSupportedException(element.GetType().Name);
            }
            return true;
        }

        public void Close()
        {
            Writer?.Write(this);
            Writer = null;
        }

        public void Dispose() => Close();
    }
}
