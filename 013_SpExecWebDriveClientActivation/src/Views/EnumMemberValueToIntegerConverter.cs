using System;
using System.Globalization;
using System.Windows.Data;

namespace SpExec.WebDrive.Client.Activation.Views
{
    /// <summary>
    /// Binds an enum property to an integer one (a selected index): the member's value one way, the
    /// member of the number the other way.
    /// </summary>
    public class EnumMemberValueToIntegerConverter : IValueConverter
    {
        /// <summary>The member's value.</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The member of the number.</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Enum.ToObject(targetType, value);
        }
    }
}
