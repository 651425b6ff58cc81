/*
 * Hosts a Windows Forms chart control (Form1) inside a WPF UserControl and connects the two in
 * both directions. Events from Form1 (mode type, drawing switch, view fixing, load, section end
 * points) are copied onto the ModeSectionViewModel held in DataContext. Calls arriving through
 * IDrawBoxView and the mode-section view methods (refresh, drawing points, selected point, end of
 * drawing) are passed down to Form1. The render view assigns the view model right after
 * construction, and the handlers expect DataContext to hold a ModeSectionViewModel by the time
 * Form1 raises anything.
 */
using System;

using FocusSelectionChangedEventArgs = System.Windows.RoutedEventArgs;

using Micaps.Base;
using System.Windows;
using Micaps.Base.Gui;
using System.Windows.Interop;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Micaps.Base.ContentInterfaces;
using MicapsModeSection;
using NCharts;
using Micaps.Framework.Util;
using nwpProfiler;
using System.Drawing;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// Interaction logic for ModeSectionDrawBox.xaml
    /// </summary>
    public partial class ModeSectionDrawBox : System.Windows.Controls.UserControl, IDrawBoxView
    {
        #region fields
        /// <summary>
        /// Public so the hosting code can reach the embedded Windows Forms control directly.
        /// </summary>
        public Form1 customControl;
        private ModeSectionViewModel dataContext;
        #endregion
        /// <summary>
        /// Builds Form1 with its default settings, places it in mainContent and subscribes to its
        /// events before any of them can fire.
        /// </summary>
        public ModeSectionDrawBox(ISelfRenderable obj)
        {
            InitializeComponent();

            customControl = new MicapsModeSection.Form1();
            this.mainContent.SetContent(customControl);

            customControl.ModeTypeChangedToEvent += customControl_ModeTypeChangedToEvent;
            customControl.DrawingSwitchedEvent += customControl_DrawingSwitchedEvent;
            customControl.ViewStateChangedEvent += customControl_ViewStateChangedEvent;
            customControl.Load += customControl_Load;
            customControl.UpdateChartLonLatEvent += customControl_UpdateChartLonLatEvent;

            this.DataContextChanged += ModeSectionDrawBox_DataContextChanged; //数据源的更改

            
        }
		/// <summary>
		/// Same wiring as the other constructor, but Form1 is created for a given model type,
		/// sub-mode, element, level and time.
		/// </summary>
		public ModeSectionDrawBox(string type, string submode, string element, string level, DateTime date)
        {
            InitializeComponent();
            customControl = new MicapsModeSection.Form1(type, submode, element, level, date);
            this.mainContent.SetContent(customControl);

            customControl.ModeTypeChangedToEvent += customControl_ModeTypeChangedToEvent;
            customControl.DrawingSwitchedEvent += customControl_DrawingSwitchedEvent;
            customControl.ViewStateChangedEvent += customControl_ViewStateChangedEvent;
            customControl.Load += customControl_Load;
            customControl.UpdateChartLonLatEvent += customControl_UpdateChartLonLatEvent;

            this.DataContextChanged += ModeSectionDrawBox_DataContextChanged; //数据源的更改

        }

        /// <summary>
        /// Packs the section's start and end into two points, with X as longitude and Y as
        /// latitude; a call with (100, 30, 120, 40) stores pts[0] = (100, 30) and pts[1] = (120,
        /// 40) on the view model.
        /// </summary>
        private void customControl_UpdateChartLonLatEvent(double lonSt, double latSt, double lonEnd, double latEnd)
        {
            System.Windows.Point[] pts = new System.Windows.Point[2];
            pts[0].X = lonSt;
            pts[0].Y = latSt;
            pts[1].X = lonEnd;
            pts[1].Y = latEnd;

            ModeSectionViewModel viewPre = this.DataContext as ModeSectionViewModel;
            viewPre.LonLatPt = pts;
        }

        private void customControl_ViewStateChangedEvent(bool bFixView)
        {
            ModeSectionViewModel viewPre = this.DataContext as ModeSectionViewModel;
            viewPre.IsViewFixed = bFixView;
        }

        #region 读取默认的绘图属性
        /// <summary>
        /// Runs when Form1 has loaded and seeds the view model with the control's starting mode
        /// type, drawing flag and per-mode configuration table.
        /// </summary>
        private void customControl_Load(object sender, EventArgs e)
        {
            ModeSectionViewModel viewPre = this.DataContext as ModeSectionViewModel;
            viewPre.ModeType = customControl.CurModeBasicInfo.modeType;
            viewPre.IsDrawingEnabled = customControl.IsDrawingEnabled;
            viewPre.InitialParams = customControl.ModeTypeCfg;
        }
        #endregion

        #region 修改模式类型事件
        private void customControl_ModeTypeChangedToEvent(EModeType type)
        {
            ModeSectionViewModel viewPre = this.DataContext as ModeSectionViewModel;
            viewPre.ModeType = type;
        }
        #endregion

        #region 修改使能事件
        void customControl_DrawingSwitchedEvent(Boolean isEnabled)
        {
            ModeSectionViewModel viewPre = this.DataContext as ModeSectionViewModel;
            viewPre.IsDrawingEnabled = isEnabled;
        }
        #endregion

        /// <summary>
        /// 监视 绑定属性改变后需要进行的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeSectionDrawBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
        #region interfaces implemented - IDrawBoxView

        /// <summary>
        /// The empty accessors drop every subscription, so handlers added here never receive a size
        /// change.
        /// </summary>
        public event SizeChangedEventHandler RenderSizeChanged { add { } remove { } }
        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            customControl.Refresh();
        }
        /// <summary>
        /// size of the rendering area
        /// </summary>
        public System.Windows.Size RenderExtents
        {
            get
            {
                // Taken from the Windows Forms control's integer Width and Height rather than from
                // the WPF layout size.
                return new System.Windows.Size(this.customControl.Width, this.customControl.Height);
            }
        }

        /// <summary>
        /// 绑定对象属性 传递给 IDrawBoxView
        /// </summary>
        #region property implemented in IDrawBoxView
        object IDrawBoxView.DataContext 
        {
            get
            {
                // Maps the interface property onto the WPF DataContext, so assigning through
                // IDrawBoxView also raises DataContextChanged.
                return this.DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion
        public void RegisterMouseEvent(Action<System.Windows.Forms.Control> handle)
        {
        }

        public event EventHandler<LayerSelectionChangedEventArgs> LayerSelectionChanged;
        #endregion

        #region interfaces implemented - IModeSectionRenderView
        /// <summary>
        /// 绘图使能变化时结束绘线模式
        /// </summary>
        /// <param name="drawingEvent"></param>
        public void NotifyDrawingEnabledChanged(bool drawingEvent)  //启用编辑参数
        {
            // Only a switch to disabled acts here, leaving line-drawing mode; enabling needs no
            // call into Form1.
            if (drawingEvent == false)
            {
                this.customControl.EndDrawingMode(); //结束绘线模式
            }
        }

        public void NotifyPoints(System.Drawing.PointF[] points)  //点信息触发 传值至控件
        {
            // Hands the points straight to Form1 to redraw the drawn section line.
            customControl.UpdateDrawingPoints(points);
        }

        public void NotifyViewPtOnSelLine(int selLineIdx, PointF selPt)
        {
            // Forwards the index of the selected line and the point on it to Form1.
            customControl.UpdateSelectPoint(selLineIdx,selPt);
        }
        #endregion
    }

}
