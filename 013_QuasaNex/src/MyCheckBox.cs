/*
 * Draws a check box as a toggle switch: a rounded gray track inset by the padding, with a round
 * knob that sits at the left when unchecked and at the right, in green, when checked.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuasaNex
{
    public class MyCheckBox : CheckBox
    {
        public MyCheckBox()
        {
            // With UserPaint and AllPaintingInWmPaint the look comes only from OnPaint below,
            // which draws no caption text.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Padding = new Padding(6);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (var backgroundPath = new GraphicsPath())
            {
                var backgroundMargin = Padding.All;
                var backgroundHeight = Height - (2 * backgroundMargin);

                // Two half-circle arcs of diameter Height minus twice the margin are joined into a
                // pill; for example Height 30 with Padding 6 gives an 18-pixel track.
                backgroundPath.AddArc(backgroundMargin, backgroundMargin, backgroundHeight, backgroundHeight, 90, 180);
                backgroundPath.AddArc(Width - backgroundHeight - backgroundMargin, backgroundMargin, backgroundHeight, backgroundHeight, -90, 180);
                backgroundPath.CloseFigure();
                e.Graphics.FillPath(Checked ? Brushes.DarkGray : Brushes.LightGray, backgroundPath);

                // The knob spans almost the full control height, so it overhangs the track by
                // about the margin on each side.
                var ellipseSize = this.Height - 1;
                var ellipseRectangle = Checked ? new Rectangle(this.Width - ellipseSize - 1, 0, ellipseSize, ellipseSize) : new Rectangle(0, 0, ellipseSize, ellipseSize);
                e.Graphics.FillEllipse(Checked ? Brushes.Green : Brushes.WhiteSmoke, ellipseRectangle);
            }
        }
    }
}
