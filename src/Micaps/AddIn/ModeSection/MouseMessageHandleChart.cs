/*
 * A map layer that lets the user draw a section line, then select it, drag it and report it to the
 * section views. Each mode type keeps its own point list and a maximum count (two points, or one
 * for the time-vertical type). NotifyModeTypeChanged selects the current list, and the mouse
 * handlers do nothing until it has been called. While drawing is enabled, left clicks add points
 * until the maximum is reached, and a right click restores the line backed up when drawing began.
 * While drawing is disabled, mouse moves hit-test vertices and segments in screen pixels, and a
 * left-button drag moves one vertex or the whole line. The resulting lon/lat points go to every
 * view in ModeSectionViewChartManager.instance.SectionViews.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using renvofen.micaps3;
using Micaps.Message;
using Micaps.Msg;
using nwpProfiler;
using Micaps.Framework;
using MicapsModeSection;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 消息转换
    /// </summary>
    internal class MouseMessageHandleChart : C_ChartBase
    {
        #region private members

        /// <summary>
        /// These are the mouseId values the handlers compare against.
        /// </summary>
        private const int MouseLeftButton = 0;
        private const int MouseRightButton = 2;

        private int currentPntNum4Profile;
        private Point[] profileRoad = new Point[2];
        private Point StartPoint = new Point();
        private Point EndPoint = new Point();
        private bool dotDrawing = false;
        /// <summary>
        /// This message is set up once in the constructor with command "MouseEventMessage" and
        /// carries mem as its user data.
        /// </summary>
        private MessageBody mb = new MessageBody();
        private MouseEventMessageData mem = new MouseEventMessageData();
        private System.Drawing.Point emptyPoint = new Point();

        /// <summary>
        /// Each mode type keeps its own points, so switching type and switching back shows that
        /// type's previous line again.
        /// </summary>
        private Dictionary<EModeType, ModeTypeData> m_modeTypeDict = new Dictionary<EModeType, ModeTypeData>();
        /// <summary>
        /// This stays null until NotifyModeTypeChanged receives a registered type. Draw and the
        /// mouse handlers skip their work while it is null.
        /// </summary>
        private ModeTypeData m_curModeTypeData;

        /// <summary>
        /// This is the cursor position in world coordinates. While a line is being drawn, Draw
        /// appends it as a temporary last point so the next segment follows the mouse.
        /// </summary>
        private PointF m_curHoveringPt = new PointF();
        /// <summary>
        /// This is the world position of the cursor on the hovered or dragged segment. It is drawn
        /// with its coordinates and sent to the views by NotifyViewPtOnSelLine.
        /// </summary>
        private PointF m_onLinePt = new PointF();
        /// <summary>
        /// These are the points copied at left-button-down, and a whole-line drag offsets every
        /// point from this copy.
        /// </summary>
        private PointF[] m_LBtnDownWorldPts;
        private bool m_bLastManipEnable = true;
        /// <summary>
        /// A drag sets this flag, and ProcessMouseUp reads and clears it so the views are updated
        /// once per drag rather than on every move.
        /// </summary>
        private bool m_bPtsModified = false;

        private bool m_bLBtnDown = false;
        /// <summary>
        /// A value of -1 means nothing is selected. CheckLinesIntersection sets at most one of
        /// these two indices, giving the vertex priority over the segment.
        /// </summary>
        private int m_curSelectedPtIdx = -1;
        private int m_curSelectedLineIdx = -1;
        private PointF m_LBtnClickPt = new PointF();

        //绘制取消时的备份，再次进入绘制状态时可以把上次的线画出来
        private List<PointF> worldPtsBackup = new List<PointF>();

        private Color LineColor { get { return Color.Blue; } }
        private Color PtColor { get { return Color.Brown; } }

        private Color LineSelectedColor { get { return Color.LightGreen; } }
        private Color PtSelectedColor { get { return Color.LightGreen; } }

        private float LineWidth { get { return 3.0f; } }
        /// <summary>
        /// Besides being the drawn point size, this value is the hit tolerance in screen pixels for
        /// vertices and segments.
        /// </summary>
        private float PtWidth { get { return 8.0f; } }
        #endregion

        #region constructor

        public MouseMessageHandleChart()
        {
            mb.Command = "MouseEventMessage";
            mb.UserData = mem;

            // Time-horizontal and space-vertical sections take two points, time-vertical only
            // one; a left click that reaches the count finishes drawing.
            m_modeTypeDict.Add(EModeType.eTime, new ModeTypeData(2));
            m_modeTypeDict.Add(EModeType.eTimeVertical, new ModeTypeData(1));
            m_modeTypeDict.Add(EModeType.eSpaceVertical, new ModeTypeData(2));
        }

        #endregion

        #region implement member of base class

        /// <summary>
        /// The layer registers itself at z-order 18.
        /// </summary>
        public override void AddLayer(System.Collections.ArrayList list)
        {
            LayerZOrder layerz = new LayerZOrder();

            layerz.obj = this;
            layerz.zOrder = 18;
            list.Add(layerz);
        }

        public override string Description()
        {
            return "模式剖面";
        }

        public override void Draw(GLGraphics pDC)
        {
            // With no mode type chosen there is nothing to draw.
            if(null == m_curModeTypeData)
            {
                return;
            }
            if (m_curModeTypeData.worldPts.Count > 0)
            {
                List<PointF> pts = m_curModeTypeData.worldPts;
                PointF[] curPts = null;
                // While drawing, the hover point is appended: with one point placed, a two-point
                // line is drawn from it to the cursor.
                if (IsDrawingPt)
                {
                    curPts = new PointF[pts.Count + 1];
                    pts.CopyTo(curPts);
                    curPts[pts.Count] = m_curHoveringPt;
                }
                else
                {
                    curPts = pts.ToArray();
                }

                Color lineColor = LineColor;
                Color ptColor = PtColor;

                //允许编辑且被选中
                if (!IsDrawingPt)
                {
                    //draw the valid section
                    if (m_curSelectedLineIdx >= 0 && m_curSelectedLineIdx < pts.Count - 1)
                    {
                        // The colors change only when the index names a real segment, and the
                        // whole line is then drawn in the highlight color.
                        lineColor = LineSelectedColor;
                        ptColor = PtSelectedColor;
                    }
                }
                pDC.DrawLines(lineColor, curPts, LineWidth);
                pDC.DrawPoints(ptColor, curPts, PtWidth);

                // Each point is labelled with its lon/lat to two decimals, for example "
                // (116.40,39.90)".
                foreach (var curPt in curPts)
                {
                    float lon, lat;
                    map.RevMemTY(curPt.X, curPt.Y, out lon, out lat);
                    string ltStr = " (" + lon.ToString("F02") + "," + lat.ToString("F02") + ")";
                    float lat1 = 0, lon1 = 0, lat2 = 0, lon2 = 0;
                    map.ViewWidget.GLPainterCtrl.GetVPWorldRect(ref lon1, ref lat1, ref lon2, ref lat2);
                    float textSize = 1.0f;
                    pDC.ShowNumber(ltStr, curPt.X, curPt.Y, textSize, textSize, Color.Blue);
                }

                // When a segment is selected, a small dark red marker and label show where on it
                // the cursor is.
                if (m_curSelectedLineIdx >= 0)
                {
                    pDC.DrawPoint(Color.DarkRed, m_onLinePt, 2.0f);
                    float lon, lat;
                    map.RevMemTY(m_onLinePt.X, m_onLinePt.Y, out lon, out lat);
                    string ltStr = " (" + lon.ToString("F02") + "," + lat.ToString("F02") + ")";
                    float textSize = 1.0f;
                    pDC.ShowNumber(ltStr, m_onLinePt.X, m_onLinePt.Y, textSize, textSize, Color.DarkRed);
                }

                //允许编辑且被选中
                if(!IsDrawingPt)
                {
                    // The selected vertex is drawn again over the normal points in the highlight
                    // color.
                    if(m_curSelectedPtIdx >= 0 && m_curSelectedPtIdx < curPts.Length)
                    {
                        pDC.DrawPoint(PtSelectedColor, curPts[m_curSelectedPtIdx], PtWidth);
                    }
                }
            }
        }

        public override object GetPropertyInstance()
        {
            return null;
        }

        /// <summary>
        /// Time stepping, database and XML reading are not supported by this layer and throw
        /// NotSupportedException.
        /// </summary>
        public override DateTime NextDateTime()
        {
            throw new NotSupportedException();
        }

        public override DateTime PreviousDateTime()
        {
            throw new NotSupportedException();
        }

        public override string ReadDB(object parameter)
        {
            throw new NotSupportedException();
        }

        public override string ReadFile(string filename)
        {
            // This method returns "error" without opening the file.
            return "error";
        }

        public override string ReadXmlFile(string filename)
        {
            throw new NotSupportedException();
        }

        public override int Z_Order
        {
            get;
            set;
        }

        #endregion

        #region override function

        /// <summary>
        /// called before the layer is removed
        /// </summary>
        public override void beforeDispose()
        {
            base.beforeDispose();
        }

        #endregion

        #region public function

        /// <summary>
        /// 供外部调用刷新剖面类型之用
        /// </summary>
        public void NotifyModeTypeChanged(EModeType modeType)
        {
            // Types that are not registered in the constructor are ignored, and the current type
            // is left as it was.
            if (!m_modeTypeDict.ContainsKey(modeType))
            {
                return;
            }
            m_curModeTypeData = m_modeTypeDict[modeType];
            map.ViewWidget.RefreshPainter();
        }

        /// <summary>
        /// 供外部调用刷新剖面开始/取消绘制状态之用
        /// </summary>
        public void NotifyDrawingEnabledChanged(bool bEnableDrawing)
        {
            // The flag is set before OnDrawingBegin or OnDrawingEnd runs. Both of those methods
            // dereference m_curModeTypeData, so a mode type must have been chosen first.
            IsDrawingEnabled = bEnableDrawing;
            if(bEnableDrawing)
            {
                OnDrawingBegin();
            }
            else
            {
                OnDrawingEnd();
            }

        }

        /// <summary>
        /// 供外部调用初始化剖面参数之用
        /// </summary>
        public void NotifyInitParams(Dictionary<EModeType, ModeTypeConfig> initialParams)
        {
            foreach(var modeTypePair in initialParams)
            {
                var config = modeTypePair.Value;
                // The dictionary indexer throws KeyNotFoundException for any key other than the
                // three registered types.
                var curData = m_modeTypeDict[modeTypePair.Key];
                var curWorldPts = curData.worldPts;
                curWorldPts.Clear();
                // Points beyond maxPts are dropped. For example, three configured points for
                // eTimeVertical keep only the first.
                for (int i = 0; i < config.pts.Length && i < curData.maxPts; ++i)
                {
                    float lon, lat;
                    map.MemTY(config.pts[i].X, config.pts[i].Y, out lon, out lat);
                    curWorldPts.Add(new PointF(lon, lat));
                }
            }
            map.ViewWidget.RefreshPainter();
        }

        /// <summary>
        /// This is true from the first click of a new line until the point count reaches maxPts or
        /// drawing is cancelled.
        /// </summary>
        public bool IsDrawingPt
        {
            get
            {
                return m_isDrawingPt;
            }
            set
            {
                m_isDrawingPt = value;
            }
        }

        /// <summary>
        /// 供外部调用刷新Section中的剖面点的经纬度
        /// </summary>
        public void UpdateLonLat(System.Windows.Point[] lonlat)
        {
            if(null != m_curModeTypeData)
            {
                m_curModeTypeData.worldPts.Clear();
                for (int i = 0; i < lonlat.Length; i++)
                {
                    // An entry whose X and Y are both zero is treated as unset and skipped. This
                    // list, unlike NotifyInitParams, is not capped at maxPts.
                    if (lonlat[i].X != 0 || lonlat[i].Y != 0)
                    {
                        float lon, lat;
                        map.MemTY((float)lonlat[i].X, (float)lonlat[i].Y, out lon, out lat);
                        m_curModeTypeData.worldPts.Add(new PointF(lon, lat));
                    }
                }
            }

            map.ViewWidget.RefreshPainter();
        }

        #endregion

        #region override mouse process functions
        public override void ProcessMouseDown(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
            m_bLastManipEnable = map.ViewWidget.GLPainterCtrl.IsCamManipEnabled();

            // Nothing is drawn or moved until NotifyModeTypeChanged has picked a mode type.
            if (mouseId != MouseLeftButton || null == m_curModeTypeData)
            {
                return;
            }

            // The screen position is stored so ProcessMouseMove can measure the drag distance from
            // it.
            m_bLBtnDown = true;
            m_LBtnClickPt.X = x;
            m_LBtnClickPt.Y = y;
            // Snapshot taken at button-down; a whole-line drag offsets from it, so moves never
            // accumulate.
            m_LBtnDownWorldPts = m_curModeTypeData.worldPts.ToArray();

            // With drawing disabled, a left click only arms a possible drag.
            if (!IsDrawingEnabled)
            {
                return;
            }
            // The first click of a new line discards the old points.
            if (!IsDrawingPt)
            {
                IsDrawingPt = true;
                m_curModeTypeData.worldPts.Clear();
            }

            PointF newPt = new PointF(x, y);
            m_curModeTypeData.worldPts.Add(map.ScrPosToWldPos(newPt));
            // Reaching the count ends drawing. For eTimeVertical (maxPts 1) a single click
            // finishes the line, and for the other types the second click does.
            if (m_curModeTypeData.worldPts.Count >= m_curModeTypeData.maxPts)
            {
                IsDrawingPt = false;
                NotifyViewEndDrawing();
            }
        }

        public override void ProcessMouseUp(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
            // Camera manipulation, which a drag may have switched off, is always turned back on at
            // button-up.
            m_bLBtnDown = false;
            map.ViewWidget.GLPainterCtrl.EnableCamManip(true);

            switch (mouseId)
            {
                case MouseLeftButton:
                    // The views get the new points and the on-line position only after a drag
                    // actually changed something.
                    if(m_bPtsModified)
                    {
                        UpdateView();
                        m_bPtsModified = false;
                        NotifyViewPtOnSelLine();
                    }
                    break;
                case MouseRightButton:
                    // A right click while drawing restores the backed-up line if the current one
                    // is incomplete, then tells the views that drawing ended.
                    if (IsDrawingEnabled && null != m_curModeTypeData)
                    {
                        CancelDrawing();
                        NotifyViewEndDrawing();
                        ((System.Windows.Forms.Control)(map.ViewWidget)).Refresh();
                    }
                    break;
                default:
                    break;
            }

        }

        public override void ProcessMouseMove(int mouseId, int statusId, int KEYStatus, int x, int y)
        {
            if(IsDrawingEnabled)
            {
                // In drawing mode a move only updates the rubber-band end point.
                if(IsDrawingPt)
                {
                    m_curHoveringPt = map.ScrPosToWldPos(new PointF(x, y));
                    ((System.Windows.Forms.Control)(map.ViewWidget)).Refresh();
                }
            }
            else if (null != m_curModeTypeData)
            {
                List<PointF> pts = m_curModeTypeData.worldPts;

                // Drag offsets are measured in world coordinates from the button-down position,
                // not from the previous move.
                if (m_bLBtnDown)
                {
                    PointF clickPointImgCd = map.ScrPosToWldPos(m_LBtnClickPt);
                    PointF curPointImgCd = map.ScrPosToWldPos(new PointF(x, y));
                    float deltaX = curPointImgCd.X - clickPointImgCd.X;
                    float deltaY = curPointImgCd.Y - clickPointImgCd.Y;

                    // A selected vertex follows the cursor directly, and this case is checked
                    // before the segment case.
                    if (m_curSelectedPtIdx > -1 && m_curSelectedPtIdx < pts.Count)
                    {
                        map.ViewWidget.GLPainterCtrl.EnableCamManip(false);
                        pts[m_curSelectedPtIdx] = curPointImgCd;
                        m_bPtsModified = true;
                    }
                    else if (m_curSelectedLineIdx > -1 && m_curSelectedLineIdx < pts.Count - 1)
                    {
                        // The camera is locked so that the drag moves the line instead of panning
                        // the map.
                        map.ViewWidget.GLPainterCtrl.EnableCamManip(false);

                        // Every point becomes its button-down position plus the offset. This
                        // relies on the snapshot having as many points as pts, and a drag does not
                        // change the count.
                        for(int i = 0; i < pts.Count; ++i)
                        {
                            PointF curPt = m_LBtnDownWorldPts[i];
                            pts[i] = new PointF(curPt.X + deltaX, curPt.Y + deltaY);
                        }

                        m_bPtsModified = true;
                        m_onLinePt = curPointImgCd;
                    }
                }
                else
                {
                    // Without the button held, the selection is cleared and recomputed by
                    // hit-testing in screen pixels on every move.
                    m_curSelectedLineIdx = -1;
                    m_curSelectedPtIdx = -1;
                    CheckLinesIntersection(CnvtWorldPts2Screen(pts), new PointF(x, y), ref m_curSelectedLineIdx, ref m_curSelectedPtIdx);
                }
                ((System.Windows.Forms.Control)(map.ViewWidget)).Refresh();
            }

            // This undoes the context-menu disable sent by OnDrawingBegin once drawing is off.
            if(!IsDrawingEnabled)
            {
                Commands.SendEnableContextMenuMessage();
            }
        }

        private void CancelDrawing()
        {
            IsDrawingPt = false;
            // A completed line is kept. An incomplete one is replaced by the backup taken in
            // OnDrawingBegin, so cancelling after one click of a two-point type brings back the
            // previous line.
            if(m_curModeTypeData.worldPts.Count < m_curModeTypeData.maxPts)
            {
                m_curModeTypeData.worldPts.Clear();
                foreach(var worldPt in worldPtsBackup)
                {
                    m_curModeTypeData.worldPts.Add(worldPt);
                }
            }
        }

        private List<PointF> CnvtWorldPts2Screen(List<PointF> worldPts)
        {
            if (null == worldPts)
            {
                // A null or empty result makes CheckLinesIntersection report no hit.
                return null;
            }
            if (worldPts.Count == 0)
            {
                return null;
            }

            List<PointF> scrPts = new List<PointF>();
            foreach (var pt in worldPts)
            {
                var scrPt = map.WldPosToScrPos(pt);
                scrPts.Add(scrPt);
            }
            return scrPts;

        }

        /// <summary>
        /// 根据鼠标移动过程中的位置检测剖面线以及剖面点之间的交互
        /// </summary>
        private bool CheckLinesIntersection(List<PointF> scrPts, PointF cursorPt, ref int lineIdx, ref int ptIdx)
        {
            if (null == scrPts)
            {
                return false;
            }

            // Vertices are tested before segments, so a cursor near a segment's end selects the
            // vertex. The caller passes the selection fields by ref, so m_curSelectedLineIdx is
            // already set when NotifyViewPtOnSelLine reads it.
            int nCurScreenPts = scrPts.Count;
            if (nCurScreenPts > 0)
            {
                for (int i = 0; i < nCurScreenPts; i++)
                {
                    var curPt = scrPts[i];
                    if (IsPtSame(curPt, cursorPt, PtWidth))
                    {
                        ptIdx = i;
                        lineIdx = -1;
                        return true;
                    }
                }

                if (nCurScreenPts > 1)
                {
                    for (int i = 0; i < nCurScreenPts - 1; i++)
                    {
                        var pt1 = scrPts[i];
                        var pt2 = scrPts[i + 1];
                        if (IsPtOnLine(pt1, pt2, cursorPt, PtWidth))
                        {
                            ptIdx = -1;
                            lineIdx = i;
                            // A segment hit has side effects: it records the world position and
                            // notifies the views immediately.
                            m_onLinePt = map.ScrPosToWldPos(cursorPt);
                            NotifyViewPtOnSelLine();
                            return true;
                        }
                    }
                }
            }
            lineIdx = -1;
            ptIdx = -1;
            return false;
        }

        private bool IsPtSame(PointF ptSrc, PointF ptDst, float ptWidth)
        {
            // The test box is a square of side ptWidth + 2 centred on ptSrc. With PtWidth 8 this
            // is 10 pixels, reaching 5 pixels either way.
            float halfWH = ptWidth * 0.5f + 1f;

            var rect = new RectangleF(
                ptSrc.X - halfWH,
                ptSrc.Y - halfWH,
                (ptWidth + 2f),
                (ptWidth + 2f)
                );
            return rect.Contains(ptDst);
        }

        private RectangleF GetValidRect(PointF pt1, PointF pt2)
        {
            float x = pt1.X < pt2.X ? pt1.X : pt2.X;
            float y = pt1.Y < pt2.Y ? pt1.Y : pt2.Y;
            float width = Math.Abs(pt2.X - pt1.X);
            float height = Math.Abs(pt2.Y - pt1.Y);
            // This is the segment's bounding box, padded by 2 pixels on every side.
            var rect = new RectangleF(x - 2, y - 2, width + 4, height + 4);
            return rect;
        }

        private bool IsPtOnLine(PointF pt1, PointF pt2, PointF curPt, float ptWidth)
        {
            var rect = GetValidRect(pt1, pt2);
            if (rect.Contains(curPt))
            {
                //水平，垂直的剖面线，直接判定为相交
                if(Math.Abs(pt2.X - pt1.X) < 2.0f || Math.Abs(pt2.Y - pt1.Y) < 2.0f)
                {
                    return true;
                }
                // For a segment spanning at least 2 pixels on both axes, the cursor must lie in
                // the padded box. The segment's absolute slope must also fall between the slopes
                // from the cursor to two points offset by -1 and +1 on both axes from pt1.
                float deltaCoord = 1f;
                float a = Math.Abs((pt2.Y - pt1.Y) / (pt2.X - pt1.X));
                float b1 = Math.Abs((curPt.Y - (pt1.Y - deltaCoord)) / (curPt.X - (pt1.X - deltaCoord)));
                float b2 = Math.Abs((curPt.Y - (pt1.Y + deltaCoord)) / (curPt.X - (pt1.X + deltaCoord)));

                //线上或者非常接近线（不是矩形范围，这样也能防止点到线的距离过远直接判定）
                if ((a <= b1 && a >= b2) || (a <= b2 && a >= b1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every section view is told that drawing has ended.
        /// </summary>
        private void NotifyViewEndDrawing()
        {
            foreach (var view in ModeSectionViewChartManager.instance.SectionViews)
            {
                view.NotifyDrawingEnabledChanged(false);
            }
        }

        /// <summary>
        /// Points are converted back with RevMemTY and sent to every view. Nothing is sent when the
        /// list is empty.
        /// </summary>
        private void UpdateView()
        {
            var pts = m_curModeTypeData.worldPts;
            if (pts.Count > 0)
            {
                PointF[] locPts = new PointF[pts.Count];
                for (int i = 0; i < pts.Count; ++i)
                {
                    float lon, lat;
                    map.RevMemTY(pts[i].X, pts[i].Y, out lon, out lat);
                    locPts[i] = new PointF(lon, lat);
                }

                foreach (var view in ModeSectionViewChartManager.instance.SectionViews)
                {
                    view.UpdatePoints(locPts);
                }
            }
        }

        /// <summary>
        /// The on-line position is reported only while a segment is selected, together with that
        /// segment's index.
        /// </summary>
        private void NotifyViewPtOnSelLine()
        {
            if (m_curSelectedLineIdx > -1)
            {
                float lon, lat;
                map.RevMemTY(m_onLinePt.X, m_onLinePt.Y, out lon, out lat);
                PointF onLinePt = new PointF(lon, lat);
                foreach (var view in ModeSectionViewChartManager.instance.SectionViews)
                {
                    view.NotifyViewPtOnSelLine(m_curSelectedLineIdx, onLinePt);
                }
            }
        }

        /// <summary>
        /// The current points are copied so that CancelDrawing can restore them, and the map
        /// context menu is disabled while drawing.
        /// </summary>
        private void OnDrawingBegin()
        {
            worldPtsBackup.Clear();
            foreach (var worldPt in m_curModeTypeData.worldPts)
            {
                worldPtsBackup.Add(worldPt);
            }
            Commands.SendDisableContextMenuMessage();
        }

        /// <summary>
        /// An incomplete line is reverted before the views receive the final points.
        /// </summary>
        private void OnDrawingEnd()
        {
            CancelDrawing();
            ((System.Windows.Forms.Control)(map.ViewWidget)).Refresh();
            UpdateView();
        }
        #endregion

        /// <summary>
        /// 剖面类型的数据
        /// </summary>
        private class ModeTypeData
        {
            /// <summary>
            /// This is the number of clicks that completes a line for the type.
            /// </summary>
            public int maxPts;
            public List<System.Drawing.PointF> worldPts = new List<PointF>();

            public ModeTypeData(int maxPts)
            {
                this.maxPts = maxPts;
            }
        }
        public bool IsDrawingEnabled
        {
            set
            {
                m_isDrawingEnabled = value;
            }
            get
            {
                return m_isDrawingEnabled;
            }
        }
        /// <summary>
        /// Drawing starts enabled, so clicks place points until NotifyDrawingEnabledChanged(false)
        /// is called.
        /// </summary>
        private bool m_isDrawingEnabled = true;
        private bool m_isDrawingPt = false;
    }
}
