using System;
using System.Runtime.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Correction
{
    /// <summary>
    /// Base of the correction editor's exceptions: a diagnostic message and a text for the user.
    /// </summary>
    [Serializable]
    public class CorrectionBaseException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="message">Diagnostic message.</param>
        /// <param name="localizedMessage">Text shown to the user.</param>
        public CorrectionBaseException(string message, string localizedMessage)
            : base(message)
        {
            LocalizedMessage = localizedMessage;
        }

        /// <summary>
        /// Deserializes the exception.
        /// </summary>
        protected CorrectionBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            LocalizedMessage = info.GetString("LocalizedMessage");
        }

        /// <summary>
        /// The text shown to the user.
        /// </summary>
        public string LocalizedMessage { get; private set; }

        /// <summary>
        /// Serializes the exception.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LocalizedMessage", LocalizedMessage);
        }
    }
}
