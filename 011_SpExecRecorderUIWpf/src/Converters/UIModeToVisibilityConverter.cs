/*
 * Turns a UIMode into a Visibility so an element shows only when no mode is active: UIMode.None
 * gives Visible and any other mode gives Collapsed. A converter parameter of "Invert" swaps the
 * two results.
 */
#region Used namespaces

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Recorder.Types.UI;

#endregion

namespace SpExec.Recorder.UI.Wpf.Converters
{
    /// <summary>
    /// Converter for converting UIMode to Visibility
    /// </summary>
    public class UIModeToVisibilityConverter : IValueConverter
    {
        #region Public methods
        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("UIModeToVisibilityConverter", "Convert");

            // This is an unboxing cast, so a null or non-UIMode value throws rather than falling
            // back.
            UIMode currentMode = (UIMode)value;

            // The parameter is matched by exact, case-sensitive string comparison, and null or any
            // other text keeps the default mapping.
            if (((parameter != null) && (parameter.ToString() == "Invert")))
            {
                return currentMode == UIMode.None ? Visibility.Collapsed : Visibility.Visible;
            }

            return currentMode == UIMode.None ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("UIModeToVisibilityConverter", "ConvertBack");
            // Conversion is one-way only, so writing back through this converter throws.
            throw new NotImplementedException();
        }
        #endregion
    }
}
