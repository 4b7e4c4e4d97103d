/*
 * Builds a fixed SpreadsheetML stylesheet of number formats, fonts, fills, borders and cell
 * formats, and hands out cell format indices for number masks at run time. The constructor fills
 * empty containers from the static-looking arrays and then wraps them, in schema order, into the
 * inherited masterStyleSheet. After that, indexNumberCellFormat looks up or registers a number
 * format by its mask text through getNumberFormatId. It then reuses or appends a matching cell
 * format in the same stylesheet, so the stylesheet grows as new masks or bold variants are asked
 * for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public sealed class Styler2 : Styler
    {
        /// <summary>
        /// Custom number format ids shared by fnumbers and the number-formatted entries of fcells;
        /// getNumberFormatId later picks new ids above the largest of these, so with only these
        /// five present the first added mask gets 145.
        /// </summary>
        private static readonly uint cFormatMoneyFracID = 133;
        private static readonly uint cFormatMoneyFracDoubleID = 135;
        private static readonly uint cFormatMoneyFracOmnyID = 136;
        private static readonly uint cFormatMoneyIntegerID = 144;
        private static readonly uint cFormatDateID = 140;

        /// <summary>
        /// Containers that become the children of masterStyleSheet; after construction, changes go
        /// through masterStyleSheet rather than these fields.
        /// </summary>
        private readonly NumberingFormats numberingFormats;
        private readonly CellFormats cellFormats;
        private readonly Fonts fonts;
        private readonly Fills fills;
        private readonly Borders borders;

        /// <summary>
        /// Masks group digits with spaces; the four money masks show two decimals, four decimals,
        /// at least two with further optional digits, and none. In the date mask the backslash
        /// makes each dot a literal, giving day.month.year.
        /// </summary>
        private readonly NumberingFormat[] fnumbers = new[] { new NumberingFormat { NumberFormatId = cFormatMoneyFracID, FormatCode = "### ### ### ##0.00" },
                                                                 new NumberingFormat { NumberFormatId = cFormatMoneyFracDoubleID, FormatCode = "### ### ### ##0.0000" },
                                                                 new NumberingFormat { NumberFormatId = cFormatMoneyFracOmnyID, FormatCode = "### ### ### ##0.00#############" },
                                                                 new NumberingFormat { NumberFormatId = cFormatMoneyIntegerID, FormatCode = "### ### ### ##0" },
                                                                 new NumberingFormat { NumberFormatId = cFormatDateID, FormatCode = "dd\\.mm\\.yyyy" } };

        /// <summary>
        /// Index 0 is the plain 10-point font and index 1 the bold black one; FontId in fcells and
        /// in indexNumberCellFormat refers to these positions.
        /// </summary>
        private readonly Font[] fFonts = new[] { new Font(new FontSize { Val = 10 }),
                                                 new Font(new FontSize { Val = 10 }, new Bold(), new Color { Rgb = "000000" }) };

        /// <summary>
        /// Excel expects the first two fills to be the none and gray125 patterns, so the coloured
        /// solid fills start at index 2, and FillId values in fcells point into this order.
        /// </summary>
        private readonly Fill[] fFills = new[] { new Fill(new PatternFill { PatternType = PatternValues.None }),
                                                 new Fill(new PatternFill { PatternType = PatternValues.Gray125 }),
                                                 new Fill(new PatternFill(new ForegroundColor { Rgb = "FFDCDCDC" }) { PatternType = PatternValues.Solid }) { },
                                                 new Fill(new PatternFill(new ForegroundColor { Rgb = "FFB0E0E6" }) { PatternType = PatternValues.Solid }) { },
                                                 new Fill(new PatternFill(new ForegroundColor { Rgb = "FFFFCA2B" }) { PatternType = PatternValues.Solid }) { },
                                                 new Fill(new PatternFill(new ForegroundColor { Rgb = "FFE6E6E6" }) { PatternType = PatternValues.Solid }) { },
                                                 new Fill(new PatternFill(new ForegroundColor { Rgb = "FFF8F8FF" }) { PatternType = PatternValues.Solid	 })};

        /// <summary>
        /// Index 0 has no lines; indices 1 and 2 both draw thin automatic-colour lines on all four
        /// sides, index 1 also carrying an empty diagonal element.
        /// </summary>
        private readonly Border[] fBorders = new[] { new Border(),
                                                     new Border(new LeftBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new RightBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new TopBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new BottomBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new DiagonalBorder()),
                                                     new Border(new LeftBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new RightBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new TopBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin },
                                                                new BottomBorder(new Color { Auto = true }) { Style = BorderStyleValues.Thin }) };

        /// <summary>
        /// A cell's style index is its position in this array, which the trailing numbers mark for
        /// some rows; inserting or reordering entries shifts every later index used by callers.
        /// FontId, FillId and BorderId point into fFonts, fFills and fBorders.
        /// </summary>
        private readonly CellFormat[] fcells = new[] { new CellFormat(),//0
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, ApplyBorder = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//1
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 2, ApplyFill = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Center, WrapText = true } },//2
                                                       new CellFormat { FontId = 1, FillId = 3, BorderId = 0, ApplyBorder = false, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top } },//3
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//4
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 0, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//5
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//7
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, NumberFormatId = cFormatMoneyFracID, ApplyNumberFormat = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, NumberFormatId = cFormatMoneyIntegerID, ApplyNumberFormat = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 4, BorderId = 0, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 2, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 4, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 6, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 2, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 6, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 4, BorderId = 0, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0,  FillId = 0, BorderId = 1, NumberFormatId = cFormatDateID, ApplyNumberFormat = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = false } },
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 2, ApplyFill = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Center, WrapText = true } },//18
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 2, ApplyFill = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Center, WrapText = true } },//19
                                                       new CellFormat { FontId = 1, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//20
                                                       new CellFormat { FontId = 1, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//21
                                                       new CellFormat { FontId = 1, FillId = 0, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//22
                                                       new CellFormat { FontId = 1, FillId = 6, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//23
                                                       new CellFormat { FontId = 1, FillId = 6, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Top, WrapText = true } },//24
                                                       new CellFormat { FontId = 1, FillId = 2, BorderId = 1, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true } },
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, NumberFormatId = cFormatMoneyFracDoubleID, ApplyNumberFormat = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top } },
                                                       new CellFormat { FontId = 0, FillId = 0, BorderId = 1, NumberFormatId = cFormatMoneyFracOmnyID, ApplyNumberFormat = true, Alignment = new Alignment { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top } }
                                                       };

        public Styler2() : base()
        {
            // Containers are created empty and GenerateStylesheet must run before any lookup,
            // since the lookups read masterStyleSheet, which it assigns.
            numberingFormats = new NumberingFormats();
            cellFormats = new CellFormats();
            fonts = new Fonts();
            fills = new Fills();
            borders = new Borders();
            GenerateStylesheet();
        }

        private void GenerateStylesheet()
        {
            fonts.Append(fFonts);
            fills.Append(fFills);
            borders.Append(fBorders);

            numberingFormats.Append(fnumbers);
            // The count attribute is set by hand to the five preset formats and getNumberFormatId
            // bumps it each time it adds one, keeping it equal to the number of children.
            numberingFormats.Count = (uint)fnumbers.Count();
            cellFormats.Append(fcells);

            // Children are passed as numFmts, fonts, fills, borders, cellXfs because the
            // SpreadsheetML schema requires that sequence inside the stylesheet.
            masterStyleSheet = new Stylesheet(new OpenXmlElement[] { numberingFormats, fonts, fills, borders, cellFormats });

        }
        /// <summary>
        /// Returns the first number format whose code text equals the given mask, or null when none
        /// matches or the stylesheet has no NumberingFormats element.
        /// </summary>
        protected NumberingFormat getMasterNumberingFormat(string formatCode)
        {
            if (masterStyleSheet.NumberingFormats != null)
            {
                return masterStyleSheet.NumberingFormats.OfType<NumberingFormat>().FirstOrDefault(nf => formatCode == nf.FormatCode);
            }
            return null;
        }

        /// <summary>
        /// Returns the id for a mask, registering the mask first if the stylesheet does not have it
        /// yet, so asking twice for the same mask gives the same id.
        /// </summary>
        private UInt32Value getNumberFormatId(string formatMask)
        {
            var nf = getMasterNumberingFormat(formatMask);
            if (nf == null)
            {
                var nfs = masterStyleSheet.NumberingFormats.OfType<NumberingFormat>();
                // The new id is one above the largest id present, or 165 if the list is empty;
                // with the five preset formats the largest is 144, so the first new mask gets 145
                // and the next 146.
                var maxId = 1 + (!nfs.Any() ? 164 : nfs.Max(first => first.NumberFormatId.Value));
                nf = new NumberingFormat() { NumberFormatId = maxId, FormatCode = formatMask };
                masterStyleSheet.NumberingFormats.AppendChild(nf);
                // Keeps the count attribute in step with the appended child.
                masterStyleSheet.NumberingFormats.Count += 1;
            }
            return nf.NumberFormatId;
        }

        /// <summary>
        /// Linear search by Equals that returns the zero-based position of the first match, or -1
        /// if the sequence ends first.
        /// </summary>
        private int indexOf<T>(IEnumerable<T> elements, T element)
        {
            var i = -1;
            foreach (var e in elements)
            {
                i++;
                if (e.Equals(element))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gives the cell format index to put on a cell for the mask, using font 1 when bold and
        /// font 0 otherwise; the index counts from the start of cellXfs, including the preset
        /// entries.
        /// </summary>
        public int indexNumberCellFormat(string mask, bool bold)
        {
            var f = (uint)getNumberFormatId(mask);
            // This local hides the cellFormats field; OfType is lazy, so each enumeration reads
            // the stylesheet's current children, including anything appended below.
            var cellFormats = masterStyleSheet.CellFormats.OfType<CellFormat>();
            // An existing cell format is reused only if it applies a number format, that format
            // has the same id as the mask's, and it uses the requested font.
            var defaultExistingCellFormat = cellFormats.FirstOrDefault(
                    f2 => f2.ApplyNumberFormat != null && f2.ApplyNumberFormat.Value && f2.NumberFormatId != null && f == f2.NumberFormatId.Value
                          && (f2.FontId == null ? 0u : f2.FontId.Value) == (bold ? 1u : 0u)
                );
            // Worked case with no earlier calls: the two-decimal money mask resolves to id 133;
            // not bold, it matches fcells entry 8 and returns 8, while bold finds no font-1 entry
            // with that id and falls through here to create one.
            if (defaultExistingCellFormat == null)
            {
                defaultExistingCellFormat = new CellFormat()
                {
                    FontId = (uint)(bold ? 1 : 0),
                    FillId = 0,
                    BorderId = 1,
                    NumberFormatId = f,
                    ApplyNumberFormat = true,
                    Alignment = new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = false }
                };
                // Appended entries get bordered, right-aligned, unwrapped styling, unlike the
                // preset number entries, which wrap text.
                masterStyleSheet.CellFormats.AppendChild(defaultExistingCellFormat);
            }
            // Because the query is re-enumerated, the element just appended is found at the end;
            // with the 28 preset entries and nothing added before, the bold two-decimal case
            // returns 28.
            return indexOf(cellFormats, defaultExistingCellFormat);
        }
    }
}
