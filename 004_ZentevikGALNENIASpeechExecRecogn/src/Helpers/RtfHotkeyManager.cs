using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    /// <summary>
    /// The editing functions reached with Ctrl and a key in the recognition editors.
    /// </summary>
    public enum RtfHotkeys
    {
        None,
        Bold,
        Italic,
        Underline,
        AlignLeft,
        AlignCenter,
        AlignRight,
        Undo,
        Redo,
        Cut,
        Copy,
        Paste,
        Print,
        Find
    }

    /// <summary>
    /// The fixed Ctrl+key shortcuts of the editors (the keys of a word processor).
    /// </summary>
    public static class RtfHotkeyManager
    {
        private static readonly Dictionary<RtfHotkeys, Keys> _keys = new Dictionary<RtfHotkeys, Keys>
        {
            { RtfHotkeys.Bold, Keys.B },
            { RtfHotkeys.Italic, Keys.I },
            { RtfHotkeys.Underline, Keys.U },
            { RtfHotkeys.AlignLeft, Keys.L },
            { RtfHotkeys.AlignCenter, Keys.E },
            { RtfHotkeys.AlignRight, Keys.R },
            { RtfHotkeys.Undo, Keys.Z },
            { RtfHotkeys.Redo, Keys.Y },
            { RtfHotkeys.Cut, Keys.X },
            { RtfHotkeys.Copy, Keys.C },
            { RtfHotkeys.Paste, Keys.V },
            { RtfHotkeys.Print, Keys.P },
            { RtfHotkeys.Find, Keys.F }
        };

        /// <summary>
        /// The function of a key pressed with Ctrl; None when the key has none.
        /// </summary>
        public static RtfHotkeys GetHotkey(Keys key)
        {
            Keys code = key & Keys.KeyCode;
            return _keys.Where(k => k.Value == code).Select(k => k.Key).FirstOrDefault();
        }

        /// <summary>
        /// The key of a function; Keys.None for None.
        /// </summary>
        public static Keys GetKey(RtfHotkeys hotkey)
        {
            Keys key;
            return _keys.TryGetValue(hotkey, out key) ? key : Keys.None;
        }

        /// <summary>
        /// The key of the function a toolbar tool (by its key, e.g. "Print" or "Find") has fixed;
        /// Keys.None when it has none.
        /// </summary>
        public static Keys GetHardCodedShortCut(string toolKey)
        {
            foreach (KeyValuePair<RtfHotkeys, Keys> entry in _keys)
            {
                if (entry.Key.ToString() == toolKey)
                {
                    return entry.Value;
                }
            }
            return Keys.None;
        }
    }

    /// <summary>
    /// Clipboard work of the editors.
    /// </summary>
    public static class RTFManager
    {
        /// <summary>
        /// Puts the text both as plain text and as RTF on the clipboard.
        /// </summary>
        public static void CopyTextToClipboard(string text, string rtf)
        {
            Trace.LogEnter("RTFManager", "CopyTextToClipboard");
            DataObject data = new DataObject();
            data.SetData(DataFormats.UnicodeText, text ?? string.Empty);
            if (!string.IsNullOrEmpty(rtf))
            {
                data.SetData(DataFormats.Rtf, rtf);
            }
            Clipboard.SetDataObject(data, true);
        }
    }
}
