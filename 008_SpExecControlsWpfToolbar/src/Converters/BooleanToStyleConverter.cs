/*
 * Picks one of two Styles from a bool: false gives OnFalse and true gives OnTrue, and either may
 * be null if it was never set. Only one-way bindings work, since ConvertBack throws.
 */
#region Using Directives
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

using Zentevik.GALNENIA.SpeechExec;
#endregion Using Directives

namespace SpExec.Controls.Wpf.Toolbar.Converters
{
    public class BooleanToStyleConverter: IValueConverter
    {
        public Style OnTrue { get; set; }
        public Style OnFalse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("BooleanToStyleConverter", "Convert");
            // The unboxing cast needs a boxed bool; a null value or any other type throws.
            if ((bool)value == false)
                return OnFalse;
            else
                return OnTrue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("BooleanToStyleConverter", "ConvertBack");
            throw new NotImplementedException();
        }
    }
}
