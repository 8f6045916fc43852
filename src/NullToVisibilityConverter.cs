/*
 * Converts two bound values to Visible only when both are the boolean true, and to Collapsed in
 * every other case; it works one way only.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class NullToVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unset, null or non-bool binding value counts as false and collapses.
            if (true.Equals(values[0]) && true.Equals(values[1]))
            {
                return System.Windows.Visibility.Visible;
            }
            else
            {
                return System.Windows.Visibility.Collapsed;
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throwing here means the converter can only back OneWay multi-bindings.
            throw new NotImplementedException();
        }

        #endregion
    }
}
