// Replacement for the MicapsDataVisualizer library: turns a section of nwpProfiler into NCharts chart data.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using NCharts;
using nwpProfiler;

namespace MicapsDataVisualizer
{
    public static class ModeSectionNDAdapter
    {
        /// <summary>
        /// The contour range last used by AdaptMSIsoLineToNData; -1 when there was nothing to contour.
        /// </summary>
        public static float IsoStartVal { get; private set; } = -1f;
        public static float IsoEndVal { get; private set; } = -1f;
        public static float IsoInterval { get; private set; } = -1f;

        /// <summary>
        /// Places the nodes in projToRect and contours them every isoInterval from isoStart to
        /// isoEnd (or fills the bands between those values when bSplash). isoInterval &lt;= 0 (the
        /// -1, -1, -1 of Form1) picks a round interval giving about ten lines over the data,
        /// times isoSpacing.
        /// </summary>
        public static void AdaptMSIsoLineToNData(ItemDataSubGraphics subData, DateTime stDT, ProfileSectionBase provider, RectangleF projToRect,
            Color labelColor, bool labelShadowed, bool bSplash, bool bIsSpace, bool bRvsX, float isoStart, float isoEnd, float isoInterval, float isoSpacing)
        {
            PointF[,] nodes;
            float[,] values;
            float[,] u;
            float[,] v;
            GetSectionNodes(provider, projToRect, bIsSpace, bRvsX, out nodes, out values, out u, out v);

            List<SDataPoint> lstPts = new List<SDataPoint>();
            float dataMin = float.MaxValue;
            float dataMax = float.MinValue;
            for (int i = 0; i < values.GetLength(0); i++)
            {
                for (int j = 0; j < values.GetLength(1); j++)
                {
                    float val = values[i, j];
                    if (IsoContour.IsMissing(val))
                        continue;
                    SDataPoint dp = new SDataPoint();
                    dp.x = nodes[i, j].X;
                    dp.y = nodes[i, j].Y;
                    dp.value = val;
                    dp.color = subData.Color;
                    lstPts.Add(dp);
                    dataMin = Math.Min(dataMin, val);
                    dataMax = Math.Max(dataMax, val);
                }
            }
            subData.DataPoints = lstPts.ToArray();

            if (isoInterval <= 0)
            {
                if (lstPts.Count > 0)
                {
                    isoInterval = GetRoundInterval((dataMax - dataMin) / 10 * (isoSpacing > 0 ? isoSpacing : 1), dataMax);
                    isoStart = (float)(Math.Floor(dataMin / isoInterval) * isoInterval);
                    isoEnd = (float)(Math.Ceiling(dataMax / isoInterval) * isoInterval);
                }
                else
                {
                    isoStart = -1;
                    isoEnd = -1;
                    isoInterval = -1;
                }
            }
            IsoStartVal = isoStart;
            IsoEndVal = isoEnd;
            IsoInterval = isoInterval;

            if (bSplash)
            {
                SplashFillsInfo fills = new SplashFillsInfo();
                if (lstPts.Count > 0 && isoInterval > 0)
                    fills.Bands = GetBands(nodes, values, dataMin, dataMax, isoStart, isoEnd, isoInterval);
                subData.AdditionalInfo = fills;
            }
            else
            {
                LabeledLinesInfo lines = new LabeledLinesInfo();
                if (lstPts.Count > 0 && isoInterval > 0)
                    lines.LineInfoList = GetLines(nodes, values, dataMin, dataMax, isoStart, isoEnd, isoInterval, subData.Color, labelColor, labelShadowed);
                subData.AdditionalInfo = lines;
            }
        }

