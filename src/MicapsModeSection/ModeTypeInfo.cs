/*
 * Holds the display settings for one mode type and keeps its list of ModeLayer objects in step
 * with the sub data of dataGraph. AddLayer and RemoveLayer change both collections together, and a
 * duplicate or unknown layer leaves both unchanged. A new text layer goes into dataGraph at the
 * position of the first existing text sub data, while every other layer is appended.
 * SetLayerInfoType and SetWindInfoType switch a layer between two show types.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;

using nwpProfiler;

using NCharts;

namespace MicapsModeSection
{
    /// <summary>
    /// How an element is drawn; the toggle methods below switch between isoline and splash, and
    /// between wind and wind vane.
    /// </summary>
    public enum EElementShowType
    {
        eIsoLine,
        eSplash,
        eWind,
        eWindVane,
        eWindStream,//风羽流线
        eWindSpeedy//风速杆
    }
    public class ModeTypeInfo
    {
        public EModeType modeType;
        public string name;
        public string imgName;
        public string title;
        public float isoScale = 1f;
        public System.Drawing.PointF[] pts;
        public ItemDataGraphics dataGraph = new ItemDataGraphics();
        public ItemCtrlGraphics gCtrl = new ItemCtrlGraphics();
 		public bool reversTimeX;
        
        public LayerState stateInfo;

        public ModeTypeInfo(EModeType modeType, string name, string img,
                            string title, float isoScale, System.Drawing.PointF[] pts)
        {
            this.modeType = modeType;
            this.name = name;
            this.imgName = img;
            this.title = title;
            this.isoScale = isoScale;
            this.pts = pts;
        }
        /// <summary>
        /// Layers in the order they were added; each layer's graphSubData also sits in dataGraph.
        /// </summary>
        private List<ModeLayer> m_layerList = new List<ModeLayer>();
        /// <summary>
        /// An out-of-range index returns null instead of throwing.
        /// </summary>
        public ModeLayer Layer(int idx)
        {
            if (idx >= 0 && idx < m_layerList.Count)
                return m_layerList[idx];
            return null;
        }
        /// <summary>
        /// Returns the first layer whose graphSubData == subData, or null if there is none.
        /// </summary>
        public ModeLayer Layer(ItemDataSubGraphics subData)
        {
            for (int i = 0; i < m_layerList.Count; i++)
            {
                if (m_layerList[i].graphSubData == subData)
                {
                    return m_layerList[i];
                }
            }
            return null;
        }
        public int LayerCount()
        {
            return m_layerList.Count;
        }	
        public bool AddLayer(ModeLayer layer)
        {
            // A layer already in the list is not added again, and the call returns false.
            int idx = m_layerList.IndexOf(layer);
            if (idx == -1)
            {
                if (layer.graphSubData.ShowType == EItemShowType.Text)
                {//文字层显示在最前面
                    List<ItemSubDataBase> plist = dataGraph.SubDataList;
                    // Stays 0 when no text sub data exists, so the first text layer is inserted at
                    // 0.
                    int id = 0;
                    for (int i = 0; i < plist.Count; i++)
                    {
                        ItemDataSubGraphics subData = plist[i] as ItemDataSubGraphics;
                        if (subData.ShowType == EItemShowType.Text)
                        { 
                            id = subData.SeqId;
                            break;
                        }
                    }
                    dataGraph.InsertSubData(id, layer.graphSubData);
                    // The list index of a layer can differ from its place in dataGraph, because
                    // text layers are inserted there but appended here.
                    m_layerList.Add(layer);
                }
                else
                { 
                    dataGraph.AddSubData(layer.graphSubData);
                    m_layerList.Add(layer);
                }
                
                return true;
            }
            return false;
        }
        public bool RemoveLayer(ModeLayer layer)
        {
            int idx = m_layerList.IndexOf(layer);
            if (idx != -1)
            {
                // The sub data is removed from dataGraph together with the layer, so the two stay
                // in step.
                dataGraph.RemoveSubData(layer.graphSubData);
                m_layerList.Remove(layer);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Toggles splash and isoline; returns true only when the layer is now splash. Any other
        /// type, or a layer not in the list, is left unchanged and gives false.
        /// </summary>
        public bool SetLayerInfoType(ModeLayer layer)
        {
            int idx = m_layerList.IndexOf(layer);
            bool ret = false;
            if (idx != -1)
            {
                EElementShowType showType = layer.layerInfo.elementInfo.showType;
                if (showType == EElementShowType.eSplash)
                {
                    layer.layerInfo.elementInfo.showType = EElementShowType.eIsoLine;
                    ret = false;
                }
                else if (showType == EElementShowType.eIsoLine)
                {
                    layer.layerInfo.elementInfo.showType = EElementShowType.eSplash;
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Toggles wind and wind vane; returns true only when the layer is now wind vane, and false
        /// otherwise, including for layers not in the list.
        /// </summary>
        public bool SetWindInfoType(ModeLayer layer)
        {
            int idx = m_layerList.IndexOf(layer);
            bool ret = false;
            if (idx != -1)
            {
                EElementShowType showType = layer.layerInfo.elementInfo.showType;
                if (showType == EElementShowType.eWind)
                {
                    layer.layerInfo.elementInfo.showType = EElementShowType.eWindVane;
                    ret = true;
                }
                else if (showType == EElementShowType.eWindVane)
                {
                    layer.layerInfo.elementInfo.showType = EElementShowType.eWind;
                    ret = false;
                }
            }
            return ret;
        }
    }
}
