using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Structure containing error codes returned from library calls.
    /// The major code is always set on a FNP library call failure.
    /// Minor and system codes are optionally set.
    /// </summary>
    public struct FlexNetErrorCodes
    {
        /// <summary>
        /// All fields are zero, which is the default of each enum. Field order and types mirror the
        /// native structure filled through out parameters, so do not reorder them.
        /// </summary>
        public static readonly FlexNetErrorCodes Empty = new FlexNetErrorCodes();

        /// <summary>
        /// Major error code.
        /// Always set on failure of a FNP library call.
        /// </summary>
        public FlexNetMajorErrors MajorError;

        /// <summary>
        /// Minor error code.
        /// Optionally set - can be interrogated by calling layer.
        /// </summary>
        public FlexNetMinorErrors MinorError;

        /// <summary>
        /// System error code.
        /// Optionally set - can be interrogated by calling layer.
        /// </summary>
        public uint SystemError;

        /// <summary>
        /// Enum members print by name, or by number when undefined. The three parts are always
        /// comma-separated in major, minor, system order.
        /// </summary>
        public override string ToString()
        {
            return MajorError + "," + MinorError + "," + SystemError;
        }
    }
}
