#region Used namespaces

using System;
using System.Globalization;
using Zentevik.GALNENIA.SpeechExec;
using System.Windows.Data;

#endregion

namespace SpExec.Recorder.UI.Wpf.Converters
{
    /// <summary>
    /// Converter type to convert image path to System.Uri
    /// </summary>
    public class ImagePathToImageSourceConverter    : IValueConverter
    {
        #region Properties

        /// <summary>
        /// DefaultImage
        /// </summary>
        public string DefaultImage { get; set; }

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
            // Turns a path string into a Uri for an image source. A null or empty value, or a
            // non-string value, falls back to DefaultImage, which may itself be null if it was
            // never set.
            Trace.LogEnter("ImagePathToImageSourceConverter", "Convert");

            //deal with case when value is an empty string:
            string imagePath = value as string;
            if (string.IsNullOrEmpty(imagePath))
            {
                return DefaultImage;
            }

            // RelativeOrAbsolute accepts both pack or file URIs and relative paths. A malformed
            // string throws UriFormatException here.
            return new Uri(value.ToString(), UriKind.RelativeOrAbsolute);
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
            Trace.LogEnter("ImagePathToImageSourceConverter", "ConvertBack");
            throw new NotImplementedException();
        }

        #endregion
    }
}
