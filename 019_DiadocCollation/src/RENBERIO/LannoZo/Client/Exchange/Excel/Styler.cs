/*
 * Builds cell formats inside an OpenXML spreadsheet stylesheet and hands out their indices for use
 * by sheet cells. Assigning dstStyleSheet does the setup: it appends this class's fonts, fills and
 * borders after the ones already in the stylesheet, registers four custom number formats and
 * creates a default text format. That assignment has to come before any format is requested,
 * because every later step writes into that stylesheet. cs and getIdxCellFormat look a requested
 * cellStyle up in the uniqCellStyles cache. On a miss they append a new CellFormat through
 * appendCellFormat and the typed append methods, and each of those records its result back in the
 * cache.
 */
namespace RENBERIO.LannoZo.Client.Exchange.Excel
{ 
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Spreadsheet;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Styler
    {
        /// <summary>
        /// Fixed style index constants. Of these, the shown code reads only cStyleDefault, which
        /// getDefCellStyle stores as the idx of the default style template.
        /// </summary>
        public const uint cStyleDefault = 0u;
        public const uint cStyleHeaderCenter = 2u;
        public const uint cStyleTitleListNumber = 3u;
        public const uint cStyleLabelButton = 5u;
        public const uint cStyleLabelButton2 = 11u;
        public const uint cStyleCellDefault = 1u;
        public const uint cStyleCellLeft = 4u;
        public const uint cStyleCellCenter = 6u;
        public const uint cStyleCellRight = 7u;
        public const uint cStyleCellMoneyFrac = 8u;
        public const uint cStyleCellMoneyInteger = 9u;
        public const uint cStyleOrangeLabel = 10u;
        public const uint cStyleCellOrangeLeft = 12u;
        public const uint cStyleCellGreyLeft = 14u;
        public const uint cStyleCellLightGreyLeft = 13u;
        public const uint cStyleCellLightGreyCenter = 15u;
        public const uint cStyleLabelOrangeCenter = 16u;
        public const uint cStyleCellDateCenter = 17u;
        public const uint cStyleHeaderLeft = 18u;
        public const uint cStyleHeaderRight = 19u;
        public const uint cStyleCellLeftBold = 20u;
        public const uint cStyleCellCenterBold = 21u;
        public const uint cStyleCellRightBold = 22u;
        public const uint cStyleCellLightGreyLeftBold = 23u;
        public const uint cStyleCellLightGreyCenterBold = 24u;
        public const uint cStyleCellGreyLeftBold = 25u;
        public const uint cStyleCellMoneyDoubleFrac = 26u;
        public const uint cStyleCellMoneyFracOmny = 27u;

        private Stylesheet _dstStyleSheet;
        public Stylesheet masterStyleSheet { get; set; }
        /// <summary>
        /// The setter does more than store the stylesheet: it immediately extends it through
        /// ajustDstSections. Assigning the same or another stylesheet again appends the fonts,
        /// fills, borders and default format once more.
        /// </summary>
        public Stylesheet dstStyleSheet
        {
            get { return _dstStyleSheet; }
            set { _dstStyleSheet = value; ajustDstSections(); }
        }

        /// <summary>
        /// Returns the first SheetCellStyles whose sheetName matches exactly, or null when no sheet
        /// has that name.
        /// </summary>
        public SheetCellStyles sheetStilesBySheetName(string sheetName)
        {
            if (_srcStyles != null)
                return _srcStyles.FirstOrDefault(ss => ss.sheetName == sheetName) ;
            return null;
        }

        /// <summary>
        /// Filled once by the public constructor, with one entry per source key/value pair, in
        /// input order.
        /// </summary>
        private readonly IList<SheetCellStyles> _srcStyles;
        /// <summary>
        /// Set to 164 by the constructor. New number format ids are built from it when the
        /// stylesheet has no NumberingFormats section yet.
        /// </summary>
        private UInt32Value maxSrcNumberFormatId;

        /// <summary>
        /// Cache of every format appended so far. Each entry pairs a stylesheet CellFormat index
        /// with the type and alignment it was built for. Entries are always stored with an empty
        /// mask and wordwrap false.
        /// </summary>
        private readonly IList<cellStyle> uniqCellStyles;

        private NumberingFormats dstNumberingFormats;

        /// <summary>
        /// Positions of the first font, fill and border that this class appended to the destination
        /// stylesheet. Every CellFormat created here points at these three entries.
        /// </summary>
        private UInt32Value idxMinFont;
        private UInt32Value idxMinFill;
        private UInt32Value idxMinBorders;
        private UInt32Value idxMinCellFormat;

        private uint _defCellFormatIdx;
        private cellStyle _defCellStyle;

        /// <summary>
        /// Preferred ids for the four custom number formats. An id is kept only if it is above
        /// every id already in the stylesheet.
        /// </summary>
        private uint cFormatMoneyDoubleFracID = 135;
        private uint cFormatMoneyFracID = 133;
        private uint cFormatMoneyIntegerID = 144;
        private uint cFormatDateID = 140;

        private readonly Font[] fFonts;
        private readonly Fill[] fFills;
        private readonly Border[] fBorders;

        /// <summary>
        /// Chains to the protected constructor first, so the lists and the font, fill and border
        /// templates exist before SheetCellStyles receives this instance.
        /// </summary>
        public Styler(IEnumerable<KeyValuePair<string, cellStyle[]>> srcStyles):this()
        {
            foreach(var kvp in srcStyles)
            {
                _srcStyles.Add(new SheetCellStyles(this, kvp.Key, kvp.Value));
            }
        }

        protected Styler()
        {
            // Two size-10 fonts; the second is bold with an explicit black colour. Only the first
            // one, at idxMinFont, is referenced by createXlCellFormat.
            fFonts = new Font[]
            {
                    new Font(new OpenXmlElement[]{new FontSize(){Val = 10.0D}}),
                    new Font(new OpenXmlElement[]{new FontSize(){Val = 10.0D}, new Bold(),new Color(){Rgb = new HexBinaryValue(){Value = "000000"}}}),
            };

            // Seven fill templates: no pattern, gray125, and five solid colours. Formats built
            // here use only the first, the unpatterned one.
            fFills = new Fill[]
            {
                new Fill(new OpenXmlElement[]{ new PatternFill(){PatternType = PatternValues.None}}),//0
                new Fill(new OpenXmlElement[]{ new PatternFill(){PatternType = PatternValues.Gray125}}),//1
               
                new Fill(
                    new PatternFill(new OpenXmlElement[]
                    {
                        new ForegroundColor(){Rgb = new HexBinaryValue(){Value = "FFDCDCDC"} }
                    }){PatternType = PatternValues.Solid}),//2

                new Fill(
                    new PatternFill(new OpenXmlElement[]
                    {
                        new ForegroundColor(){Rgb = new HexBinaryValue(){Value = "FFB0E0E6"} }
                    }){PatternType = PatternValues.Solid}),//3

                new Fill(
                    new PatternFill(new OpenXmlElement[]
                    {
                        new ForegroundColor(){Rgb = new HexBinaryValue(){Value = "FFFFCA2B"} }
                    }){PatternType = PatternValues.Solid}),//4

                new Fill(
                    new PatternFill(new OpenXmlElement[]
                    {
                        new ForegroundColor(){Rgb = new HexBinaryValue(){Value = "FFE6E6E6"} }
                    }){PatternType = PatternValues.Solid}),//5

                new Fill(
                    new PatternFill(new OpenXmlElement[]
                    {
                        new ForegroundColor(){Rgb = new HexBinaryValue(){Value = "FFF8F8FF"} }
                    }){PatternType = PatternValues.Solid}),//6
                };

            // Three borders: empty, thin on all four sides with an empty diagonal, and thin on all
            // four sides without the diagonal. Formats reference only the empty one.
            fBorders = new Border[]
            {
                new Border(),
                new Border(new OpenXmlElement[]{   
                    new LeftBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new RightBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new TopBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new BottomBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new DiagonalBorder()
                }),
                new Border(new OpenXmlElement[]{   
                    new LeftBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new RightBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new TopBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                    new BottomBorder(new OpenXmlElement[]{ new Color(){Auto = true} }){Style = BorderStyleValues.Thin},
                })
            };

            maxSrcNumberFormatId = 164;


            _srcStyles = new List<SheetCellStyles>();
            uniqCellStyles = new List<cellStyle>();
        }
        
        /// <summary>
        /// Resolves a master style to a stylesheet format index, appending a format if none is
        /// cached yet. It returns a fresh copy of the master style carrying that index, so the
        /// caller's object is not modified.
        /// </summary>
        internal cellStyle cs(cellStyle masterStyle)
        {
            uint idx = getIdxCellFormat(masterStyle);
            return new cellStyle() { colCode=masterStyle.colCode, idx = idx, type = masterStyle.type, alignment= masterStyle.alignment, mask = masterStyle.mask, wordwrap = masterStyle.wordwrap };
        }

        private uint getIdxCellFormat(cellStyle masterStyle)
        {
            // The match is decided by the master style's own isEq. A miss appends a new
            // CellFormat, and appendCellFormat also adds that new format to the cache.
            int i = ((List<cellStyle>)uniqCellStyles).FindIndex(masterStyle.isEq);
            if (i < 0)
            {
                return appendCellFormat(masterStyle);
            }
            return uniqCellStyles[i].idx;
        }

        public uint defCellFormatIdx
        {
            get { return _defCellFormatIdx; }
        }


        /// <summary>
        /// Each section's current Count attribute becomes the index of the first appended element.
        /// For example, a stylesheet with 2 fonts gets this class's fonts at positions 2 and 3,
        /// idxMinFont becomes 2, and Count becomes 4. The nodes are deep-cloned so the templates
        /// can be appended again to another stylesheet.
        /// </summary>
        private void ajustDstSections()
        {
            idxMinFont = _dstStyleSheet.Fonts.Count;
            _dstStyleSheet.Fonts.Append(fFonts.Select(f => f.CloneNode(true)).ToList());
            _dstStyleSheet.Fonts.Count = idxMinFont + (uint)fFonts.Count();

            idxMinFill = _dstStyleSheet.Fills.Count;
            _dstStyleSheet.Fills.Append(fFills.Select(f => f.CloneNode(true)).ToList());
            _dstStyleSheet.Fills.Count = idxMinFill + (uint)fFills.Count();

            idxMinBorders = _dstStyleSheet.Borders.Count;
            _dstStyleSheet.Borders.Append(fBorders.Select(b => b.CloneNode(true)).ToList());
            _dstStyleSheet.Borders.Count = idxMinBorders + (uint)fBorders.Count();


            // The ids are reset to their preferred values because checkAppendNumbFormat may have
            // replaced them while handling a previously assigned stylesheet.
            cFormatMoneyFracID = 133;
            cFormatMoneyIntegerID = 144;
            cFormatDateID = 140;
            cFormatMoneyDoubleFracID = 135;

            // Each call reuses an existing format with an identical mask, or else adds one, and
            // returns the id to store.
            cFormatMoneyFracID = checkAppendNumbFormat("### ### ### ##0.00", cFormatMoneyFracID);
            cFormatMoneyIntegerID = checkAppendNumbFormat("### ### ### ##0", cFormatMoneyIntegerID);
            cFormatDateID = checkAppendNumbFormat("dd\\.mm\\.yyyy", cFormatDateID);
            cFormatMoneyDoubleFracID = checkAppendNumbFormat("### ### ### ##0.0000", cFormatMoneyDoubleFracID);


            // The template keeps idx 0, while the real position of its appended text/left format
            // is kept separately in _defCellFormatIdx.
            _defCellStyle = getDefCellStyle(cStyleDefault);
            _defCellFormatIdx = appendCellFormat(_defCellStyle); //по умолчанию
        }

        /// <summary>
        /// Builds a left-aligned, unwrapped string style with an empty mask and the given idx. No
        /// stylesheet work is done here.
        /// </summary>
        public static cellStyle getDefCellStyle(uint defIdx)
        {
        return new cellStyle() { idx = defIdx, type = cellDataType.dtString, alignment = cellAlignment.alLeft, 
            wordwrap = false, mask="" };
        }

        public cellStyle defCellStyle
        {
            get { return _defCellStyle; }
        }

      
        /// <summary>
        /// Finds or adds a number format by its exact mask. If the stylesheet has no
        /// NumberingFormats section, the highest id is taken as 164. A new format takes formatID
        /// when that is above the highest id, and the highest id + 1 otherwise. Worked through on
        /// an empty section: the money format gets 165 (133 is not above 164), the integer format
        /// 166, the date format 167 and the four-decimal format 168.
        /// </summary>
        private UInt32Value checkAppendNumbFormat(string mask, UInt32Value formatID)
        {
            IList<NumberingFormat> formats = null;
            if (_dstStyleSheet.NumberingFormats != null)
            {
                formats = _dstStyleSheet.NumberingFormats.OfType<NumberingFormat>().ToList();
            }
            var maxFormatId = formats == null ? maxSrcNumberFormatId : (UInt32Value)formats.Max(f => f.NumberFormatId.Value);
            var format = formats == null ? null : formats.FirstOrDefault(f => mask == f.FormatCode);
            if (format == null)
            {
                // The count is read before the append, so the Count written below ends up exactly
                // one higher than before.
                UInt32Value dstFormatsCount = _dstStyleSheet.NumberingFormats == null ? 0 : _dstStyleSheet.NumberingFormats.Count;
                format = cerateNumbFormat(mask, formatID > maxFormatId ? formatID : (UInt32Value)(maxFormatId + 1));

                if (_dstStyleSheet.NumberingFormats == null)
                {
                    _dstStyleSheet.NumberingFormats = new NumberingFormats();
                }
                _dstStyleSheet.NumberingFormats.AppendChild(format);
                _dstStyleSheet.NumberingFormats.Count = 1 + dstFormatsCount;
            }

            return format.NumberFormatId;
        }


        private NumberingFormat cerateNumbFormat(string mask, UInt32Value formatID)
        {
            return new NumberingFormat() { NumberFormatId = formatID, FormatCode = mask };
        }

        /// <summary>
        /// Maps center and left directly. Any other alignment value becomes right.
        /// </summary>
        private HorizontalAlignmentValues HAllign(cellAlignment align)
        {
            if (align == cellAlignment.alCenter)
            {
                return HorizontalAlignmentValues.Center;
            }
            else if (align == cellAlignment.alLeft)
            {
                return HorizontalAlignmentValues.Left;
            }
            return HorizontalAlignmentValues.Right;
        }

        /// <summary>
        /// Each typed append method always adds a new CellFormat and then caches it. Callers check
        /// the cache first, so repeated styles are not duplicated.
        /// </summary>
        private uint appendDateFormat(cellAlignment align)
        {
            UInt32Value idx = appendXlCellFormat(cFormatDateID, HAllign(align));
            csToCache(idx, cellDataType.dtDate, align);
            return idx;
        }

        private uint appendIntFormat(cellAlignment align)
        {
            UInt32Value idx = appendXlCellFormat(cFormatMoneyIntegerID, HAllign(align));
            csToCache(idx, cellDataType.dtInteger, align);
            return idx;
        }

        /// <summary>
        /// Only a mask ending in ".0000" selects the four-decimal format. Every other mask,
        /// including empty or null ones and "### ### ### ##0.00#############", gets the two-decimal
        /// format.
        /// </summary>
        private uint appendNumberFormat(cellAlignment align, string mask)
        {
            UInt32Value idx;
            if (!string.IsNullOrEmpty(mask) && mask.EndsWith(".0000"))
            {
                idx = appendXlCellFormat(cFormatMoneyDoubleFracID, HAllign(align));
            }
            else
            {
                idx = appendXlCellFormat(cFormatMoneyFracID, HAllign(align));
            }

            csToCache(idx, cellDataType.dtNumber, align);
            return idx;
        }

        private uint appendStringFormat(cellAlignment align)
        {
            // 49 is the built-in SpreadsheetML text format, so no custom number format is needed
            // for strings.
            UInt32Value idx = appendXlCellFormat(49u, HAllign(align));
            csToCache(idx, cellDataType.dtString, align);
            return idx;
        }

        /// <summary>
        /// A fixed list of ten common styles: three string alignments, a centred date, three
        /// integer alignments and three right-aligned numbers.
        /// </summary>
        private IList<cellStyle> _styles()
        {
            return new List<cellStyle>() 
                { 
                    new cellStyle() {type = cellDataType.dtString, alignment = cellAlignment.alCenter, wordwrap = false, mask="" },
                    new cellStyle() {type = cellDataType.dtString, alignment = cellAlignment.alRight, wordwrap = false, mask="" },
                    new cellStyle() {type = cellDataType.dtString, alignment = cellAlignment.alLeft, wordwrap = false, mask="" },
                    new cellStyle() {type = cellDataType.dtDate, alignment = cellAlignment.alCenter, wordwrap = false, mask="dd\\.mm\\.yyyy" },
                    new cellStyle() {type = cellDataType.dtInteger, alignment = cellAlignment.alCenter, wordwrap = false, mask="### ### ### ##0" },
                    new cellStyle() {type = cellDataType.dtInteger, alignment = cellAlignment.alRight, wordwrap = false, mask="### ### ### ##0" },
                    new cellStyle() {type = cellDataType.dtInteger, alignment = cellAlignment.alLeft, wordwrap = false, mask="### ### ### ##0" },
                    new cellStyle() {type = cellDataType.dtNumber, alignment = cellAlignment.alRight, wordwrap = false, mask="### ### ### ##0.00" },
                    new cellStyle() {type = cellDataType.dtNumber, alignment = cellAlignment.alRight, wordwrap = false, mask="### ### ### ##0.0000" },
                    new cellStyle() {type = cellDataType.dtNumber, alignment = cellAlignment.alRight, wordwrap = false, mask="### ### ### ##0.00#############" }
                };
        }
        /// <summary>
        /// Appends formats for whichever of those ten styles the cache does not already hold.
        /// </summary>
        private void debug_appendCellFormats()
        {
            ((List<cellStyle>)_styles()).ForEach(checkAppendCellFormat);
        }

        private void checkAppendCellFormat(cellStyle cs)
        {
            if (!styleExistsInCache(cs))
            {
                appendCellFormat(cs);
            }
        }

        /// <summary>
        /// Dispatches on the data type. A type outside the four handled cases adds nothing and
        /// returns the default format index.
        /// </summary>
        private uint appendCellFormat(cellStyle cs)
        {
            switch (cs.type)
            {
                case cellDataType.dtDate: return appendDateFormat(cs.alignment);
                case cellDataType.dtNumber: return appendNumberFormat(cs.alignment, cs.mask);
                case cellDataType.dtInteger: return appendIntFormat(cs.alignment);
                case cellDataType.dtString: return appendStringFormat(cs.alignment);
            }
            return defCellFormatIdx;
        }
        private bool styleExistsInCache(cellStyle cs)
        {
            return styleExistsInCache(cs.type, cs.alignment, cs.mask, cs.wordwrap);
        }

        /// <summary>
        /// Matches on all four fields exactly. Because cached entries always have an empty mask and
        /// wordwrap false, only queries with those same values can match.
        /// </summary>
        private bool styleExistsInCache(cellDataType t, cellAlignment a, string mask, bool wordWrap)
        {
            return ((List<cellStyle>)uniqCellStyles).FindIndex((cellStyle cs) =>
            {
                return cs.type == t && cs.alignment == a && cs.mask == mask && cs.wordwrap == wordWrap;
            }) >= 0;
        }

        private void csToCache(uint idxFormat, cellDataType _type, cellAlignment _alignment, bool _wordwrap=false, string _mask="")
        {
            uniqCellStyles.Add(new cellStyle { idx = idxFormat, type = _type, alignment = _alignment, mask = _mask, wordwrap = _wordwrap });
        }

        /// <summary>
        /// Создает формат в структуре Excel-файла
        /// </summary>
        /// <param name="NumberingFormatId">ID числового формата</param>
        /// <param name="hAlign">Горизонтальное выравнивание</param>
        /// <returns>ID формата в списке в структуре Excel-файла</returns>
        private UInt32Value appendXlCellFormat(UInt32Value NumberingFormatId, HorizontalAlignmentValues hAlign)
        {
            // The format index is taken from the Count attribute before appending, so the new
            // format's index is that old count. For example, with Count 5 the new format sits at
            // index 5 and Count becomes 6.
            UInt32Value Retval = _dstStyleSheet.CellFormats.Count;
            CellFormat cellFormat = createXlCellFormat(NumberingFormatId, hAlign);
            _dstStyleSheet.CellFormats.AppendChild(cellFormat);
            _dstStyleSheet.CellFormats.Count = (UInt32Value)(_dstStyleSheet.CellFormats.Count + 1);
            return Retval;
        }

        /// <summary>
        /// Every format uses the first appended font, fill and border, vertical top alignment and
        /// no wrapping. Only the number format and the horizontal alignment vary between formats.
        /// </summary>
        private CellFormat createXlCellFormat(UInt32Value NumberingFormatId, HorizontalAlignmentValues hAlign)
        {
            UInt32Value fontId = idxMinFont; //шрифт по умолчанию
            UInt32Value fillId = idxMinFill;//оформление - без фона
            UInt32Value borderId = idxMinBorders;// границ нет

            CellFormat retVal = new CellFormat()
            {
                FontId = fontId,
                FillId = fillId,
                BorderId = borderId
                ,
                Alignment = new Alignment()
                {
                    Horizontal = hAlign,
                    Vertical = VerticalAlignmentValues.Top,
                    WrapText = false
                }
            };

            // A number format id of 0 leaves NumberFormatId and ApplyNumberFormat unset.
            if (NumberingFormatId > 0)
            {
                retVal.NumberFormatId = NumberingFormatId;
                retVal.ApplyNumberFormat = true;
            }

            return retVal;
        }

        /// <summary>
        /// Works on the private dstNumberingFormats collection, not on the stylesheet's
        /// NumberingFormats section. An empty or null mask throws ArgumentException. A new mask
        /// gets the highest existing id + 1, or 165 while the collection is empty.
        /// </summary>
        private uint checkAppendDstNumberingFormat(string formatMask)
        {
            if (string.IsNullOrEmpty(formatMask))
            {
                throw new ArgumentException("Маска формата не может быть пустой!");
            }
            if (dstNumberingFormats == null)
            {
                dstNumberingFormats = new NumberingFormats();
                dstNumberingFormats.Count = 0;
            }

            var formats = dstNumberingFormats.OfType<NumberingFormat>().ToList();

            var format = formats.FirstOrDefault(f => formatMask == f.FormatCode);
            if (format == null)
            {
                UInt32Value id = 1 + (formats.Any() ? formats.Max(s => s.NumberFormatId.Value) : (uint)maxSrcNumberFormatId);

                format = new NumberingFormat() { FormatCode = formatMask, NumberFormatId = id };
                dstNumberingFormats.AppendChild(format);
                dstNumberingFormats.Count = 1 + dstNumberingFormats.Count;
            }

            return format.NumberFormatId;
        }
    }
}
