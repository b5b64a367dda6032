/*
 * Converter that always reports false to the target. Going back, it negates the value it receives;
 * the cast in ConvertBack throws on null or a non-bool value.
 */
using System ;
using System.Globalization ;
using System.Windows.Data ;

using Zentevik.GALNENIA.SpeechExec ;

namespace SpExec.Controls.Wpf.Toolbar.Converters
{
    public class NonVisibleItemIsCheckedToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("NonVisibleItemIsCheckedToBoolConverter", "Convert");
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("NonVisibleItemIsCheckedToBoolConverter", "ConvertBack");
            return !(bool)value;
        }

        #endregion
    }
}