        /// <summary>
        /// Places the wind nodes (u, v, speed as value) in projToRect, drawn as style.
        /// </summary>
        public static void AdaptMSWindToNData(ItemDataSubGraphics subData, DateTime stDT, ProfileSectionBase provider, RectangleF projToRect,
            Color color, ESymbolType style, bool bIsSpace, bool bRvsX)
        {
            PointF[,] nodes;
            float[,] values;
            float[,] u;
            float[,] v;
            GetSectionNodes(provider, projToRect, bIsSpace, bRvsX, out nodes, out values, out u, out v);

            List<SDataPoint> lstPts = new List<SDataPoint>();
            if (u != null && v != null)
            {
                for (int i = 0; i < values.GetLength(0); i++)
                {
                    for (int j = 0; j < values.GetLength(1); j++)
                    {
                        if (IsoContour.IsMissing(u[i, j]) || IsoContour.IsMissing(v[i, j]))
                            continue;
                        SDataPoint dp = new SDataPoint();
                        dp.x = nodes[i, j].X;
                        dp.y = nodes[i, j].Y;
                        dp.value = values[i, j];
                        dp.u = u[i, j];
                        dp.v = v[i, j];
                        dp.color = color;
                        lstPts.Add(dp);
                    }
                }
            }
            subData.DataPoints = lstPts.ToArray();
            subData.SymbolType = style;
            subData.AdditionalInfo = null;
        }

        /// <summary>
        /// The provider's nodes in chart coordinates: x = the X position (projToRect.Width - it
        /// when bRvsX), y = the Y position (projToRect.Height - it when bIsSpace, so 100 hPa is at
        /// the top), as Form1 places its labels. The axes come from layer 0, so nodes of another
        /// layer that fall past projToRect count as missing. Empty tables when the provider has
        /// nothing.
        /// </summary>
        static void GetSectionNodes(ProfileSectionBase provider, RectangleF projToRect, bool bIsSpace, bool bRvsX,
            out PointF[,] nodes, out float[,] values, out float[,] u, out float[,] v)
        {
            nodes = new PointF[0, 0];
            values = new float[0, 0];
            u = null;
            v = null;
            if (provider == null)
                return;

            float[] ju;
            string[] juVal;
            float[] yju;
            string[] yjuVal;
            provider.GetLabels(out ju, out juVal, out yju, out yjuVal);
            float[,] vals;
            if (!provider.GetNodeValues(out vals, out u, out v))
                return;
            // A read finishing between the two calls can change the sizes: draw nothing then.
            if (vals.GetLength(0) != ju.Length || vals.GetLength(1) != yju.Length)
            {
                u = null;
                v = null;
                return;
            }

            float[] xs = ModeSectionNDHelper.GetPositions(ju);
            float[] ys = ModeSectionNDHelper.GetPositions(yju);
            float xTol = 1e-3f * Math.Max(1, projToRect.Width);
            float yTol = 1e-3f * Math.Max(1, projToRect.Height);
            nodes = new PointF[xs.Length, ys.Length];
            for (int i = 0; i < xs.Length; i++)
            {
                for (int j = 0; j < ys.Length; j++)
                {
                    nodes[i, j] = new PointF(projToRect.X + (bRvsX ? projToRect.Width - xs[i] : xs[i]),
                                             projToRect.Y + (bIsSpace ? projToRect.Height - ys[j] : ys[j]));
                    if (xs[i] > projToRect.Width + xTol || ys[j] > projToRect.Height + yTol)
                    {
                        vals[i, j] = ProfileSectionBase.MissingValue;
                        if (u != null)
                        {
                            u[i, j] = ProfileSectionBase.MissingValue;
                            v[i, j] = ProfileSectionBase.MissingValue;
                        }
                    }
                }
            }
            values = vals;
        }

