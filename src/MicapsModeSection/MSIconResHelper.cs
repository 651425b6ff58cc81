using System.Reflection;
using System.Drawing;

namespace MicapsModeSection
{
    /// <summary>
    /// Icon资源帮助类
    /// </summary>
    public class MSIconResHelper
    {
        /// <summary>
        /// 无效图标文件名
        /// </summary>
        public static string UnknownIconName
        {
            get { return "Unknown.png"; }
        }

        /// <summary>
        /// 获取资源图标
        /// </summary>
        /// <param name="iconName">图标名</param>
        /// <returns></returns>
        public static System.Drawing.Image GetResIcon(string iconName)
        {
            //获取icons子目录
            string icons = "MicapsModeSection.Solletor.Icons.";

            //构成清单资源表中的名称
            string iconRelativeName = icons + iconName;

            //获取Icon的数据流
            System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(iconRelativeName);
            // Resource names are the folder path joined by dots and are case-sensitive, e.g.
            // "A.png" is looked up as "MicapsModeSection.Solletor.Icons.A.png". A missing name
            // falls back to Unknown.png; if that is missing too, the Bitmap constructor throws.
            if (stream == null)
            {
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(icons + UnknownIconName));
            }
            // The stream is left open, as GDI+ needs it for the bitmap's whole lifetime.
            return new Bitmap(stream);
        }
    }
}
