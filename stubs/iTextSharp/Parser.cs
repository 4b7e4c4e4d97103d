// Stand-in for iTextSharp 5 (not served), namespace iTextSharp.text.pdf.parser: text of a page with the
// position of each word, read through PdfPig.
using System.Text;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf.parser
{
    public interface IRenderListener
    {
        void RenderText(TextRenderInfo renderInfo);
    }

    public class Vector
    {
        public const int I1 = 0, I2 = 1, I3 = 2;
        private readonly float[] _values;
        public Vector(float x, float y, float z) { _values = new[] { x, y, z }; }
        public float this[int index] => _values[index];
    }

    public class LineSegment
    {
        private readonly Vector _start, _end;
        public LineSegment(Vector start, Vector end) { _start = start; _end = end; }
        public Vector GetStartPoint() => _start;
        public Vector GetEndPoint() => _end;
    }

    public class TextRenderInfo
    {
        private readonly string _text;
        private readonly UglyToad.PdfPig.Core.PdfRectangle _box;
        internal TextRenderInfo(string text, UglyToad.PdfPig.Core.PdfRectangle box) { _text = text; _box = box; }
        public string GetText() => _text;
        /// <summary>
        /// Ascent and descent lines both come from the word's bounding box, not from the font
        /// metrics around the baseline as in iTextSharp.
        /// </summary>
        public LineSegment GetDescentLine() => Line((float)_box.Bottom);
        public LineSegment GetAscentLine() => Line((float)_box.Top);
        private LineSegment Line(float y) => new LineSegment(new Vector((float)_box.Left, y, 1), new Vector((float)_box.Right, y, 1));
    }

    public class LocationTextExtractionStrategy : IRenderListener
    {
        private readonly StringBuilder _text = new StringBuilder();

        /// <summary>
        /// Words are joined with single spaces in arrival order, whereas iTextSharp's strategy
        /// sorts text chunks by position and breaks lines.
        /// </summary>
        public virtual void RenderText(TextRenderInfo renderInfo)
        {
            if (_text.Length > 0) _text.Append(' ');
            _text.Append(renderInfo.GetText());
        }

        public virtual string GetResultantText() => _text.ToString();
    }

    public class PdfReaderContentParser
    {
        private readonly PdfReader _reader;
        public PdfReaderContentParser(PdfReader reader) { _reader = reader; }

        /// <summary>Hands each word of the page, with its box, to the listener.</summary>
        public E ProcessContent<E>(int pageNumber, E renderListener) where E : IRenderListener
        {
            using (var document = PdfDocument.Open(_reader.Bytes))
                foreach (var word in document.GetPage(pageNumber).GetWords())
                    renderListener.RenderText(new TextRenderInfo(word.Text, word.BoundingBox));
            return renderListener;
        }
    }
}
