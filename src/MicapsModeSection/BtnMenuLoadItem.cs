/*
 * Builds the shared context-menu items for the chart's property buttons: pick colour, font colour,
 * hide or show, contour fill or lines, advanced settings, wind display, delete, and fixed-colour
 * entries. Most items are single static instances made once by static initialisers, and each Get
 * method adds the caller's external click handler to that same instance and overwrites its Idx
 * before returning it. Pre handlers adjust an item's text, image or check state from the button's
 * data or from public static flags. Click handlers change the clicked button's sub-data and then
 * call ReLayout on the owning control so the change appears.
 */
using NPropBtnMenuItem = NCharts.PropBtnMenuItem;
using NPropBtnMenuItemColor = NCharts.NPropBtnMenuItemColor;

using NClickPropBtnMenu = NCharts.ClickPropBtnMenuHandler;
using NExternClickPropBtnMenu = NCharts.ExternClickPropBtnMenuHandler;

using NItemPropArea = NCharts.ItemPropArea;
using NItemPropBtn = NCharts.ItemPropBtn;
using NItemCtrlBase = NCharts.ItemCtrlBase;

using nwpProfiler;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using MicapsModeSection;

namespace MicapsModeSection
{
    class BtnMenuLoadItem
    {
        /// <summary>
        /// Public static flags set by outside code; the wind pre handler reads one and clears it,
        /// so each setting is used for only one menu update.
        /// </summary>
        public static bool bIsWind = false;

        public static bool bIsWindVane = false;

