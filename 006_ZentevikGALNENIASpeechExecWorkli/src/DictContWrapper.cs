using System.IO;
using DssAudio;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The worklist's access to the dictation files: the file manager and the properties of a
    /// dictation.
    /// </summary>
    public static class DictContWrapper
    {
        /// <summary>The dictation file manager.</summary>
        public static object DictFileMan { get; set; } = new DictationFileManager();

        /// <summary>
        /// The properties of the dictation file (state, encryption and length from its DSS/DS2
        /// header); null when the file does not exist.
        /// </summary>
        public static DictationPropertyInfo getDictationPropertyObject(string dictationFilePath)
        {
            Trace.LogEnter(nameof(DictContWrapper), nameof(getDictationPropertyObject), "{0}", dictationFilePath);
            if (!File.Exists(dictationFilePath))
                return null;
            var property = new DictationPropertyInfo { DictationFileName = dictationFilePath, State = enDictationState.Dictated };
            try
            {
                DssFile audio = DssFile.Open(dictationFilePath);
                enDictationState state;
                if (System.Enum.TryParse(audio.State, true, out state))
                    property.State = state;
                property.Encrypted = audio.Encrypted;
                property.DictationLength = audio.LengthMs;
            }
            catch (InvalidDataException ex)
            {
                Trace.LogError(ex);
            }
            return property;
        }
    }

    /// <summary>
    /// The dictation files of the worklist as the DSS/DS2 audio format library sees them.
    /// </summary>
    public class DictationFileManager : Zentevik.GALNENIA.SpeechExec.Dictation.IDictationFileManagerExtension
    {
        /// <summary>True when the DSS/DS2 file was recorded by a Zentevik device or program.</summary>
        public bool IsZentevikDssFile(string dictationFilePath)
        {
            return DssFile.Open(dictationFilePath).IsZentevik;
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
