// Plain stand-in for the host workstation framework: the map, its layer base and helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// Base of the map's layers. The map sets map when it adds the layer ("AddMicapsLayer"), draws it
    /// and passes it its mouse events (mouseId 0 left, 1 middle, 2 right; x, y in widget pixels).
    /// </summary>
    public abstract class C_ChartBase
    {
        public C_Map map;

        /// <summary>
        /// When the layer was made; its Ticks are the layer's ID.
        /// </summary>
        public DateTime CreatedDateTime { get; set; }

        public abstract int Z_Order { get; set; }

        /// <summary>
        /// Adds LayerZOrder entries for this layer to the map's list.
        /// </summary>
        public abstract void AddLayer(ArrayList list);
        public abstract string Description();
        public abstract void Draw(GLGraphics pDC);
        public abstract object GetPropertyInstance();
        public abstract DateTime NextDateTime();
        public abstract DateTime PreviousDateTime();
        public abstract string ReadDB(object parameter);
        public abstract string ReadFile(string filename);
        public abstract string ReadXmlFile(string filename);

        /// <summary>
        /// Called before the map removes the layer.
        /// </summary>
        public virtual void beforeDispose()
        {
        }

        public virtual void ProcessMouseDown(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
        }

        public virtual void ProcessMouseUp(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
        }

        public virtual void ProcessMouseMove(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
        }
    }

    /// <summary>
    /// A layer and its place in the map's drawing order.
    /// </summary>
    public class LayerZOrder
    {
        public object obj;
        public int zOrder;
    }

    /// <summary>
    /// The map: projection and screen transform. World coordinates are longitude and latitude.
    /// </summary>
    public class C_Map
    {
        private GLViewWidget viewWidget;

        public C_Map(GLViewWidget viewWidget)
        {
            this.viewWidget = viewWidget;
        }

        public GLViewWidget ViewWidget
        {
            get { return viewWidget; }
        }

        /// <summary>
        /// Longitude and latitude to world coordinates.
        /// </summary>
        public void MemTY(float lon, float lat, out float x, out float y)
        {
            x = lon;
            y = lat;
        }

        /// <summary>
        /// World coordinates to longitude and latitude.
        /// </summary>
        public void RevMemTY(float x, float y, out float lon, out float lat)
        {
            lon = x;
            lat = y;
        }

        public PointF ScrPosToWldPos(PointF pt)
        {
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            viewWidget.GLPainterCtrl.GetVPWorldRect(ref x1, ref y1, ref x2, ref y2);
            Size size = viewWidget.ClientSize;
            // Screen y grows downwards, world y upwards.
            return new PointF(x1 + pt.X * (x2 - x1) / size.Width, y2 - pt.Y * (y2 - y1) / size.Height);
        }

        public PointF WldPosToScrPos(PointF pt)
        {
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            viewWidget.GLPainterCtrl.GetVPWorldRect(ref x1, ref y1, ref x2, ref y2);
            Size size = viewWidget.ClientSize;
            return new PointF((pt.X - x1) * size.Width / (x2 - x1), (y2 - pt.Y) * size.Height / (y2 - y1));
        }
    }

    /// <summary>
    /// The map's Windows Forms widget.
    /// </summary>
    public class GLViewWidget : UserControl
    {
        private GLPainterCtrl painterCtrl;

        public GLViewWidget(GLPainterCtrl painterCtrl)
        {
            this.painterCtrl = painterCtrl;
        }

        public GLPainterCtrl GLPainterCtrl
        {
            get { return painterCtrl; }
        }

        /// <summary>
        /// Repaints the map and its layers.
        /// </summary>
        public void RefreshPainter()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// The map's camera: the world rectangle in view and whether the user may pan and zoom.
    /// </summary>
    public class GLPainterCtrl
    {
        private RectangleF vpWorldRect;
        private bool camManipEnabled = true;

        /// <summary>
        /// vpWorldRect.Y is the lowest world y in view, vpWorldRect.Bottom the highest.
        /// </summary>
        public GLPainterCtrl(RectangleF vpWorldRect)
        {
            this.vpWorldRect = vpWorldRect;
        }

        /// <summary>
        /// Left, bottom, right, top of the view in world coordinates.
        /// </summary>
        public void GetVPWorldRect(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = vpWorldRect.X;
            y1 = vpWorldRect.Y;
            x2 = vpWorldRect.Right;
            y2 = vpWorldRect.Bottom;
        }

        public bool IsCamManipEnabled()
        {
            return camManipEnabled;
        }

        public void EnableCamManip(bool enable)
        {
            camManipEnabled = enable;
        }
    }

    /// <summary>
    /// Draws on the map in world coordinates.
    /// </summary>
    public class GLGraphics
    {
        private Graphics graphics;
        private C_Map map;

        public GLGraphics(Graphics graphics, C_Map map)
        {
            this.graphics = graphics;
            this.map = map;
        }

        public void DrawLines(Color color, PointF[] pts, float width)
        {
            if (pts.Length < 2)
            {
                return;
            }
            using (Pen pen = new Pen(color, width))
            {
                graphics.DrawLines(pen, ToScreen(pts));
            }
        }

        public void DrawPoints(Color color, PointF[] pts, float size)
        {
            foreach (PointF pt in pts)
            {
                DrawPoint(color, pt, size);
            }
        }

        public void DrawPoint(Color color, PointF pt, float size)
        {
            PointF scr = map.WldPosToScrPos(pt);
            using (Brush brush = new SolidBrush(color))
            {
                graphics.FillEllipse(brush, scr.X - size / 2, scr.Y - size / 2, size, size);
            }
        }

        /// <summary>
        /// Writes text at a world position; scaleX and scaleY scale the default font.
        /// </summary>
        public void ShowNumber(string text, float x, float y, float scaleX, float scaleY, Color color)
        {
            PointF scr = map.WldPosToScrPos(new PointF(x, y));
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f * scaleY))
            using (Brush brush = new SolidBrush(color))
            {
                graphics.DrawString(text, font, brush, scr);
            }
        }

        private PointF[] ToScreen(PointF[] pts)
        {
            PointF[] scr = new PointF[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                scr[i] = map.WldPosToScrPos(pts[i]);
            }
            return scr;
        }
    }

    public static class GlobalRes
    {
        /// <summary>
        /// Splits the line at sep, dropping empty tokens, and returns the token count as text
        /// followed by the tokens: "diamond 18 x" gives { "3", "diamond", "18", "x" }. A null
        /// line gives { "0" }.
        /// </summary>
        public static string[] ToStringArrayLYA(string line, string sep)
        {
            List<string> result = new List<string>();
            string[] tokens = line == null ? new string[0] : line.Split(sep.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            result.Add(tokens.Length.ToString());
            result.AddRange(tokens);
            return result.ToArray();
        }
    }
}
