// Replacement for the nwpProfiler library: one diamond 4 (scalar) or diamond 11 (wind) grid file.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace nwpProfiler
{
    /// <summary>
    /// A lon/lat grid read from a diamond 4 or diamond 11 text file. For wind m_values holds u
    /// and m_vValues v; for a scalar m_vValues is null. 9999 marks a missing value.
    /// </summary>
    internal class DiamondGrid
    {
        public const float MissingValue = 9999f;

        float m_lon1;
        float m_lat1;
        float m_dlon;
        float m_dlat;
        int m_nlon;
        int m_nlat;
        float[] m_values;
        float[] m_vValues;

        public bool IsWind
        {
            get { return m_vValues != null; }
        }

        /// <summary>
        /// The finer of the two grid steps in degrees.
        /// </summary>
        public float Step
        {
            get { return Math.Min(Math.Abs(m_dlon), Math.Abs(m_dlat)); }
        }

        public float[] Values
        {
            get { return m_values; }
        }

        public float[] VValues
        {
            get { return m_vValues; }
        }

        public static bool IsMissing(float value)
        {
            return Math.Abs(value - MissingValue) < 0.5f;
        }

        /// <summary>
        /// Reads the file; null when it does not exist or is not a readable diamond 4 / 11 grid.
        /// </summary>
        public static DiamondGrid Read(string path)
        {
            if (!File.Exists(path))
                return null;
            try
            {
                // Latin-1 keeps every byte as one char, so a description in any encoding
                // cannot swallow the ASCII whitespace between the numbers.
                string text = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(path));
                char[] seps = new char[] { ' ', '\t', '\r', '\n' };
                int nEol = text.IndexOf('\n');
                if (nEol < 0)
                    return null;

                // First line: diamond <type> <description>
                string[] first = text.Substring(0, nEol).Split(seps, StringSplitOptions.RemoveEmptyEntries);
                if (first.Length < 2 || string.Compare(first[0], "diamond", StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
                int nType = int.Parse(first[1], CultureInfo.InvariantCulture);
                if (nType != 4 && nType != 11)
                    return null;

                string[] toks = text.Substring(nEol + 1).Split(seps, StringSplitOptions.RemoveEmptyEntries);
                // yy mm dd hh forecast level dlon dlat lon1 lon2 lat1 lat2 nlon nlat [interval start end smooth bold]
                int nHeader = nType == 4 ? 19 : 14;
                if (toks.Length < nHeader)
                    return null;

                DiamondGrid grid = new DiamondGrid();
                float dlon = ParseFloat(toks[6]);
                float dlat = ParseFloat(toks[7]);
                float lon1 = ParseFloat(toks[8]);
                float lon2 = ParseFloat(toks[9]);
                float lat1 = ParseFloat(toks[10]);
                float lat2 = ParseFloat(toks[11]);
                grid.m_nlon = (int)ParseFloat(toks[12]);
                grid.m_nlat = (int)ParseFloat(toks[13]);
                if (grid.m_nlon < 1 || grid.m_nlat < 1)
                    return null;

                // The steps follow the bounds, so files whose dlat sign disagrees with
                // lat1 -> lat2 still read right.
                grid.m_lon1 = lon1;
                grid.m_lat1 = lat1;
                grid.m_dlon = grid.m_nlon > 1 ? (lon2 - lon1) / (grid.m_nlon - 1) : dlon;
                grid.m_dlat = grid.m_nlat > 1 ? (lat2 - lat1) / (grid.m_nlat - 1) : dlat;
                if ((grid.m_nlon > 1 && grid.m_dlon == 0) || (grid.m_nlat > 1 && grid.m_dlat == 0))
                    return null;

                int n = grid.m_nlon * grid.m_nlat;
                if (toks.Length < nHeader + n * (nType == 11 ? 2 : 1))
                    return null;
                grid.m_values = ReadValues(toks, nHeader, n);
                if (nType == 11)
                    grid.m_vValues = ReadValues(toks, nHeader + n, n);
                return grid;
            }
            catch (Exception)
            {
                // An unreadable file counts as a missing one.
                return null;
            }
        }

        static float ParseFloat(string s)
        {
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static float[] ReadValues(string[] toks, int start, int n)
        {
            float[] values = new float[n];
            for (int i = 0; i < n; i++)
            {
                values[i] = ParseFloat(toks[start + i]);
            }
            return values;
        }

        /// <summary>
        /// Bilinear value of field (Values or VValues) at lon/lat; 9999 outside the grid or when a
        /// corner that carries weight is missing.
        /// </summary>
        public float Sample(float[] field, float lon, float lat)
        {
            if (field == null)
                return MissingValue;

            const float eps = 1e-4f;
            float fx = m_nlon > 1 ? (lon - m_lon1) / m_dlon : 0;
            float fy = m_nlat > 1 ? (lat - m_lat1) / m_dlat : 0;
            if (m_nlon == 1 && Math.Abs(lon - m_lon1) > eps)
                return MissingValue;
            if (m_nlat == 1 && Math.Abs(lat - m_lat1) > eps)
                return MissingValue;
            if (fx < -eps || fx > m_nlon - 1 + eps || fy < -eps || fy > m_nlat - 1 + eps)
                return MissingValue;

            fx = Math.Max(0, Math.Min(fx, m_nlon - 1));
            fy = Math.Max(0, Math.Min(fy, m_nlat - 1));
            int i0 = Math.Min((int)fx, Math.Max(m_nlon - 2, 0));
            int j0 = Math.Min((int)fy, Math.Max(m_nlat - 2, 0));
            float tx = fx - i0;
            float ty = fy - j0;

            double sum = 0;
            for (int c = 0; c < 4; c++)
            {
                int di = c & 1;
                int dj = c >> 1;
                float w = (di == 1 ? tx : 1 - tx) * (dj == 1 ? ty : 1 - ty);
                if (w < 1e-6f)
                    continue;
                float val = field[(j0 + dj) * m_nlon + i0 + di];
                if (IsMissing(val))
                    return MissingValue;
                sum += w * val;
            }
            return (float)sum;
        }
    }
}
