/*
 * Shows model cross-sections in a user control. A toolbar picks the section type, sub-mode,
 * element, level, time span, interval and forecast hour, and each of the three section types keeps
 * its own list of layers. Init reads the XML config and the fixed level, interval and forecast
 * tables, then builds one ModeTypeInfo per section type, each with an initial layer; selecting the
 * first mode type in the combo starts the first load. A load runs ReloadData, then a start timer
 * that waits until no worker is tracked, then BwLoadModeSection reading every layer off the UI
 * thread, then BgLoaderCompleted, then UpdateSectionData to build drawable sub data and
 * ShowModeSectionData to build the chart. Point and line edits, menu choices and time reversal
 * redraw through UpdateSectionData without reading data again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using MicapsDataVisualizer;
using nwpProfiler;
using NCharts;
using MicapsModeSection.Solletor;

namespace MicapsModeSection
{
    public partial class Form1 : UserControl
    {
        /// <summary>
        /// Raised with true by TryStartBWWorking when a load starts. Raised with false by
        /// BgLoaderCompleted once all tracked loads are done, or by OnTryingCancelTick once a
        /// cancelled load has drained.
        /// </summary>
        public delegate void ViewStateChanged(bool bFixView);
        public event ViewStateChanged ViewStateChangedEvent;

        /// <summary>
        /// One load request: the mode whose layers are read, plus the done and cancelled flags
        /// BgLoaderCompleted sets from the worker's result. The same object is the worker's
        /// argument and the value stored in m_workingBWDict, so the completed handler finds it
        /// through the dictionary.
        /// </summary>
        class BgWorkParamSection
        {
            public bool isDone;
            public bool isCanceled;
            public ModeTypeInfo modeTypeInfo;
        };

        /// <summary>
        /// Loads started and not yet finished, keyed by worker. Only bwModeSection is ever added.
        /// TryStartBWWorking starts a load only while this is empty, so a new request waits on the
        /// start timer until BgLoaderCompleted clears the dictionary.
        /// </summary>
        Dictionary<BackgroundWorker, BgWorkParamSection> m_workingBWDict = new Dictionary<BackgroundWorker, BgWorkParamSection>();
        /// <summary>
        /// The request the next start will run. ReloadData replaces it on every call, so when
        /// several reloads happen during a running load, only the latest is started afterwards.
        /// </summary>
        BgWorkParamSection m_bwParamModeSection;

        /// <summary>
        /// Frame index into m_loadingAniString for the spinner label. OnUpdateLoadingTick moves it
        /// forward while loading and backward while cancelling, wrapping at both ends.
        /// </summary>
        int m_loadingStatusIdx = 0;
        string[] m_loadingAniString = { "--", "\\", "|", "/" };

        /// <summary>
        /// Title, contour scale and default points per section type, filled by LoadConfig.
        /// LoadModeType indexes it directly for all three types, so the entries must exist before
        /// LoadModeType runs.
        /// </summary>
        Dictionary<EModeType, ModeTypeConfig> m_modeTypeCfg = new Dictionary<EModeType, ModeTypeConfig>();

        /// <summary>
        /// Section types by combo index: 0 time-horizontal, 1 time-vertical, 2 space-vertical. This
        /// is the order LoadModeType adds them in, and also the order of cbModeType's items.
        /// </summary>
        Dictionary<int, ModeTypeInfo> m_modeTypeDict = new Dictionary<int, ModeTypeInfo>();
        /// <summary>
        /// Sub-modes from the config in document order; the key is the item index in cbSubModeList.
        /// </summary>
        Dictionary<int, SubModeElements> m_subModeDict = new Dictionary<int, SubModeElements>();
        /// <summary>
        /// Levels as text, keys 0 ("100") to 11 ("1000"). The text is what layers compare and what
        /// CurElementInfo puts into a new element.
        /// </summary>
        Dictionary<int, string> m_levelDict = new Dictionary<int, string>();

        /// <summary>
        /// Combo index to interval in hours: 0→3, 1→6, 2→12, 3→24, 4→48.
        /// </summary>
        Dictionary<int, int> m_timeIntervalDict = new Dictionary<int, int>();

        /// <summary>
        /// Combo index to forecast hour: index j maps to j*24, so 0..10 give 0..240.
        /// </summary>
        Dictionary<int, int> m_forecastDict = new Dictionary<int, int>();

        /// <summary>
        /// Selected combo indices; each Cur... property looks its value up through these. The
        /// defaults pick the first mode, sub-mode, element and level.
        /// </summary>
        int m_curModeIdx = 0;
        int m_curSubModeIdx = 0;
        int m_curElementIdx = 0;
        int m_curLevelIdx = 0;
        /// <summary>
        /// Index 3 picks 24 hours from m_timeIntervalDict.
        /// </summary>
        int m_curIntervalIdx = 3;

        /// <summary>
        /// Index 1 picks forecast hour 24 from m_forecastDict.
        /// </summary>
        int m_curForecastIdx = 1;

        /// <summary>
        /// Last accepted picker values. The ValueChanged handlers compare against them to tell a
        /// real change from their own reassignment. CurLayerState takes its times from these
        /// fields, not from the pickers.
        /// </summary>
        DateTime m_lastStDT = DateTime.MinValue;
        DateTime m_lastEndDT = DateTime.MinValue;

        /// <summary>
        /// Toggled by btnDrawMode_Click and cleared by EndDrawingMode. It selects the pencil icon
        /// and is the value passed to DrawingSwitchedEvent.
        /// </summary>
        bool m_isDrawingEnabled = false;

        /// <summary>
        /// Contour range last drawn, as "start;end;interval". UpdateSectionData keys it by layer
        /// index + 1 for layers with a user range, and by the layer count for ranges the adapter
        /// picked.
        /// </summary>
        private Dictionary<int, string> _usedIsoRanges = new Dictionary<int, string>();
        /// <summary>
        /// User contour range per layer index, set through the property dialog and read by
        /// UpdateSectionData. It is cleared on every mode change because the indices refer to one
        /// mode's layer list.
        /// </summary>
        private Dictionary<int, string> _layerIsoRanges = new Dictionary<int, string>();
        /// <summary>
        /// Working contour values shared by the property handler and UpdateSectionData; after a
        /// redraw they hold the last contour layer's range. OnBtnAddData resets them to -1, the
        /// same triplet UpdateSectionData passes when the adapter is to choose the range itself.
        /// </summary>
        private float _IsoStartVal = -1f;
        private float _IsoEndVal = -1f;
        private float _IsoInterval = -1f;

        /// <summary>
        /// Menu columns built once by InitItemMenu. ExternCtrlMgrMenuPrepareHandle combines them
        /// for each clicked layer into m_itemCtrlMgr.MenuColumns.
        /// </summary>
        PropBtnMenuItemColumn m_colorMenus;
        PropBtnMenuItemColumn m_toolMenus;
        PropBtnMenuItemColumn m_isoMenus;
        PropBtnMenuItemColumn m_propertyMenus;
        PropBtnMenuItemColumn m_windMenus;

        /// <summary>
        /// Default setup. Init has to come before the toolbar because the combos are filled from
        /// the tables it loads. InitToolbarItems then selects the default entries, and selecting
        /// the first mode type fires cbModeType_SelectedIndexChanged, which starts the first load.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            ClearDict();

            Init();
            InitToolbarItems();

            InitItemMenu();
        }

        /// <summary>
        /// Opens on a given sub-mode, element, level and section type, with a span around date.
        /// setToolbarItems falls back to the default selection when a name is not found. Names are
        /// compared case-insensitively; the level is compared as exact text.
        /// </summary>
        public Form1(string type, string submode, string element, string level, DateTime date)
        {
            InitializeComponent();

            ClearDict();

            Init();
            setToolbarItems(type, submode, element, level, date);

            InitItemMenu();
        }
       
        public PropBtnMenuItemColumn NColorMenus
        {
            get
            {
                return m_colorMenus;
            }
        }

        public PropBtnMenuItemColumn NToolMenus
        {
            get
            {
                return m_toolMenus;
            }
        }

        public PropBtnMenuItemColumn NIsoMenus
        {
            get
            {
                return m_isoMenus;
            }
        }

        public PropBtnMenuItemColumn NPropertyMenus
        {
            get
            {
                return m_propertyMenus;
            }
        }

        public PropBtnMenuItemColumn NWindMenus
        {
            get
            {
                return m_windMenus;
            }
        }
        

        /// <summary>
        /// Builds the five menu columns and hooks the prepare event. The numbers 0 to 4 passed to
        /// PropBtnMenuItemColumn are the column ids; the prepare handler decides which columns a
        /// layer's button shows.
        /// </summary>
        private void InitItemMenu()
        {
            this.m_itemCtrlMgr.MenuPrepareEvent += ExternCtrlMgrMenuPrepareHandle;

            // 定制颜色菜单 多色菜单
            PropBtnMenuItem[] colorMenuItems = new PropBtnMenuItem[]
            {
                BtnMenuLoadItem.GenColorMenuItem(Color.Red, "红色", 0,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuColorHandler)),
                BtnMenuLoadItem.GenColorMenuItem(Color.Green, "绿色", 1,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuColorHandler)),
                BtnMenuLoadItem.GenColorMenuItem(Color.Blue, "蓝色", 2,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuColorHandler)),
                BtnMenuLoadItem.GenColorMenuItem(Color.Yellow, "黄色", 3,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuColorHandler)),
                BtnMenuLoadItem.GenColorMenuItem(Color.Pink, "粉色", 4,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuColorHandler)),
                BtnMenuLoadItem.GetPickColorMenuItem(5,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuPickColorHandler)),
                BtnMenuLoadItem.GetFontColorMenuItem(6,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuFontColorHandler))

            };
            m_colorMenus = new PropBtnMenuItemColumn(0, "颜色", colorMenuItems);

            PropBtnMenuItem[] surfaceMenusItems = new PropBtnMenuItem[] {
                BtnMenuLoadItem.GetSurfaceLineMenuItem(0,
                                                 new ExternClickPropBtnMenuHandler(ExternPropBtnMenuSurfaceLineHandler))
            };
            m_isoMenus = new PropBtnMenuItemColumn(1, "等值线/面", surfaceMenusItems);
            
            PropBtnMenuItem[] propertyMenusItem = new PropBtnMenuItem[] {
                BtnMenuLoadItem.GetPropertyMenuItem(0,
                                                    new ExternClickPropBtnMenuHandler(ExternPropBtnMenuPropertyHandler)),
            };
            m_propertyMenus = new PropBtnMenuItemColumn(3, "属性", propertyMenusItem);

            // 定制工具菜单 多按钮 这个菜单只隐藏属性按钮，不改变绘图属性
            PropBtnMenuItem[] toolMenuItems = new PropBtnMenuItem[]
            {
                BtnMenuLoadItem.GetHideMenuItem(0, null),
                BtnMenuLoadItem.GetDeleteMenuItem(1,
                                                  new ExternClickPropBtnMenuHandler(ExternPropBtnMenuDeleteHandler)),
            };

            m_toolMenus = new PropBtnMenuItemColumn(2, "工具", toolMenuItems);

            PropBtnMenuItem[] windMenusItems = new PropBtnMenuItem[] {
                BtnMenuLoadItem.GetWindMenuItem(0,
                                                new ExternClickPropBtnMenuHandler(ExternPropBtnMenuWindHandler)),
                
            };
            m_windMenus = new PropBtnMenuItemColumn(4, "风向杆", windMenusItems);

            // Every Form1 shares those items, so a closed view takes its handlers off them.
            this.Disposed += delegate
            {
                colorMenuItems[5].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuPickColorHandler;
                colorMenuItems[6].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuFontColorHandler;
                surfaceMenusItems[0].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuSurfaceLineHandler;
                propertyMenusItem[0].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuPropertyHandler;
                toolMenuItems[1].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuDeleteHandler;
                windMenusItems[0].ExternClickPropBtnMenuEvent -= ExternPropBtnMenuWindHandler;
            };
        }

        /// <summary>
        /// Called before a layer's menu opens. Contour and fill layers get the contour and property
        /// columns; wind layers get the wind column; other layers get them only when bProperties is
        /// set. The flags set on BtnMenuLoadItem choose which of the two styles the menu offers to
        /// switch to; the layer behind the button decides them.
        /// </summary>
        void ExternCtrlMgrMenuPrepareHandle(ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            // The style comes from the clicked layer's own state, found through its sub data, and
            // not from the toolbar. The menu therefore fits that layer even after the toolbar has
            // changed.
            EElementShowType showType = CurModeBasicInfo.Layer(btn.SubData as ItemDataSubGraphics).layerInfo.elementInfo.showType;
            //等值线 和 颜色 菜单
            if ((btn.SubData.AdditionalInfo is LabeledLinesInfo || btn.SubData.AdditionalInfo is SplashFillsInfo) && btn.SubData.Visible)
            { 
                // A filled layer is offered lines and a contour layer filled bands.
                if (showType == EElementShowType.eSplash)
                    BtnMenuLoadItem.bSplash = true;
                else
                    BtnMenuLoadItem.bLines = true;
                this.m_itemCtrlMgr.MenuColumns = new PropBtnMenuItemColumn[] { NColorMenus, NToolMenus, NIsoMenus, NPropertyMenus };
            }
            else if (showType == EElementShowType.eWind
                     || showType == EElementShowType.eWindVane)//回调函数用多个菜单列
            {
                // The wind item names the layer's current style: barbs for eWindVane.
                if (showType == EElementShowType.eWindVane)
                    BtnMenuLoadItem.bIsWindVane = true;
                else
                    BtnMenuLoadItem.bIsWind = true;
                this.m_itemCtrlMgr.MenuColumns = new PropBtnMenuItemColumn[] { NColorMenus, NToolMenus, NWindMenus };
            }
            else
            {
                // bProperties is set on the mode's stateInfo by the property dialog. ReloadData
                // replaces stateInfo with a fresh CurLayerState whose flag is false, so this
                // choice lasts only until the next load.
                if(CurModeBasicInfo.stateInfo.elementInfo.bProperties)
                {
                    if (showType == EElementShowType.eSplash)
                        BtnMenuLoadItem.bSplash = true;
                    else
                        BtnMenuLoadItem.bLines = true;
                    this.m_itemCtrlMgr.MenuColumns = new PropBtnMenuItemColumn[] { NColorMenus, NToolMenus, NIsoMenus, NPropertyMenus };
                }
                else
                {
                    this.m_itemCtrlMgr.MenuColumns = new PropBtnMenuItemColumn[] { NColorMenus, NToolMenus };
                }
            }
        }

        /// <summary>
        /// Applies the fixed color of the clicked menu item. It returns false when the item is not
        /// a color item, leaving that item unhandled here.
        /// </summary>
        bool ExternPropBtnMenuColorHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            NPropBtnMenuItemColor colorBtn = menuBtn as NPropBtnMenuItemColor;
            if (colorBtn == null)
                return false;
            Color newColor = colorBtn.BtnColor;
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            SetSubDataColor(subData, newColor);
            ctrl.ReLayout();
            return true;
        }

        /// <summary>
        /// Lets the user pick any color for the clicked layer. The loop leaves on the first pass
        /// that finds the layer, so the dialog opens at most once, and with no layers it does not
        /// open. After Cancel the dialog still holds its starting color, which is the sub data's
        /// current color, so that color is written back.
        /// </summary>
        bool ExternPropBtnMenuPickColorHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            //设置一个层的颜色
            for (int i = 0; i < CurModeBasicInfo.LayerCount(); i++)
            {
                ModeLayer subDataItem = CurModeBasicInfo.Layer(subData);
                if (subDataItem != null)
                {
                    ColorDialog colorDialog = new ColorDialog();
                    colorDialog.AllowFullOpen = true;
                    colorDialog.Color = btn.SubData.Color;
                    colorDialog.ShowDialog();

                    SetSubDataColor(subData, colorDialog.Color);
                    ctrl.ReLayout();
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Same flow as the pick-color handler, but only the label text of contour lines changes.
        /// The color is also stored as the layer's labelColor, which UpdateSectionData passes to
        /// the adapter, so the choice survives a redraw.
        /// </summary>
        bool ExternPropBtnMenuFontColorHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            for (int i = 0; i < CurModeBasicInfo.LayerCount(); i++)
            {
                ModeLayer subDataItem = CurModeBasicInfo.Layer(subData);
                if (subDataItem != null)
                {
                    ColorDialog colorDialog = new ColorDialog();
                    colorDialog.AllowFullOpen = true;
                    colorDialog.Color = btn.SubData.Color;
                    colorDialog.ShowDialog();

                    SetFontColor(subData, colorDialog.Color);
                    subDataItem.layerInfo.elementInfo.labelColor = colorDialog.Color;//将颜色写入st_element中的labelColor，保存图片的时候调用上次的颜色
                    ctrl.ReLayout();
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the color to four places: the layer's stored element color (the wind adapter call
        /// in UpdateSectionData reads it), every data point, every labeled line, and the sub data
        /// itself. Sub data with no points is left alone entirely, including the stored color.
        /// </summary>
        void SetSubDataColor(ItemDataSubGraphics subData, Color newColor)
        {
            if (subData == null)
                return;

            if (subData.DataPoints == null)
                return;

            CurModeBasicInfo.Layer(subData).layerInfo.elementInfo.color = newColor;//将颜色写入st_element中的color，保存图片的时候调用上次的颜色

            int nPointCount = subData.DataPoints.Length;
            //点的颜色依据 子数据单元的颜色
            for (int i = 0; i < nPointCount; i++)
            {
                subData.DataPoints[i].color = newColor;
            }

            LabeledLinesInfo labledLine = subData.AdditionalInfo as LabeledLinesInfo;
            if (labledLine != null)
            {
                int nCount = labledLine.LineInfoList.Length;
                for (int i = 0; i < nCount; i++)
                {
                    labledLine.LineInfoList[i].color = newColor;
                }
            }
            subData.Color = newColor;
        }

        /// <summary>
        /// Only labeled contour lines carry a label color, so other sub data keep theirs. Sub data
        /// without points is skipped, as in SetSubDataColor.
        /// </summary>
        void SetFontColor(ItemDataSubGraphics subData, Color newColor)
        {
            if (subData == null)
                return;

            if (subData.DataPoints == null)
                return;

            LabeledLinesInfo labledLine = subData.AdditionalInfo as LabeledLinesInfo;
            if (labledLine != null)
            {
                int nCount = labledLine.LineInfoList.Length;
                for (int i = 0; i < nCount; i++)
                {
                    labledLine.LineInfoList[i].labelColor = newColor;
                }
            }
        }

        /// <summary>
        /// Removing the layer frees its element and level combination, so the add button state is
        /// evaluated again and may become active.
        /// </summary>
        bool ExternPropBtnMenuDeleteHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            CurModeBasicInfo.RemoveLayer(CurModeBasicInfo.Layer(subData));
            ctrl.ReLayout();

            UpdateAddBtnState();//增加按钮的状态，黄三角
            return true;
        }

        /// <summary>
        /// Toggles between contour lines and filled contours for the layer and redraws from data
        /// already loaded.
        /// </summary>
        bool ExternPropBtnMenuSurfaceLineHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            CurModeBasicInfo.SetLayerInfoType(CurModeBasicInfo.Layer(subData));
            UpdateSectionData(CurModeBasicInfo);
            return true;
        }

        /// <summary>
        /// Switches the layer between wind styles through SetWindInfoType and redraws from loaded
        /// data. UpdateSectionData draws eWindVane as barbs and the other wind styles as arrows.
        /// </summary>
        bool ExternPropBtnMenuWindHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            CurModeBasicInfo.SetWindInfoType(CurModeBasicInfo.Layer(subData));
            UpdateSectionData(CurModeBasicInfo);
            return true;
        }

        /// <summary>
        /// Edits the contour range of one layer. The layer counts only if the button's sub data is
        /// named "&lt;element&gt; &lt;level&gt;"; for example, element X at level 500 gives "X
        /// 500". Its stored range must be the three-part "start;end;interval" text
        /// UpdateSectionData writes, since each part goes through float.Parse.
        /// </summary>
        bool ExternPropBtnMenuPropertyHandler(PropBtnMenuItem menuBtn, ItemCtrlBase ctrl, ItemPropArea area, ItemPropBtn btn)
        {
            ItemDataSubGraphics subData = (btn.SubData as ItemDataSubGraphics);
            //设置一个层等值线属性
            for (int i = 0; i < CurModeBasicInfo.LayerCount(); i++)
            {
                ModeLayer subDataItem = CurModeBasicInfo.Layer(subData);
                if (subDataItem != null && btn.SubData.Name == subDataItem.layerInfo.elementInfo.name + " " + subDataItem.layerInfo.elementInfo.level)
                {
                    string sIsoStEndInterval = subDataItem.layerInfo.elementInfo.isoInterval;
                    string[] arrayIsoStEndInterval = sIsoStEndInterval.Split(';');
                    _IsoStartVal = float.Parse(arrayIsoStEndInterval[0]);
                    _IsoEndVal = float.Parse(arrayIsoStEndInterval[1]);
                    _IsoInterval = float.Parse(arrayIsoStEndInterval[2]);
                    FormProperty formPro = new FormProperty(_IsoStartVal, _IsoEndVal, _IsoInterval);
                    formPro.ShowDialog();
                    // When the dialog was not confirmed nothing is changed and no redraw happens.
                    if (formPro.IsConfirmed == true)
                    {
                        _IsoStartVal = formPro.ELineStartValue;
                        _IsoEndVal = formPro.ELineEndValue;
                        _IsoInterval = formPro.ELineAnalysisInterval;

                        // The loop stops at the first index equal to the button text and does
                        // nothing if none matches. Removing before adding keeps exactly one range
                        // per layer index.
                        for (int j = 0; j < CurModeBasicInfo.LayerCount(); j++)
                        {
                            // The button text is taken as the layer index, so the settings are
                            // stored under that index in _layerIsoRanges.
                            if (btn.Text == j.ToString())
                            {
                                string layerRange = _IsoStartVal.ToString() + ";" + _IsoEndVal.ToString() + ";" + _IsoInterval.ToString();
                                if (_layerIsoRanges.ContainsKey(j) == false)
                                {
                                    _layerIsoRanges.Add(j, layerRange);
                                    break;
                                }
                                else
                                {
                                    _layerIsoRanges.Remove(j);
                                    _layerIsoRanges.Add(j, layerRange);
                                    break;
                                }
                            }
                        }

                        // Marks the mode so the menu prepare handler offers the contour and
                        // property columns for every layer type, until the next load replaces
                        // stateInfo.
                        CurModeBasicInfo.stateInfo.elementInfo.bProperties = true;

                        // The redraw uses the stored range: UpdateSectionData finds
                        // _layerIsoRanges[j] and passes it to the adapter unless a refresh is
                        // pending.
                        UpdateSectionData(CurModeBasicInfo);
                    }
                    formPro.Dispose();
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Raised on a mode switch, on a drawing toggle, and when a locate button applies typed
        /// coordinates. Line sections pass start and end; the point section passes its point
        /// followed by 0, 0.
        /// </summary>
        public event ModeTypeChangedTo ModeTypeChangedToEvent;
        public event DrawingSwitched DrawingSwitchedEvent;
        public event UpdateChartLonLat UpdateChartLonLatEvent;

        /// <summary>
        /// Side length of the icon in the owner-drawn mode combo; the item text starts this many
        /// pixels to the right.
        /// </summary>
        private int ModeTypeImgSize
        {
            get
            {
                return 24;
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so changes made through it are used by LoadModeType
        /// on its next run.
        /// </summary>
        public Dictionary<EModeType, ModeTypeConfig> ModeTypeCfg
        {
            get
            {
                return m_modeTypeCfg;
            }
        }

        /// <summary>
        /// The selected section type. It throws KeyNotFoundException if m_curModeIdx has no entry,
        /// e.g. before LoadModeType has run.
        /// </summary>
        public ModeTypeInfo CurModeBasicInfo
        {
            get
            {
                return m_modeTypeDict[m_curModeIdx];
            }
        }

        public SubModeElements CurSubModeInfo
        {
            get
            {
                return m_subModeDict[m_curSubModeIdx];
            }
        }

        /// <summary>
        /// Builds a new ElementInfo on each call. It takes the selected element's config values,
        /// puts the toolbar level in place of the configured one, and sets an empty contour range
        /// and false for the last two arguments. Changes to the result never reach the config.
        /// </summary>
        public ElementInfo CurElementInfo
        {
            get
            {
                ElementInfo ei = CurSubModeInfo.elements[m_curElementIdx];
                return new ElementInfo(ei.name, ei.fullDir, CurLevel, ei.showType, ei.isospacing, ei.color, ei.labelColor, ei.labelShadowed, "", false, false);
            }
        }

        public string CurLevel
        {
            get
            {
                return m_levelDict[m_curLevelIdx];
            }
        }

        /// <summary>
        /// Like the other index lookups, this throws KeyNotFoundException for an index outside its
        /// table. The combo handlers store only indices the table contains.
        /// </summary>
        public int CurInterval
        {
            get
            {
                return m_timeIntervalDict[m_curIntervalIdx];
            }
        }

        public int CurForecast
        {
            get
            {
                return m_forecastDict[m_curForecastIdx];
            }
        }

        public DateTime CurStDT
        {
            get
            {
                return m_lastStDT;
            }
        }

        public DateTime CurEndDT
        {
            get
            {
                return m_lastEndDT;
            }
        }

        /// <summary>
        /// Snapshot of all toolbar choices. Each access builds a new LayerState from a new
        /// ElementInfo, so a mode or layer holding one is unaffected by later toolbar changes.
        /// </summary>
        public LayerState CurLayerState
        {
            get
            {
                return new LayerState(m_curSubModeIdx, CurElementInfo, CurStDT, CurEndDT, CurInterval, CurForecast);
            }
        }

        /// <summary>
        /// The setter neither updates the icon nor raises DrawingSwitchedEvent; btnDrawMode_Click
        /// and EndDrawingMode do both after setting it.
        /// </summary>
        public bool IsDrawingEnabled
        {
            get
            {
                return m_isDrawingEnabled;
            }
            set
            {
                m_isDrawingEnabled = value;
            }
        }

        /// <summary>
        /// Resource names passed to MSIconResHelper.GetResIcon for the drawing button and the add
        /// button.
        /// </summary>
        private string StrDrawingEnabledImage
        {
            get
            {
                return "PencilDrawing_24.png";
            }
        }

        private string StrDrawingDisabledImage
        {
            get
            {
                return "PencilDisabled_24.png";
            }
        }

        private string StrAddHistoryTimeImage
        {
            get
            {
                return "AddHistory.png";
            }
        }

        private string StrAddCurrentTimeImage
        {
            get
            {
                return "Add.png";
            }
        }


        /// <summary>
        /// Order matters here. CurLayerState reads the sub-mode, level, interval and forecast
        /// tables, and LoadModeType reads m_modeTypeCfg and CurLayerState, so both loads and the
        /// two times must come first. If the config file is missing, or fails before its section
        /// table is filled, m_modeTypeCfg[EModeType.eTime] throws KeyNotFoundException.
        /// </summary>
        void Init()
        {
            LoadConfig();

            LoadLevels();
            LoadIntervalsAndForecast();

            // Today at 00:00 minus 64 hours is 08:00 three days back, which GetNearestLowerTime
            // keeps. The end is now cut to the whole hour and snapped down: 15:40 becomes 15:00
            // and then 14:00, and 01:10 becomes 20:00 the day before.
            m_lastStDT = GetNearestLowerTime(DateTime.Today.AddHours(-64));
            TimeSpan ts = DateTime.Now - DateTime.Today;
            m_lastEndDT = GetNearestLowerTime(DateTime.Today.AddHours((int)ts.TotalHours));

            LoadModeType();
        }
        /// <summary>
        /// Rebuilds all three section types from scratch. Each gets one layer for the current
        /// toolbar state and a data provider matched to its type, and the old entries' layers,
        /// points and flags are dropped. Only the time-horizontal layer gets true as its third
        /// ModeLayer argument, as in OnBtnAddData.
        /// </summary>
        void LoadModeType()
        {
            m_modeTypeDict.Clear();

            int i = 0;
            ModeTypeConfig mtc = m_modeTypeCfg[EModeType.eTime];
            ModeTypeInfo mhorizontal = new ModeTypeInfo(EModeType.eTime, "时间水平", "TimeHorizontal.png",
                                                        mtc.title, mtc.isoScale, mtc.pts);
            // 取默认配置
            mhorizontal.stateInfo = CurLayerState;
            // 添加初始图层
            mhorizontal.AddLayer(new ModeLayer(CurLayerState, CreateMSDataProvider(mhorizontal.modeType), true));
            m_modeTypeDict.Add(i++, mhorizontal);

            mtc = m_modeTypeCfg[EModeType.eTimeVertical];
            ModeTypeInfo mvertical = new ModeTypeInfo(EModeType.eTimeVertical, "时间垂直", "TimeVertical.png",
                                                        mtc.title, mtc.isoScale, mtc.pts);
            // 取默认配置
            mvertical.stateInfo = CurLayerState;
            // 添加初始图层
            mvertical.AddLayer(new ModeLayer(CurLayerState, CreateMSDataProvider(mvertical.modeType), false));
            m_modeTypeDict.Add(i++, mvertical);

            mtc = m_modeTypeCfg[EModeType.eSpaceVertical];
            ModeTypeInfo mvertLocation = new ModeTypeInfo(EModeType.eSpaceVertical, "空间垂直", "SpaceVertical.png",
                                                        mtc.title, mtc.isoScale, mtc.pts);
            // 取默认配置
            mvertLocation.stateInfo = CurLayerState;
            // 添加初始图层
            mvertLocation.AddLayer(new ModeLayer(CurLayerState, CreateMSDataProvider(mvertLocation.modeType), false));
            m_modeTypeDict.Add(i++, mvertLocation);
        }
        /// <summary>
        /// Reads AddIns\ModeSection\ModeSectionConfig.xml under the startup folder. A missing file
        /// leaves every table as it was; any exception stops reading where it happened and is shown.
        /// It returns true in every case.
        /// </summary>
        bool LoadConfig()
        {
            string modeSectionDir = Path.Combine(Application.StartupPath, "AddIns\\ModeSection");
            string fullCfgPath = modeSectionDir + "\\ModeSectionConfig.xml";
            if (File.Exists(fullCfgPath))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(fullCfgPath);
                    XmlNodeList xnl;
                    XmlElement xmlRoot = xmlDoc.DocumentElement;

                    // The three entries are recreated only after the XML has loaded, so a file
                    // that fails to parse leaves the previous table as it was. Attributes of each
                    // modetype element then override the defaults of the fresh ModeTypeConfig.
                    m_modeTypeCfg.Clear();
                    m_modeTypeCfg.Add(EModeType.eTime, new ModeTypeConfig());                   //ETime,//模式剖面-时间
                    m_modeTypeCfg.Add(EModeType.eTimeVertical, new ModeTypeConfig());           //ETimeVertical,
                    m_modeTypeCfg.Add(EModeType.eSpaceVertical, new ModeTypeConfig());         //ESpaceVertical,

                    #region 剖面信息 模板配置文件里的几个参数经度、纬度、标题、等值线间距背景等值

                    string modetype = "modetype";
                    string type = "type";
                    string title = "title";
                    string startptlon = "startptlon";
                    string startptlat = "startptlat";
                    string endptlon = "endptlon";
                    string endptlat = "endptlat";

                    //获取xml特定节点集合
                    xnl = xmlRoot.SelectNodes("descendant::" + modetype);
                    foreach (XmlNode node in xnl)
                    {
                        XmlAttributeCollection attrs = node.Attributes;
                        XmlAttribute attrType = (XmlAttribute)attrs.GetNamedItem(type);
                        XmlAttribute attrTitle = (XmlAttribute)attrs.GetNamedItem(title);
                        XmlAttribute attrStartptlon = (XmlAttribute)attrs.GetNamedItem(startptlon);
                        XmlAttribute attrStartptlat = (XmlAttribute)attrs.GetNamedItem(startptlat);
                        XmlAttribute attrEndptlon = (XmlAttribute)attrs.GetNamedItem(endptlon);
                        XmlAttribute attrEndptlat = (XmlAttribute)attrs.GetNamedItem(endptlat);


                        int nModeType;
                        // Type 0 fills the line boxes, 1 only the point boxes from the start
                        // attributes, and 2 the space-vertical boxes. Any other number, or text
                        // that is not a number, leaves mtCfg null, so the element is skipped. A
                        // missing attribute makes .Value throw, which ends reading at the catch.
                        bool bGetModeType = int.TryParse(attrType.Value, out nModeType);
                        if (bGetModeType)
                        {
                            ModeTypeConfig mtCfg = null;
                            //文本框赋值
                            if (nModeType == 0)
                            {
                                m_modeTypeCfg.TryGetValue(EModeType.eTime, out mtCfg);
                                txtStartptlon.Text = attrStartptlon.Value;
                                txtEndptlon.Text = attrEndptlon.Value;
                                txtStartptlat.Text = attrStartptlat.Value;
                                txtEndptlat.Text = attrEndptlat.Value;
                            }
                            else if (nModeType == 1)
                            {   // 时间垂直
                                m_modeTypeCfg.TryGetValue(EModeType.eTimeVertical, out mtCfg);
                                txtLongitudePoint.Text = attrStartptlon.Value;
                                txtLatitudePoint.Text = attrStartptlat.Value;
                            }
                            else if (nModeType == 2)
                            {   // 空间垂直
                                m_modeTypeCfg.TryGetValue(EModeType.eSpaceVertical, out mtCfg);
                                txtSVStartptlon.Text = attrStartptlon.Value;
                                txtSVEndptlon.Text = attrEndptlon.Value;
                                txtSVStartptlat.Text = attrStartptlat.Value;
                                txtSVEndptlat.Text = attrEndptlat.Value;
                            }
                            
                            if (mtCfg != null)
                            {
                                if (attrTitle.Value != null)
                                    mtCfg.title = attrTitle.Value;

                                // A point is replaced only when both its longitude and its
                                // latitude parse; otherwise the configuration's existing point
                                // stays.
                                float ptStartLon;
                                float ptStartLat;
                                bool bStX = float.TryParse(attrStartptlon.Value, out ptStartLon);
                                bool bStY = float.TryParse(attrStartptlat.Value, out ptStartLat);
                                if (bStX && bStY)
                                    mtCfg.pts[0] = new PointF(ptStartLon, ptStartLat);

                                float ptEndLon;
                                float ptEndLat;
                                bool bEdX = float.TryParse(attrEndptlon.Value, out ptEndLon);
                                bool bEdY = float.TryParse(attrEndptlat.Value, out ptEndLat);
                                if (bEdX && bEdY)
                                    mtCfg.pts[1] = new PointF(ptEndLon, ptEndLat);
                            }
                        }
                    }

                    #endregion 剖面信息

                    #region 配置

                    // Sub-modes get keys 0, 1, 2 in document order, and descendant:: finds submode
                    // elements at any depth. A missing name or dir attribute throws and stops
                    // reading, keeping the sub-modes added so far.
                    m_subModeDict.Clear();

                    int i = 0;
                    string submodesStr = "submode";
                    xnl = xmlRoot.SelectNodes("descendant::" + submodesStr);
                    foreach (XmlNode subModeNode in xnl)
                    {
                        SubModeElements sme = new SubModeElements();
                        string elementNameStr = "name";
                        XmlAttribute attr1 = (XmlAttribute)subModeNode.Attributes.GetNamedItem(elementNameStr);
                        sme.name = attr1.Value;
                        string elementDirStr = "dir";
                        XmlAttribute attr2 = (XmlAttribute)subModeNode.Attributes.GetNamedItem(elementDirStr);
                        sme.dir = attr2.Value;
                        sme.elements = LoadConfigSubModeElements(subModeNode, sme.dir);

                        m_subModeDict.Add(i++, sme);
                    }
                    #endregion 配置
                  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
            return true;
        }

        /// <summary>
        /// Reads the element descendants of one sub-mode. Elements without a name or dir are
        /// skipped. Every other attribute has a default: level "", contour-line show type, spacing
        /// 1.00, blue for both colors, and label shadow off. The element dir is combined with the
        /// sub-mode dir, so "a" and "b" give "a\b".
        /// </summary>
        ElementInfo[] LoadConfigSubModeElements(XmlNode subModeNode, string subModeDir)
        {
            string element = "element";
            string element_name = "name";
            string element_dir = "dir";
            string element_level = "level";
            string element_showtype = "showtype";
            string element_isospacing = "isospacing";
            string element_colorR = "colorR";
            string element_colorG = "colorG";
            string element_colorB = "colorB";
            string element_labelcolorR = "labelcolorR";
            string element_labelcolorG = "labelcolorG";
            string element_labelcolorB = "labelcolorB";
            string element_labelShadowed = "labelShadowed";

            XmlNodeList xnl = subModeNode.SelectNodes("descendant::" + element);
            List<ElementInfo> list = new List<ElementInfo>();
            foreach (XmlNode node in xnl)
            {
                XmlAttributeCollection attrs = node.Attributes;
                XmlAttribute attrName = (XmlAttribute)attrs.GetNamedItem(element_name);
                XmlAttribute attrDir = (XmlAttribute)attrs.GetNamedItem(element_dir);
                XmlAttribute attrLevel = (XmlAttribute)attrs.GetNamedItem(element_level);
                XmlAttribute attrShowtype = (XmlAttribute)attrs.GetNamedItem(element_showtype);
                XmlAttribute attrIsoSpacing = (XmlAttribute)attrs.GetNamedItem(element_isospacing);
                XmlAttribute attrColorR = (XmlAttribute)attrs.GetNamedItem(element_colorR);
                XmlAttribute attrColorG = (XmlAttribute)attrs.GetNamedItem(element_colorG);
                XmlAttribute attrColorB = (XmlAttribute)attrs.GetNamedItem(element_colorB);
                XmlAttribute attrLabelColorR = (XmlAttribute)attrs.GetNamedItem(element_labelcolorR);
                XmlAttribute attrLabelColorG = (XmlAttribute)attrs.GetNamedItem(element_labelcolorG);
                XmlAttribute attrLabelColorB = (XmlAttribute)attrs.GetNamedItem(element_labelcolorB);
                XmlAttribute attrLabelShadowed = (XmlAttribute)attrs.GetNamedItem(element_labelShadowed);

                if (attrName != null && attrDir != null)
                {
                    float fIsoSpacing = 1.00f;
                    if (attrIsoSpacing != null)
                    {
                        bool b = float.TryParse(attrIsoSpacing.Value, out fIsoSpacing);
                        if (!b)
                            fIsoSpacing = 1.00f;
                    }

                    // The configured level is stored here, but CurElementInfo replaces it with the
                    // toolbar level when a layer is made. labelShadowed counts as on for any text
                    // other than "0".
                    list.Add(new ElementInfo(attrName.Value
                                            , Path.Combine(subModeDir, attrDir.Value)
                                            , attrLevel == null ? "" : attrLevel.Value
                                            , GetElementShowType(attrShowtype == null ? null : attrShowtype.Value)
                                            , fIsoSpacing
                                            , GetElementColor(attrColorR == null ? null : attrColorR.Value
                                                              , attrColorG == null ? null : attrColorG.Value
                                                              , attrColorB == null ? null : attrColorB.Value)
                                            , GetElementColor(attrLabelColorR == null ? null : attrLabelColorR.Value
                                                              , attrLabelColorG == null ? null : attrLabelColorG.Value
                                                              , attrLabelColorB == null ? null : attrLabelColorB.Value)
                                            , attrLabelShadowed == null ? false : (attrLabelShadowed.Value != "0")
                                            , ""
                                            , false
                                            , false));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Maps config codes 0–5 to show types. A null or non-numeric string leaves ni at 0 through
        /// TryParse, so it gives contour lines, as any unknown code does.
        /// </summary>
        EElementShowType GetElementShowType(string s)
        {
            int ni = 0;
            int.TryParse(s, out ni);
            switch (ni)
            {
                case 0:
                    return EElementShowType.eIsoLine;
                case 1:
                    return EElementShowType.eSplash;
                case 2:
                    return EElementShowType.eWind;
                case 3:
                    return EElementShowType.eWindVane;
                case 4:
                    return EElementShowType.eWindStream;
                case 5:
                    return EElementShowType.eWindSpeedy;
                default:
                    return EElementShowType.eIsoLine;
            }
        }

        /// <summary>
        /// Falls back to blue when any part is missing or is not an integer. It also falls back
        /// when a part lies outside 0–255, because Color.FromArgb then throws an ArgumentException
        /// that is caught here; "255", "0", "300" gives blue.
        /// </summary>
        Color GetElementColor(string r, string g, string b)
        {
            if (r == null || g == null || b == null)
                return Color.Blue;

            try
            {
                int nR = int.Parse(r);
                int nG = int.Parse(g);
                int nB = int.Parse(b);
                return Color.FromArgb(255, nR, nG, nB);
            }
            catch (Exception)
            {
            }

            return Color.Blue;
        }

        /// <summary>
        /// Twelve fixed levels with keys 0..11 in ascending numeric order; cbLevelList lists them
        /// in this order.
        /// </summary>
        void LoadLevels()
        {
            m_levelDict.Clear();
            int i = 0;
            m_levelDict.Add(i++, "100");
            m_levelDict.Add(i++, "150");
            m_levelDict.Add(i++, "200");
            m_levelDict.Add(i++, "250");
            m_levelDict.Add(i++, "300");
            m_levelDict.Add(i++, "400");
            m_levelDict.Add(i++, "500");
            m_levelDict.Add(i++, "600");
            m_levelDict.Add(i++, "700");
            m_levelDict.Add(i++, "850");
            m_levelDict.Add(i++, "925");
            m_levelDict.Add(i++, "1000");
        }

        void LoadIntervalsAndForecast()
        {
            m_timeIntervalDict.Clear();
            int i = 0;
            m_timeIntervalDict.Add(i++, 3);
            m_timeIntervalDict.Add(i++, 6);
            m_timeIntervalDict.Add(i++, 12);
            m_timeIntervalDict.Add(i++, 24);
            m_timeIntervalDict.Add(i++, 48);
            m_forecastDict.Clear();
            // Eleven forecast hours: key j maps to j*24, giving 0, 24, ..., 240.
            for (int j = 0; j <= 10; j++)
            {
                m_forecastDict.Add(j, j * 24);
            }
        }

        /// <summary>
        /// Fills every combo and selects the defaults. Each SelectedIndex assignment fires its
        /// handler, and those handlers call UpdateAddBtnState, which returns early until every
        /// combo has a valid selection. The mode type is selected last because its handler sets the
        /// panels and starts the first load, which needs the other combos ready.
        /// </summary>
        void InitToolbarItems()
        {
            this.cbSubModeList.Items.Clear();
            foreach (KeyValuePair<int, SubModeElements> kv in m_subModeDict)
            {
                this.cbSubModeList.Items.Add(kv.Value.name);
            }
            // m_curElementIdx is 0 here, so the first sub-mode is chosen. Its handler refills
            // cbElementList, which the next lines rebuild once more.
            this.cbSubModeList.SelectedIndex = m_curElementIdx;

            this.cbElementList.Items.Clear();
            foreach (ElementInfo ei in CurSubModeInfo.elements)
            {
                this.cbElementList.Items.Add(ei.name);
            }
            this.cbElementList.SelectedIndex = m_curElementIdx;

            this.cbLevelList.Items.Clear();
            foreach (KeyValuePair<int, string> kv in m_levelDict)
            {
                this.cbLevelList.Items.Add(kv.Value);
            }
            this.cbLevelList.SelectedIndex = m_curLevelIdx;

            // Assigning the pickers runs their ValueChanged handlers. The values from Init already
            // lie on 02/08/14/20 slots, so they are kept.
            dateTimePickerSt.Value = m_lastStDT;
            dateTimePickerEnd.Value = m_lastEndDT;

            this.cbTimeInterval.Items.Clear();
            foreach (KeyValuePair<int, int> kv in m_timeIntervalDict)
            {
                this.cbTimeInterval.Items.Add(kv.Value.ToString());
            }
            this.cbTimeInterval.SelectedIndex = m_curIntervalIdx;

            this.cbForecast.Items.Clear();
            foreach (KeyValuePair<int, int> kv in m_forecastDict)
            {
                this.cbForecast.Items.Add(kv.Value.ToString());
            }
            this.cbForecast.SelectedIndex = m_curForecastIdx;

            this.cbModeType.Items.Clear();
            foreach (KeyValuePair<int, ModeTypeInfo> kv in m_modeTypeDict)
            {
                this.cbModeType.Items.Add(kv.Value.name);
            }
            this.cbModeType.SelectedIndex = m_curModeIdx;

            UpdateDrawingBtnStatus();
        }

        /// <summary>
        /// Works like InitToolbarItems, but selects entries by name. Each lookup counts ii up to
        /// the match, and ii equal to the count means no match, in which case the method restarts
        /// with InitToolbarItems' defaults. Mode types are rebuilt only after sub-mode, element,
        /// level and times are set, so their first layers use the requested selection.
        /// </summary>
        public void setToolbarItems(string type, string submode, string element, string level, DateTime date)
        {   
            this.cbSubModeList.Items.Clear();
            foreach (KeyValuePair<int, SubModeElements> kv in m_subModeDict)
            {
                this.cbSubModeList.Items.Add(kv.Value.name);
            }
            this.cbElementList.Items.Clear();
            foreach (ElementInfo ei in CurSubModeInfo.elements)
            {
                this.cbElementList.Items.Add(ei.name);
            }
            this.cbLevelList.Items.Clear();
            foreach (KeyValuePair<int, string> kv in m_levelDict)
            {
                this.cbLevelList.Items.Add(kv.Value);
            }
            this.cbTimeInterval.Items.Clear();
            foreach (KeyValuePair<int, int> kv in m_timeIntervalDict)
            {
                this.cbTimeInterval.Items.Add(kv.Value.ToString());
            }
            this.cbTimeInterval.SelectedIndex = m_curIntervalIdx;

            this.cbForecast.Items.Clear();
            foreach (KeyValuePair<int, int> kv in m_forecastDict)
            {
                this.cbForecast.Items.Add(kv.Value.ToString());
            }
            this.cbForecast.SelectedIndex = m_curForecastIdx;

            this.cbModeType.Items.Clear();
            foreach (KeyValuePair<int, ModeTypeInfo> kv in m_modeTypeDict)
            {
                this.cbModeType.Items.Add(kv.Value.name);
            }

            int ii = 0; 
            foreach (KeyValuePair<int, SubModeElements> kv in m_subModeDict)
            {
                // Selecting fires cbSubModeList_SelectedIndexChanged, which refills the element
                // list for this sub-mode before the element lookup below runs.
                if (kv.Value.name.ToLower() == submode.ToLower())
                {
                    this.cbSubModeList.SelectedIndex = ii;
                    break;
                }
                ii++;
            }
            if (ii == m_subModeDict.Count)
            {
                InitToolbarItems();
                return;
            }
            m_curSubModeIdx = cbSubModeList.SelectedIndex;

            ii = 0;
            foreach (ElementInfo ei in CurSubModeInfo.elements)
            {
                if (ei.name.ToLower() == element.ToLower())
                {
                    this.cbElementList.SelectedIndex = ii;
                    break;
                }
                ii++;
            }
            if (ii == CurSubModeInfo.elements.Length)
            {
                InitToolbarItems();
                return;
            }
            m_curElementIdx = cbElementList.SelectedIndex;

            ii = 0;
            foreach (KeyValuePair<int, string> kv in m_levelDict)
            {
                if (kv.Value == level)
                {
                    this.cbLevelList.SelectedIndex = ii;
                    break;
                }
                ii++;
            }
            if (ii == m_levelDict.Count)
            {
                InitToolbarItems();
                return;
            }
            m_curLevelIdx = cbLevelList.SelectedIndex;

            // The span is date ± 3 days before the picker handlers adjust it. Raising the hour
            // snaps up: a date at 12:00, with the 08:00 start from Init, gives a start of 14:00
            // three days earlier. An end later than now becomes the slot at or before now.
            dateTimePickerSt.Value = date.AddDays(-3);
            dateTimePickerEnd.Value = date.AddDays(3);


            // Rebuilt here so each mode's first layer and stateInfo take the sub-mode, element,
            // level and times just chosen.
            LoadModeType();

            ii = 0;
            foreach (KeyValuePair<int, ModeTypeInfo> kv in m_modeTypeDict)
            {
                if (kv.Value.name.ToLower() == type.ToLower())
                {
                    this.cbModeType.SelectedIndex = ii;
                    break;
                }
                ii++;
            }
            // If the type name is not found the current mode is selected again, so it stays as it
            // was and loads.
            if (ii == m_modeTypeDict.Count)
                this.cbModeType.SelectedIndex = m_curModeIdx;
            m_curModeIdx = cbModeType.SelectedIndex;

            UpdateDrawingBtnStatus();
        }

        /// <summary>
        /// Keeps the start on a 02/08/14/20 slot and before the end. Raising the hour snaps up and
        /// lowering it snaps down, so one step of the up-down control moves a whole slot: from
        /// 08:00, 09:00 gives 14:00 and 07:00 gives 02:00. A start at or after the end moves to the
        /// slot at or before end minus one hour.
        /// </summary>
        void dateTimePickerSt_ValueChanged(object sender, EventArgs e)
        {
            DateTime dt = this.dateTimePickerSt.Value;
            // Assigning Value below re-enters this handler before m_lastStDT is updated. The
            // re-entrant call sees a slot time, which both snapping functions return unchanged, so
            // it settles on the same value.
            if (dt == m_lastStDT)
                return;

            DateTime dtEnd = m_lastEndDT;
            // With the end picker disabled, as in space-vertical sections, the current time bounds
            // the start instead of the stored end.
            if (!this.dateTimePickerEnd.Enabled)
                dtEnd = DateTime.Now;

            TimeSpan ts = dt - dtEnd;
            if (ts.TotalHours > 0)
            {
                // With an end at 14:00 and a start set to 16:00, this gives
                // GetNearestLowerTime(13:00), which is 08:00.
                this.dateTimePickerSt.Value = GetNearestLowerTime(dtEnd.AddHours(-1));
            }
            else
            {
                if (dt.Hour != m_lastStDT.Hour)
                {
                    if (dt.Hour > m_lastStDT.Hour)
                    {
                        DateTime dtUp = GetNearestUpperTime(dt);
                        TimeSpan tsUp = dtUp - dtEnd;
                        if (tsUp.TotalHours >= 0)
                            dtUp = GetNearestLowerTime(dtEnd.AddHours(-1));
                        this.dateTimePickerSt.Value = dtUp;
                    }
                    else
                    {
                        this.dateTimePickerSt.Value = GetNearestLowerTime(dt);
                    }
                }
                else
                {
                    this.dateTimePickerSt.Value = GetNearestLowerTime(dt);
                }
            }

            m_lastStDT = this.dateTimePickerSt.Value;

            UpdateAddBtnState();
        }

        /// <summary>
        /// Keeps the end on a slot, not after now, and after the start. A future end becomes the
        /// slot at or before now. An end at or before the start moves to the slot reached from
        /// start plus one hour; a start of 14:00 gives GetNearestUpperTime(15:00), which is 20:00.
        /// Otherwise hour steps snap up or down as for the start, and a value snapped up to now or
        /// later is pulled back below now.
        /// </summary>
        void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            DateTime dt = this.dateTimePickerEnd.Value;
            if (dt == m_lastEndDT)
                return;

            DateTime dtSt = m_lastStDT;
            // A disabled start picker sets no lower bound, so MinValue is used.
            if (!this.dateTimePickerSt.Enabled)
                dtSt = DateTime.MinValue;

            DateTime now = DateTime.Now;
            TimeSpan ts = dt - now;
            if (ts.TotalHours > 0)
            {
                this.dateTimePickerEnd.Value = GetNearestLowerTime(now);
            }
            else
            {
                TimeSpan tsSt = dtSt - dt;
                if (tsSt.TotalHours >= 0)
                {
                    this.dateTimePickerEnd.Value = GetNearestUpperTime(dtSt.AddHours(1));
                }
                else
                {
                    if (dt.Hour != m_lastEndDT.Hour)
                    {
                        if (dt.Hour > m_lastEndDT.Hour)
                        {
                            DateTime dtUp = GetNearestUpperTime(dt);
                            TimeSpan tsUp = dtUp - now;
                            if (tsUp.TotalHours >= 0)
                                dtUp = GetNearestLowerTime(now.AddHours(-1));
                            this.dateTimePickerEnd.Value = dtUp;
                        }
                        else
                        {
                            this.dateTimePickerEnd.Value = GetNearestLowerTime(dt);
                        }
                    }
                    else
                    {
                        this.dateTimePickerEnd.Value = GetNearestLowerTime(dt);
                    }
                }
            }

            m_lastEndDT = this.dateTimePickerEnd.Value;

            UpdateAddBtnState();
        }

        /// <summary>
        /// Puts a saved state's times, interval and forecast back on the toolbar; sub-mode, element
        /// and level stay as they are. The picker assignments pass through the ValueChanged
        /// handlers, so the saved times are snapped and bounded again. An interval or forecast
        /// value that is not in the tables leaves that combo unchanged.
        /// </summary>
        void RestoreToolbarItems(LayerState state)
        {
            if (state == null)
                return;

            this.dateTimePickerSt.Value = state.stDT;
            this.dateTimePickerEnd.Value = state.endDT;

            foreach (KeyValuePair<int, int> kv in m_timeIntervalDict)
            {
                if (kv.Value == state.nInterval)
                {
                    this.cbTimeInterval.SelectedIndex = kv.Key;
                    break;
                }
            }

            foreach (KeyValuePair<int, int> kv in m_forecastDict)
            {
                if (kv.Value == state.nForecast)
                {
                    this.cbForecast.SelectedIndex = kv.Key;
                    break;
                }
            }

            UpdateAddBtnState();
        }

        void OnTSBtnWindowAllClick(object sender, EventArgs e)
        {
            m_itemCtrlMgr.ExpandAll();
        }

        void OnTSBtnMinAllClick(object sender, EventArgs e)
        {
            m_itemCtrlMgr.FurlAll();
        }

        /// <summary>
        /// Switches the section type. The host is told first, then the toolbar takes the new mode's
        /// saved times, and the level combo, end picker and matching point or line panel are set
        /// for the type. Stored user ranges are dropped because their keys are layer indices of the
        /// previous mode. ReloadData only arms the start timer, so the chart cleared at the end
        /// stays empty until BgLoaderCompleted draws the new data.
        /// </summary>
        void cbModeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_modeTypeDict.ContainsKey(this.cbModeType.SelectedIndex))
            {
                m_curModeIdx = this.cbModeType.SelectedIndex;
                if (ModeTypeChangedToEvent != null)
                {
                    ModeTypeChangedToEvent(m_modeTypeDict[m_curModeIdx].modeType);
                }
                RestoreToolbarItems(m_modeTypeDict[m_curModeIdx].stateInfo);
                if (m_modeTypeDict[m_curModeIdx].modeType == EModeType.eTime)
                {
                    this.cbLevelList.Enabled = true;
                    dateTimePickerEnd.Enabled = true;
                    btnRvsTimeX.Visible = true;
                    panelLine.Visible = true;//显示时间水平剖面界面文本框的经纬度输入框
                    panelPoint.Visible = false;
                    panelSpaceVertical.Visible = false;

                }
                else if (m_modeTypeDict[m_curModeIdx].modeType == EModeType.eTimeVertical)
                {
                    this.cbLevelList.Enabled = false;
                    dateTimePickerEnd.Enabled = true;
                    btnRvsTimeX.Visible = true;
                    panelPoint.Visible = true;//显示时间垂直剖面界面文本框的经纬度输入框
                    panelLine.Visible = false;
                    panelSpaceVertical.Visible = false;
                }
                else if (m_modeTypeDict[m_curModeIdx].modeType == EModeType.eSpaceVertical)
                {
                    this.cbLevelList.Enabled = false;
                    dateTimePickerEnd.Enabled = false;
                    btnRvsTimeX.Visible = false;
                    panelSpaceVertical.Visible = true;//显示空间垂直剖面界面文本框的经纬度输入框
                    panelLine.Visible = false;
                    panelPoint.Visible = false;
                } 

                _layerIsoRanges.Clear();
                ReloadData(false);
                this.m_itemCtrlMgr.Clear();
            }
        }

        void cbLevelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The key check ignores the -1 a combo reports while it is being cleared and refilled.
            if (m_levelDict.ContainsKey(this.cbLevelList.SelectedIndex))
            {
                m_curLevelIdx = this.cbLevelList.SelectedIndex;
                UpdateAddBtnState();
            }
        }

        void cbTimeInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timeIntervalDict.ContainsKey(this.cbTimeInterval.SelectedIndex))
            {
                m_curIntervalIdx = this.cbTimeInterval.SelectedIndex;
                UpdateAddBtnState();
            }
        }

        /// <summary>
        /// Choosing a sub-mode refills the element list and selects its first element, which fires
        /// cbElementList_SelectedIndexChanged.
        /// </summary>
        void cbSubModeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_curSubModeIdx = this.cbSubModeList.SelectedIndex;

            ElementInfo[] elements = CurSubModeInfo.elements;
            this.cbElementList.Items.Clear();
            foreach(ElementInfo e1 in elements)
            {
                this.cbElementList.Items.Add(e1.name);
            }
            m_curElementIdx = 0;
            this.cbElementList.SelectedIndex = m_curElementIdx;

            UpdateAddBtnState();
        }

        /// <summary>
        /// The bounds check skips the -1 seen while the list is cleared and refilled, and indices
        /// beyond the current sub-mode's elements.
        /// </summary>
        void cbElementList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ElementInfo[] elements = CurSubModeInfo.elements;
            if (elements != null && this.cbElementList.SelectedIndex >= 0 && this.cbElementList.SelectedIndex < elements.Length)
            {
                m_curElementIdx = this.cbElementList.SelectedIndex;

                UpdateAddBtnState();
            }
        }

        void cbForecast_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_forecastDict.ContainsKey(this.cbForecast.SelectedIndex))
            {
                m_curForecastIdx = this.cbForecast.SelectedIndex;
                UpdateAddBtnState();
            }
        }

        void OnBtnReloadData(object sender, EventArgs e)
        {
            ReloadData(true);
        }

        /// <summary>
        /// Queues a load of every layer of the current mode. The mode's stateInfo is replaced with
        /// the toolbar state, and its bRefresh tells UpdateSectionData whether the adapter should
        /// pick new contour ranges; the reload button passes true. If the start timer is already
        /// running, only the request is replaced and the panel setup is skipped, so the timer
        /// starts the newest request.
        /// </summary>
        void ReloadData(bool bRefresh)
        {
            ModeTypeInfo mtbi = CurModeBasicInfo;
            mtbi.stateInfo = CurLayerState;
            mtbi.stateInfo.elementInfo.bRefresh = bRefresh;
            m_bwParamModeSection = new BgWorkParamSection();
            m_bwParamModeSection.isDone = false;
            m_bwParamModeSection.isCanceled = false;
            m_bwParamModeSection.modeTypeInfo = mtbi;
            if (!this.bwTryingStartTimer.Enabled)
            {
                this.bwTryingStartTimer.Start();

                this.LoadingCancelBtn.Enabled = true;
                this.loadingLabel.Text = "正在初始化数据，这取决于网络速度，请耐心等待.";
                this.loadingLabel.ForeColor = Color.Black;
                this.loadingStatusLabel.ForeColor = Color.Black;
                this.loadingProgressBar.MarqueeAnimationSpeed = 50;

                btnReload.Enabled = false;
                this.LoadingDataPanel.Visible = true;
            }

            UpdateAddBtnState();
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending. BwLoadModeSection checks it after all reads,
        /// so the read still finishes, but its result is marked cancelled and is not drawn. The
        /// cancel timer then waits for m_workingBWDict to empty before hiding the panel, and the
        /// spinner runs backward in the meantime.
        /// </summary>
        void OnBtnCancelLoadingClick(object sender, EventArgs e)
        {
            this.bwModeSection.CancelAsync();
            this.LoadingCancelBtn.Enabled = false;

            this.loadingLabel.Text = "正在取消，并显示上一次打开的数据.";
            this.loadingLabel.ForeColor = Color.DarkRed;
            this.loadingStatusLabel.ForeColor = Color.DarkRed;
            this.loadingProgressBar.MarqueeAnimationSpeed = 300;
            this.bwTryingCancelTimer.Start();
            updateLoadingTimer.Start();
        }

        /// <summary>
        /// Starts the queued request only when no load is tracked. Otherwise the start timer keeps
        /// ticking, every 100 ms as no Interval is set, until BgLoaderCompleted clears the
        /// dictionary.
        /// </summary>
        void TryStartBWWorking()
        {
            if (m_workingBWDict.Count == 0)
            {
                bwModeSection.RunWorkerAsync(m_bwParamModeSection);
                m_workingBWDict.Clear();
                m_workingBWDict.Add(bwModeSection, m_bwParamModeSection);

                bwTryingStartTimer.Stop();
                updateLoadingTimer.Start();
                if (ViewStateChangedEvent != null)
                {
                    ViewStateChangedEvent(true);
                }
            }
        }

        void OnTryingStartTick(object sender, EventArgs e)
        {
            TryStartBWWorking();
        }

        /// <summary>
        /// Finishes a cancel on the UI side once BgLoaderCompleted has dropped the cancelled load.
        /// BgLoaderCompleted leaves the panel up for a cancelled load, so this is where the panel
        /// is hidden and the reload button is enabled again.
        /// </summary>
        void OnTryingCancelTick(object sender, EventArgs e)
        {
            if (m_workingBWDict.Count == 0)
            {
                this.bwTryingCancelTimer.Stop();
                this.updateLoadingTimer.Stop();

                this.LoadingDataPanel.Visible = false;
                btnReload.Enabled = true;
                m_itemCtrlMgr.ReLayout();
                
                if (ViewStateChangedEvent != null)
                {
                    ViewStateChangedEvent(false);
                }

            }
        }

        /// <summary>
        /// Shows spinner frames 0→1→2→3 while loading and 3→2→1→0 while a cancel is pending. The
        /// index is wrapped at the start of each tick, because the post-increment or post-decrement
        /// can leave it at 4 or -1.
        /// </summary>
        void OnUpdateLoadingTick(object sender, EventArgs e)
        {
            if (m_loadingStatusIdx >= m_loadingAniString.Length)
            {
                m_loadingStatusIdx = 0;
            }
            else if (m_loadingStatusIdx < 0)
            {
                m_loadingStatusIdx = m_loadingAniString.Length - 1;
            }
            if (bwTryingCancelTimer.Enabled)
            {
                this.loadingStatusLabel.Text = m_loadingAniString[m_loadingStatusIdx--];
            }
            else
                this.loadingStatusLabel.Text = m_loadingAniString[m_loadingStatusIdx++];
        }



        /// <summary>
        /// Runs on the worker thread and touches no controls. Every layer takes the request's
        /// start, end, interval and forecast, but keeps its own element folder and level, and then
        /// its provider reads the data. Drawing happens later, in BgLoaderCompleted.
        /// </summary>
        void BwLoadModeSection(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker p_Worker = sender as BackgroundWorker;
            BgWorkParamSection param = e.Argument as BgWorkParamSection;

            if (null != param)
            {
                LayerState state = param.modeTypeInfo.stateInfo;
                ModeTypeInfo mbi = param.modeTypeInfo;

                for (int i = 0; i < mbi.LayerCount(); i++)
                {
                    LayerState ns = mbi.Layer(i).layerInfo;
                    ns.stDT = state.stDT;
                    ns.endDT = state.endDT;
                    ns.nInterval = state.nInterval;
                    ns.nForecast = state.nForecast;
                    mbi.Layer(i).sectionDataProvider.ReadData(ns.elementInfo.fullDir, ns.stDT, ns.endDT, ns.nInterval, ns.nForecast, ns.elementInfo.level);
                }
            }

            // BgLoaderCompleted takes the request from m_workingBWDict rather than from e.Result,
            // which cannot be read after a cancel.
            e.Result = param;

            if (p_Worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread. A failed read is shown first. Redraws only when every tracked load
        /// is done and none was cancelled; a cancelled load keeps the chart from before.
        /// </summary>
        void BgLoaderCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker p_Worker = sender as BackgroundWorker;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            if (m_workingBWDict.ContainsKey(p_Worker))
            {
                m_workingBWDict[p_Worker].isDone = true;
                m_workingBWDict[p_Worker].isCanceled = e.Cancelled;
            }

            // With the one tracked worker this reduces to its own flags; the loops add up any
            // number of tracked loads.
            bool bAllDone = true;
            bool bIsCanceled = false;
            foreach (KeyValuePair<BackgroundWorker, BgWorkParamSection> kv in m_workingBWDict)
            {
                bAllDone = bAllDone && kv.Value.isDone;
                bIsCanceled = bIsCanceled || kv.Value.isCanceled;
            }
            if (bAllDone)
            {
                if (!bIsCanceled)
                {
                    this.LoadingDataPanel.Visible = false;
                    btnReload.Enabled = true;

                    foreach (KeyValuePair<BackgroundWorker, BgWorkParamSection> kv in m_workingBWDict)
                    {
                        UpdateSectionData(kv.Value.modeTypeInfo);
                    }
                }
                // Clearing lets TryStartBWWorking start a queued request, and lets
                // OnTryingCancelTick close the panel after a cancel.
                m_workingBWDict.Clear();
                if (ViewStateChangedEvent != null)
                {
                    ViewStateChangedEvent(false);
                }
            }
        }

        /// <summary>
        /// Snaps down to the latest of 02, 08, 14 and 20 at or before the hour, dropping minutes.
        /// Hours 0 and 1 go to 20:00 of the previous day: 13:45 gives 08:00 and 01:30 gives 20:00
        /// the day before.
        /// </summary>
        DateTime GetNearestLowerTime(DateTime dt)
        {
            if (dt.Hour >= 20)
                return new DateTime(dt.Year, dt.Month, dt.Day, 20, 0, 0);
            else if (dt.Hour >= 14)
                return new DateTime(dt.Year, dt.Month, dt.Day, 14, 0, 0);
            else if (dt.Hour >= 8)
                return new DateTime(dt.Year, dt.Month, dt.Day, 08, 0, 0);
            else if (dt.Hour >= 2)
                return new DateTime(dt.Year, dt.Month, dt.Day, 02, 0, 0);
            else if (dt.Hour >= 0)
                return dt.Date.AddDays(-1).AddHours(20);
            else
                return dt;
        }

        /// <summary>
        /// Snaps up to 02, 08, 14 or 20 by comparing the hour only, so minutes are ignored. 09:00
        /// gives 14:00, 14:30 gives 14:00, and 21:00 gives 02:00 on the next day.
        /// </summary>
        DateTime GetNearestUpperTime(DateTime dt)
        {
            if (dt.Hour <= 2)
                return new DateTime(dt.Year, dt.Month, dt.Day, 02, 0, 0);
            else if (dt.Hour <= 8)
                return new DateTime(dt.Year, dt.Month, dt.Day, 08, 0, 0);
            else if (dt.Hour <= 14)
                return new DateTime(dt.Year, dt.Month, dt.Day, 14, 0, 0);
            else if (dt.Hour <= 20)
                return new DateTime(dt.Year, dt.Month, dt.Day, 20, 0, 0);
            else if (dt.Hour <= 24)
                return dt.Date.AddDays(1).AddHours(2);
            else
                return dt;
        }

        /// <summary>
        /// Toggles drawing, updates the icon and tooltip, then tells the host through
        /// DrawingSwitchedEvent.
        /// </summary>
        void btnDrawMode_Click(object sender, EventArgs e)
        {
            IsDrawingEnabled = !IsDrawingEnabled;
            UpdateDrawingBtnStatus();
            if (DrawingSwitchedEvent != null)
            {
                DrawingSwitchedEvent(IsDrawingEnabled);
            }
        }

        void UpdateDrawingBtnStatus()
        {
            this.btnDrawMode.Image = MSIconResHelper.GetResIcon(IsDrawingEnabled ? StrDrawingEnabledImage : StrDrawingDisabledImage);
            this.toolBarItemTip.SetToolTip(this.btnDrawMode, IsDrawingEnabled ? "正在绘制，单击右键取消..." : "已结束绘制，按下重新开始...");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Centres the loading panel. At 770 by 470 with the 322 by 52 panel this gives (224, 209),
        /// the designer's position.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.LoadingDataPanel.Location = new Point(this.Width / 2 - this. LoadingDataPanel.Width / 2, 
                                                       this.Height / 2 - this.LoadingDataPanel.Height / 2);
        }

        /// <summary>
        /// Lets the host end drawing, with the same icon update and event as the button.
        /// </summary>
        public void EndDrawingMode()
        {
            IsDrawingEnabled = false;
            UpdateDrawingBtnStatus();
            if (DrawingSwitchedEvent != null)
            {
                DrawingSwitchedEvent(IsDrawingEnabled);
            }
        }

        /// <summary>
        /// Takes points from the host: two for line sections and one for the point section. Only
        /// the visible panel's boxes are filled; then the section is redrawn from loaded data with
        /// the new points.
        /// </summary>
        public void UpdateDrawingPoints(PointF[] pts)
        {
            if (panelLine.Visible)
            {
                txtStartptlon.Text = pts[0].X.ToString();
                txtStartptlat.Text = pts[0].Y.ToString();
                txtEndptlon.Text = pts[1].X.ToString();
                txtEndptlat.Text = pts[1].Y.ToString();
            }
            else if (panelSpaceVertical.Visible)
            {
                txtSVStartptlon.Text = pts[0].X.ToString();
                txtSVStartptlat.Text = pts[0].Y.ToString();
                txtSVEndptlon.Text = pts[1].X.ToString();
                txtSVEndptlat.Text = pts[1].Y.ToString();
            }
            else
            {
                txtLongitudePoint.Text = pts[0].X.ToString();
                txtLatitudePoint.Text = pts[0].Y.ToString();
            }

            CurModeBasicInfo.pts = pts;
            UpdateSectionData(CurModeBasicInfo);
        }

        /// <summary>
        /// Marks a chosen point of the section line on the chart without reloading.
        /// </summary>
        public void UpdateSelectPoint(int sellineIdx, PointF selPt)
        {
            UpdateSectionHightLightLines(CurModeBasicInfo, sellineIdx, selPt);
        }



        int CanvasXIndent
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Share of the axis spread that GetModeSectionLabels adds below and above the data, 5 %.
        /// </summary>
        float BtmTopSpacePct
        {
            get
            {
                return 0.05f;
            }
        }
        
        /// <summary>
        /// Draws one marker line for a point chosen on the section line. The point's share of the
        /// line length is measured from the end named by GetSampleLineDir. It becomes a Y position
        /// for time-horizontal sections and an X position for space-vertical ones. Time-vertical
        /// sections only lose their old markers.
        /// </summary>
        void UpdateSectionHightLightLines(ModeTypeInfo modeTypeInfo, int sellineIdx, PointF selPt)
        {
            if (modeTypeInfo == null)
                return;
            if (modeTypeInfo.pts == null)
                return;
            if (modeTypeInfo.pts.Length < 2)
                return;
            if (modeTypeInfo.LayerCount() == 0)
                return;

            modeTypeInfo.dataGraph.HighLightLabelX = null;
            modeTypeInfo.dataGraph.HighLightLabelY = null;
            bool bNoData = true;
            foreach(ItemSubDataBase data in modeTypeInfo.dataGraph.SubDataList)
            {
                ItemDataSubGraphics grap = data as ItemDataSubGraphics;
                if (grap != null && grap.DataPoints != null && grap.DataPoints.Length > 0)
                {
                    bNoData = false;
                    break;
                }
            }
            if (bNoData)
            {
                modeTypeInfo.gCtrl.ReLayout();
                return;
            }

            float[] ju;
            string[] juVal;
            float[] yju;
            string[] yjuVal;
            modeTypeInfo.Layer(0).sectionDataProvider.GetLabels(out ju, out juVal, out yju, out yjuVal);
            int nTimeEdgeDir = modeTypeInfo.Layer(0).sectionDataProvider.GetSampleLineDir();

            RectangleF projToRect = new RectangleF();
            bool b = GetMsProjRect(ju, yju, ref projToRect);
            if (!b)
            {
                modeTypeInfo.gCtrl.ReLayout();
                return;
            }
            if (modeTypeInfo.modeType == EModeType.eTime)
            {
                // For a line from (100,30) to (110,30), point (104,30) and direction 0, the share
                // is 0.4; with a rect 20 high at Y 0 the marker sits at 8.
                float disScale = nTimeEdgeDir == 0
                                 ? LineDisScale(modeTypeInfo.pts[0], modeTypeInfo.pts[1], selPt)
                                 : LineDisScale(modeTypeInfo.pts[1], modeTypeInfo.pts[0], selPt);

                float val = disScale * projToRect.Height + projToRect.Y;
                List<SHighLightLine> lstHighLightLable = new List<SHighLightLine>();
                string label = "("+ selPt.X.ToString("F02") + "," + selPt.Y.ToString("F02") + ")";
                lstHighLightLable.Add(new SHighLightLine(val, label, System.Drawing.Drawing2D.DashStyle.Solid, Color.FromArgb(200, Color.DarkRed), 1.0f));
                modeTypeInfo.dataGraph.HighLightLabelY = lstHighLightLable.ToArray();
                modeTypeInfo.gCtrl.ReLayout();
            }
            else if (modeTypeInfo.modeType == EModeType.eSpaceVertical)
            {
                float disScale = nTimeEdgeDir == 0
                 ? LineDisScale(modeTypeInfo.pts[0], modeTypeInfo.pts[1], selPt)
                 : LineDisScale(modeTypeInfo.pts[1], modeTypeInfo.pts[0], selPt);

                float val = disScale * projToRect.Width + projToRect.X;
                List<SHighLightLine> lstHighLightLable = new List<SHighLightLine>();
                string label = "(" + selPt.X.ToString("F02") + "," + selPt.Y.ToString("F02") + ")";
                lstHighLightLable.Add(new SHighLightLine(val, label, System.Drawing.Drawing2D.DashStyle.Solid, Color.FromArgb(200, Color.DarkRed), 1.0f));
                modeTypeInfo.dataGraph.HighLightLabelX = lstHighLightLable.ToArray();
                modeTypeInfo.gCtrl.ReLayout();
            }
        }

        /// <summary>
        /// Rebuilds every layer's drawing from data already loaded, without reading again. Contour
        /// layers use the user range stored in _layerIsoRanges for their index if there is one,
        /// otherwise the adapter picks a range, which is written back to the layer so the property
        /// dialog shows it next time.
        /// </summary>
        void UpdateSectionData(ModeTypeInfo modeTypeInfo)
        {
            // These carry a range the adapter picked during a pending refresh, so that it can be
            // written back into _layerIsoRanges for the layer that produced it.
            string refreshedRange = "";
            int refreshedLayerIdx = 0;
            bool bRangeRefreshed = false;

            if (modeTypeInfo == null)
                return;
            if (modeTypeInfo.pts == null)
                return;
            if (modeTypeInfo.LayerCount() == 0)
                return;

            // Layers are rebuilt in list order. The _Iso* fields and both dictionaries carry
            // values from one layer to the next, so the last contour layer's range is what remains
            // afterwards.
            for (int i = 0; i < modeTypeInfo.LayerCount(); i++)
            {
                ModeLayer layer = modeTypeInfo.Layer(i);
                // Every provider gets the mode's current points before its sub data is
                // regenerated.
                layer.sectionDataProvider.SetGlobalPts(modeTypeInfo.pts);

                bool bIsSpace = false;//在时间垂直剖面和空间垂直剖面中，判断为true
                if (modeTypeInfo.modeType == EModeType.eTimeVertical || modeTypeInfo.modeType == EModeType.eSpaceVertical)
                    bIsSpace = true;

                bool bRvsTimeAxis = modeTypeInfo.reversTimeX;//翻转图形以后，时间从右向左递减

                layer.graphSubData.Clear();
                layer.graphSubData.AdditionalInfo = null;

                modeTypeInfo.dataGraph.HighLightLabelX = null;
                modeTypeInfo.dataGraph.HighLightLabelY = null;
                float[] ju;
                string[] juVal;
                float[] yju;
                string[] yjuVal;
                // Axis steps come from the first layer for every layer, so all layers share one
                // projection rect. Without steps nothing is drawn for the layer.
                modeTypeInfo.Layer(0).sectionDataProvider.GetLabels(out ju, out juVal, out yju, out yjuVal);
                RectangleF projToRect = new RectangleF();
                bool bProj = GetMsProjRect(ju, yju, ref projToRect);

                //判断List是否大于0并且data值是不是已知的
                bool bLayerRangeFound = false;
                bool bRangePicked = false;
                if (bProj)
                {
                    EElementShowType showType = layer.layerInfo.elementInfo.showType;
                    if (showType == EElementShowType.eIsoLine || showType == EElementShowType.eSplash)
                    {
                        float fIsoSpacing = 1.0f;
                        // When any user range is stored, the loop looks for this layer's index. A
                        // layer without one leaves both flags false and falls through to the
                        // adapter-picked block below.
                        if (_layerIsoRanges.Count > 0)
                        {
                            foreach (KeyValuePair<int, string> kv in _layerIsoRanges)
                            {
                                if (i == kv.Key)
                                {
                                    string sIsoStEndInterval = kv.Value;
                                    string[] arrayIsoStEndInterval = sIsoStEndInterval.Split(';');
                                    _IsoStartVal = float.Parse(arrayIsoStEndInterval[0]);
                                    _IsoEndVal = float.Parse(arrayIsoStEndInterval[1]);
                                    _IsoInterval = float.Parse(arrayIsoStEndInterval[2]);
                                    // A pending refresh ignores the stored range once: the adapter
                                    // picks a new range, and bRefresh is cleared, so later layers
                                    // in this pass use their stored ranges. The picked range is
                                    // remembered so it can replace this layer's stored entry after
                                    // the loop body.
                                    if (modeTypeInfo.stateInfo.elementInfo.bRefresh == false)
                                    {
                                        ModeSectionNDAdapter.AdaptMSIsoLineToNData(layer.graphSubData, layer.layerInfo.stDT, layer.sectionDataProvider,
                                                                                   projToRect, layer.layerInfo.elementInfo.labelColor, layer.layerInfo.elementInfo.labelShadowed,
                                                                                    showType == EElementShowType.eSplash, bIsSpace, bRvsTimeAxis,
                                                                                    _IsoStartVal, _IsoEndVal, _IsoInterval, fIsoSpacing);
                                    }
                                    else
                                    {
                                        ModeSectionNDAdapter.AdaptMSIsoLineToNData(layer.graphSubData, layer.layerInfo.stDT, layer.sectionDataProvider,
                                                                           projToRect, layer.layerInfo.elementInfo.labelColor, layer.layerInfo.elementInfo.labelShadowed,
                                                                           showType == EElementShowType.eSplash, bIsSpace, bRvsTimeAxis,
                                                                           -1, -1, -1, fIsoSpacing);
                                        modeTypeInfo.stateInfo.elementInfo.bRefresh = false;
                                        _IsoStartVal = ModeSectionNDAdapter.IsoStartVal;
                                        _IsoEndVal = ModeSectionNDAdapter.IsoEndVal;
                                        _IsoInterval = ModeSectionNDAdapter.IsoInterval;
                                        refreshedRange = _IsoStartVal.ToString() + ";" + _IsoEndVal.ToString() + ";" + _IsoInterval.ToString();//将状态都改变
                                        refreshedLayerIdx = i;
                                        bRangeRefreshed = true;
                                    }

                                    string usedRange = _IsoStartVal.ToString() + ";" + _IsoEndVal.ToString() + ";" + _IsoInterval.ToString();
                                    // bRefresh is false here in both branches, so the entry under
                                    // i + 1 and the layer's isoInterval change only when that key
                                    // already exists.
                                    if (_usedIsoRanges.ContainsKey(i + 1) || modeTypeInfo.stateInfo.elementInfo.bRefresh == true)
                                    {
                                        _usedIsoRanges.Remove(i + 1);
                                        _usedIsoRanges.Add(i + 1, usedRange);
                                        layer.layerInfo.elementInfo.isoInterval = usedRange;//获取图层数据IsoInterval
                                    }

                                    bLayerRangeFound = true;
                                }
                            }
                        }
                        else
                        {
                            // No user ranges at all, so the adapter picks the range from the data.
                            ModeSectionNDAdapter.AdaptMSIsoLineToNData(layer.graphSubData, layer.layerInfo.stDT, layer.sectionDataProvider, projToRect, layer.layerInfo.elementInfo.labelColor,
                                                                    layer.layerInfo.elementInfo.labelShadowed, showType == EElementShowType.eSplash, bIsSpace, bRvsTimeAxis
                                                                    , -1, -1, -1, fIsoSpacing);
                            bRangePicked = true;
                            _IsoStartVal = ModeSectionNDAdapter.IsoStartVal;
                            _IsoEndVal = ModeSectionNDAdapter.IsoEndVal;
                            _IsoInterval = ModeSectionNDAdapter.IsoInterval;

                            string usedRange = _IsoStartVal.ToString() + ";" + _IsoEndVal.ToString() + ";" + _IsoInterval.ToString();
                            // The picked range is saved under key LayerCount. Without a pending
                            // refresh, this happens only for the last layer and only while the key
                            // is absent; with one, each layer writes and the last write wins. It
                            // is also copied to the layer and the mode state so the property
                            // dialog opens on it.
                            if ((_usedIsoRanges.ContainsKey(modeTypeInfo.LayerCount()) == false && modeTypeInfo.LayerCount() - 1 == i) || modeTypeInfo.stateInfo.elementInfo.bRefresh == true)
                            {
                                if (_usedIsoRanges.ContainsKey(modeTypeInfo.LayerCount()) == true)
                                {
                                    _usedIsoRanges.Remove(modeTypeInfo.LayerCount());
                                }
                                _usedIsoRanges.Add(modeTypeInfo.LayerCount(), usedRange);

                                //为了再次打开图像，双击的时候能够获取上次编辑的数据
                                layer.layerInfo.elementInfo.isoInterval = usedRange;
                                modeTypeInfo.stateInfo.elementInfo.isoInterval = layer.layerInfo.elementInfo.isoInterval;
                            }
                        }

                        // Reached when user ranges exist only for other layers; the adapter picks
                        // this layer's range, which is saved as in the branch above.
                        if (bLayerRangeFound == false && bRangePicked == false)
                        {
                            ModeSectionNDAdapter.AdaptMSIsoLineToNData(layer.graphSubData, layer.layerInfo.stDT, layer.sectionDataProvider, projToRect, layer.layerInfo.elementInfo.labelColor,
                                                                    layer.layerInfo.elementInfo.labelShadowed, showType == EElementShowType.eSplash, bIsSpace, bRvsTimeAxis
                                                                    , -1, -1, -1, fIsoSpacing);
                            _IsoStartVal = ModeSectionNDAdapter.IsoStartVal;
                            _IsoEndVal = ModeSectionNDAdapter.IsoEndVal;
                            _IsoInterval = ModeSectionNDAdapter.IsoInterval;

                            string usedRange = _IsoStartVal.ToString() + ";" + _IsoEndVal.ToString() + ";" + _IsoInterval.ToString();
                            if ((_usedIsoRanges.ContainsKey(modeTypeInfo.LayerCount()) == false && modeTypeInfo.LayerCount() - 1 == i) || modeTypeInfo.stateInfo.elementInfo.bRefresh == true)
                            {
                                _usedIsoRanges.Remove(modeTypeInfo.LayerCount());
                                _usedIsoRanges.Add(modeTypeInfo.LayerCount(), usedRange);

                                //为了再次打开图像，双击的时候能够获取上次编辑的数据
                                layer.layerInfo.elementInfo.isoInterval = usedRange;
                                modeTypeInfo.stateInfo.elementInfo.isoInterval = layer.layerInfo.elementInfo.isoInterval;
                            }
                        }
                    }
                    else if (showType == EElementShowType.eWind || showType == EElementShowType.eWindSpeedy || showType == EElementShowType.eWindStream || showType == EElementShowType.eWindVane)
                    {
                        // Only eWindVane is drawn as barbs. eWind, eWindSpeedy and eWindStream all
                        // use arrows in the layer's element color.
                        ESymbolType wsstyle = ESymbolType.eWindArrow;

                        if (showType == EElementShowType.eWindVane)
                            wsstyle = ESymbolType.eWindBarb;

                        ModeSectionNDAdapter.AdaptMSWindToNData(layer.graphSubData, layer.layerInfo.stDT, layer.sectionDataProvider, projToRect, layer.layerInfo.elementInfo.color, wsstyle, bIsSpace, bRvsTimeAxis);
                    }
                }

                // Writes the refreshed range back as the layer's user range, so the next plain
                // redraw keeps it. Both checks are needed: refreshedLayerIdx defaults to 0, and
                // only bRangeRefreshed shows that a refresh happened in this pass.
                if(_layerIsoRanges.ContainsKey(refreshedLayerIdx))
                {
                    if(bRangeRefreshed == true)
                    {
                        _layerIsoRanges.Remove(refreshedLayerIdx);
                        _layerIsoRanges.Add(refreshedLayerIdx, refreshedRange);
                        bRangeRefreshed = false;
                    }
                }
            }



            ShowModeSectionData(modeTypeInfo);
        }

        /// <summary>
        /// Rebuilds the chart from scratch: a fixed 35-pixel title row, then the mode's graph
        /// control with axes from the first layer's label steps. The three section types differ
        /// only in axis titles, the Y title offset, and whether the Y axis is reversed, which it is
        /// for both vertical types.
        /// </summary>
        void ShowModeSectionData(ModeTypeInfo modeTypeInfo)
        {
            if (modeTypeInfo == null)
                return;
            if (modeTypeInfo.pts == null)
                return;
            if (modeTypeInfo.LayerCount() == 0)
                return;

            m_itemCtrlMgr.Clear();

            ItemDataTitle itemDataTitle = new ItemDataTitle();
            itemDataTitle.SetTitle(modeTypeInfo.title, "", "", "", "");
            ItemCtrlTitle itemCtrlTitle = new ItemCtrlTitle();
            itemCtrlTitle.SetItemData(itemDataTitle);
            itemCtrlTitle.PreferredHeight = 35;
            itemCtrlTitle.PreferredHeightFixed = true;
            m_itemCtrlMgr.AddItemCtrl(itemCtrlTitle);

            //时间水平
            if (modeTypeInfo.modeType == EModeType.eTime)
            {
                Color gridColor = Color.Gray;

                float[] ju;
                string[] juVal;
                float[] yju;
                string[] yjuVal;
                modeTypeInfo.Layer(0).sectionDataProvider.GetLabels(out ju, out juVal, out yju, out yjuVal);

                float jumin = 0;
                float jumax = 0;
                float yjumin = 0;
                float yjumax = 0;

                // X labels follow reversTimeX; the Y labels keep data order. At most 10 X and 15 Y
                // labels are chosen.
                SLabel[] ajusl = GetModeSectionLabels(ju, juVal, ref jumin, ref jumax, BtmTopSpacePct, gridColor, 0, 8, 10, modeTypeInfo.reversTimeX);
                SLabel[] yjusl = GetModeSectionLabels(yju, yjuVal, ref yjumin, ref yjumax, BtmTopSpacePct, gridColor, 0, 12, 15, false);

                if (modeTypeInfo.LayerCount() > 0)
                {
                    // The dimension is the padded spread from GetModeSectionLabels: from -5 % to
                    // 105 % of the spread, with the data from 0 to the spread.
                    modeTypeInfo.dataGraph.SetDimension(jumin, jumax, yjumin, yjumax);
                    modeTypeInfo.dataGraph.StDateTime = modeTypeInfo.stateInfo.stDT;
                    modeTypeInfo.dataGraph.LabelX = ajusl;
                    modeTypeInfo.dataGraph.LabelY = yjusl;
                    modeTypeInfo.dataGraph.XTitle = "时间";
                    modeTypeInfo.dataGraph.YTitle = "经纬度";
                    modeTypeInfo.dataGraph.BlankLeft = 150;
                    modeTypeInfo.dataGraph.BlankRight = 20;
                    modeTypeInfo.dataGraph.AxisXHeight = 30;
                    modeTypeInfo.dataGraph.XTitleOffset = 16;
                    modeTypeInfo.dataGraph.YTitleOffset = 100;
                    modeTypeInfo.dataGraph.SelectionFillColor = Color.Gold;
                    modeTypeInfo.dataGraph.SelectionStrokeColor = Color.White;
                    modeTypeInfo.dataGraph.AxisXPos = ItemDataGraphics.EAxisXDspPos.eAxisXDspProportional;

                    if (modeTypeInfo.LayerCount() > 0)
                    {
                        modeTypeInfo.gCtrl.SetItemData(modeTypeInfo.dataGraph);
                        m_itemCtrlMgr.AddItemCtrl(modeTypeInfo.gCtrl);
                    }
                    else
                    {
                        modeTypeInfo.gCtrl.ClearItemData();
                    }
                }
            }
            else if (modeTypeInfo.modeType == EModeType.eTimeVertical)//时间垂直(从上到下数据一次递减)
            {
                Color gridColor = Color.Gray;

                float[] ju;
                string[] juVal;
                float[] yju;
                string[] yjuVal;
                modeTypeInfo.Layer(0).sectionDataProvider.GetLabels(out ju, out juVal, out yju, out yjuVal);

                float jumin = 0;
                float jumax = 0;
                float yjumin = 0;
                float yjumax = 0;

                SLabel[] ajusl = GetModeSectionLabels(ju, juVal, ref jumin, ref jumax, BtmTopSpacePct, gridColor, 0, 8, 10,modeTypeInfo.reversTimeX);
                // Reversing places the last step's position at 0, so the order of values along the
                // Y axis flips.
                SLabel[] yjusl = GetModeSectionLabels(yju, yjuVal, ref yjumin, ref yjumax, BtmTopSpacePct, gridColor, 0, 12, 15, true);//y轴上标记纬度点显示递减

                if (modeTypeInfo.LayerCount() > 0)
                {
                    modeTypeInfo.dataGraph.SetDimension(jumin, jumax, yjumin, yjumax);
                    modeTypeInfo.dataGraph.StDateTime = modeTypeInfo.stateInfo.stDT;
                    modeTypeInfo.dataGraph.LabelX = ajusl;
                    modeTypeInfo.dataGraph.LabelY = yjusl;
                    modeTypeInfo.dataGraph.XTitle = "时间";
                    modeTypeInfo.dataGraph.YTitle = "气压 (hpa)";
                    modeTypeInfo.dataGraph.BlankLeft = 150;
                    modeTypeInfo.dataGraph.BlankRight = 20;
                    modeTypeInfo.dataGraph.AxisXHeight = 30;
                    modeTypeInfo.dataGraph.XTitleOffset = 16;
                    modeTypeInfo.dataGraph.YTitleOffset = 50;
                    modeTypeInfo.dataGraph.SelectionFillColor = Color.Gold;
                    modeTypeInfo.dataGraph.SelectionStrokeColor = Color.White;
                    modeTypeInfo.dataGraph.AxisXPos = ItemDataGraphics.EAxisXDspPos.eAxisXDspProportional;

                    if (modeTypeInfo.LayerCount() > 0)
                    {
                        modeTypeInfo.gCtrl.SetItemData(modeTypeInfo.dataGraph);
                        m_itemCtrlMgr.AddItemCtrl(modeTypeInfo.gCtrl);
                    }
                    else
                    {
                        modeTypeInfo.gCtrl.ClearItemData();
                    }
                }
            }
            else if (modeTypeInfo.modeType == EModeType.eSpaceVertical)//空间垂直
            {
                Color gridColor = Color.Gray;

                float[] ju;
                string[] juVal;
                float[] yju;
                string[] yjuVal;
                modeTypeInfo.Layer(0).sectionDataProvider.GetLabels(out ju, out juVal, out yju, out yjuVal);

                float jumin = 0;
                float jumax = 0;
                float yjumin = 0;
                float yjumax = 0;

                SLabel[] ajusl = GetModeSectionLabels(ju, juVal, ref jumin, ref jumax, BtmTopSpacePct, gridColor, 0, 8, 10,modeTypeInfo.reversTimeX);
                SLabel[] yjusl = GetModeSectionLabels(yju, yjuVal, ref yjumin, ref yjumax, BtmTopSpacePct, gridColor, 0, 12, 15, true);//y轴上标记纬度点显示递减

                if (modeTypeInfo.LayerCount() > 0)
                {
                    modeTypeInfo.dataGraph.SetDimension(jumin, jumax, yjumin, yjumax);
                    modeTypeInfo.dataGraph.StDateTime = modeTypeInfo.stateInfo.stDT;
                    modeTypeInfo.dataGraph.LabelX = ajusl;
                    modeTypeInfo.dataGraph.LabelY = yjusl;
                    modeTypeInfo.dataGraph.XTitle = "经纬度";
                    modeTypeInfo.dataGraph.YTitle = "气压 (hpa)";
                    modeTypeInfo.dataGraph.BlankLeft = 150;
                    modeTypeInfo.dataGraph.BlankRight = 20;
                    modeTypeInfo.dataGraph.AxisXHeight = 30;
                    modeTypeInfo.dataGraph.XTitleOffset = 16;
                    modeTypeInfo.dataGraph.YTitleOffset = 50;
                    modeTypeInfo.dataGraph.SelectionFillColor = Color.Gold;
                    modeTypeInfo.dataGraph.SelectionStrokeColor = Color.White;
                    modeTypeInfo.dataGraph.AxisXPos = ItemDataGraphics.EAxisXDspPos.eAxisXDspProportional;

                    if (modeTypeInfo.LayerCount() > 0)
                    {
                        modeTypeInfo.gCtrl.SetItemData(modeTypeInfo.dataGraph);
                        m_itemCtrlMgr.AddItemCtrl(modeTypeInfo.gCtrl);
                    }
                    else
                    {
                        modeTypeInfo.gCtrl.ClearItemData();
                    }
                }
            }

            this.m_itemCtrlMgr.ReLayout();
        }

        /// <summary>
        /// Gives a rect at 0,0 whose size is the spread of the X and Y positions the steps add up
        /// to (the first step is ignored), e.g. X steps {0, 3, 5} (positions 0, 3, 8) and Y steps
        /// {0, 5} give 8 by 5. Returns false for null or empty input so callers skip drawing.
        /// </summary>
        bool GetMsProjRect(float[] xju, float[] yju, ref RectangleF projToRect)
        {
            if (xju == null || yju == null)
                return false;
            if (xju.Length < 1 || yju.Length < 1)
                return false;
      
            float ymin = 0, ymax = 0;
            float juMin = 0, juMax = 0;
            ModeSectionNDHelper.GetMinMax(xju, ref juMin, ref juMax);
            ModeSectionNDHelper.GetMinMax(yju, ref ymin, ref ymax);

            projToRect = new RectangleF(0, 0, juMax - juMin, ymax - ymin);
            return true;
        }

        //ju为经纬度值，juValue显示实际文本
        SLabel[] GetModeSectionLabels(float[] ju, string[] juValue, ref float min, ref float max, float btmTopSpacePct, Color labelColor, float angle, int minCount, int maxCount, bool bRvsY)
        {
            if (ju == null || juValue == null)
                return null;
            if (ju.Length < 1)
                return null;

            // min and max get the spread GetMinMax reports, padded by btmTopSpacePct on both
            // sides: a spread of 8 with 0.05 gives -0.4 to 8.4.
            float min1 = 0, max1 = 0;
            ModeSectionNDHelper.GetMinMax(ju, ref min1, ref max1);
            float diff = max1 - min1;
            float extDiff = diff * btmTopSpacePct;
            min = -extDiff;
            max = diff + extDiff;

            int nCnt = ju.Length;
            List<int> lstLabelIdx = new List<int>();
            // All samples are labeled up to maxCount. With one or two more than maxCount, the
            // first and last are dropped. Beyond that, every (nCnt / maxCount + 1)-th sample from
            // the first is labeled. With maxCount 10, 12 samples give indices 1..10 and 25 samples
            // give 0, 3, ..., 24.
            if (nCnt <= maxCount)
            {
                for (int i = 0; i < nCnt; i++)
                {
                    lstLabelIdx.Add(i);
                }
            }
            else if (nCnt - 2 <= maxCount)
            {
                for (int i = 1; i < nCnt - 1; i++)
                {
                    lstLabelIdx.Add(i);
                }
            }
            else
            {
                int iDelt = (nCnt / maxCount + 1);
                for (int i = 0; i < nCnt; i += iDelt)
                {
                    lstLabelIdx.Add(i);
                }
            }

            float[] accml = new float[ju.Length];
            // acc starts at -ju[0], so accml[0] is 0 and the first step never counts. Steps {0, 3,
            // 5} give positions {0, 3, 8}, and reversed {8, 5, 0}.
            float acc = 0 - ju[0];
            for (int i = 0; i < nCnt; i++)
            {
                acc += ju[i];
                accml[i] = acc;
            }
            float rvsYEnd = accml[nCnt - 1];
            List<SLabel> lstSLables = new List<SLabel>();
            for (int i = 0; i < lstLabelIdx.Count; i++)
            {
                int idx = lstLabelIdx[i];
                float d = accml[idx];
                if (bRvsY)
                {
                    d = rvsYEnd - accml[idx];
                }
                lstSLables.Add(new SLabel(d, juValue[idx], labelColor,false, 0, angle));
            }
            return lstSLables.ToArray();
        }

        SLabel[] GetValueDisplayParamForMC11Only(RectangleF valueRect, float[] yjus, float btmTopSpacePct, ref float minY, ref float maxY, int segCount, Color gridColor)
        {
            if (yjus == null)
                return null;
            if (yjus.Length != 12)
                return null;

            float space = valueRect.Height * btmTopSpacePct;
            minY = valueRect.Y - space;
            maxY = valueRect.Y + valueRect.Height + space;

            float totalHeight = valueRect.Height;
            float totalDis = 0;
            foreach (var f in yjus)
            {
                totalDis += f;
            }
            float curDisplay = 0;
            float curAccDis = 0;

            List<SLabel> lstGridLabels = new List<SLabel>();

            curAccDis += yjus[0];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "100", gridColor));
            curAccDis += yjus[1];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "150", gridColor));
            curAccDis += yjus[2];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "200", gridColor));
            curAccDis += yjus[3];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "250", gridColor));
            curAccDis += yjus[4];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "300", gridColor));
            curAccDis += yjus[5];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "400", gridColor));
            curAccDis += yjus[6];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "500", gridColor));
            curAccDis += yjus[7];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "600", gridColor));
            curAccDis += yjus[8];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "700", gridColor));
            curAccDis += yjus[9];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "850", gridColor));
            curAccDis += yjus[10];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "925", gridColor));
            curAccDis += yjus[11];
            curDisplay = (totalDis - curAccDis) / totalDis * totalHeight + valueRect.Y;
            lstGridLabels.Add(new SLabel(curDisplay, "1000", gridColor));

            return lstGridLabels.ToArray();


        }

        /// <summary>
        /// Returns the straight distance of ptOnLine from lineSt as a fraction of the line length,
        /// not a projection onto the line. A start of (0,0), an end of (10,0) and a point at (4,0)
        /// give 0.4.
        /// </summary>
        float LineDisScale(PointF lineSt, PointF lineEnd, PointF ptOnLine)
        {
            float dx = lineSt.X - lineEnd.X;
            float dy = lineSt.Y - lineEnd.Y;
            float lineDis = (float)Math.Sqrt(dx * dx + dy * dy);
            float ptOnLinedx = ptOnLine.X - lineSt.X;
            float ptOnLinedy = ptOnLine.Y - lineSt.Y;
            float dis = (float)Math.Sqrt(ptOnLinedx * ptOnLinedx + ptOnLinedy * ptOnLinedy);
            
            return dis / lineDis;
        }

        void OnBtnAdvConfig(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the chart manager's screenshot to the clipboard; nothing happens when it returns
        /// null.
        /// </summary>
        void OnBtnScreenShot(object sender, EventArgs e)
        {
            Bitmap bitmapShot = m_itemCtrlMgr.TakeScreenShot();
            if (bitmapShot != null)
            {
                Clipboard.SetImage(bitmapShot);
            }
        }

        /// <summary>
        /// Owner-draws each mode entry with its icon and name; the selected entry gets the
        /// highlight background, white text and a focus rectangle. Index -1, used when nothing is
        /// selected, is not a key of m_modeTypeDict, so nothing is drawn for it.
        /// </summary>
        void ModeType_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics grap = e.Graphics;
            if (m_modeTypeDict.ContainsKey(e.Index))
            {
                ModeTypeInfo layer = m_modeTypeDict[e.Index];
                string fontName = "宋体";
                float fontSize = 9;
                RectangleF rect = new RectangleF(e.Bounds.X + ModeTypeImgSize, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

                StringFormat labelStrF = new StringFormat();
                labelStrF.Alignment = StringAlignment.Near;
                labelStrF.LineAlignment = StringAlignment.Center;

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    using (Brush backbrush = new SolidBrush(SystemColors.Highlight))
                    {
                        grap.FillRectangle(backbrush, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    }

                    grap.DrawImage(MSIconResHelper.GetResIcon(layer.imgName), e.Bounds.X, e.Bounds.Y, ModeTypeImgSize, ModeTypeImgSize);
                    using (Font lableFont = new Font(fontName, fontSize))
                    {
                        using (Brush labelBrush = new SolidBrush(Color.White))
                        {
                            grap.DrawString(layer.name, lableFont, labelBrush, rect, labelStrF);
                        }
                    }
                    e.DrawFocusRectangle();
                }
                else
                {
                    using (Brush backbrush = new SolidBrush(Color.White))
                    {
                        grap.FillRectangle(backbrush, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    }
                    grap.DrawImage(MSIconResHelper.GetResIcon(layer.imgName), e.Bounds.X, e.Bounds.Y, ModeTypeImgSize, ModeTypeImgSize);
                    using (Font lableFont = new Font(fontName, fontSize))
                    {
                        using (Brush labelBrush = new SolidBrush(Color.Black))
                        {
                            grap.DrawString(layer.name, lableFont, labelBrush, rect, labelStrF);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each section type gets its own provider class; any other type gives null.
        /// </summary>
        ProfileSectionBase CreateMSDataProvider(EModeType modeType)
        {
            switch (modeType)
            {
                case EModeType.eTime:
                    return new TimeProfileSection();
                case EModeType.eTimeVertical:
                    return new VerTimeProfileSection();
                case EModeType.eSpaceVertical:
                    return new SpaceProfileSection();
            }
            return null;
        }

        /// <summary>
        /// Adds the selected element and level as a new layer of the current mode, after resetting
        /// the contour working values to -1. An element and level that are already present block
        /// the add. The toolbar first takes back the first layer's time settings, so all layers of
        /// a mode share one span, and then the whole mode is reloaded.
        /// </summary>
        void OnBtnAddData(object sender, EventArgs e)
        {
            _IsoStartVal = -1f;
            _IsoEndVal = -1f;
            _IsoInterval = -1f;

            bool bContained = false;
            LayerState state = CurLayerState;
            for (int i = 0; i < CurModeBasicInfo.LayerCount(); i++)
            {
                ModeLayer layer = CurModeBasicInfo.Layer(i);
                if (layer.layerInfo.elementInfo.name == state.elementInfo.name && layer.layerInfo.elementInfo.level == state.elementInfo.level)
                {
                    bContained = true;
                }
            }
            if (bContained)
                return;

            if (CurModeBasicInfo.LayerCount() > 0)
            {
                RestoreToolbarItems(CurModeBasicInfo.Layer(0).layerInfo);
            }

            bool bIsTimeProfile = CurModeBasicInfo.modeType == EModeType.eTime;

            CurModeBasicInfo.AddLayer(new ModeLayer(CurLayerState, CreateMSDataProvider(CurModeBasicInfo.modeType), bIsTimeProfile));

            ReloadData(false);
        }

        /// <summary>
        /// Sets the add button's state, icon and hint. It returns early until every combo has a
        /// valid selection, which is the case while the toolbar is being filled. A layer with the
        /// same sub-mode, element and level disables the button. Otherwise the history icon shows
        /// when the toolbar's times differ from the first layer's, because OnBtnAddData restores
        /// those times before adding.
        /// </summary>
        void UpdateAddBtnState()
        {
            if (this.cbLevelList.SelectedIndex < 0 || this.cbLevelList.SelectedIndex >= m_levelDict.Count)
                return;
            if (this.cbTimeInterval.SelectedIndex < 0 || this.cbTimeInterval.SelectedIndex >= m_timeIntervalDict.Count)
                return;
            if (this.cbSubModeList.SelectedIndex < 0 || this.cbSubModeList.SelectedIndex >= m_subModeDict.Count)
                return;
            if (this.cbElementList.SelectedIndex < 0 || this.cbElementList.SelectedIndex >= CurSubModeInfo.elements.Length)
                return;
            if (this.cbForecast.SelectedIndex < 0 || this.cbForecast.SelectedIndex >= m_forecastDict.Count)
                return;

            ElementInfo ei = CurElementInfo;

            bool bContained = false;
            for (int i = 0; i < CurModeBasicInfo.LayerCount(); i++)
            {
                ModeLayer layer = CurModeBasicInfo.Layer(i);
                if (layer.layerInfo.nSubModeIdx == cbSubModeList.SelectedIndex && layer.layerInfo.elementInfo.name == ei.name && layer.layerInfo.elementInfo.level == ei.level)
                {
                    bContained = true;
                }
            }
            if (bContained)
            {
                btnAdd.Enabled = false;
                toolBarItemTip.SetToolTip(btnAdd, "选择其他要素或层次后才能添加");
                return;
            }

            bool bUseHistoryTime = false;
            if (CurModeBasicInfo.LayerCount() > 0)
            {
                LayerState layerState = CurModeBasicInfo.Layer(0).layerInfo;
                LayerState CurState = CurLayerState;
                if (layerState.stDT != CurState.stDT || layerState.endDT != CurState.endDT ||
                     layerState.nInterval != CurState.nInterval || layerState.nForecast != CurState.nForecast)
                {
                    bUseHistoryTime = true;
                }
            }

            if (bUseHistoryTime)
            {
                btnAdd.Enabled = true;
                btnAdd.Image = MSIconResHelper.GetResIcon(this.StrAddHistoryTimeImage);
                toolBarItemTip.SetToolTip(btnAdd, "按照原来层的时间参数增加选定要素层");
            }
            else
            {
                btnAdd.Enabled = true;
                btnAdd.Image = MSIconResHelper.GetResIcon(this.StrAddCurrentTimeImage);
                toolBarItemTip.SetToolTip(btnAdd, "增加选定要素层");
            }
        }

        /// <summary>
        /// Flips the time axis of the current mode and redraws; UpdateSectionData passes the flag
        /// to the adapter and ShowModeSectionData to the X labels.
        /// </summary>
        void OnBtnRvsTimeX(object sender, EventArgs e)
        {
            CurModeBasicInfo.reversTimeX = !CurModeBasicInfo.reversTimeX;
            UpdateSectionData(CurModeBasicInfo);
        }

        /// <summary>
        /// Parses the four text boxes; when one holds no number nothing changes. The host is told the
        /// line before the section is redrawn from loaded data.
        /// </summary>
        private void butLine_Click(object sender, EventArgs e)
        {
            float n;
            if (!float.TryParse(txtStartptlon.Text.Trim(), out n) || !float.TryParse(txtStartptlat.Text.Trim(), out n)
                || !float.TryParse(txtEndptlon.Text.Trim(), out n) || !float.TryParse(txtEndptlat.Text.Trim(), out n))
                return;
            //重绘
            if (UpdateChartLonLatEvent != null)
            {
                UpdateChartLonLatEvent(Double.Parse(txtStartptlon.Text.Trim()), Double.Parse(txtStartptlat.Text.Trim()), Double.Parse(txtEndptlon.Text.Trim()), Double.Parse(txtEndptlat.Text.Trim()));
            }
            PointF[] pts = new PointF[2];
            pts[0].X = float.Parse(txtStartptlon.Text.Trim());
            pts[0].Y = float.Parse(txtStartptlat.Text.Trim());
            pts[1].X = float.Parse(txtEndptlon.Text.Trim());
            pts[1].Y = float.Parse(txtEndptlat.Text.Trim());
            CurModeBasicInfo.pts = pts;
            UpdateSectionData(CurModeBasicInfo);
        }

        /// <summary>
        /// Nothing changes unless both boxes hold numbers. The host gets the point followed by 0,
        /// 0, and the mode receives a one-element point array.
        /// </summary>
        private void butPoint_Click(object sender, EventArgs e)
        {
            float n;
            if (!float.TryParse(txtLongitudePoint.Text.Trim(), out n) || !float.TryParse(txtLatitudePoint.Text.Trim(), out n))
                return;
            //重绘
            if (UpdateChartLonLatEvent != null)
            {
                UpdateChartLonLatEvent(Double.Parse(txtLongitudePoint.Text.Trim()), Double.Parse(txtLatitudePoint.Text.Trim()), 0, 0);
            }
            PointF[] pts = new PointF[1];
            pts[0].X = float.Parse(txtLongitudePoint.Text.Trim());
            pts[0].Y = float.Parse(txtLatitudePoint.Text.Trim());
            CurModeBasicInfo.pts = pts;
            UpdateSectionData(CurModeBasicInfo);
        }

        /// <summary>
        /// Same flow as butLine_Click, using the space-vertical section's four boxes.
        /// </summary>
        private void butSpaceVertical_Click(object sender, EventArgs e)
        {
            float n;
            if (!float.TryParse(txtSVStartptlon.Text.Trim(), out n) || !float.TryParse(txtSVStartptlat.Text.Trim(), out n)
                || !float.TryParse(txtSVEndptlon.Text.Trim(), out n) || !float.TryParse(txtSVEndptlat.Text.Trim(), out n))
                return;
            //重绘
            if (UpdateChartLonLatEvent != null)
            {
                UpdateChartLonLatEvent(Double.Parse(txtSVStartptlon.Text.Trim()), Double.Parse(txtSVStartptlat.Text.Trim()), Double.Parse(txtSVEndptlon.Text.Trim()), Double.Parse(txtSVEndptlat.Text.Trim()));
            }
            PointF[] pts = new PointF[2];
            pts[0].X = float.Parse(txtSVStartptlon.Text.Trim());
            pts[0].Y = float.Parse(txtSVStartptlat.Text.Trim());
            pts[1].X = float.Parse(txtSVEndptlon.Text.Trim());
            pts[1].Y = float.Parse(txtSVEndptlat.Text.Trim());
            CurModeBasicInfo.pts = pts;
            UpdateSectionData(CurModeBasicInfo);
        }

        //清除字典的数据
        private void ClearDict()
        {
            foreach (KeyValuePair<int, string> kv in _usedIsoRanges)
            {
                _usedIsoRanges.Remove(kv.Key);
            }
            foreach (KeyValuePair<int, string> kv in _layerIsoRanges)
            {
                _layerIsoRanges.Remove(kv.Key);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("窗体关闭！");
        }


    }
}
