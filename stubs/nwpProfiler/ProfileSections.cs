// Replacement for the nwpProfiler library: the three section data providers, one per section type.
namespace nwpProfiler
{
    /// <summary>
    /// 时间水平: one level, X the times, Y the points along the line.
    /// </summary>
    public class TimeProfileSection : ProfileSectionBase
    {
        protected override EAxis XAxis
        {
            get { return EAxis.eTime; }
        }

        protected override EAxis YAxis
        {
            get { return EAxis.eLine; }
        }
    }

    /// <summary>
    /// 时间垂直: one point, X the times, Y the pressure levels.
    /// </summary>
    public class VerTimeProfileSection : ProfileSectionBase
    {
        protected override EAxis XAxis
        {
            get { return EAxis.eTime; }
        }

        protected override EAxis YAxis
        {
            get { return EAxis.ePressure; }
        }
    }

    /// <summary>
    /// 空间垂直: the start time, X the points along the line, Y the pressure levels.
    /// </summary>
    public class SpaceProfileSection : ProfileSectionBase
    {
        protected override EAxis XAxis
        {
            get { return EAxis.eLine; }
        }

        protected override EAxis YAxis
        {
            get { return EAxis.ePressure; }
        }
    }
}
