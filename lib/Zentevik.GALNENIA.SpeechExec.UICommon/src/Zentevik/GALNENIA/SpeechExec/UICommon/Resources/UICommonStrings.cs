using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Resources
{
	/// <summary>
	/// Texts of the shared WinForms layer, looked up in UICommonStrings.resx.
	/// </summary>
	public class UICommonStrings
	{
		private static ResourceManager resourceMan;

		/// <summary>
		/// The resource manager of these texts.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.UICommon.Resources.UICommonStrings", typeof(UICommonStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to The foot control wizard is not supported under Citrix or terminal services.
		/// </summary>
		public static string MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS
		{
			get { return ResourceManager.GetString("MESSAGE_ERROR_FOOTCONTROL_WIZARD_NOT_SUPPORTED_UNDER_CITRIX_TS", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to The device was reset successfully.
		/// </summary>
		public static string MESSAGE_RESET_DEVICE_SUCCESSFUL
		{
			get { return ResourceManager.GetString("MESSAGE_RESET_DEVICE_SUCCESSFUL", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Reset Device.
		/// </summary>
		public static string FORM_TITLE_RESET_DEVICE
		{
			get { return ResourceManager.GetString("FORM_TITLE_RESET_DEVICE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Canceling....
		/// </summary>
		public static string TEXT_CANCELING
		{
			get { return ResourceManager.GetString("TEXT_CANCELING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Cancel.
		/// </summary>
		public static string TEXT_CANCEL
		{
			get { return ResourceManager.GetString("TEXT_CANCEL", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to OK.
		/// </summary>
		public static string TEXT_OK
		{
			get { return ResourceManager.GetString("TEXT_OK", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Do not show this message again.
		/// </summary>
		public static string TEXT_DO_NOT_SHOW_AGAIN
		{
			get { return ResourceManager.GetString("TEXT_DO_NOT_SHOW_AGAIN", Culture); }
		}
	}
}