        /// <summary>
        /// The 1, 2, 2.5 or 5 times a power of ten nearest to raw; for a flat field one tenth of
        /// its size (at least 1) is used as raw.
        /// </summary>
        static float GetRoundInterval(float raw, float dataMax)
        {
            if (raw <= 0)
                raw = Math.Max(Math.Abs(dataMax), 1f) / 10;
            double p = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double[] mults = new double[] { 1, 2, 2.5, 5, 10 };
            double best = p;
            for (int k = 0; k < mults.Length; k++)
            {
                if (Math.Abs(Math.Log(mults[k] * p / raw)) < Math.Abs(Math.Log(best / raw)))
                    best = mults[k] * p;
            }
            return (float)best;
        }

        // Contour value k of the range, rounded so labels read 0.3 and not 0.3000001.
        static float IsoValue(float isoStart, float isoInterval, long k)
        {
            return (float)Math.Round(isoStart + k * (double)isoInterval, 4);
        }

        static SLineInfo[] GetLines(PointF[,] nodes, float[,] values, float dataMin, float dataMax, float isoStart, float isoEnd, float isoInterval,
            Color color, Color labelColor, bool labelShadowed)
        {
            // Only values inside the data's range can give lines.
            long kLast = (long)Math.Floor((isoEnd - isoStart) / (double)isoInterval + 1e-4);
            long kFrom = Math.Max(0, (long)Math.Ceiling((dataMin - isoStart) / (double)isoInterval - 1e-4));
            long kTo = Math.Min(kLast, (long)Math.Floor((dataMax - isoStart) / (double)isoInterval + 1e-4));

            List<SLineInfo> lst = new List<SLineInfo>();
            for (long k = kFrom; k <= kTo; k++)
            {
                float iso = IsoValue(isoStart, isoInterval, k);
                List<PointF[]> lines = IsoContour.GetLines(nodes, values, iso);
                if (lines.Count == 0)
                    continue;
                SLineInfo li = new SLineInfo();
                li.value = iso;
                li.label = iso.ToString(CultureInfo.InvariantCulture);
                li.color = color;
                li.labelColor = labelColor;
                li.labelShadowed = labelShadowed;
                li.lines = lines;
                lst.Add(li);
            }
            return lst.ToArray();
        }

        static SFillBand[] GetBands(PointF[,] nodes, float[,] values, float dataMin, float dataMax, float isoStart, float isoEnd, float isoInterval)
        {
            // Band k lies between values k and k + 1; only bands touching the data's range are built.
            long nBands = (long)Math.Floor((isoEnd - isoStart) / (double)isoInterval + 1e-4);
            long kFrom = Math.Max(0, (long)Math.Floor((dataMin - isoStart) / (double)isoInterval));
            long kTo = Math.Min(nBands - 1, (long)Math.Floor((dataMax - isoStart) / (double)isoInterval));

            List<SFillBand> lst = new List<SFillBand>();
            for (long k = kFrom; k <= kTo; k++)
            {
                SFillBand band = new SFillBand();
                band.low = IsoValue(isoStart, isoInterval, k);
                band.high = IsoValue(isoStart, isoInterval, k + 1);
                band.color = GetBandColor(nBands > 1 ? (float)k / (nBands - 1) : 0);
                band.polygons = IsoContour.GetBand(nodes, values, band.low, band.high);
                if (band.polygons.Count > 0)
                    lst.Add(band);
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Blue (t = 0) through cyan, green and yellow to red (t = 1), slightly transparent.
        /// </summary>
        static Color GetBandColor(float t)
        {
            float hue = 240 * (1 - Math.Max(0, Math.Min(1, t)));
            float h = hue / 60;
            int sector = Math.Min((int)h, 3);
            float f = h - sector;
            int up = (int)(255 * f);
            int down = 255 - up;
            switch (sector)
            {
                case 0:
                    return Color.FromArgb(200, 255, up, 0);     // red -> yellow
                case 1:
                    return Color.FromArgb(200, down, 255, 0);   // yellow -> green
                case 2:
                    return Color.FromArgb(200, 0, 255, up);     // green -> cyan
                default:
                    return Color.FromArgb(200, 0, down, 255);   // cyan -> blue
            }
        }
    }
}
