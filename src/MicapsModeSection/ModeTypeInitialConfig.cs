/*
 * Plain data types for the mode section: a display configuration per mode type, element
 * descriptions grouped under sub-modes, the time range and settings a layer was loaded with, and a
 * layer that pairs that state with a profile data provider and chart drawing data. Only ModeLayer
 * has logic: its constructor derives the chart item's name, color and show type from the element
 * description.
 */
using MicapsModeSection.Solletor;

namespace MicapsModeSection
{
    /// <summary>
    /// 单态图类型初始配置
    /// </summary>
    public class ModeTypeConfig
    {
        public string title = "";
        public float isoScale = 1.0f;
        /// <summary>
        /// Default points used when none are passed in; each new instance gets its own array.
        /// </summary>
        public System.Drawing.PointF[] pts = new System.Drawing.PointF[2] { new System.Drawing.PointF(115.6f, 38.2f), new System.Drawing.PointF(118.3f, 42.7f) };
        public ModeTypeConfig()
        {

        }
        public ModeTypeConfig(string title, float isoScale, System.Drawing.PointF[] pts)
        {
            this.title = title;
            this.isoScale = isoScale;
            // The caller's array is stored by reference, so later changes to it are seen through
            // pts.
            this.pts = pts;
        }
    }

    public class SubModeElements
    {
        public string name;
        public string dir;
        public ElementInfo[] elements;
    }
    public class ElementInfo
    {
        public string name;
        public string fullDir;
        public string level;
        public EElementShowType showType;
        /// <summary>
        /// Spacing defaults to 1, line color to white and label color to black, but the constructor
        /// below overwrites all three.
        /// </summary>
        public float isospacing = 1.0f;
        public System.Drawing.Color color = System.Drawing.Color.White;
        public System.Drawing.Color labelColor = System.Drawing.Color.Black;
        public bool labelShadowed;
        public string isoInterval;
        public bool bRefresh;
        public bool bProperties;

        /// <summary>
        /// Parameters are stored as given; dir becomes fullDir.
        /// </summary>
        public ElementInfo(string name, string dir, string level, EElementShowType showType, float isospacing,
            System.Drawing.Color color, System.Drawing.Color labelColor, bool labelShadowed, string isoInterval,bool bRefresh,bool bProperties)
        {
            this.name = name;
            this.fullDir = dir;
            this.level = level;
            this.showType = showType;
            this.isospacing = isospacing;
            this.color = color;
            this.labelColor = labelColor;
            this.labelShadowed = labelShadowed;
            this.isoInterval = isoInterval;
            this.bRefresh = bRefresh;
            this.bProperties = bProperties;
        }
    }

    /// <summary>
    /// 物理量基本图层内容及加载状态
    /// </summary>
    public class LayerState
    {
        public int nSubModeIdx;
        public ElementInfo elementInfo;
        public System.DateTime stDT;
        public System.DateTime endDT;
        public int nInterval;
        public int nForecast;

        /// <summary>
        /// Arguments are stored without checks, so the end may come before the start.
        /// </summary>
        public LayerState(int subModeIdx, ElementInfo eleInfo, System.DateTime stDT, System.DateTime endDT,int nInterval,int nForecast)
        {
            this.nSubModeIdx = subModeIdx;
            this.elementInfo = eleInfo;
            this.stDT = stDT;
            this.endDT = endDT;
            this.nInterval = nInterval;
            this.nForecast = nForecast;
        }
    }

    /// <summary>
    /// 单态图物理量图层数据
    /// </summary>
    public class ModeLayer
    {
        public LayerState layerInfo;
        /// <summary>
        /// 基础数据提供者
        /// </summary>
        public nwpProfiler.ProfileSectionBase sectionDataProvider;
        /// <summary>
        /// 子项绘图数据
        /// </summary>
        public NCharts.ItemDataSubGraphics graphSubData = new NCharts.ItemDataSubGraphics();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="state"></param>
        public ModeLayer(LayerState state,nwpProfiler.ProfileSectionBase sectionDataProvider, bool addLvlToName)
        {
            // The field initializer has already created graphSubData, so the lines below fill in
            // an existing object.
            this.layerInfo = state;
            this.sectionDataProvider = sectionDataProvider;
            // With addLvlToName, the level is appended after a space: name "T" and level "500"
            // give "T 500"; otherwise the name is used alone.
            graphSubData.Name = layerInfo.elementInfo.name + (addLvlToName ?  " "+layerInfo.elementInfo.level : "" );
            graphSubData.Color = layerInfo.elementInfo.color;
            // Tooltips are turned off for every layer item.
            graphSubData.ShowTip = false;
            // eWind, eWindVane and eWindSpeedy all draw as wind vanes, eWindStream draws as iso
            // lines like eIsoLine, and eSplash draws as splash; any other show type leaves
            // ShowType as it was after construction.
            switch(state.elementInfo.showType)
            {
                case MicapsModeSection.EElementShowType.eIsoLine:
                    graphSubData.ShowType = NCharts.EItemShowType.ISO_LINE;
                    break;
                case MicapsModeSection.EElementShowType.eSplash:
                    graphSubData.ShowType = NCharts.EItemShowType.SPLASH;
                    break;
                case MicapsModeSection.EElementShowType.eWind:
                    graphSubData.ShowType = NCharts.EItemShowType.WINDVANE;
                    break;
                case MicapsModeSection.EElementShowType.eWindVane:
                    graphSubData.ShowType = NCharts.EItemShowType.WINDVANE;
                    break;
                case MicapsModeSection.EElementShowType.eWindSpeedy:
                    graphSubData.ShowType = NCharts.EItemShowType.WINDVANE;
                    break;
                case MicapsModeSection.EElementShowType.eWindStream:
                    graphSubData.ShowType = NCharts.EItemShowType.ISO_LINE;
                    break;
            }
        }
    }
}
