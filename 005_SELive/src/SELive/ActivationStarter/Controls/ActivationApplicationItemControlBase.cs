/*
 * Shows one application as a 300×72 white tile, with a 64×64 icon on the left and a link label to
 * its right. A click on the label goes through OnLinkClicked, which raises LinkClicked with event
 * args that carry the tile itself. The typed constructor first runs the parameterless one for the
 * layout, then records the application type and picks the icon. Callers set LinkText afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace SELive.ActivationStarter.Controls
{
	/// <summary>
	/// One application in a list: its icon and a link that raises LinkClicked.
	/// </summary>
	public class ActivationApplicationItemControlBase : UserControl
	{
		private readonly PictureBox picIcon = new PictureBox();
		private readonly ExecLinkLabelCommonStyle lnkApplication = new ExecLinkLabelCommonStyle();

		/// <summary>
		/// Raised when the user clicks the item's link.
		/// </summary>
		public event EventHandler<ActivationApplicationItemLinkClickedEventArgs> LinkClicked;

		public ActivationApplicationItemControlBase()
		{
			Trace.LogEnter("ActivationApplicationItemControlBase", "ActivationApplicationItemControlBase");
			// The icon spans x 4–68; the link starts at x 76 and is 220 wide, so it ends at 296,
			// inside the 300-pixel width.
			Size = new Size(300, 72);
			BackColor = Color.White;
			picIcon.SetBounds(4, 4, 64, 64);
			picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			lnkApplication.SetBounds(76, 28, 220, 20);
			// Every click is routed through the virtual OnLinkClicked, so a subclass that
			// overrides it sees each click.
			lnkApplication.LinkClicked += (s, e) => OnLinkClicked();
			Controls.Add(picIcon);
			Controls.Add(lnkApplication);
		}

		public ActivationApplicationItemControlBase(SEAppType applicationType)
			: this()
		{
			Trace.LogEnter("ActivationApplicationItemControlBase", "ActivationApplicationItemControlBase", "{0}", applicationType);
			ApplicationType = applicationType;
			Icon icon = GetApplicationIcon(applicationType);
			// A type with no icon leaves the picture box empty; otherwise the Icon is converted to
			// a Bitmap for the PictureBox.
			picIcon.Image = icon == null ? null : icon.ToBitmap();
		}

		public SEAppType ApplicationType { get; private set; }

		/// <summary>
		/// The text of the item's link.
		/// </summary>
		public string LinkText
		{
			get { return lnkApplication.Text; }
			set { lnkApplication.Text = value; }
		}

		protected virtual void OnLinkClicked()
		{
			Trace.LogEnter("ActivationApplicationItemControlBase", "OnLinkClicked");
			// Copying the delegate to a local means that a handler removed between the null check
			// and the call cannot cause a NullReferenceException.
			EventHandler<ActivationApplicationItemLinkClickedEventArgs> handler = LinkClicked;
			if (handler != null)
			{
				handler(this, new ActivationApplicationItemLinkClickedEventArgs(this));
			}
		}

		private static Icon GetApplicationIcon(SEAppType applicationType)
		{
			switch (applicationType)
			{
				case SEAppType.Dictate:
					return ApplicationIcons.PH_SE70_STANDARD_DCT_64x64;
				case SEAppType.Transcribe:
					return ApplicationIcons.PH_SE70_STANDARD_TSC_64x64;
				case SEAppType.ProDictate:
					return ApplicationIcons.PH_SE70_PRO_DCT_64x64;
				case SEAppType.ProTranscribe:
					return ApplicationIcons.PH_SE70_PRO_TSC_64x64;
				// Any type other than the four listed gets no icon.
				default:
					return null;
			}
		}
	}
}
