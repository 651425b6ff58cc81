// Stand-in for the NCharts chart library (its data model): the items, sub-data, labels and
// property-menu entries that MicapsModeSection and MicapsDataVisualizer use, and no more.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NCharts
{
    public enum EItemShowType
    {
        Text,
        ISO_LINE,
        SPLASH,
        WINDVANE
    }

    public enum ESymbolType
    {
        eWindBarb,
        eWindArrow
    }

    /// <summary>
    /// One node of a sub-data in chart coordinates; u and v are set for wind.
    /// </summary>
    public struct SDataPoint
    {
        public float x;
        public float y;
        public float value;
        public float u;
        public float v;
        public Color color;
    }

    /// <summary>
    /// A label on an axis at a chart position, drawn with a grid line across the plot.
    /// </summary>
    public struct SLabel
    {
        public float pos;
        public string text;
        public Color color;
        public bool bold;
        public float offset;
        public float angle;

        public SLabel(float pos, string text, Color color, bool bold, float offset, float angle)
        {
            this.pos = pos;
            this.text = text;
            this.color = color;
            this.bold = bold;
            this.offset = offset;
            this.angle = angle;
        }

        public SLabel(float pos, string text, Color color)
            : this(pos, text, color, false, 0, 0)
        {
        }
    }

    /// <summary>
    /// A line across the plot at a chart position, with a label.
    /// </summary>
    public struct SHighLightLine
    {
        public float pos;
        public string label;
        public DashStyle dashStyle;
        public Color color;
        public float width;

        public SHighLightLine(float pos, string label, DashStyle dashStyle, Color color, float width)
        {
            this.pos = pos;
            this.label = label;
            this.dashStyle = dashStyle;
            this.color = color;
            this.width = width;
        }
    }

    /// <summary>
    /// Extra drawing data of a sub-data: contour lines or filled bands.
    /// </summary>
    public class ItemSubDataInfo
    {
    }

    /// <summary>
    /// One contour value: its polylines in chart coordinates and its label.
    /// </summary>
    public class SLineInfo
    {
        public float value;
        public string label;
        public Color color;
        public Color labelColor;
        public bool labelShadowed;
        public List<PointF[]> lines = new List<PointF[]>();
    }

    public class LabeledLinesInfo : ItemSubDataInfo
    {
        public SLineInfo[] LineInfoList = new SLineInfo[0];
    }

    /// <summary>
    /// One band between two contour values: its polygons in chart coordinates.
    /// </summary>
    public class SFillBand
    {
        public float low;
        public float high;
        public Color color;
        public List<PointF[]> polygons = new List<PointF[]>();
    }

    public class SplashFillsInfo : ItemSubDataInfo
    {
        public SFillBand[] Bands = new SFillBand[0];
    }

    public class ItemSubDataBase
    {
        public string Name = "";
        public Color Color = Color.Black;
        public bool Visible = true;
        public ItemSubDataInfo AdditionalInfo;
    }

    public class ItemDataSubGraphics : ItemSubDataBase
    {
        public bool ShowTip = true;
        public EItemShowType ShowType = EItemShowType.ISO_LINE;
        public ESymbolType SymbolType = ESymbolType.eWindBarb;
        public SDataPoint[] DataPoints;
        /// <summary>
        /// Index in the owning ItemDataGraphics.SubDataList, -1 when not in one.
        /// </summary>
        public int SeqId = -1;

        public void Clear()
        {
            DataPoints = null;
        }
    }

    public class ItemDataBase
    {
        List<ItemSubDataBase> m_subDataList = new List<ItemSubDataBase>();

        public List<ItemSubDataBase> SubDataList
        {
            get { return m_subDataList; }
        }

        public void AddSubData(ItemSubDataBase sub)
        {
            InsertSubData(m_subDataList.Count, sub);
        }

        public void InsertSubData(int index, ItemSubDataBase sub)
        {
            m_subDataList.Insert(index, sub);
            UpdateSeqIds();
        }

        public void RemoveSubData(ItemSubDataBase sub)
        {
            if (m_subDataList.Remove(sub))
            {
                ItemDataSubGraphics g = sub as ItemDataSubGraphics;
                if (g != null)
                    g.SeqId = -1;
                UpdateSeqIds();
            }
        }

        void UpdateSeqIds()
        {
            for (int i = 0; i < m_subDataList.Count; i++)
            {
                ItemDataSubGraphics g = m_subDataList[i] as ItemDataSubGraphics;
                if (g != null)
                    g.SeqId = i;
            }
        }
    }

    public class ItemDataTitle : ItemDataBase
    {
        public string Title = "";
        public string[] SubTitles = new string[0];

        public void SetTitle(string title, string sub1, string sub2, string sub3, string sub4)
        {
            Title = title;
            SubTitles = new string[] { sub1, sub2, sub3, sub4 };
        }
    }

    public class ItemDataGraphics : ItemDataBase
    {
        public enum EAxisXDspPos
        {
            eAxisXDspProportional
        }

        public float XMin, XMax, YMin, YMax;
        public DateTime StDateTime;
        public SLabel[] LabelX;
        public SLabel[] LabelY;
        public string XTitle = "";
        public string YTitle = "";
        public int BlankLeft = 60;
        public int BlankRight = 20;
        public int AxisXHeight = 30;
        public int XTitleOffset;
        public int YTitleOffset;
        public Color SelectionFillColor = Color.Gold;
        public Color SelectionStrokeColor = Color.White;
        public EAxisXDspPos AxisXPos = EAxisXDspPos.eAxisXDspProportional;
        public SHighLightLine[] HighLightLabelX;
        public SHighLightLine[] HighLightLabelY;

        public void SetDimension(float xmin, float xmax, float ymin, float ymax)
        {
            XMin = xmin;
            XMax = xmax;
            YMin = ymin;
            YMax = ymax;
        }
    }
}
