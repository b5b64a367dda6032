/*
 * Logs entry to the trace, then hands file checks and reads to shared helpers; both methods are
 * virtual so a subclass can replace them with stubs.
 */
using System;
using System.IO;
using String = System.String;


namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls
{
    /// <summary>
    ///     Contains methods providing mocked functions to unit test the SpeechExec.Recognition.UI.Controls namespace methods.
    /// </summary>
    public class RecognitionControlHelper
    {
        public RecognitionControlHelper()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionControlHelper", "RecognitionControlHelper");
        }

        /// <summary>
        /// The result comes straight from the shared directory helper, which this class does not
        /// cache or check.
        /// </summary>
        public virtual bool FileExists(String filePath)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionControlHelper", "FileExists", "{0}", new object[] { filePath });
            return Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.CommonFastFileExists(filePath);
        }

        public virtual string ReadAllRtfText(string filePath)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("RecognitionControlHelper", "ReadAllRtfText", "{0}", new object[] { filePath });
            // Returns the raw RTF markup unparsed; File.ReadAllText throws if the file is missing,
            // so callers may want FileExists first.
            return File.ReadAllText(filePath);
        }    
    }
}
