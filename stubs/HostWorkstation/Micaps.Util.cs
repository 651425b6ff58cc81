// Plain stand-in for the host workstation framework: colour and event helpers.
using System;

namespace Micaps.Util
{
    public static class ColorExtensions
    {
        public static System.Windows.Media.Color ToWpf(this System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static System.Drawing.Color ToSystemDrawing(this System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    public static class EventExtensions
    {
        /// <summary>
        /// Raises the event if anyone listens.
        /// </summary>
        public static void RaiseEvent(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
