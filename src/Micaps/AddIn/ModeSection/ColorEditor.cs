/*
 * Lets a property grid edit and show WPF colors. WpfColorEditor opens a Windows Forms color
 * dialog: it converts the current WPF color to a System.Drawing color for the dialog and converts
 * the dialog's color back. WpfColorTypeConvert turns "R,G,B" text or a System.Drawing color into a
 * WPF color and back, so the grid can show and accept typed values. Both rely on the
 * ToSystemDrawing and ToWpf extensions to move between the two color types.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Micaps.Util;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 颜色编辑
    /// </summary>
    class WpfColorEditor : UITypeEditor
    {
        //显示模态窗口
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button, and pressing it calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        //编辑时的显示方法控制，模态编辑器
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The value must be a boxed WPF Color; any other type throws InvalidCastException at
            // this unboxing cast.
            Color color = (Color)value;
            var colorDlg = new System.Windows.Forms.ColorDialog();
            colorDlg.Color = color.ToSystemDrawing();
            colorDlg.ShowDialog();
            value = colorDlg.Color.ToWpf();
            return value;
        }
    }

    /// <summary>
    /// 颜色类型转换
    /// </summary>
    /// <remarks>使在属性窗口中能够输入字符或者显示字符</remarks>
    class WpfColorTypeConvert : TypeConverter
    {
        //指示此转换器支持的类型
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(System.Drawing.Color) || sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        //接受两种value值的转换：String 和 System.Drawing.Color
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is System.Drawing.Color)
            {
                return ((System.Drawing.Color)value).ToWpf();
            }
            else if (value is string)
            {
                // Example: "255, 128, 0" splits into three parts, and Convert.ToByte accepts the
                // surrounding spaces, giving FromRgb(255, 128, 0) with alpha 255. Fewer than three
                // parts throws IndexOutOfRangeException, a part above 255 throws
                // OverflowException, non-numeric text throws FormatException, and parts after the
                // third are ignored.
                string[] s = ((string)value).Split(',');
                return System.Windows.Media.Color.FromRgb(
                    Convert.ToByte(s[0]),
                    Convert.ToByte(s[1]),
                    Convert.ToByte(s[2])
                );
            }
            return base.ConvertFrom(context, culture, value);
        }

        //用以将颜色结构转换为string或其它类型
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.Drawing.Color))
            {
                return ((System.Windows.Media.Color)value).ToSystemDrawing();
            }
            else if (destinationType == typeof(string))
            {
                System.Windows.Media.Color color = (System.Windows.Media.Color)value;
                // Only red, green and blue are written, so alpha is dropped and text converted
                // back always gives an opaque color.
                return color.R + "," + color.G + "," + color.B;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
