using System;
using System.Drawing;

namespace SpeechExec.Core.UI.WinForms.Styling
{
	/// <summary>
	/// Global's static variables.
	/// </summary>
	public class StyleConstants
	{
		#region NEWSTYLESET 
		/// <summary>
		/// Key names used to look up appearances. Only the string values matter to the lookup, so
		/// renaming a value would break the lookup.
		/// </summary>
		public static String NEWSTYLESET = "NEWSTYLESET";
		
		/// <summary>
		/// Fixed RGB values for the common style. ExecLinkLabelCommonStyle takes its fore color
		/// from DefaultForeColor.
		/// </summary>
		public static readonly Color DefaultForeColor = Color.FromArgb(42, 90, 125);
		public static readonly Color DefaultWindowBackgroundColor = Color.FromArgb(230, 242, 251);
		public static readonly Color DefaultFrameBorderColor = Color.FromArgb(75, 150, 204);
		public static readonly Color DefaultGradientStartColor = Color.FromArgb(246, 251, 255);
		public static readonly Color DefaultGradientEndColor = Color.FromArgb(191, 223, 246);
		#endregion
		#region PANELSTYLESET
		/// <summary>
		/// UltraControl type use for appearance resolution
		/// </summary>
		public static String ULTRAPANEL_FRAME = "ULTRAPANEL_FRAME";
		#endregion
		#region DATAGRIDSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in DataGrid
		/// </summary>
		public static String ULTRAGRID = "ULTRAGRID";
		#endregion

		#region GROUPBOXSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in GroupBox
		/// </summary>
		public static String ULTRAGRPBOX = "ULTRAGRPBOX";

		#endregion

		#region CHECKEDITORSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in CheckBox
		/// </summary>
		public static String ULTRACHECKEDITOR = "ULTRACHECKEDITOR";

		#endregion

		#region COMBOSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in Combo box
		/// </summary>
		public static String ULTRACOMBO = "ULTRACOMBO";

		#endregion

		#region STATUSBARSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in statusbar
		/// </summary>
		public static String ULTRASTATUSBAR = "ULTRASTATUSBAR";
		
		#endregion

        #region MAINTOOLBARSTYLESET

        /// <summary>
        /// UltraControl type use for appearance resolution for the toolbar
        /// </summary>
        public static String ULTRATOOLBARMAN_MAINWINDOWS = "ULTRATOOLBARMAN_MAINWINDOWS";

        #endregion

        #region MAINTOOLBARSTYLESET

        /// <summary>
        /// UltraControl type use for appearance resolution for the toolbar with transparen menu
        /// </summary>
        public static String ULTRATOOLBARMAN_TRANSPARENT_MENU = "ULTRATOOLBARMAN_TRANSPARENT_MENU";

        #endregion

		#region TABCONTROLSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in Tab Control
		/// </summary>
		public static String ULTRATABCONTROL = "ULTRATABCONTROL";

		#endregion

		#region TextEditorCONTROLSTYLESET

		/// <summary>
		/// UltraControl type use for appearance resolution in Text Editor
		/// </summary>
		public static String ULTRATEXTEDITOR = "ULTRATEXTEDITOR";

		#endregion

		#region MISC
		/// <summary>
		/// UltraControl type use for appearance resolution in label.
		/// </summary>
		static public String ULTRALABEL = "ULTRALABEL";
		
		/// <summary>
		/// UltraControl type use for appearance resolution in button.
		/// </summary>
		static public String ULTRABUTTON = "ULTRABUTTON";
		
		/// <summary>
		/// UltraControl type use for appearance resolution in progress bar.
		/// </summary>
		static public String ULTRAPROGRESSBAR = "ULTRAPROGRESSBAR";

		#endregion

		#region ONLREC_SET
		/// <summary>
		/// UltraControl type use for appearance resolution in outlookpanel.
		/// </summary>
		static public String ONLREC_MENUBKGRPANEL = "ONLREC_MENUBKGRPANEL";
		#endregion
	}
}
