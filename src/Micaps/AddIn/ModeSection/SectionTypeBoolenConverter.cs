/*
 * Value converter meant for RadioButton IsChecked bindings; Convert returns false for every input,
 * so a bound button shows unchecked, and ConvertBack returns null.
 */
using System;
using System.Windows.Data;

namespace Micaps.AddIn.ModeSection
{
    /// <summary>
    /// 结构类型与布尔互转转换，用于RadioButton的IsChecked属性的绑定
    /// </summary>
    public class SectionTypeBoolenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
