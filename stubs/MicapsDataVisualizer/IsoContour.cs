// Replacement for the MicapsDataVisualizer library: contour lines and filled bands over a node table.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MicapsDataVisualizer
{
    /// <summary>
    /// Marching squares over nodes[x, y] with values[x, y]; cells with a missing corner are skipped.
    /// </summary>
    internal static class IsoContour
    {
        // Cell corners in index steps: a (0,0), b (1,0), c (1,1), d (0,1).
        static readonly int[] s_cornerDx = new int[] { 0, 1, 1, 0 };
        static readonly int[] s_cornerDy = new int[] { 0, 0, 1, 1 };

        // Edges of a cell by case (bit 1 a, 2 b, 4 c, 8 d at or above the value), as pairs of
        // edge numbers: 0 a-b, 1 b-c, 2 c-d, 3 d-a. Saddles (5, 10) are resolved separately.
        static readonly int[][] s_caseEdges = new int[][]
        {
            new int[0], new int[] { 3, 0 }, new int[] { 0, 1 }, new int[] { 3, 1 },
            new int[] { 1, 2 }, null, new int[] { 0, 2 }, new int[] { 3, 2 },
            new int[] { 2, 3 }, new int[] { 0, 2 }, null, new int[] { 1, 2 },
            new int[] { 1, 3 }, new int[] { 0, 1 }, new int[] { 3, 0 }, new int[0]
        };

        public static bool IsMissing(float value)
        {
            return Math.Abs(value - nwpProfiler.ProfileSectionBase.MissingValue) < 0.5f;
        }

        /// <summary>
        /// The polylines of value iso, segments joined where they share a cell edge.
        /// </summary>
        public static List<PointF[]> GetLines(PointF[,] nodes, float[,] values, float iso)
        {
            int nx = values.GetLength(0);
            int ny = values.GetLength(1);
            List<long[]> segs = new List<long[]>();
            Dictionary<long, PointF> edgePts = new Dictionary<long, PointF>();
            float[] cv = new float[4];
            for (int i = 0; i + 1 < nx; i++)
            {
                for (int j = 0; j + 1 < ny; j++)
                {
                    if (!GetCell(values, i, j, cv))
                        continue;
                    int nCase = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        if (cv[k] >= iso)
                            nCase |= 1 << k;
                    }

                    int[] edges = s_caseEdges[nCase];
                    if (edges == null)
                    {
                        // Saddle: the centre decides whether the two high corners connect.
                        bool bCentreHigh = (cv[0] + cv[1] + cv[2] + cv[3]) / 4 >= iso;
                        if (nCase == 5)
                            edges = bCentreHigh ? new int[] { 0, 1, 2, 3 } : new int[] { 3, 0, 1, 2 };
                        else
                            edges = bCentreHigh ? new int[] { 3, 0, 1, 2 } : new int[] { 0, 1, 2, 3 };
                    }
                    for (int k = 0; k + 1 < edges.Length; k += 2)
                    {
                        long e1 = EdgeKey(nodes, values, i, j, edges[k], iso, edgePts);
                        long e2 = EdgeKey(nodes, values, i, j, edges[k + 1], iso, edgePts);
                        if (e1 != e2)
                            segs.Add(new long[] { e1, e2 });
                    }
                }
            }
            return JoinSegments(segs, edgePts);
        }

        /// <summary>
        /// Polygons where low <= value <= high: each cell is split into two triangles, each
        /// clipped to the band.
        /// </summary>
        public static List<PointF[]> GetBand(PointF[,] nodes, float[,] values, float low, float high)
        {
            List<PointF[]> polys = new List<PointF[]>();
            int nx = values.GetLength(0);
            int ny = values.GetLength(1);
            float[] cv = new float[4];
            for (int i = 0; i + 1 < nx; i++)
            {
                for (int j = 0; j + 1 < ny; j++)
                {
                    if (!GetCell(values, i, j, cv))
                        continue;
                    PointF[] cp = new PointF[4];
                    for (int k = 0; k < 4; k++)
                    {
                        cp[k] = nodes[i + s_cornerDx[k], j + s_cornerDy[k]];
                    }
                    AddClippedTriangle(polys, cp[0], cv[0], cp[1], cv[1], cp[2], cv[2], low, high);
                    AddClippedTriangle(polys, cp[0], cv[0], cp[2], cv[2], cp[3], cv[3], low, high);
                }
            }
            return polys;
        }

        static bool GetCell(float[,] values, int i, int j, float[] cv)
        {
            for (int k = 0; k < 4; k++)
            {
                cv[k] = values[i + s_cornerDx[k], j + s_cornerDy[k]];
                if (IsMissing(cv[k]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Key of the crossing on a cell edge, shared by the two cells on that edge; the crossing
        /// point is stored once under it.
        /// </summary>
        static long EdgeKey(PointF[,] nodes, float[,] values, int i, int j, int edge, float iso, Dictionary<long, PointF> edgePts)
        {
            int k1 = edge;
            int k2 = (edge + 1) % 4;
            int x1 = i + s_cornerDx[k1], y1 = j + s_cornerDy[k1];
            int x2 = i + s_cornerDx[k2], y2 = j + s_cornerDy[k2];
            int nx = values.GetLength(0);
            long n1 = (long)y1 * nx + x1;
            long n2 = (long)y2 * nx + x2;
            if (n2 < n1)
            {
                long tn = n1; n1 = n2; n2 = tn;
                int t = x1; x1 = x2; x2 = t;
                t = y1; y1 = y2; y2 = t;
            }
            float v1 = values[x1, y1];
            float v2 = values[x2, y2];
            float f = v2 == v1 ? 0.5f : (iso - v1) / (v2 - v1);
            // A crossing on a node is keyed by the node, so lines through it join there.
            if (f <= 0 || f >= 1)
            {
                long node = f <= 0 ? n1 : n2;
                edgePts[-node - 1] = f <= 0 ? nodes[x1, y1] : nodes[x2, y2];
                return -node - 1;
            }
            long key = n1 * values.Length + n2;
            if (!edgePts.ContainsKey(key))
            {
                PointF p1 = nodes[x1, y1];
                PointF p2 = nodes[x2, y2];
                edgePts[key] = new PointF(p1.X + f * (p2.X - p1.X), p1.Y + f * (p2.Y - p1.Y));
            }
            return key;
        }

        static List<PointF[]> JoinSegments(List<long[]> segs, Dictionary<long, PointF> edgePts)
        {
            Dictionary<long, List<int>> byKey = new Dictionary<long, List<int>>();
            for (int s = 0; s < segs.Count; s++)
            {
                for (int e = 0; e < 2; e++)
                {
                    List<int> lst;
                    if (!byKey.TryGetValue(segs[s][e], out lst))
                    {
                        lst = new List<int>();
                        byKey[segs[s][e]] = lst;
                    }
                    lst.Add(s);
                }
            }

            bool[] used = new bool[segs.Count];
            List<PointF[]> lines = new List<PointF[]>();
            for (int s = 0; s < segs.Count; s++)
            {
                if (used[s])
                    continue;
                used[s] = true;
                List<long> tail = new List<long>();
                tail.Add(segs[s][0]);
                tail.Add(segs[s][1]);
                Extend(tail, segs, byKey, used);
                List<long> head = new List<long>();
                head.Add(segs[s][0]);
                Extend(head, segs, byKey, used);

                List<PointF> pts = new List<PointF>();
                for (int k = head.Count - 1; k > 0; k--)
                {
                    pts.Add(edgePts[head[k]]);
                }
                for (int k = 0; k < tail.Count; k++)
                {
                    pts.Add(edgePts[tail[k]]);
                }
                lines.Add(pts.ToArray());
            }
            return lines;
        }

        // Follows unused segments from the last key of chain.
        static void Extend(List<long> chain, List<long[]> segs, Dictionary<long, List<int>> byKey, bool[] used)
        {
            bool bFound = true;
            while (bFound)
            {
                bFound = false;
                long cur = chain[chain.Count - 1];
                foreach (int s in byKey[cur])
                {
                    if (used[s])
                        continue;
                    used[s] = true;
                    chain.Add(segs[s][0] == cur ? segs[s][1] : segs[s][0]);
                    bFound = true;
                    break;
                }
            }
        }

        static void AddClippedTriangle(List<PointF[]> polys, PointF p0, float v0, PointF p1, float v1, PointF p2, float v2, float low, float high)
        {
            float vmin = Math.Min(v0, Math.Min(v1, v2));
            float vmax = Math.Max(v0, Math.Max(v1, v2));
            if (vmax < low || vmin > high)
                return;

            List<PointF> pts = new List<PointF>() { p0, p1, p2 };
            List<float> vals = new List<float>() { v0, v1, v2 };
            if (vmin < low)
                Clip(ref pts, ref vals, low, true);
            if (vmax > high)
                Clip(ref pts, ref vals, high, false);
            // Clipping at a corner's exact value leaves slivers without area: drop them.
            if (pts.Count >= 3 && Math.Abs(Area(pts)) > 1e-6 * Math.Abs(Area(new List<PointF>() { p0, p1, p2 })))
                polys.Add(pts.ToArray());
        }

        static double Area(List<PointF> pts)
        {
            double a = 0;
            for (int k = 0; k < pts.Count; k++)
            {
                PointF q = pts[(k + 1) % pts.Count];
                a += (double)pts[k].X * q.Y - (double)q.X * pts[k].Y;
            }
            return a / 2;
        }

        /// <summary>
        /// Sutherland-Hodgman against value >= limit (bKeepAbove) or value <= limit.
        /// </summary>
        static void Clip(ref List<PointF> pts, ref List<float> vals, float limit, bool bKeepAbove)
        {
            List<PointF> outPts = new List<PointF>();
            List<float> outVals = new List<float>();
            int n = pts.Count;
            for (int k = 0; k < n; k++)
            {
                PointF p = pts[k];
                PointF q = pts[(k + 1) % n];
                float vp = vals[k];
                float vq = vals[(k + 1) % n];
                bool bInP = bKeepAbove ? vp >= limit : vp <= limit;
                bool bInQ = bKeepAbove ? vq >= limit : vq <= limit;
                if (bInP)
                {
                    outPts.Add(p);
                    outVals.Add(vp);
                }
                if (bInP != bInQ)
                {
                    float f = (limit - vp) / (vq - vp);
                    outPts.Add(new PointF(p.X + f * (q.X - p.X), p.Y + f * (q.Y - p.Y)));
                    outVals.Add(limit);
                }
            }
            pts = outPts;
            vals = outVals;
        }
    }
}
