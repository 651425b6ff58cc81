/*
 * Converts between an integer hour and "HH:00" text for a WPF binding. Non-integer values display
 * as "08:00", and non-string values convert back to 8.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Micaps.AddIn.ModeSection
{
    public sealed class HourValueConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is Int32)
            {
                // The d2 format zero-pads, so 5 becomes "05:00" and 14 becomes "14:00".
                int valueToShow = (int)value;
                return string.Format("{0:d2}:00", valueToShow);
            }
            else
            {
                return "08:00";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is string)
            {
                // Only the part before the first colon is parsed, so "14:00" gives 14. When
                // TryParse fails it sets valueToShow to 0, so "ab:00" returns 0 rather than 8.
                int valueToShow = 8;
                var points = ((string)value).Split(':');
                if (points != null)
                {
                    int.TryParse(points[0], out valueToShow);
                }
                return valueToShow;
            }
            else
            {
                return 8;
            }
        }
        #endregion
    }
}
