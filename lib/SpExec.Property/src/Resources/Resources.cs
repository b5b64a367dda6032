using System.Globalization;
using System.Resources;

namespace SpExec.Common.Resources.Properties
{
    /// <summary>
    /// The product's common validation strings.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of these strings.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SpExec.Common.Resources.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to A value is mandatory.
        /// </summary>
        public static string ValidationErrorMandatory
        {
            get { return ResourceManager.GetString("ValidationErrorMandatory", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The value must have at least {0} characters.
        /// </summary>
        public static string ValidationErrorMinLength
        {
            get { return ResourceManager.GetString("ValidationErrorMinLength", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The value must have at most {0} characters.
        /// </summary>
        public static string ValidationErrorMaxLength
        {
            get { return ResourceManager.GetString("ValidationErrorMaxLength", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The value must not be less than {0}.
        /// </summary>
        public static string ValidationErrorMinValue
        {
            get { return ResourceManager.GetString("ValidationErrorMinValue", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The value must not be greater than {0}.
        /// </summary>
        public static string ValidationErrorMaxValue
        {
            get { return ResourceManager.GetString("ValidationErrorMaxValue", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The value does not have the required format.
        /// </summary>
        public static string ValidationErrorPattern
        {
            get { return ResourceManager.GetString("ValidationErrorPattern", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to '{0}' is not one of the values to choose from.
        /// </summary>
        public static string ValidationErrorUnknownEnumValue
        {
            get { return ResourceManager.GetString("ValidationErrorUnknownEnumValue", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a valid e-mail address.
        /// </summary>
        public static string ValidationErrorEmail
        {
            get { return ResourceManager.GetString("ValidationErrorEmail", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The values do not match.
        /// </summary>
        public static string ValidationErrorNotEqual
        {
            get { return ResourceManager.GetString("ValidationErrorNotEqual", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a valid name.
        /// </summary>
        public static string ValidationErrorName
        {
            get { return ResourceManager.GetString("ValidationErrorName", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter a telephone number.
        /// </summary>
        public static string ValidationErrorPhone
        {
            get { return ResourceManager.GetString("ValidationErrorPhone", Culture); }
        }
    }
}
