#region Used namespaces

using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

#endregion

namespace SpExec.Recorder.UI.Wpf.Exceptions
{
    /// <summary>
    /// Exception for CustomButtonAlreadyExists
    /// </summary>
    public class CustomButtonAlreadyExistsException : ExecBaseException
    {
        #region C'Tors

        /// <summary>
        /// CustomButtonAlreadyExistsException
        /// </summary>
        /// <param name="message">Exception message</param>
        public CustomButtonAlreadyExistsException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
