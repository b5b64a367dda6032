/*
 * Singleton that checks whether an SEAppType is supported, either as a boolean or by throwing
 * SEAppTypeNotSupportedException. All four declared enum members are accepted, so only values cast
 * from other integers fail.
 */
using Zentevik.GALNENIA.SpeechExec;
using SELive.ActivationStarter.Exceptions;
using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Utility
{
    internal sealed class SEAppTypeSupportedValidator
    {
        /// <summary>
        /// Created once when the type is first used and shared by every caller through I.
        /// </summary>
        private static SEAppTypeSupportedValidator m_I = new SEAppTypeSupportedValidator();

        internal static SEAppTypeSupportedValidator I { get { return m_I; } }

        public bool IsAppTypeSupported(SEAppType appType)
        {
            Trace.LogEnter("SEAppTypeSupportedValidator", "IsAppTypeSupported");
            // An integer cast to SEAppType outside the four named members, for example 7, returns
            // false.
            return  (
                    (appType == SEAppType.Dictate)          ||
                    (appType == SEAppType.Transcribe)       ||
                    (appType == SEAppType.ProDictate)       ||
                    (appType == SEAppType.ProTranscribe)
                    );
        }

        public void ValidateSupportedAppTypeWithException(SEAppType appType)
        {
            Trace.LogEnter("SEAppTypeSupportedValidator", "ValidateSupportedAppTypeWithException");
            // Callers that need a hard stop use this path; callers that can handle the case
            // themselves use IsAppTypeSupported.
            if (!IsAppTypeSupported(appType))
            {
                throw new SEAppTypeNotSupportedException(appType);
            }
        }
    }
}
