using System;
using System.Collections.Generic;
using System.ComponentModel;
using MicapsModeSection;
using Micaps.Base.ContentInterfaces;
using Micaps.Base.Gui;
using Micaps.RenderSystem;
using MicapsDataVisualizer;
using Micaps.Base;
using Micaps.Base.Transforms;
using Micaps.Util;
using nwpProfiler;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// Description of ModeSectionRenderView.
    /// </summary>
    public class ModeSectionRenderView : AbstractRenderView, IViewTransformResetable, ISelfRenderable, IModeSectionRenderView,IRenderView
    {
        private IDrawBoxView drawBoxView; // view for this render view
        private ModeSectionViewModel drawBoxPresenter; // presenter for this view

        /// <summary>
        /// propertyFile is not used. The draw box receives this view and shows a default chart.
        /// </summary>
        public ModeSectionRenderView(string propertyFile)
		{
			SetLocalizedTitle("模式剖面");

            drawBoxView = new ModeSectionDrawBox(this); // initialize the draw box view
            drawBoxPresenter = new ModeSectionViewModel(this); // initialize the draw box presenter
			// The presenter must be the view's DataContext before the chart's Load runs, because
			// the draw box handlers cast DataContext to the presenter without a null check.
			drawBoxView.DataContext = drawBoxPresenter; // set data context
			drawBoxPresenter.PropertyChanged += drawBoxPresenter_PropertyChanged; // listen to the property change event
		}
		/// <summary>
		/// Passes the section selection (type, submode, element, level, date) on to the hosted
		/// chart.
		/// </summary>
		public ModeSectionRenderView(string type, string submode, string element, string level, DateTime date)
        {
            SetLocalizedTitle("模式剖面");

            drawBoxView = new ModeSectionDrawBox(type, submode, element, level, date); // initialize the draw box view
            drawBoxPresenter = new ModeSectionViewModel(this); // initialize the draw box presenter
            drawBoxView.DataContext = drawBoxPresenter; // set data context
            drawBoxPresenter.PropertyChanged += drawBoxPresenter_PropertyChanged; // listen to the property change event
        }
        #region IViewContent Members
        public override object Content
        {
            get
            {
                return drawBoxView;
            }
        }
        #endregion

        protected override void OnLayerOrderChanged()
        {
            base.OnLayerOrderChanged();
            // A changed layer order changes paint order, so the view is redrawn straight away.
            this.Refresh();
        }

        /// <summary>
        /// 重置坐标
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// implement the Render method of ISelfRenderable interface
        /// </summary>
        /// <param name="arg"></param>
        public void Render(RenderArgs arg)
        {
            // Skips the whole frame while the presenter is loading data, so layers never paint
            // half-loaded data.
            if (drawBoxPresenter.IsLoadingData)  //并加载数据
            {
                return;
            }
            else
            {
                // Layers are drawn in collection order and only visible ones that implement
                // ISelfRenderable take part. Any others are skipped without notice.
                foreach (ILayer layer in Layers)
                {
                    var selfRenderable = layer as Micaps.Base.ContentInterfaces.ISelfRenderable;
                    if (layer.Visible && selfRenderable != null)
                    {
                        selfRenderable.Render(arg);
                    }
                }
            }
        }

        /// <summary>
        /// property
        /// </summary>
        public System.Windows.Size RenderSize
        {
            get { return drawBoxView.RenderExtents; }
        }

        /// <summary>
        /// 重绘
        /// </summary>
        public override void Refresh()
        {
            // The chart is a UI control, so calls from worker threads are posted asynchronously to
            // the UI thread. In that case Refresh returns before the redraw happens.
            if (WorkspaceSingleton.InvokeRequired) //判断是否需要从UI线程调用函数
            {
                Action d = () => { this.drawBoxView.Refresh(); };
                WorkspaceSingleton.SafeThreadAsyncCall(d);
            }
            else
            {
                this.drawBoxView.Refresh();
            }
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public event EventHandler DrawingModeTypeChanged; // ModeTypeChanged event handler
        public event EventHandler DrawingEnableChanged; // DrawingEnableChanged event handler
        public event EventHandler InitParams; // InitParams event handler
        /// <summary>
        /// 是否注册固定后定位事件
        ///  存储事件 
        /// </summary>
        public event EventHandler FixViewChanged;
        /// <summary>
        /// 坐标变化后设置数据渲染
        /// </summary>
        public event EventHandler LonLatChanged;
        #region events:
        /// <summary>
        /// event handler for the events of drawBoxPresenter     /点属性发生变化时
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void drawBoxPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Maps presenter property names to host events. The strings must match the names the
            // presenter raises exactly, or the event is silently lost.
            if (e.PropertyName == "ModeType") // drawBoxPresenter_ModeTypeChanged
                DrawingModeTypeChanged.RaiseEvent(this, EventArgs.Empty); // raise the ModeTypeChanged event
            else if (e.PropertyName == "IsDrawingEnabled") // drawBoxPresenter_IsEnableChanged
                DrawingEnableChanged.RaiseEvent(this, EventArgs.Empty); // raise the DrawingEnableChanged event
            else if (e.PropertyName == "InitialParams") // drawBoxPresenter_InitParams
                InitParams.RaiseEvent(this, EventArgs.Empty); // raise the InitParams event
            else if (e.PropertyName == "IsViewFixed") // drawBoxPresenter_IsViewFixed
            {
            }
            else if (e.PropertyName == "LonLatChanged") // drawBoxPresenter_LonLatChanged
            {
                LonLatChanged.RaiseEvent(this, EventArgs.Empty); // raise the LonLatChanged event
            }
        }
        #endregion

        #region interface implemented - IModeSectionRenderView
        /// <summary>
        /// implements the IsDrawingEnabled  //参数是否可以编辑
        /// </summary>
        public bool IsDrawingEnabled
        {
            get
            {
                return drawBoxPresenter.IsDrawingEnabled;
            }
        }
        /// <summary>
        /// implements the ModeType  // 模式类型
        /// </summary>
        public EModeType ModeType  
        {
            get
            {
                return drawBoxPresenter.ModeType;
            }
        }
        /// <summary>
        /// implements the InitialParams
        /// </summary>
        public Dictionary<EModeType, ModeTypeConfig> InitialParams  // 初始化参数
        {
            get
            {
                return drawBoxPresenter.InitialParams;
            }
        }
        /// <summary>
        /// 自定义属性，存储图边线 的 经纬度
        /// </summary>
         public System.Windows.Point[] LonLatPt //经纬度
        {
            get { return drawBoxPresenter.LonLatPt; }
        }
        #region interface methods
        /// <summary>
        /// implements the NotifyDrawingEnabledChanged interface method
        /// </summary>
        /// <param name="bEnableDrawing"></param>
        public void NotifyDrawingEnabledChanged(bool bEnableDrawing)  //启用编辑参数
        {
            drawBoxView.NotifyDrawingEnabledChanged(bEnableDrawing);
        }
        /// <summary>
        /// implements the UpdatePoints interface method
        /// </summary>
        /// <param name="pts"></param>
        public void UpdatePoints(System.Drawing.PointF[] pts)  //点信息触发 传值至DrawBoxView
        {
            drawBoxView.NotifyPoints(pts);
        }
        /// <summary>
        /// 设置选中的路径
        /// </summary>
        /// <param name="selLineIdx">路径</param>
        /// <param name="selPt"></param>
        public void NotifyViewPtOnSelLine(int selLineIdx,System.Drawing.PointF selPt)
        {
            drawBoxView.NotifyViewPtOnSelLine(selLineIdx, selPt);
        }

        /// <summary>
        /// 注册顶层窗口可固定属性，给予 true
        /// </summary>
        public bool CanFixed {get { return true; }}
        /// <summary>
        /// 固定视图
        /// </summary>
        public void Fix()
        {
            drawBoxPresenter.IsViewFixed = true;
        }
        /// <summary>
        /// 视图是否被固定
        /// </summary>
        public bool IsFixed 
        {
            get
            {
                return drawBoxPresenter.IsViewFixed;
            }
        }
        /// <summary>
        /// 取消固定视图
        /// </summary>
        public void UnFix()
        {
            drawBoxPresenter.IsViewFixed = false;
        }
        #endregion
        #endregion
    }
}
