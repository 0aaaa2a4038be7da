// Stand-in for the third-party System.Drawing.PieChart.PieChartControl, which no registry serves here.
// Written from its callers (src/DiskScrubber.cs): a 3D pie of Values in Colors, with texts and tooltips.
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Drawing.PieChart
{
    public class PieChartControl : Control
    {
        private decimal[] values;
        private Color[] colors;
        private float[] displacements;
        private string[] texts, toolTips;
        private int leftMargin, rightMargin, topMargin, bottomMargin;
        private float sliceRelativeHeight, initialAngle;
        private readonly ToolTip toolTip = new ToolTip();
        private string shownTip;

        public PieChartControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public decimal[] Values { get { return values; } set { values = value; Changed(); } }
        public Color[] Colors { get { return colors; } set { colors = value; Changed(); } }
        public float[] SliceRelativeDisplacements { get { return displacements; } set { displacements = value; Changed(); } }
        public string[] Texts { get { return texts; } set { texts = value; Changed(); } }
        public string[] ToolTips { get { return toolTips; } set { toolTips = value; Changed(); } }
        public int LeftMargin { get { return leftMargin; } set { leftMargin = value; Changed(); } }
        public int RightMargin { get { return rightMargin; } set { rightMargin = value; Changed(); } }
        public int TopMargin { get { return topMargin; } set { topMargin = value; Changed(); } }
        public int BottomMargin { get { return bottomMargin; } set { bottomMargin = value; Changed(); } }
        public float SliceRelativeHeight { get { return sliceRelativeHeight; } set { sliceRelativeHeight = value; Changed(); } }
        public float InitialAngle { get { return initialAngle; } set { initialAngle = value; Changed(); } }

        private static T At<T>(T[] array, int i, T fallback)
        {
            return array != null && i < array.Length ? array[i] : fallback;
        }

        private static Color Shade(Color c, float f, int alpha)
        {
            return Color.FromArgb(alpha, (int)(c.R * f), (int)(c.G * f), (int)(c.B * f));
        }

        private void Changed()
        {
            Invalidate();
            if (IsHandleCreated && ClientRectangle.Contains(PointToClient(MousePosition)))
                UpdateToolTip(PointToClient(MousePosition));
        }

        private class Slice
        {
            public int Index;
            public float Start, Sweep;
            public RectangleF Top;
            public float Depth;
        }

        // Lays the slices out: the top ellipse is twice as wide as high, the rim SliceRelativeHeight of its width deep.
        private List<Slice> Slices()
        {
            var slices = new List<Slice>();
            decimal sum = 0;
            if (values != null)
                foreach (decimal v in values)
                    sum += Math.Max(v, 0);
            if (sum <= 0)
                return slices;
            float maxDisp = 0;
            for (int i = 0; i < values.Length; i++)
                maxDisp = Math.Max(maxDisp, Math.Max(At(displacements, i, 0f), 0f));
            float k = 1 + 2 * maxDisp, rel = Math.Max(sliceRelativeHeight, 0f);
            float availW = ClientSize.Width - leftMargin - rightMargin, availH = ClientSize.Height - topMargin - bottomMargin;
            float w = Math.Min(availW / k, availH / (k / 2 + rel));
            if (w <= 1)
                return slices;
            float h = w / 2, depth = rel * w;
            float cx = leftMargin + availW / 2, cy = topMargin + (availH - depth) / 2;
            float angle = initialAngle;
            for (int i = 0; i < values.Length; i++)
            {
                float sweep = (float)(Math.Max(values[i], 0) / sum * 360);
                if (sweep <= 0)
                    continue;
                double mid = (angle + sweep / 2) * Math.PI / 180;
                float d = Math.Max(At(displacements, i, 0f), 0f);
                float x = cx + (float)Math.Cos(mid) * d * w / 2, y = cy + (float)Math.Sin(mid) * d * h / 2;
                slices.Add(new Slice { Index = i, Start = angle, Sweep = sweep, Top = new RectangleF(x - w / 2, y - h / 2, w, h), Depth = depth });
                angle += sweep;
            }
            return slices;
        }

        private static GraphicsPath TopPath(Slice s)
        {
            var path = new GraphicsPath();
            if (s.Sweep >= 360)
                path.AddEllipse(s.Top);
            else
                path.AddPie(s.Top.X, s.Top.Y, s.Top.Width, s.Top.Height, s.Start, s.Sweep);
            return path;
        }

        // The part of the slice's rim that faces the viewer (angles 0..180, the lower half of the ellipse).
        private static GraphicsPath RimPath(Slice s)
        {
            var path = new GraphicsPath();
            if (s.Depth <= 0)
                return path;
            float a = ((s.Start % 360) + 360) % 360, e = a + s.Sweep;
            RectangleF bottom = s.Top;
            bottom.Offset(0, s.Depth);
            foreach (float front in new float[] { 0, 360 })
            {
                float from = Math.Max(a, front), to = Math.Min(e, front + 180);
                if (to - from <= 0.01f)
                    continue;
                path.StartFigure();
                path.AddArc(s.Top, from, to - from);
                path.AddArc(bottom, to, from - to);
                path.CloseFigure();
            }
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            List<Slice> slices = Slices();
            foreach (Slice s in slices)
            {
                Color c = At(colors, s.Index, Color.Gray);
                using (GraphicsPath rim = RimPath(s))
                using (GraphicsPath top = TopPath(s))
                using (var rimBrush = new SolidBrush(Shade(c, 0.75f, c.A)))
                using (var topBrush = new SolidBrush(c))
                using (var pen = new Pen(Shade(c, 0.5f, Math.Min(255, c.A + 60))))
                {
                    g.FillPath(rimBrush, rim);
                    g.DrawPath(pen, rim);
                    g.FillPath(topBrush, top);
                    g.DrawPath(pen, top);
                }
            }
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                foreach (Slice s in slices)
                {
                    string text = At(texts, s.Index, null);
                    if (string.IsNullOrEmpty(text))
                        continue;
                    double mid = (s.Start + s.Sweep / 2) * Math.PI / 180;
                    float r = s.Sweep >= 360 ? 0 : 0.6f;
                    var p = new PointF(s.Top.X + s.Top.Width / 2 * (1 + r * (float)Math.Cos(mid)),
                                       s.Top.Y + s.Top.Height / 2 * (1 + r * (float)Math.Sin(mid)));
                    g.DrawString(text, Font, brush, p, format);
                }
        }

        // The slice under the point, or -1; later slices are drawn over earlier ones.
        private int HitTest(Point p)
        {
            int hit = -1;
            foreach (Slice s in Slices())
                using (GraphicsPath top = TopPath(s))
                using (GraphicsPath rim = RimPath(s))
                    if (top.IsVisible(p) || rim.IsVisible(p))
                        hit = s.Index;
            return hit;
        }

        // Changes the tooltip only when the text under the mouse changes, so repeated sets don't make it flash.
        private void UpdateToolTip(Point p)
        {
            int i = HitTest(p);
            string tip = i < 0 ? null : At(toolTips, i, null);
            if (tip == shownTip)
                return;
            shownTip = tip;
            if (string.IsNullOrEmpty(tip))
                toolTip.Hide(this);
            else
                toolTip.Show(tip, this, p.X + 10, p.Y + 20);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UpdateToolTip(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateToolTip(new Point(-1, -1));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
