// Stand-in for the NCharts chart library: the property-button menu entries (items, colour items,
// columns, their handlers) and the icon resources they show.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace NCharts
{
    /// <summary>
    /// Runs before a property-button menu opens; also the type of ItemCtrlMgr.MenuPrepareEvent.
    /// </summary>
    public delegate void PrePropBtnMenuHandler(ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn);

    public delegate void ClickPropBtnMenuHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn);

    /// <summary>
    /// Returns true when it handled the click, so the item's own click handler is skipped.
    /// </summary>
    public delegate bool ExternClickPropBtnMenuHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn);

    public class PropBtnMenuItem
    {
        PrePropBtnMenuHandler m_preHandler;
        ClickPropBtnMenuHandler m_clickHandler;

        public string Text;
        public Image Image;
        public int Idx;
        public bool Checked;

        public event ExternClickPropBtnMenuHandler ExternClickPropBtnMenuEvent;

        public PropBtnMenuItem(string text, Image image, int idx, PrePropBtnMenuHandler pre,
                               ClickPropBtnMenuHandler click, ExternClickPropBtnMenuHandler externClick)
        {
            Text = text;
            Image = image;
            Idx = idx;
            m_preHandler = pre;
            m_clickHandler = click;
            ExternClickPropBtnMenuEvent += externClick;
        }

        internal void Prepare(ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            if (m_preHandler != null)
                m_preHandler(ctrl, area, btn);
        }

        /// <summary>
        /// Runs every extern handler; the own click handler runs only when none of them returned true.
        /// </summary>
        internal void Click(ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            bool bHandled = false;
            if (ExternClickPropBtnMenuEvent != null)
            {
                foreach (Delegate d in ExternClickPropBtnMenuEvent.GetInvocationList())
                {
                    if (((ExternClickPropBtnMenuHandler)d)(this, ctrl, area, btn))
                        bHandled = true;
                }
            }
            if (!bHandled && m_clickHandler != null)
                m_clickHandler(this, ctrl, area, btn);
        }
    }

    public class NPropBtnMenuItemColor : PropBtnMenuItem
    {
        public Color BtnColor;

        public NPropBtnMenuItemColor(Color color, string text, int idx, PrePropBtnMenuHandler pre,
                                     ClickPropBtnMenuHandler click, ExternClickPropBtnMenuHandler externClick)
            : base(text, CreateSwatch(color), idx, pre, click, externClick)
        {
            BtnColor = color;
        }

        static Image CreateSwatch(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 1, 1, 14, 14);
                g.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
            }
            return bmp;
        }
    }

    /// <summary>
    /// One group of menu items, shown between separators (with its title when ShowColumnTitle is set).
    /// </summary>
    public class PropBtnMenuItemColumn
    {
        public int Idx;
        public string Title;
        public PropBtnMenuItem[] Items;

        public PropBtnMenuItemColumn(int idx, string title, PropBtnMenuItem[] items)
        {
            Idx = idx;
            Title = title;
            Items = items;
        }
    }

    public class IconResHelper
    {
        /// <summary>
        /// The embedded image "NCharts.Icons." + name, or the Unknown.png placeholder when there is none.
        /// </summary>
        public static Image GetResIcon(string name)
        {
            Assembly asm = typeof(IconResHelper).Assembly;
            Stream stream = asm.GetManifestResourceStream("NCharts.Icons." + name);
            if (stream == null)
                stream = asm.GetManifestResourceStream("NCharts.Icons.Unknown.png");
            // The stream stays open: GDI+ reads from it for the bitmap's whole lifetime.
            return new Bitmap(stream);
        }
    }
}
