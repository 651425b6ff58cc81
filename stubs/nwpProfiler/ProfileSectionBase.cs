// Replacement for the nwpProfiler library: the section data provider base, which reads model grids and samples a section.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace nwpProfiler
{
    public enum EModeType
    {
        eTime,          //时间水平
        eTimeVertical,  //时间垂直
        eSpaceVertical  //空间垂直
    }

    /// <summary>
    /// Reads the grids of a section (ReadData, on the worker thread) and samples them at the
    /// section points (SetGlobalPts) into a table of nodes, X by Y. The subclasses only say what
    /// their X and Y axes are.
    /// </summary>
    public abstract class ProfileSectionBase
    {
        public const float MissingValue = DiamondGrid.MissingValue;

        protected enum EAxis
        {
            eTime,      // the read times, steps in hours
            eLine,      // points along the section line, steps in degrees
            ePressure   // the levels from 100 down to 1000, steps in hPa
        }

        static readonly string[] s_levels = new string[] { "100", "150", "200", "250", "300", "400", "500", "600", "700", "850", "925", "1000" };

        /// <summary>
        /// Whole grids of one read: grids[time, level], null where that file is missing.
        /// </summary>
        class LoadedGrids
        {
            public DateTime[] times;
            public string[] levels;
            public DiamondGrid[,] grids;
            public bool bWind;
            public float step;
        }

        // Replaced as a whole by ReadData, so the UI thread sees the old read or the new one.
        LoadedGrids m_loaded;
        PointF[] m_pts;

        protected abstract EAxis XAxis { get; }
        protected abstract EAxis YAxis { get; }

        /// <summary>
        /// Loads dir/level/yyMMddHH.FFF for the times (time axis: stDT to endDT every nInterval
        /// hours, else stDT) and levels (pressure axis: all levels, else level). Times and levels
        /// with no file at all are left off the axes.
        /// </summary>
        public void ReadData(string dir, DateTime stDT, DateTime endDT, int nInterval, int nForecast, string level)
        {
            List<DateTime> times = new List<DateTime>();
            if (XAxis == EAxis.eTime)
            {
                for (DateTime t = stDT; t <= endDT; t = t.AddHours(nInterval))
                {
                    times.Add(t);
                    if (nInterval <= 0)
                        break;
                }
            }
            else
            {
                times.Add(stDT);
            }
            string[] levels = YAxis == EAxis.ePressure ? s_levels : new string[] { level ?? "" };

            string fcst = "." + nForecast.ToString("000", CultureInfo.InvariantCulture);
            DiamondGrid[,] read = new DiamondGrid[times.Count, levels.Length];
            bool[] timeUsed = new bool[times.Count];
            bool[] levelUsed = new bool[levels.Length];
            for (int i = 0; i < times.Count; i++)
            {
                string name = times[i].ToString("yyMMddHH", CultureInfo.InvariantCulture) + fcst;
                for (int j = 0; j < levels.Length; j++)
                {
                    read[i, j] = DiamondGrid.Read(Path.Combine(dir ?? "", levels[j], name));
                    if (read[i, j] != null)
                    {
                        timeUsed[i] = true;
                        levelUsed[j] = true;
                    }
                }
            }

            List<int> ti = new List<int>();
            List<int> li = new List<int>();
            for (int i = 0; i < times.Count; i++)
            {
                if (timeUsed[i])
                    ti.Add(i);
            }
            for (int j = 0; j < levels.Length; j++)
            {
                if (levelUsed[j])
                    li.Add(j);
            }

            LoadedGrids loaded = new LoadedGrids();
            loaded.times = new DateTime[ti.Count];
            loaded.levels = new string[li.Count];
            loaded.grids = new DiamondGrid[ti.Count, li.Count];
            for (int j = 0; j < li.Count; j++)
            {
                loaded.levels[j] = levels[li[j]];
            }
            for (int i = 0; i < ti.Count; i++)
            {
                loaded.times[i] = times[ti[i]];
                for (int j = 0; j < li.Count; j++)
                {
                    DiamondGrid g = read[ti[i], li[j]];
                    loaded.grids[i, j] = g;
                    if (g != null)
                    {
                        if (loaded.step == 0)
                            loaded.step = g.Step;
                        loaded.bWind = loaded.bWind || g.IsWind;
                    }
                }
            }
            m_loaded = loaded;
        }

        /// <summary>
        /// X = longitude, Y = latitude. Line sections use pts[0] and pts[1], the point section pts[0].
        /// </summary>
        public void SetGlobalPts(PointF[] pts)
        {
            m_pts = pts == null ? null : (PointF[])pts.Clone();
        }

        /// <summary>
        /// 0 when the line is sampled from pts[0], 1 when from pts[1] (the western end, or the
        /// southern one when both share a longitude).
        /// </summary>
        public int GetSampleLineDir()
        {
            return GetSampleLineDir(m_pts);
        }

        static int GetSampleLineDir(PointF[] pts)
        {
            if (pts == null || pts.Length < 2)
                return 0;
            if (pts[1].X < pts[0].X || (pts[1].X == pts[0].X && pts[1].Y < pts[0].Y))
                return 1;
            return 0;
        }

        /// <summary>
        /// X and Y axes: ju/yju are the steps from each node to the one before (the first is 0),
        /// juVal/yjuVal the label texts. Empty arrays when nothing is loaded or no points are set.
        /// </summary>
        public void GetLabels(out float[] ju, out string[] juVal, out float[] yju, out string[] yjuVal)
        {
            LoadedGrids data;
            PointF[] nodePts;
            if (!GetSnapshot(out data, out nodePts))
            {
                ju = new float[0];
                juVal = new string[0];
                yju = new float[0];
                yjuVal = new string[0];
                return;
            }
            GetAxis(XAxis, data, nodePts, out ju, out juVal);
            GetAxis(YAxis, data, nodePts, out yju, out yjuVal);
        }

        /// <summary>
        /// The node values in GetLabels' order, [x, y], 9999 where missing. For wind files values
        /// is the speed and u/v the components; for scalar files u and v are null. Returns false
        /// (empty values) when nothing is loaded or no points are set.
        /// </summary>
        public bool GetNodeValues(out float[,] values, out float[,] u, out float[,] v)
        {
            values = new float[0, 0];
            u = null;
            v = null;
            LoadedGrids data;
            PointF[] nodePts;
            if (!GetSnapshot(out data, out nodePts))
                return false;

            int nx = AxisCount(XAxis, data, nodePts);
            int ny = AxisCount(YAxis, data, nodePts);
            values = new float[nx, ny];
            if (data.bWind)
            {
                u = new float[nx, ny];
                v = new float[nx, ny];
            }
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    DiamondGrid g = data.grids[XAxis == EAxis.eTime ? i : 0, YAxis == EAxis.ePressure ? j : 0];
                    PointF p = XAxis == EAxis.eLine ? nodePts[i] : (YAxis == EAxis.eLine ? nodePts[j] : nodePts[0]);
                    values[i, j] = MissingValue;
                    if (g == null || g.IsWind != data.bWind)
                    {
                        if (data.bWind)
                        {
                            u[i, j] = MissingValue;
                            v[i, j] = MissingValue;
                        }
                        continue;
                    }
                    if (data.bWind)
                    {
                        float fu = g.Sample(g.Values, p.X, p.Y);
                        float fv = g.Sample(g.VValues, p.X, p.Y);
                        u[i, j] = fu;
                        v[i, j] = fv;
                        if (!DiamondGrid.IsMissing(fu) && !DiamondGrid.IsMissing(fv))
                            values[i, j] = (float)Math.Sqrt(fu * fu + fv * fv);
                    }
                    else
                    {
                        values[i, j] = g.Sample(g.Values, p.X, p.Y);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// One consistent view of the loaded grids and the section's sample points: the line
        /// sampled from its western (southern) end about once per grid step, at least twice, or
        /// the single point.
        /// </summary>
        bool GetSnapshot(out LoadedGrids data, out PointF[] nodePts)
        {
            data = m_loaded;
            PointF[] pts = m_pts;
            nodePts = null;
            if (data == null || data.times.Length == 0 || data.levels.Length == 0 || pts == null)
                return false;

            if (XAxis != EAxis.eLine && YAxis != EAxis.eLine)
            {
                if (pts.Length < 1)
                    return false;
                nodePts = new PointF[] { pts[0] };
                return true;
            }

            if (pts.Length < 2)
                return false;
            int dir = GetSampleLineDir(pts);
            PointF st = pts[dir];
            PointF end = pts[1 - dir];
            double len = Distance(st, end);
            int n = 2;
            if (data.step > 0)
                n = Math.Max(2, (int)Math.Round(len / data.step) + 1);
            nodePts = new PointF[n];
            for (int i = 0; i < n; i++)
            {
                float t = (float)i / (n - 1);
                nodePts[i] = new PointF(st.X + t * (end.X - st.X), st.Y + t * (end.Y - st.Y));
            }
            return true;
        }

        static int AxisCount(EAxis axis, LoadedGrids data, PointF[] nodePts)
        {
            switch (axis)
            {
                case EAxis.eTime:
                    return data.times.Length;
                case EAxis.ePressure:
                    return data.levels.Length;
                default:
                    return nodePts.Length;
            }
        }

        static void GetAxis(EAxis axis, LoadedGrids data, PointF[] nodePts, out float[] steps, out string[] labels)
        {
            int n = AxisCount(axis, data, nodePts);
            steps = new float[n];
            labels = new string[n];
            CultureInfo ci = CultureInfo.InvariantCulture;
            for (int i = 0; i < n; i++)
            {
                switch (axis)
                {
                    case EAxis.eTime:
                        labels[i] = data.times[i].ToString("MM-dd HH", ci);
                        if (i > 0)
                            steps[i] = (float)(data.times[i] - data.times[i - 1]).TotalHours;
                        break;
                    case EAxis.ePressure:
                        labels[i] = data.levels[i];
                        if (i > 0)
                            steps[i] = float.Parse(data.levels[i], ci) - float.Parse(data.levels[i - 1], ci);
                        break;
                    default:
                        labels[i] = nodePts[i].X.ToString("0.##", ci) + "," + nodePts[i].Y.ToString("0.##", ci);
                        if (i > 0)
                            steps[i] = (float)Distance(nodePts[i - 1], nodePts[i]);
                        break;
                }
            }
        }

        static double Distance(PointF a, PointF b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
