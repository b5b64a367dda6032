using System.Runtime.InteropServices;
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
	/// <summary>
	/// Summary description for UI Constants. These constants are used for storing
	/// UI attributes to the database.
	/// </summary>
	[ComVisible(false)]
	internal sealed class UIItemIDConsts
	{
		/// <summary>
		/// Short keys stored with saved layout settings. Changing a value orphans settings already
		/// saved under the old key.
		/// </summary>
		internal const string FolderTreeID              = "FT";
		internal const string DevicesTreeID             = "DEVT";
		internal const string GridLinesID               = "GLS";
		internal const string ToolbarID                 = "TB";
		internal const string StatusBarID               = "SB";
		internal const string FilterPanelID             = "FP";
		internal const string RecoPanelID               = "RP";
        internal const string WaitingListID             = "WL";
		
        /// <summary>
        /// Private constructor so the class only serves as a holder of constants and is never
        /// instantiated.
        /// </summary>
        private UIItemIDConsts()
		{
		}
	}
}
