/*
 * Pairs a sheet name with a copied set of styles and lazily maps each through the owning Styler's
 * cs method, caching the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public class SheetCellStyles
    {
        readonly cellStyle[] masterStyles;
        public readonly string sheetName;
        public readonly Styler styler;

        private cellStyle[] _styles;
        public cellStyle[] Styles
        {
            get
            {
                // Mapped on first read only; later reads return the same array.
                if (this._styles == null)
                {
                    this._styles = (from masterCellStyle in masterStyles
                               select styler.cs(masterCellStyle)).ToArray();
                }
                return this._styles;
            }
        }

        public SheetCellStyles(Styler owner, string sheetName, IEnumerable<cellStyle> styles)
        {
            styler = owner;
            this.sheetName = sheetName;
            // Snapshot of the input, so later changes to the caller's sequence are not seen.
            this.masterStyles = styles.ToArray();
        }

        public bool hasStyles()
        {
            return ((masterStyles != null) && masterStyles.Any());
        }
    }
}
