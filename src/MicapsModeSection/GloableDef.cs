/*
 * Declares delegate signatures for mode-type changes, chart start and end longitude/latitude
 * updates, and switching drawing on or off.
 */
using System.Windows;
using System.Drawing.Drawing2D;
using System.IO.Compression;

using nwpProfiler;

using NCharts;

namespace MicapsModeSection
{  
    public delegate void ModeTypeChangedTo(EModeType type);
    public delegate void UpdateChartLonLat(double lonSt, double latSt, double lonEnd, double latEnd);
    public delegate void DrawingSwitched(bool isEnabled);

}
