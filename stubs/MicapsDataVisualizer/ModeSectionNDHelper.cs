// Replacement for the MicapsDataVisualizer library: axis helpers for section data.

namespace MicapsDataVisualizer
{
    public static class ModeSectionNDHelper
    {
        /// <summary>
        /// Min and max of the positions the steps add up to (the first step is ignored, the first
        /// position is 0), e.g. steps {5, 2, 3} give positions 0, 2, 5, so 0 and 5. Empty gives 0, 0.
        /// </summary>
        public static void GetMinMax(float[] ju, ref float min, ref float max)
        {
            float[] pos = GetPositions(ju);
            min = 0;
            max = 0;
            for (int i = 0; i < pos.Length; i++)
            {
                if (i == 0 || pos[i] < min)
                    min = pos[i];
                if (i == 0 || pos[i] > max)
                    max = pos[i];
            }
        }

        /// <summary>
        /// Position i = sum of steps 1..i, as Form1 places its labels.
        /// </summary>
        internal static float[] GetPositions(float[] ju)
        {
            if (ju == null)
                return new float[0];
            float[] pos = new float[ju.Length];
            for (int i = 1; i < ju.Length; i++)
            {
                pos[i] = pos[i - 1] + ju[i];
            }
            return pos;
        }
    }
}
