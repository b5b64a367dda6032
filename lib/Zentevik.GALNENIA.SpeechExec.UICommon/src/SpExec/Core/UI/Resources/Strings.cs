using System.Globalization;
using System.Resources;

namespace SpExec.Core.UI.Resources
{
	/// <summary>
	/// General UI texts (captions of error boxes and the like), looked up in Strings.resx.
	/// </summary>
	public class Strings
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
					resourceMan = new ResourceManager("SpExec.Core.UI.Resources.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to Error.
		/// </summary>
		public static string ERROR_GENERIC_TITLE
		{
			get { return ResourceManager.GetString("ERROR_GENERIC_TITLE", Culture); }
		}
		/// <summary>
		/// Looks up a localized string similar to Windows is shutting down. Do you want to close the correction and lose the changes that were not saved?.
		/// </summary>
		public static string MESSAGE_CONFIRM_SYSTEM_SHUTDOWN
		{
			get { return ResourceManager.GetString("MESSAGE_CONFIRM_SYSTEM_SHUTDOWN", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to System shutdown.
		/// </summary>
		public static string MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN
		{
			get { return ResourceManager.GetString("MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN", Culture); }
		}
	}
}
