using System.Globalization;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls
{
    /// <summary>
    /// A bookmark of the recognised document. A position bookmark marks a recognised word and names
    /// the audio it was recognised from: "T&lt;start&gt;_&lt;end&gt;" in ms (e.g. T1200_1650). Other
    /// bookmarks (e.g. BM_START_POSITION) only mark a place.
    /// </summary>
    public class TernBookmark
    {
        /// <summary>
        /// Creates the bookmark at a line and column.
        /// </summary>
        public TernBookmark(string name, int posLine, int posCol)
        {
            Name = name;
            PosLine = posLine;
            PosCol = posCol;
            PreferedSoundSection = ParseSoundSection(name);
        }

        /// <summary>The bookmark's name.</summary>
        public string Name { get; private set; }

        /// <summary>The line of the bookmark (0-based).</summary>
        public int PosLine { get; set; }

        /// <summary>The column of the bookmark (0-based).</summary>
        public int PosCol { get; set; }

        /// <summary>The audio the word was recognised from; null for a bookmark that is not a position bookmark.</summary>
        public SoundSection PreferedSoundSection { get; set; }

        /// <summary>The audio assigned to the word when the play list is built.</summary>
        public SoundSection SoundSection { get; set; }

        /// <summary>The position of the bookmark in the text, kept by the correction control.</summary>
        internal int AbsolutePosition { get; set; }

        /// <summary>
        /// Whether the bookmark marks a recognised word with its audio.
        /// </summary>
        public bool IsPositionBookmark()
        {
            return PreferedSoundSection != null;
        }

        /// <summary>
        /// The name of a position bookmark for the audio range.
        /// </summary>
        public static string CreateName(int start, int end)
        {
            return string.Format(CultureInfo.InvariantCulture, "T{0}_{1}", start, end);
        }

        /// <summary>The bookmark as text.</summary>
        public override string ToString()
        {
            return Name + " @" + PosLine + ":" + PosCol;
        }

        private static SoundSection ParseSoundSection(string name)
        {
            if (string.IsNullOrEmpty(name) || name[0] != 'T')
            {
                return null;
            }
            string[] parts = name.Substring(1).Split('_');
            int start;
            int end;
            if (parts.Length == 2
                && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out start)
                && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out end))
            {
                return new SoundSection(start, end);
            }
            return null;
        }
    }

    /// <summary>
    /// A picture in the document: where it is and how many characters it takes.
    /// </summary>
    public class TernPicture
    {
        /// <summary>Position of the picture in the text.</summary>
        public int RealPos { get; set; }

        /// <summary>Characters the picture takes.</summary>
        public int Length { get; set; }
    }
}
