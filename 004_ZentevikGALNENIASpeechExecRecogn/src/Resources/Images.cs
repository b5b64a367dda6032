using System.Drawing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources
{
    /// <summary>
    /// Images of the recognition UI: small blank placeholders.
    /// </summary>
    internal static class Images
    {
        private static Bitmap _slider;

        /// <summary>The speed slider's picture.</summary>
        internal static Bitmap slider_speed { get { return Slider; } }

        /// <summary>The tone slider's picture.</summary>
        internal static Bitmap slider_tone { get { return Slider; } }

        /// <summary>The volume slider's picture.</summary>
        internal static Bitmap slider_volume { get { return Slider; } }

        private static Bitmap Slider
        {
            get { return _slider ?? (_slider = new Bitmap(16, 16)); }
        }
    }
}
