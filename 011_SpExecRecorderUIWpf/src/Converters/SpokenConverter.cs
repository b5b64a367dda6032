#region Used namespaces

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Zentevik.GALNENIA.SpeechExec;

#endregion

namespace SpExec.Recorder.UI.Wpf.Converters
{
    #region SpokenConverterConstants

    /// <summary>
    /// Contains the constants used in SpokenConverter class(SpokenMarginConverter and SpokenWidthConverter)
    /// </summary>
    internal class SpokenConverterConstants
    {
        /// <summary>
        /// Width of the index marker
        /// </summary>
        public const double IndexMarkerWidth = 3;
    }

    #endregion 

    #region SpokenMarginConverter

    /// <summary>
    /// Calculate the left margin of the spoken instruction/index marker
    /// </summary>
    public class SpokenMarginConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// Expected bindings in order: offset, full length, start position, end position, and the
        /// element's border Thickness. Only the first two may be UnsetValue; the rest are converted
        /// or unboxed directly and throw if missing.
        /// </summary>
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double offset = values[0] == DependencyProperty.UnsetValue ? 0 : Convert.ToDouble(values[0]);
            double fullControlLength = values[1] == DependencyProperty.UnsetValue ? 0 : Convert.ToDouble(values[1]);

            double soundStartPos = Convert.ToDouble(values[2]);
            double soundEndPos = Convert.ToDouble(values[3]);

            Thickness sliderElementBorderThickness = (Thickness)values[4];

            // A full length of 0 gives ratio 0 instead of dividing by zero.
            // CalculateSliderElementMargin then returns a zero margin anyway, because soundLength
            // is that same 0.
            double ratio = (fullControlLength == 0) ? 0 : offset / fullControlLength;
            // The call passes offset as controlActualWidth and fullControlLength as soundLength,
            // which fixes how the helper's parameters map to the bindings.
            return CalculateSliderElementMargin(ratio,
                                                offset,
                                                fullControlLength,
                                                soundStartPos,
                                                soundEndPos,
                                                sliderElementBorderThickness);
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Helper method to calculate the Margin of spoken instruction/index marker. 
        /// It is seperated from the original Convert method to avoid instantiate the unit test class when unit test 
        /// this method
        /// </summary>
        public static Thickness CalculateSliderElementMargin(double ratio,
                                                             double controlActualWidth,
                                                             double soundLength,
                                                             double soundStartPos,
                                                             double soundEndPos,
                                                             Thickness sliderElementBorderThickness)
        {
            Trace.LogEnter("SpokenMarginConverter", "CalculateSliderElementMargin", "{0}, {1}, {2}, {3}, {4}", ratio, controlActualWidth, soundLength, soundStartPos, soundEndPos);
            // A zero length means there is nothing to place, so the element sits at the left edge.
            if (soundLength == 0)
            {
                return new Thickness(0, 0, 0, 0);
            }

            // Converts a sound position to pixels. For example, ratio 0.5 and start 200 give 100.
            double adjustedOffset = ratio * soundStartPos;

            // In case soundStartPos is equal to soundEndPos, deduct control border thickness from the left side of the element
            if (soundStartPos == soundEndPos)
            {
                // For a zero-length element, shifting left by the border centres it on its
                // position. For example, 100 minus a border of 1 gives 99.
                adjustedOffset -= sliderElementBorderThickness.Left;
            }

            // Make sure at least one pixel of the element is visible at the right end.
            adjustedOffset = Math.Min(adjustedOffset, controlActualWidth - sliderElementBorderThickness.Left - 1);
            // Only the left margin is set; the other sides stay 0 so the element is placed from
            // the left edge alone.
            return new Thickness(adjustedOffset, 0, 0, 0);
        }
    }

    #endregion

    
    #region SpokenWidthConverter
    /// <summary>
    /// Calculate the width of the spoken instruction/index marker
    /// </summary>
    public class SpokenWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// Helper method to calculate the width of spoken instruction/index marker.
        /// It is seperated from the original Convert method to avoid instantiate the unit test class when unit test 
        /// this method
        /// </summary>
        /// <param name="useRealSelectionWidth">
        /// If true, the calculated width is returned as it is; otherwise the width is at least the index marker width.
        /// </param>
        public static double CalculateSliderElementWidth(double ratio, 
                                                         double soundSegmentLength,
                                                         bool useRealSelectionWidth)
        {
            // Worked example: ratio 0.5 and a segment length of 4 give 3. A zero-length segment
            // gives 1, which is raised to 3 unless the real width is requested.
            Trace.LogEnter("SpokenWidthConverter", "CalculateSliderElementWidth", "{0}, {1}, {2}", ratio, soundSegmentLength, useRealSelectionWidth);
            // 1 pixel will be added to spoken length as a spacer between special instructions
            double width = ratio * soundSegmentLength + 1;

            // The minimum of IndexMarkerWidth keeps point-like markers clickable and visible.
            return !useRealSelectionWidth ? Math.Max(width, SpokenConverterConstants.IndexMarkerWidth) : width;
        }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the same binding order as SpokenMarginConverter; values[2] and values[3] must
            // be present.
            double offset = values[0] == DependencyProperty.UnsetValue ? 0 : Convert.ToDouble(values[0]);
            double fullControlLength = values[1] == DependencyProperty.UnsetValue ? 0 : Convert.ToDouble(values[1]);

            // if total is "0" then return 0 since length of special instruction is also 0.
            // this is important to avoid calculation errors 
            if (fullControlLength == 0)
                return 0d;

            double soundStartPos = Convert.ToDouble(values[2]);
            double soundEndPos = Convert.ToDouble(values[3]);

            double ratio = offset / fullControlLength;
            // Always passes false, so this converter never returns less than IndexMarkerWidth when
            // the length is nonzero.
            return CalculateSliderElementWidth(ratio, soundEndPos - soundStartPos, false);
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
