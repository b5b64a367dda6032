using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    /// <summary>
    /// The settings tabs a hotkey of the recognition editors belongs to.
    /// </summary>
    [Flags]
    public enum HotkeyTab
    {
        /// <summary>No tab.</summary>
        None = 0,
        /// <summary>The live dictation editor's toolbar (same bit as enHotkeyTab.Toolbar).</summary>
        Toolbar = 0x01,
        /// <summary>The correction editor (same bit as enHotkeyTabs.HkGALNENIASpeex).</summary>
        Correction = 0x02,
        /// <summary>The SpeechMike buttons (same bit as Tabs.SpeechMike).</summary>
        SpeechMike = 0x04,
        /// <summary>The recognizer's functions.</summary>
        Recognizer = 0x08
    }
}
