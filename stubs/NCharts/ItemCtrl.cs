// Stand-in for the NCharts chart library: the chart control (ItemCtrlMgr) that stacks item controls,
// the item base with its owner-drawn property buttons and their menu, and the title item.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NCharts
{
    public class ItemCtrlMgr : UserControl
    {
        List<ItemCtrlBase> m_items = new List<ItemCtrlBase>();

        /// <summary>
        /// The columns of the next property-button menu; usually set by a MenuPrepareEvent handler.
        /// </summary>
        public PropBtnMenuItemColumn[] MenuColumns { get; set; }

        public bool ShowColumnTitle { get; set; }

        /// <summary>
        /// Raised when a property button is clicked, before its menu is built.
        /// </summary>
        public event PrePropBtnMenuHandler MenuPrepareEvent;

        internal void RaiseMenuPrepare(ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            if (MenuPrepareEvent != null)
                MenuPrepareEvent(ctrl, area, btn);
        }

        /// <summary>
        /// Removes every item control without disposing it, so it can be added again.
        /// </summary>
        public void Clear()
        {
            foreach (ItemCtrlBase item in m_items)
                Controls.Remove(item);
            m_items.Clear();
        }

        public void AddItemCtrl(ItemCtrlBase ctrl)
        {
            if (m_items.Contains(ctrl))
                return;
            m_items.Add(ctrl);
            Controls.Add(ctrl);
            LayoutItems();
        }

        public void ReLayout()
        {
            LayoutItems();
            foreach (ItemCtrlBase item in m_items)
                item.ReLayout();
        }

        public void ExpandAll()
        {
            SetFurled(false);
        }

        /// <summary>
        /// Shrinks every item whose height is not fixed to its property buttons.
        /// </summary>
        public void FurlAll()
        {
            SetFurled(true);
        }

        void SetFurled(bool bFurled)
        {
            foreach (ItemCtrlBase item in m_items)
                item.Furled = bFurled && !item.PreferredHeightFixed;
            ReLayout();
        }

        /// <summary>
        /// A bitmap of the client area as shown: the background and every item drawn at its place.
        /// </summary>
        public Bitmap TakeScreenShot()
        {
            Bitmap bmp = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(BackColor);
                foreach (ItemCtrlBase item in m_items)
                {
                    if (!item.Visible)
                        continue;
                    g.ResetTransform();
                    g.SetClip(item.Bounds);
                    g.TranslateTransform(item.Left, item.Top);
                    item.Render(g);
                }
            }
            return bmp;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutItems();
        }

        /// <summary>
        /// Stacks the items top to bottom: fixed ones at PreferredHeight, furled ones at the property
        /// buttons' height, the others share what is left.
        /// </summary>
        void LayoutItems()
        {
            int nFixedSum = 0;
            int nFlexCount = 0;
            foreach (ItemCtrlBase item in m_items)
            {
                if (item.FixedHeight >= 0)
                    nFixedSum += item.FixedHeight;
                else
                    nFlexCount++;
            }
            int nFlexHeight = nFlexCount == 0 ? 0 : Math.Max(0, (ClientSize.Height - nFixedSum) / nFlexCount);
            int y = 0;
            foreach (ItemCtrlBase item in m_items)
            {
                int h = item.FixedHeight >= 0 ? item.FixedHeight : nFlexHeight;
                item.SetBounds(0, y, ClientSize.Width, h);
                y += h;
            }
        }
    }

    public class ItemCtrlBase : UserControl
    {
        ItemDataBase m_itemData;
        ItemPropArea m_propArea = new ItemPropArea();
        ContextMenuStrip m_propMenu;

        public ItemCtrlBase()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        public ItemDataBase ItemData
        {
            get { return m_itemData; }
        }

        /// <summary>
        /// The property buttons, one per sub-data, in the top-left corner.
        /// </summary>
        public ItemPropArea PropArea
        {
            get { return m_propArea; }
        }

        public int PreferredHeight { get; set; } = 100;

        public bool PreferredHeightFixed { get; set; }

        internal bool Furled;

        /// <summary>
        /// The height ItemCtrlMgr gives this item, or -1 when it shares the free height.
        /// </summary>
        internal int FixedHeight
        {
            get
            {
                if (PreferredHeightFixed)
                    return PreferredHeight;
                return Furled ? ItemPropArea.BtnHeight + 2 * ItemPropArea.Margin : -1;
            }
        }

        public void SetItemData(ItemDataBase data)
        {
            m_itemData = data;
            ReLayout();
        }

        public void ClearItemData()
        {
            m_itemData = null;
            ReLayout();
        }

        /// <summary>
        /// Re-creates the property buttons from the sub-data and redraws.
        /// </summary>
        public virtual void ReLayout()
        {
            m_propArea.Build(m_itemData, Font);
            Invalidate();
        }

        /// <summary>
        /// Raises the manager's MenuPrepareEvent, runs each item's pre handler and builds the menu of
        /// the manager's MenuColumns for btn; shows it under the button when this control is visible.
        /// </summary>
        public ContextMenuStrip ShowPropMenu(ItemPropBtn btn)
        {
            ItemCtrlMgr mgr = Parent as ItemCtrlMgr;
            if (mgr != null)
                mgr.RaiseMenuPrepare(this, m_propArea, btn);
            if (m_propMenu != null)
                m_propMenu.Dispose();
            m_propMenu = new ContextMenuStrip();
            PropBtnMenuItemColumn[] columns = mgr == null ? null : mgr.MenuColumns;
            if (columns != null)
            {
                foreach (PropBtnMenuItemColumn column in columns)
                {
                    if (column == null || column.Items == null)
                        continue;
                    if (m_propMenu.Items.Count > 0)
                        m_propMenu.Items.Add(new ToolStripSeparator());
                    if (mgr.ShowColumnTitle)
                        m_propMenu.Items.Add(new ToolStripMenuItem(column.Title) { Enabled = false });
                    foreach (PropBtnMenuItem item in column.Items)
                    {
                        if (item == null)
                            continue;
                        item.Prepare(this, m_propArea, btn);
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, item.Image);
                        menuItem.Checked = item.Checked;
                        menuItem.Click += delegate { ClickMenuItem(item, m_propArea, btn); };
                        m_propMenu.Items.Add(menuItem);
                    }
                }
            }
            if (Visible && m_propMenu.Items.Count > 0)
                m_propMenu.Show(this, btn.Bounds.Left, btn.Bounds.Bottom);
            return m_propMenu;
        }

        /// <summary>
        /// Chooses a menu item: closes the menu, runs the item's extern handlers and, when none
        /// returned true, its own click handler.
        /// </summary>
        public void ClickMenuItem(PropBtnMenuItem item, ItemPropArea area, ItemPropBtn btn)
        {
            if (m_propMenu != null)
                m_propMenu.Close();
            item.Click(this, area, btn);
        }

        /// <summary>
        /// Draws the whole item (background, content unless furled, property buttons) at 0,0.
        /// </summary>
        internal void Render(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, ClientRectangle);
            if (!Furled)
                DrawItem(g);
            m_propArea.Draw(g, Font);
        }

        protected virtual void DrawItem(Graphics g)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ItemPropBtn btn = m_propArea.HitTest(e.Location);
            if (btn != null)
                ShowPropMenu(btn);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_propMenu != null)
                m_propMenu.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The owner-drawn property buttons of an item, laid out left to right in its top-left corner.
    /// </summary>
    public class ItemPropArea
    {
        internal const int BtnHeight = 18;
        internal const int Margin = 3;

        List<ItemPropBtn> m_buttons = new List<ItemPropBtn>();

        public List<ItemPropBtn> Buttons
        {
            get { return m_buttons; }
        }

        internal void Build(ItemDataBase data, Font font)
        {
            m_buttons.Clear();
            if (data == null)
                return;
            int x = Margin;
            for (int i = 0; i < data.SubDataList.Count; i++)
            {
                ItemSubDataBase sub = data.SubDataList[i];
                int w = TextRenderer.MeasureText(sub.Name, font).Width + BtnHeight + 4;
                m_buttons.Add(new ItemPropBtn(sub, i.ToString(), new Rectangle(x, Margin, w, BtnHeight)));
                x += w + Margin;
            }
        }

        /// <summary>
        /// Each button: a swatch and the name in the sub-data's colour, faded when it is hidden.
        /// </summary>
        internal void Draw(Graphics g, Font font)
        {
            foreach (ItemPropBtn btn in m_buttons)
            {
                Rectangle r = btn.Bounds;
                Color color = btn.SubData.Visible ? btn.SubData.Color : Color.FromArgb(90, btn.SubData.Color);
                g.FillRectangle(Brushes.WhiteSmoke, r);
                g.DrawRectangle(Pens.Silver, r);
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, r.X + 4, r.Y + 4, r.Height - 8, r.Height - 8);
                    g.DrawString(btn.SubData.Name, font, brush, r.X + r.Height, r.Y + (r.Height - font.Height) / 2f);
                }
            }
        }

        internal ItemPropBtn HitTest(Point pt)
        {
            foreach (ItemPropBtn btn in m_buttons)
            {
                if (btn.Bounds.Contains(pt))
                    return btn;
            }
            return null;
        }
    }

    public class ItemPropBtn
    {
        internal ItemPropBtn(ItemSubDataBase subData, string text, Rectangle bounds)
        {
            SubData = subData;
            Text = text;
            Bounds = bounds;
        }

        public ItemSubDataBase SubData { get; private set; }

        /// <summary>
        /// The index of SubData in the item's SubDataList, as text.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Where the button is drawn, in the item control's client coordinates.
        /// </summary>
        public Rectangle Bounds { get; private set; }
    }

    public class ItemCtrlTitle : ItemCtrlBase
    {
        protected override void DrawItem(Graphics g)
        {
            ItemDataTitle data = ItemData as ItemDataTitle;
            if (data == null || string.IsNullOrEmpty(data.Title))
                return;
            using (Font font = new Font(Font.FontFamily, 12f, FontStyle.Bold))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(data.Title, font, Brushes.Black, ClientRectangle, sf);
            }
        }
    }
}
