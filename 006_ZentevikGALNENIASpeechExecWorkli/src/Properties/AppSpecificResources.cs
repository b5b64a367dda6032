using System.Drawing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Properties
{
    /// <summary>
    /// Images that depend on the program.
    /// </summary>
    public static class AppSpecificResources
    {
        /// <summary>The picture of the about box (a blank placeholder).</summary>
        public static Image AboutBoxImage => new Bitmap(64, 64);
    }
}
