// Plain stand-in for the host workstation framework: the data of workstation messages.
using System;
using renvofen.micaps3;

namespace Micaps.Msg
{
    /// <summary>
    /// "OpenFileInNewLayer": the file to open.
    /// </summary>
    public class OpenFileMessageData
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// "RemoveLayer": the layer's ID.
    /// </summary>
    public class RemoveLayerMessageData
    {
        public string LayerID { get; set; }
    }

    /// <summary>
    /// "AddMicapsLayer": the layer to add to the map and the file it shows.
    /// </summary>
    public class ChartMessageData
    {
        public C_ChartBase Chart { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// "MouseEventMessage".
    /// </summary>
    public class MouseEventMessageData
    {
    }
}
