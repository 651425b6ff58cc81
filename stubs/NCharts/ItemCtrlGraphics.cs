// Stand-in for the NCharts chart library: the graphics item, which draws an ItemDataGraphics plot
// (axes, labels with grid, titles, filled bands, contour lines, wind symbols, highlight lines) with GDI+.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NCharts
{
    public class ItemCtrlGraphics : ItemCtrlBase
    {
        const int TopBlank = 30;
        const float BarbLength = 24f;
        const float MissingValue = 9999f;

        ItemDataGraphics m_data;
        RectangleF m_plot;

        protected override void DrawItem(Graphics g)
        {
            m_data = ItemData as ItemDataGraphics;
            if (m_data == null)
                return;
            m_plot = new RectangleF(m_data.BlankLeft, TopBlank,
                                    Width - m_data.BlankLeft - m_data.BlankRight,
                                    Height - TopBlank - m_data.AxisXHeight);
            if (m_plot.Width <= 0 || m_plot.Height <= 0)
                return;
            g.FillRectangle(Brushes.White, m_plot);
            DrawAxisTitles(g);
            float dx = m_data.XMax - m_data.XMin;
            float dy = m_data.YMax - m_data.YMin;
            if (dx != 0 && dy != 0 && !float.IsNaN(dx) && !float.IsNaN(dy) && !float.IsInfinity(dx) && !float.IsInfinity(dy))
            {
                DrawLabels(g, m_data.LabelX, true);
                DrawLabels(g, m_data.LabelY, false);

                GraphicsState state = g.Save();
                g.IntersectClip(m_plot);
                // Filled bands first, so that lines and wind of any layer stay visible over them.
                foreach (ItemSubDataBase sub in m_data.SubDataList)
                {
                    if (sub.Visible && sub.AdditionalInfo is SplashFillsInfo)
                        DrawFills(g, (SplashFillsInfo)sub.AdditionalInfo);
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (ItemSubDataBase sub in m_data.SubDataList)
                {
                    ItemDataSubGraphics gSub = sub as ItemDataSubGraphics;
                    if (!sub.Visible)
                        continue;
                    if (gSub != null && gSub.ShowType == EItemShowType.WINDVANE)
                        DrawWind(g, gSub);
                    else if (sub.AdditionalInfo is LabeledLinesInfo)
                        DrawLines(g, (LabeledLinesInfo)sub.AdditionalInfo);
                }
                DrawHighLights(g, m_data.HighLightLabelX, true);
                DrawHighLights(g, m_data.HighLightLabelY, false);
                g.Restore(state);
            }
            g.DrawRectangle(Pens.Black, m_plot.X, m_plot.Y, m_plot.Width, m_plot.Height);
        }

        float ToScreenX(float x)
        {
            return m_plot.Left + (x - m_data.XMin) / (m_data.XMax - m_data.XMin) * m_plot.Width;
        }

        float ToScreenY(float y)
        {
            return m_plot.Bottom - (y - m_data.YMin) / (m_data.YMax - m_data.YMin) * m_plot.Height;
        }

        PointF[] ToScreen(PointF[] pts)
        {
            PointF[] res = new PointF[pts.Length];
            for (int i = 0; i < pts.Length; i++)
                res[i] = new PointF(ToScreenX(pts[i].X), ToScreenY(pts[i].Y));
            return res;
        }

        void DrawAxisTitles(Graphics g)
        {
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                if (!string.IsNullOrEmpty(m_data.XTitle))
                    g.DrawString(m_data.XTitle, Font, Brushes.Black, m_plot.Left + m_plot.Width / 2, m_plot.Bottom + m_data.XTitleOffset, sf);
                if (!string.IsNullOrEmpty(m_data.YTitle))
                {
                    // Written upwards, centred on the plot's height, YTitleOffset left of the plot.
                    GraphicsState state = g.Save();
                    g.TranslateTransform(m_plot.Left - m_data.YTitleOffset - Font.Height, m_plot.Top + m_plot.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(m_data.YTitle, Font, Brushes.Black, 0, 0, sf);
                    g.Restore(state);
                }
            }
        }

        /// <summary>
        /// Labels under the X axis or left of the Y axis, each with a dotted grid line across the plot.
        /// </summary>
        void DrawLabels(Graphics g, SLabel[] labels, bool bAxisX)
        {
            if (labels == null)
                return;
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = bAxisX ? StringAlignment.Center : StringAlignment.Far;
                sf.LineAlignment = bAxisX ? StringAlignment.Near : StringAlignment.Center;
                foreach (SLabel label in labels)
                {
                    float pos = bAxisX ? ToScreenX(label.pos) : ToScreenY(label.pos);
                    if (bAxisX ? pos < m_plot.Left - 0.5f || pos > m_plot.Right + 0.5f
                               : pos < m_plot.Top - 0.5f || pos > m_plot.Bottom + 0.5f)
                        continue;
                    using (Pen pen = new Pen(Color.FromArgb(128, label.color)))
                    using (SolidBrush brush = new SolidBrush(label.color))
                    using (Font font = new Font(Font, label.bold ? FontStyle.Bold : FontStyle.Regular))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        DrawAcross(g, pen, pos, bAxisX);
                        if (string.IsNullOrEmpty(label.text))
                            continue;
                        if (bAxisX)
                            g.DrawString(label.text, font, brush, pos, m_plot.Bottom + 2 + label.offset, sf);
                        else
                            g.DrawString(label.text, font, brush, m_plot.Left - 3 - label.offset, pos, sf);
                    }
                }
            }
        }

        // A vertical line across the plot at screen x pos, or a horizontal one at screen y pos.
        void DrawAcross(Graphics g, Pen pen, float pos, bool bAxisX)
        {
            if (bAxisX)
                g.DrawLine(pen, pos, m_plot.Top, pos, m_plot.Bottom);
            else
                g.DrawLine(pen, m_plot.Left, pos, m_plot.Right, pos);
        }

        void DrawFills(Graphics g, SplashFillsInfo info)
        {
            if (info.Bands == null)
                return;
            foreach (SFillBand band in info.Bands)
            {
                if (band == null)
                    continue;
                using (SolidBrush brush = new SolidBrush(band.color))
                {
                    foreach (PointF[] polygon in band.polygons)
                    {
                        if (polygon != null && polygon.Length >= 3)
                            g.FillPolygon(brush, ToScreen(polygon));
                    }
                }
            }
        }

        /// <summary>
        /// Each polyline in its line's colour; the label at its middle point when the polyline is at
        /// least 40 pixels long, so tiny pieces stay unlabelled.
        /// </summary>
        void DrawLines(Graphics g, LabeledLinesInfo info)
        {
            if (info.LineInfoList == null)
                return;
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                foreach (SLineInfo line in info.LineInfoList)
                {
                    if (line == null)
                        continue;
                    string text = line.label != null ? line.label : line.value.ToString();
                    using (Pen pen = new Pen(line.color, 1.2f))
                    using (SolidBrush brush = new SolidBrush(line.labelColor))
                    {
                        foreach (PointF[] polyline in line.lines)
                        {
                            if (polyline == null || polyline.Length < 2)
                                continue;
                            PointF[] pts = ToScreen(polyline);
                            g.DrawLines(pen, pts);
                            float len = 0;
                            for (int i = 1; i < pts.Length; i++)
                                len += Distance(pts[i - 1], pts[i]);
                            if (len < 40)
                                continue;
                            PointF mid = pts[pts.Length / 2];
                            if (line.labelShadowed)
                                g.DrawString(text, Font, Brushes.White, mid.X + 1, mid.Y + 1, sf);
                            g.DrawString(text, Font, brush, mid.X, mid.Y, sf);
                        }
                    }
                }
            }
        }

        static float Distance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        /// <summary>
        /// A wind symbol at every point with valid u and v (m/s, u eastward, v northward).
        /// </summary>
        void DrawWind(Graphics g, ItemDataSubGraphics sub)
        {
            if (sub.DataPoints == null)
                return;
            foreach (SDataPoint p in sub.DataPoints)
            {
                if (float.IsNaN(p.u) || float.IsNaN(p.v) || Math.Abs(p.u) >= MissingValue || Math.Abs(p.v) >= MissingValue)
                    continue;
                PointF at = new PointF(ToScreenX(p.x), ToScreenY(p.y));
                using (Pen pen = new Pen(p.color.A == 0 ? sub.Color : p.color))
                using (SolidBrush brush = new SolidBrush(pen.Color))
                {
                    if (sub.SymbolType == ESymbolType.eWindArrow)
                        DrawWindArrow(g, pen, at, p.u, p.v);
                    else
                        DrawWindBarb(g, pen, brush, at, p.u, p.v);
                }
            }
        }

        /// <summary>
        /// An arrow pointing where the wind blows, 1.5 pixels per m/s long.
        /// </summary>
        static void DrawWindArrow(Graphics g, Pen pen, PointF at, float u, float v)
        {
            float speed = (float)Math.Sqrt(u * u + v * v);
            if (speed < 0.1f)
                return;
            // Screen Y grows downwards, so the northward component is negated.
            float ux = u / speed, uy = -v / speed;
            float len = Math.Min(Math.Max(speed * 1.5f, 4f), 60f);
            PointF tip = new PointF(at.X + ux * len, at.Y + uy * len);
            g.DrawLine(pen, at, tip);
            float head = Math.Min(5f, len / 2);
            g.DrawLine(pen, tip, new PointF(tip.X - head * (ux + uy * 0.5f), tip.Y - head * (uy - ux * 0.5f)));
            g.DrawLine(pen, tip, new PointF(tip.X - head * (ux - uy * 0.5f), tip.Y - head * (uy + ux * 0.5f)));
        }

        /// <summary>
        /// A standard wind barb: the staff points where the wind comes from, with pennants (20 m/s),
        /// full barbs (4 m/s) and a half barb (2 m/s) from its end, on the side of low pressure in the
        /// northern hemisphere. Calm is a small circle.
        /// </summary>
        static void DrawWindBarb(Graphics g, Pen pen, Brush brush, PointF at, float u, float v)
        {
            float speed = (float)Math.Sqrt(u * u + v * v);
            int halves = (int)Math.Round(speed / 2);
            if (halves == 0)
            {
                g.DrawEllipse(pen, at.X - 3, at.Y - 3, 6, 6);
                return;
            }
            // Staff direction on screen: towards where the wind comes from (-u, -v), Y downwards.
            float sx = -u / speed, sy = v / speed;
            // Barbs go to the staff's clockwise side (north of a westerly's staff).
            float px = -sy, py = sx;
            float feather = BarbLength * 0.45f;
            float pos = BarbLength;
            g.DrawLine(pen, at, new PointF(at.X + sx * pos, at.Y + sy * pos));
            int pennants = halves / 10;
            int fulls = halves % 10 / 2;
            bool bHalf = halves % 2 == 1;
            for (int i = 0; i < pennants; i++)
            {
                PointF[] tri = new PointF[]
                {
                    new PointF(at.X + sx * pos, at.Y + sy * pos),
                    new PointF(at.X + sx * pos + px * feather, at.Y + sy * pos + py * feather),
                    new PointF(at.X + sx * (pos - 5), at.Y + sy * (pos - 5))
                };
                g.FillPolygon(brush, tri);
                pos -= 6;
            }
            // A lone half barb sits one step in from the end of the staff.
            if (pennants == 0 && fulls == 0)
                pos -= 4;
            for (int i = 0; i < fulls + (bHalf ? 1 : 0); i++)
            {
                float f = i < fulls ? feather : feather / 2;
                g.DrawLine(pen, at.X + sx * pos, at.Y + sy * pos,
                           at.X + sx * (pos + f * 0.35f) + px * f, at.Y + sy * (pos + f * 0.35f) + py * f);
                pos -= 4;
            }
        }

        /// <summary>
        /// Vertical lines at X positions or horizontal lines at Y positions, each with its label at
        /// the top or left end.
        /// </summary>
        void DrawHighLights(Graphics g, SHighLightLine[] lines, bool bAxisX)
        {
            if (lines == null)
                return;
            foreach (SHighLightLine line in lines)
            {
                float pos = bAxisX ? ToScreenX(line.pos) : ToScreenY(line.pos);
                using (Pen pen = new Pen(line.color, line.width > 0 ? line.width : 1f))
                using (SolidBrush brush = new SolidBrush(line.color))
                {
                    pen.DashStyle = line.dashStyle;
                    DrawAcross(g, pen, pos, bAxisX);
                    if (string.IsNullOrEmpty(line.label))
                        continue;
                    if (bAxisX)
                        g.DrawString(line.label, Font, brush, pos + 2, m_plot.Top + 2);
                    else
                        g.DrawString(line.label, Font, brush, m_plot.Left + 2, pos - Font.Height - 1);
                }
            }
        }
    }
}
