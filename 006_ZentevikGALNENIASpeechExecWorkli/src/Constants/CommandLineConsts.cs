/*
 * Defines command-line switch strings as constants. Every one begins with a space, and the plain
 * flags also end with a space so that each stays a separate token.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
	/// <summary>
	/// Summary description for Command Line Constants.
	/// </summary>
	internal sealed class CommandLineConsts
	{
		internal const string SYSADMIN										= @" /systemadmin ";
		internal const string USERADMIN										= @" /useradmin ";
		internal const string HIDDENMODE									= @" /h ";
		internal const string DPM_PROTECTED									= @" /p ";
		internal const string VIEW_PROTECTED								= @" /v ";		
		/// <summary>
		/// Unlike the other plain flags, this string ends without a trailing space.
		/// </summary>
		internal const string WAIT_AT_STARTUP								= @" /w";
        /// <summary>
        /// Ends in '=' with no space, so an appended value joins the switch directly, as in '
        /// /update_regkeys=' + value.
        /// </summary>
        internal const string UPDATE_REGKEYS                                = @" /update_regkeys=";
        /// <summary>
        /// These three end in ':' and likewise take their value appended directly.
        /// </summary>
        internal const string ACTIVATESELIVE_ACTIVATIONID                   = @" /activateselive:";
        internal const string ACTIVATESELIVE_SUBSCRIPTIONID                 = @" /subscription:";
        internal const string ACTIVATESELIVE_USERINFO                       = @" /extra1:";
	    internal const string FORCED_HIDDEN_MODE                            = @" /forcedhidden ";
	}
}
