using System.IO;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The worklist's access to the dictation files: the file manager and the properties of a
    /// dictation.
    /// </summary>
    public static class DictContWrapper
    {
        /// <summary>The dictation file manager (null while no dictation layer is loaded).</summary>
        public static object DictFileMan { get; set; }

        /// <summary>The properties of the dictation file; null when the file does not exist.</summary>
        public static DictationPropertyInfo getDictationPropertyObject(string dictationFilePath)
        {
            Trace.LogEnter(nameof(DictContWrapper), nameof(getDictationPropertyObject), "{0}", dictationFilePath);
            if (!File.Exists(dictationFilePath))
                return null;
            return new DictationPropertyInfo { DictationFileName = dictationFilePath };
        }
    }

    /// <summary>
    /// The properties of a dictation the worklist checks before changing it.
    /// </summary>
    public class DictationPropertyInfo
    {
        /// <summary>The dictation's audio file.</summary>
        public string DictationFileName { get; set; }

        /// <summary>The dictation's state.</summary>
        public enDictationState State { get; set; }

        /// <summary>The audio is encrypted.</summary>
        public bool Encrypted { get; set; }

        /// <summary>The length of the audio in milliseconds.</summary>
        public long DictationLength { get; set; }
    }
}
