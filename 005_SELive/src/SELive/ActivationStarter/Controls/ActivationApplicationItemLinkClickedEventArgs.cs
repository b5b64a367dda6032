using System;

namespace SELive.ActivationStarter.Controls
{
	/// <summary>
	/// Tells which application item's link was clicked.
	/// </summary>
	public class ActivationApplicationItemLinkClickedEventArgs : EventArgs
	{
		public ActivationApplicationItemLinkClickedEventArgs(ActivationApplicationItemControlBase sourceApplicationItem)
		{
			SourceApplicationItem = sourceApplicationItem;
		}

		public ActivationApplicationItemControlBase SourceApplicationItem { get; private set; }
	}
}