        public static bool bLines=false;
        public static bool bSplash=false;
        static string PropBtnPickColorImgStr { get { return "MenuItem_PickColor.png"; } }
        /// <summary>
        /// Static initialisers run in textual order, and this one relies only on the image-name
        /// property above it.
        /// </summary>
        static NPropBtnMenuItem propBtnPickColor = new NPropBtnMenuItem(
                    "选择颜色",
                    NCharts.IconResHelper.GetResIcon(PropBtnPickColorImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnMenuItemPre_PickColor),
                    new NCharts.ClickPropBtnMenuHandler(PropBtnMenuItemClick_PickColor),
                    null);
        /// <summary>
        /// Each call adds another external handler to the one shared item and replaces its index,
        /// so every earlier caller's handler stays subscribed and the last index wins.
        /// </summary>
        public static NCharts.PropBtnMenuItem GetPickColorMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnPickColor.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnPickColor.Idx = idx;
            return propBtnPickColor;
        }
        private static void PropBtnMenuItemPre_PickColor(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

        }
        /// <summary>
        /// Seeds a colour dialog with the button's current colour and writes the dialog's colour
        /// back without checking the ShowDialog result. A cancel leaves the dialog's colour at the
        /// seeded value, so the button keeps its colour. ReLayout then redraws the control.
        /// </summary>
        private static void PropBtnMenuItemClick_PickColor(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (ctrl != null && area != null && btn != null)
            {
                System.Windows.Forms.ColorDialog pickClrDlg = new System.Windows.Forms.ColorDialog();
                pickClrDlg.AllowFullOpen = true;
                pickClrDlg.Color = btn.SubData.Color;
                pickClrDlg.ShowDialog();
                btn.SubData.Color = pickClrDlg.Color;
                ctrl.ReLayout();
            }
        }
        static string PropBtnFontColorImgStr { get { return "MenuItem_PickColor.png"; } }
        static NPropBtnMenuItem propBtnFontColor = new NPropBtnMenuItem(
                    "字体颜色",
                    NCharts.IconResHelper.GetResIcon(PropBtnFontColorImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnMenuItemPre_FontColor),
                    new NCharts.ClickPropBtnMenuHandler(PropBtnMenuItemClick_FontColor),
                    null);
        public static NCharts.PropBtnMenuItem GetFontColorMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnFontColor.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnFontColor.Idx = idx;
            return propBtnFontColor;
        }
        private static void PropBtnMenuItemPre_FontColor(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

        }
        /// <summary>
        /// Works the same way as the pick-colour click handler, seeding the dialog from and writing
        /// back to the same SubData.Color property.
        /// </summary>
        private static void PropBtnMenuItemClick_FontColor(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (ctrl != null && area != null && btn != null)
            {
                System.Windows.Forms.ColorDialog pickClrDlg = new System.Windows.Forms.ColorDialog();
                pickClrDlg.AllowFullOpen = true;
                pickClrDlg.Color = btn.SubData.Color;
                pickClrDlg.ShowDialog();
                btn.SubData.Color = pickClrDlg.Color;
                ctrl.ReLayout();
            }
        }
        static string PropBtnHideImgStr { get { return "MenuItem_Visible.png"; } }
        static NPropBtnMenuItem propBtnHide = new NPropBtnMenuItem(
                    "隐藏",
                    NCharts.IconResHelper.GetResIcon(PropBtnHideImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnMenuItemPre_Hide),
                    new NCharts.ClickPropBtnMenuHandler(PropBtnMenuItemClick_Hide),
                    null);
        public static NCharts.PropBtnMenuItem GetHideMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnHide.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnHide.Idx = idx;
            return propBtnHide;
        }
        /// <summary>
        /// Labels the item from the button's current state: a visible series shows the checked hide
        /// entry, while a hidden one shows an unchecked show entry.
        /// </summary>
        private static void PropBtnMenuItemPre_Hide(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (btn.SubData.Visible)
            {
                propBtnHide.Text = "隐藏";
                propBtnHide.Checked = true;
            }
            else
            {
                propBtnHide.Text = "显示";
                propBtnHide.Checked = false;
            }
        }
        /// <summary>
        /// Flips visibility, so two clicks return the series to where it started.
        /// </summary>
        private static void PropBtnMenuItemClick_Hide(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (menuBtn != null && ctrl != null && area != null && btn != null)
            {
                btn.SubData.Visible = !btn.SubData.Visible;
                ctrl.ReLayout();
            }
        }

        static string PropBtnToCurvesImgStr { get { return "MenuItem_ToCurves.png"; } }
        static string PropBtnToSplashImgStr { get { return "MenuItem_ToSplash.png"; } }
        /// <summary>
        /// Has no click handler of its own, so a click reaches only the external handlers added
        /// through GetSurfaceLineMenuItem.
        /// </summary>
        static NPropBtnMenuItem propBtnSurfaceLine = new NPropBtnMenuItem(
                    "等值面",
                    MSIconResHelper.GetResIcon(PropBtnToCurvesImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnSurfaceLineMenuItemPre),
                    null,
                    null);
        public static NCharts.PropBtnMenuItem GetSurfaceLineMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnSurfaceLine.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnSurfaceLine.Idx = idx;
            return propBtnSurfaceLine;
        }
        /// <summary>
        /// When bLines is set the item becomes the contour-fill entry with the splash icon and
        /// bLines is cleared. Otherwise it becomes the contour-line entry with the curves icon and
        /// bSplash is cleared. bSplash is never read here.
        /// </summary>
        private static void PropBtnSurfaceLineMenuItemPre(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

            if (BtnMenuLoadItem.bLines)
            {
                propBtnSurfaceLine.Text = "等值面";
                propBtnSurfaceLine.Image = MSIconResHelper.GetResIcon(PropBtnToSplashImgStr);
                bLines = false;
            }
            else
            {
                propBtnSurfaceLine.Text = "等值线";
                propBtnSurfaceLine.Image = MSIconResHelper.GetResIcon(PropBtnToCurvesImgStr);
                bSplash = false;
            }
        }

        static string PropBtnPropertyImgStr { get { return "Unknown.png"; } }
        /// <summary>
        /// Built with no pre or click handler, so opening or clicking it does nothing beyond the
        /// external handlers.
        /// </summary>
        static NPropBtnMenuItem propBtnProperty = new NPropBtnMenuItem(
                    "高级设置",
                    NCharts.IconResHelper.GetResIcon(PropBtnPropertyImgStr),
                    0,
                    null,
                    null,
                    null);
        public static NCharts.PropBtnMenuItem GetPropertyMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnProperty.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnProperty.Idx = idx;
            return propBtnProperty;
        }
        private static void PropBtnMenuItemPre_Property(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

        }
        private static void PropBtnMenuItemClick_Property(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (menuBtn != null && ctrl != null && area != null)
            {
            }
        }

        static string PropBtnWindImgStr { get { return "Wind.png"; } }
        static string PropBtnWeatherImgStr { get { return "Weather.png"; } }
        /// <summary>
        /// Like the surface item, its click goes only to the external handlers.
        /// </summary>
        static NPropBtnMenuItem propBtnWind = new NPropBtnMenuItem(
                    "风向杆",
                    NCharts.IconResHelper.GetResIcon(PropBtnWindImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnWindMenuItemPre),
                    null,
                    null);
        public static NCharts.PropBtnMenuItem GetWindMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnWind.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnWind.Idx = idx;
            return propBtnWind;
        }
        /// <summary>
        /// With bIsWind set the label becomes the wind-vector entry with the weather icon.
        /// Otherwise, with bIsWindVane set, it returns to the wind-barb entry with the wind icon.
        /// Each branch clears only the flag it used, bIsWind is checked first when both are set,
        /// and with neither set the item keeps its last text and image.
        /// </summary>
        private static void PropBtnWindMenuItemPre(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (BtnMenuLoadItem.bIsWind)
            {
                propBtnWind.Text = "风矢量";
                propBtnWind.Image = NCharts.IconResHelper.GetResIcon(PropBtnWeatherImgStr);
                bIsWind = false;
            }
            else if (BtnMenuLoadItem.bIsWindVane)
            {
                propBtnWind.Text = "风向杆";
                propBtnWind.Image = NCharts.IconResHelper.GetResIcon(PropBtnWindImgStr);
                bIsWindVane = false;
            }
        }

        static string PropBtnDeleteImgStr { get { return "MenuItem_Delete.png"; } }
        static NPropBtnMenuItem propBtnDelete = new NPropBtnMenuItem(
                    "删除",
                    NCharts.IconResHelper.GetResIcon(PropBtnDeleteImgStr),
                    0,
                    new NCharts.PrePropBtnMenuHandler(PropBtnMenuItemPre_Delete),
                    new NCharts.ClickPropBtnMenuHandler(PropBtnMenuItemClick_Delete),
                    null);
        public static NCharts.PropBtnMenuItem GetDeleteMenuItem(int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            propBtnDelete.ExternClickPropBtnMenuEvent += externMenuHandler;
            propBtnDelete.Idx = idx;
            return propBtnDelete;
        }
        private static void PropBtnMenuItemPre_Delete(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

        }
        /// <summary>
        /// Removes the button's sub-data from the control's item data and re-lays out the control,
        /// so the button no longer appears.
        /// </summary>
        private static void PropBtnMenuItemClick_Delete(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            if (menuBtn != null && ctrl != null && area != null && btn != null)
            {
                ctrl.ItemData.RemoveSubData(btn.SubData);
                ctrl.ReLayout();
            }
        }
        /// <summary>
        /// Unlike the other items, this creates a new colour item on each call and passes the
        /// external handler to its constructor instead of adding it to a shared instance.
        /// </summary>
        public static NCharts.PropBtnMenuItem GenColorMenuItem(Color color, string text, int idx, NExternClickPropBtnMenu externMenuHandler)
        {
            return new NCharts.NPropBtnMenuItemColor(color, text, idx, new NCharts.PrePropBtnMenuHandler(PropBtnMenuItemPre_Color), new NCharts.ClickPropBtnMenuHandler(PropBtnMenuItemClick_Color), externMenuHandler);
        }
        private static void PropBtnMenuItemPre_Color(NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {

        }
        private static void PropBtnMenuItemClick_Color(NPropBtnMenuItem menuBtn, NItemCtrlBase ctrl, NItemPropArea area, NItemPropBtn btn)
        {
            // The cast ties this handler to colour items; any other item type fails the check
            // below and nothing changes.
            var btnColor = menuBtn as NPropBtnMenuItemColor;
            if (ctrl != null && area != null && btn != null && btnColor != null)
            {
                // Applies the colour stored in the menu item, so a red entry turns the series red
                // without opening a dialog.
                btn.SubData.Color = btnColor.BtnColor;
                ctrl.ReLayout();
            }
        }
    }



}
