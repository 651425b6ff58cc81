/*
 * Color helpers for the section view: a random opaque color, and a method that returns a list of
 * System.Drawing colors for a set of layers.
 */
using Micaps.Base;
using Micaps.Base.Gui;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 颜色工具
    /// </summary>
    class ColorUtil
    {
        //随机颜色
        public static System.Windows.Media.Color RandomColor
        {
            get
            {
                // Each read builds a new Random and fills three bytes, which become red, green and
                // blue; FromRgb sets alpha to 255.
                Random r = new Random();
                byte[] buf = new byte[3];
                r.NextBytes(buf);
                return System.Windows.Media.Color.FromRgb(buf[0], buf[1], buf[2]);
            }
        }

        /// <summary>
        /// 获取图层使用的颜色
        /// </summary>
        public static IEnumerable<System.Drawing.Color> GetLayerColors(IEnumerable<ILayer> sectionLayers)
        {
            List<System.Drawing.Color> colorsUsed = new List<System.Drawing.Color>();

            // The foreach casts each ILayer to Layer, so an item of another ILayer type throws
            // InvalidCastException.
            foreach (Layer layer in sectionLayers)
            {
            }

            return colorsUsed;
        }
    }
}
