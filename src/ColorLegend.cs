using System.Drawing;
using System.Windows.Forms;

namespace Disk_Scrubber
{
    /// <summary>
    /// One line of the pie chart's legend: a small swatch painted with Brush, and Text beside it.
    /// </summary>
    internal class ColorLegend : UserControl
    {
        private Brush _brush = Brushes.Transparent;

        public ColorLegend()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer |
                ControlStyles.SupportsTransparentBackColor, true);
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var swatch = Height - 4;
            e.Graphics.FillRectangle(_brush, 2, 2, swatch, swatch);
            e.Graphics.DrawRectangle(Pens.DarkGray, 2, 2, swatch, swatch);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(swatch + 6, (Height - Font.Height) / 2), ForeColor);
        }
    }
}
