using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
	/// <summary>
	/// Texts the product's parts share, looked up in CommonStrings.resx.
	/// </summary>
	public class CommonStrings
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
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonStrings", typeof(CommonStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// Looks up a localized string similar to Foot Control.
		/// </summary>
		public static string FOOTCONTROL
		{
			get { return ResourceManager.GetString("FOOTCONTROL", Culture); }
		}

		/// <summary>
		/// "The file {0} cannot be found."
		/// </summary>
		public static string MESSAGE_ERROR_FILE_CANNOT_BE_FOUND
		{
			get { return ResourceManager.GetString("MESSAGE_ERROR_FILE_CANNOT_BE_FOUND", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Error.
		/// </summary>
		public static string ERROR
		{
			get { return ResourceManager.GetString("ERROR", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Warning.
		/// </summary>
		public static string WARNING
		{
			get { return ResourceManager.GetString("WARNING", Culture); }
		}
	}
}
