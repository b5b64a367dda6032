using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
	/// <summary>
	/// Error texts the product's parts share, looked up in CommonErrorStrings.resx.
	/// </summary>
	public class CommonErrorStrings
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
					resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonErrorStrings", typeof(CommonErrorStrings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The culture of the lookups; null means the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// The licence of the program is missing or invalid.
		/// </summary>
		public static string SPX_E_INVALIDLICENSE
		{
			get { return ResourceManager.GetString("SPX_E_INVALIDLICENSE", Culture); }
		}
	}
}
