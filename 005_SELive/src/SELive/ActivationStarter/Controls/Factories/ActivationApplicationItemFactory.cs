using System;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Utility;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Controls.Factories
{
	/// <summary>
	/// Creates the application items of the pages.
	/// </summary>
	public class ActivationApplicationItemFactory
	{
		/// <summary>
		/// An item for a supported application type whose link click goes to linkHandler.
		/// </summary>
		/// <exception cref="Exceptions.SEAppTypeNotSupportedException">The type is not supported.</exception>
		public ActivationApplicationItemControlBase CreateWithLinkHandler(SEAppType appType, Action<ActivationApplicationItemLinkClickedEventArgs> linkHandler)
		{
			Trace.LogEnter("ActivationApplicationItemFactory", "CreateWithLinkHandler", "{0}", appType);
			SEAppTypeSupportedValidator.I.ValidateSupportedAppTypeWithException(appType);
			ActivationApplicationItemControlBase item = new ActivationApplicationItemControlBase(appType);
			item.LinkClicked += (s, e) => linkHandler(e);
			return item;
		}
	}
}
