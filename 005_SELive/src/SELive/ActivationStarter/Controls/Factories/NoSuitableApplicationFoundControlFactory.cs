/*
 * Builds a NoSuitableApplicationFoundPage holding one download item per application type listed
 * for the role. Every item's link click is routed to the page's OnListItemClick.
 */
using System.Collections.Generic;
using SELive.ActivationStarter.Constants;
using SELive.ActivationStarter.Controls.Pages;
using SELive.ActivationStarter.Controls.Pages.BasePages;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SELive.ActivationStarter.Controls.Factories
{
	/// <summary>
	/// Creates the page shown when no application of the role is installed: one download link
	/// per application type of the role.
	/// </summary>
	public class NoSuitableApplicationFoundControlFactory
	{
		public ApplicationItemListPresenterBaseControl Create(SERole role)
		{
			Trace.LogEnter("NoSuitableApplicationFoundControlFactory", "Create", "{0}", role);
			NoSuitableApplicationFoundPage page = new NoSuitableApplicationFoundPage();
			ActivationApplicationItemFactory itemFactory = ObjectFactory.GetInstance<ActivationApplicationItemFactory>();
			List<ActivationApplicationItemControlBase> items = new List<ActivationApplicationItemControlBase>();
			foreach (SEAppType appType in RoleSpecificAppTypes.RoleSpecificAppTypeList[role])
			{
				// CreateWithLinkHandler throws for an unsupported type, so one unsupported entry
				// in the role's list stops the whole page from being built.
				ActivationApplicationItemControlBase item = itemFactory.CreateWithLinkHandler(appType, page.OnListItemClick);
				// For example, the Dictate type gets the DownloadApplication text followed by "
				// (Dictate)".
				item.LinkText = ActivationStarterStrings.DownloadApplication + " (" + appType + ")";
				items.Add(item);
			}
			// SetApplicationItems clears the list first, so the page shows exactly these items, in
			// the role's list order.
			page.SetApplicationItems(items);
			return page;
		}
	}
}
