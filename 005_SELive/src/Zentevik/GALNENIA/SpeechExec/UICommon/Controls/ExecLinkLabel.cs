using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// Link label whose link area can be marked by tags embedded in its text.
	/// </summary>
	public class ExecLinkLabel : LinkLabel
	{
		#region Definitions


		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ExecLinkLabel()
		{
			Trace.LogEnter("ExecLinkLabel", "ExecLinkLabel");
			// Sets an initial link area while the text is still empty. That area is (0, 0),
			// because tags are off by default.
			calculateLinkArea();
		}

		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Overrides the base Text property
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Keeps the tagged text, because the link area is worked out from tag positions in
				// the tagged text. Only the displayed base text has its tags removed.
				m_sText = value;
				if ( !DesignMode ) {
					// At run time the tags are removed from the visible text. In the designer they
					// stay visible so the link can still be edited.
					base.Text = untagText(m_sText);
				} else {
					base.Text = m_sText;
				}
				calculateLinkArea();
			}
		}

		/// <summary>
		/// untags the text of all tags defined through the ExecLinkLabel constants. It removes the tags!
		/// </summary>
		/// <param name="s">The String to untag</param>
		/// <returns>String The untagged string</returns>
		protected virtual string untagText(string s)
		{
			Trace.LogEnter("ExecLinkLabel", "untagText", "{0}", s);
			if (null == s) {
				return "";
			}
			return s.Replace(START_LINK_TAG, "").Replace(END_LINK_TAG, "");
		}


		/// <summary>
		/// Sets the link area for the hyperlink inside the control. Just wraps the LinkArea property
		/// </summary>
		/// <param name="iStart">The start of the link area.</param>
		/// <param name="iLength">The length of the link area.</param>
		protected virtual void setLinkArea(int iStart, int iLength)
		{
			Trace.LogEnter("ExecLinkLabel", "setLinkArea", "{0}, {1}", iStart, iLength);
			try {
				LinkArea link = new LinkArea(iStart, iLength);
                base.LinkArea = link;
			} catch {
				// here comes an unqualified catch, if this initial method fails we cannot do anything about it, so we do not act.
			}
		}

		/// <summary>
		/// Initializes the control
		/// </summary>
		protected override void OnCreateControl()
		{
			Trace.LogEnter("ExecLinkLabel", "OnCreateControl");

			// Selectable is turned off both before and after base.OnCreateControl, so the label
			// never takes focus whatever the base creation sets.
			SetStyle(ControlStyles.Selectable, false);

			base.OnCreateControl();

			SetStyle(ControlStyles.Selectable, false);
		}

		/// <summary>
		/// Calculates the link areas for the embedded hyperlinks
		/// </summary>
		protected virtual void calculateLinkArea()
		{
			Trace.LogEnter("ExecLinkLabel", "calculateLinkArea");
			// sanity
			if (!UseLinkAreaTags) {
				// With tags off, the whole visible text is the link.
				setLinkArea(0, Text == null ? 0 : Text.Length); 
				return;
			}

			if (null == m_sText || m_sText.Length == 0) {
				setLinkArea(0, 0);
				return;
			}

			// Preset values so that the finally block has something to apply even if an exception
			// is thrown before the indexes are read.
			int iStart = 0, iEnd = m_sText.Length;

			try {
				iStart = m_sText.IndexOf(START_LINK_TAG);
				iEnd = m_sText.IndexOf(END_LINK_TAG);
				int iTextLength = Text.Length;

				// A missing start or end tag makes the whole visible text the link.
				if (-1 == iStart || -1 == iEnd) {
					iStart = 0;
					iEnd = iTextLength;
				} else {
					// correct the values for the tag lengths
					if (!DesignMode) {
						// Example: "ab[EXECLINKLABEL]cd[/EXECLINKLABEL]" gives a start of 2 and an
						// end of 19. The start tag is 15 characters, so the end becomes 4, which
						// covers "cd" in the untagged "abcd". In the designer the start becomes 17
						// instead, which covers "cd" in the tagged text.
						iEnd -= START_LINK_TAG_LENGTH;
					} else {
						iStart += START_LINK_TAG_LENGTH;
					}
				}
			} finally {
				// Runs in a finally block, so some link area is always applied even when computing
				// it fails.
				setLinkArea(iStart, iEnd - iStart);
			}
		}

		/// <summary>
		/// Readonly property, redirects to base property. For some reason .NET excludes the property manipulation from the visual editor
		/// so we have to wrap this up here
		/// </summary>
		public new LinkArea LinkArea
		{
			get
			{
				return base.LinkArea;
			}
			// The setter ignores every value, so the link area can only come from
			// calculateLinkArea.
			set
			{
			}
		}

		/// <summary>
		/// Determines whether the label will calculate its hyperlink areas by interpreter
		/// embedded tags in its text ([EXECLINKLABEL][/EXECLINKLABEL]) or by length of the
		/// complete text. you can deactivate this function by setting this property to
		/// false. You might want to do that when using the ExecLinkLabel without text-
		/// embedded link areas.
		/// </summary>
		[Category("Behaviour")]
		[Browsable(true)]
		[DefaultValue(false)]
		public virtual bool UseLinkAreaTags
		{
			get
			{
				return m_bUseLinkAreaTags;
			}
			set
			{
				m_bUseLinkAreaTags = value;

				// Changing the mode recomputes the link area right away from the stored text.
				calculateLinkArea();
			}
		}
		#endregion

		#region Instance variables
		/// <summary>
		/// defines the hyperlink start tag
		/// </summary>
		public const string START_LINK_TAG = "[EXECLINKLABEL]";

		/// <summary>
		/// defines the hyperlink end tag
		/// </summary>
		public const string END_LINK_TAG = "[/EXECLINKLABEL]";


		/// <summary>
		/// stores whether or not inforamtion out of the LinkArea tags should be used
		/// </summary>
		private bool m_bUseLinkAreaTags = false;

		/// <summary>
		/// Internal text holder for object
		/// </summary>
		private string m_sText = "";		


		/// <summary>
		/// The length of the several tags we use
		/// </summary>
		private readonly int START_LINK_TAG_LENGTH = START_LINK_TAG.Length;

		#endregion
	}
}
