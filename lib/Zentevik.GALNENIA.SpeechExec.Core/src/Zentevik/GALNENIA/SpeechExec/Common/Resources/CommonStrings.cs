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
		/// Looks up a localized string similar to Close.
		/// </summary>
		public static string CLOSE
		{
			get { return ResourceManager.GetString("CLOSE", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Warning.
		/// </summary>
		public static string WARNING
		{
			get { return ResourceManager.GetString("WARNING", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Address.
		/// </summary>
		public static string TextUserDemographicsAddress
		{
			get { return ResourceManager.GetString("TextUserDemographicsAddress", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Street and house number.
		/// </summary>
		public static string TextUserDemographicsAddressHint
		{
			get { return ResourceManager.GetString("TextUserDemographicsAddressHint", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to City.
		/// </summary>
		public static string TextUserDemographicsCity
		{
			get { return ResourceManager.GetString("TextUserDemographicsCity", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Company name.
		/// </summary>
		public static string TextUserDemographicsCompanyName
		{
			get { return ResourceManager.GetString("TextUserDemographicsCompanyName", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Confirm e-mail address.
		/// </summary>
		public static string TextUserDemographicsConfirmEmail
		{
			get { return ResourceManager.GetString("TextUserDemographicsConfirmEmail", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Enter the e-mail address again.
		/// </summary>
		public static string TextUserDemographicsConfirmEmailHint
		{
			get { return ResourceManager.GetString("TextUserDemographicsConfirmEmailHint", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Country.
		/// </summary>
		public static string TextUserDemographicsCountry
		{
			get { return ResourceManager.GetString("TextUserDemographicsCountry", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to E-mail address.
		/// </summary>
		public static string TextUserDemographicsEmail
		{
			get { return ResourceManager.GetString("TextUserDemographicsEmail", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to name@example.com.
		/// </summary>
		public static string TextUserDemographicsEmailHint
		{
			get { return ResourceManager.GetString("TextUserDemographicsEmailHint", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to First name.
		/// </summary>
		public static string TextUserDemographicsFirstName
		{
			get { return ResourceManager.GetString("TextUserDemographicsFirstName", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Industry.
		/// </summary>
		public static string TextUserDemographicsIndustry
		{
			get { return ResourceManager.GetString("TextUserDemographicsIndustry", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Last name.
		/// </summary>
		public static string TextUserDemographicsLastName
		{
			get { return ResourceManager.GetString("TextUserDemographicsLastName", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Place of purchase.
		/// </summary>
		public static string TextUserDemographicsPlaceOfPurchase
		{
			get { return ResourceManager.GetString("TextUserDemographicsPlaceOfPurchase", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Where did you buy the product?.
		/// </summary>
		public static string TextUserDemographicsPlaceOfPurchaseHint
		{
			get { return ResourceManager.GetString("TextUserDemographicsPlaceOfPurchaseHint", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to State/Province.
		/// </summary>
		public static string TextUserDemographicsStateProvince
		{
			get { return ResourceManager.GetString("TextUserDemographicsStateProvince", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Telephone.
		/// </summary>
		public static string TextUserDemographicsTelephone
		{
			get { return ResourceManager.GetString("TextUserDemographicsTelephone", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to Telephone number with area code.
		/// </summary>
		public static string TextUserDemographicsTelephoneHint
		{
			get { return ResourceManager.GetString("TextUserDemographicsTelephoneHint", Culture); }
		}

		/// <summary>
		/// Looks up a localized string similar to ZIP/Postal code.
		/// </summary>
		public static string TextUserDemographicsZipPostalCode
		{
			get { return ResourceManager.GetString("TextUserDemographicsZipPostalCode", Culture); }
		}
	}
}
