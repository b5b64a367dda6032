using System.Collections.Generic;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Controls.Pages.BasePages
{
	/// <summary>
	/// A page with a heading panel (panTop) above a list of application items (panBottom).
	/// </summary>
	public class ApplicationItemListPresenterBaseControl : BasePage
	{
		protected Panel panTop;
		protected Panel panBottom;

		public ApplicationItemListPresenterBaseControl()
		{
			Trace.LogEnter("ApplicationItemListPresenterBaseControl", "ApplicationItemListPresenterBaseControl");
			panTop = new Panel { Name = "panTop" };
			panBottom = new FlowLayoutPanel { Name = "panBottom", FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			Controls.Add(panBottom);
			Controls.Add(panTop);
		}

		/// <summary>
		/// Shows the items in the list, replacing the ones shown before.
		/// </summary>
		public void SetApplicationItems(List<ActivationApplicationItemControlBase> items)
		{
			Trace.LogEnter("ApplicationItemListPresenterBaseControl", "SetApplicationItems");
			panBottom.Controls.Clear();
			panBottom.Controls.AddRange(items.ToArray());
		}
	}
}
