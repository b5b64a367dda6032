using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Object which wraps native ProductLicenseSpecification object.
    /// </summary>
    internal class ProductLicenseSpecification : FLEXObject
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the ProductLicenseSpecification class.
        /// </summary>
        /// <param name="appLibrary">Already initialized application wrapper.</param>
        /// <param name="handle">Handle to existing ProductLicenseSpecification object.</param>
        public ProductLicenseSpecification(CommonLibrary appLibrary, IntPtr handle)
            : base(appLibrary, null)
        {
            Trace.LogEnter("ProductLicenseSpecification", "ProductLicenseSpecification");
            // The handle belongs to the parent LicenseSpecification, which is why null was passed
            // as the delete function and this wrapper never frees it.
            Handle = handle;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets fulfillment id of the product.
        /// </summary>
        /// <returns>Fulfillment id of the product.</returns>
        public virtual string GetFulfillmentId()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetFulfillmentId");
            // PtrToStringAnsi returns null for a zero pointer, so callers have to handle a missing
            // ID.
            return Marshal.PtrToStringAnsi(flxActCommonProdLicSpcFulfillmentIdGet(Handle));
        }

        /// <summary>
        /// Gets full feature line of the product.
        /// </summary>
        /// <returns>Full feature line of the product.</returns>
        public virtual string GetFeatureLines()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetFeatureLines");
            return Marshal.PtrToStringAnsi(flxActCommonProdLicSpcFeatureLineGet(Handle));
        }

        /// <summary>
        /// Gets information how the license is trusted.
        /// </summary>
        /// <returns>Trust flags.</returns>
        public virtual TrustFlags GetTrustFlags()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetTrustFlags");
            return (TrustFlags)flxActCommonProdLicSpcTrustFlagsGet(Handle);
        }

        /// <summary>
        /// Gets fulfilment type.
        /// </summary>
        /// <returns>The type of fulfillment that was used to create the feature.</returns>
        public virtual FulfillmentTypes GetFulfillmentType()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetFulfillmentType");
            return (FulfillmentTypes)flxActCommonProdLicSpcFulfillmentTypeGet(Handle);
        }

        /// <summary>
        /// Gets product id from fulfillment record.
        /// </summary>
        /// <returns>product id from fulfillment record.</returns>
        public virtual string GetProductId()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetProductId");
            return Marshal.PtrToStringAnsi(flxActCommonProdLicSpcProductIdGet(Handle));
        }

        /// <summary>
        /// Gets entitlement id from fulfillment record.
        /// </summary>
        /// <returns>entitlement id from fulfillment record.</returns>
        public string GetEntitlementId()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetEntitlementId");
            return Marshal.PtrToStringAnsi(flxActCommonProdLicSpcEntitlementIdGet(Handle));
        }

        /// <summary>
        /// Gets suite id from fulfillment record.
        /// </summary>
        /// <returns>suite id from fulfillment record if available, otherwise empty or null.</returns>
        public string GetSuiteId()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetSuiteId");
            return Marshal.PtrToStringAnsi(flxActCommonProdLicSpcSuiteIdGet(Handle));
        }

        /// <summary>
        /// Gets expiration date of product.
        /// </summary>
        /// <returns>Expiration date of the product. If expiration date is permanent then returns DateTime.MaxValue.</returns>
        public virtual DateTime GetExpirationDate()
        {
            Trace.LogEnter("ProductLicenseSpecification", "GetExpirationDate");
            var expDate = Marshal.PtrToStringAnsi(flxActCommonProdLicSpcExpDateGet(Handle));

            // An empty date and the literal "permanent" both map to DateTime.MaxValue, so a caller
            // cannot tell the two apart from the result alone.
            if (string.IsNullOrEmpty(expDate) || expDate == "permanent")
            {
                return DateTime.MaxValue;
            }

            // The format uses English month abbreviations, so parsing is pinned to en-US whatever
            // the user's culture is. For example "05-Mar-2021" parses to 5 March 2021.
            DateTimeFormatInfo dateTimeFormat = new CultureInfo("en-US", false).DateTimeFormat;

            DateTime date;

            // The single-digit day form is tried second, so both "5-Mar-2021" and "05-Mar-2021"
            // are accepted.
            if (DateTime.TryParseExact(expDate, "dd-MMM-yyyy", dateTimeFormat, DateTimeStyles.None, out date) ||
                DateTime.TryParseExact(expDate, "d-MMM-yyyy", dateTimeFormat, DateTimeStyles.None, out date))
            {
                return date;
            }

            // A date that cannot be parsed is treated as never expiring, exactly like a permanent
            // license.
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Gets a value indicating whether the current product is permanent.
        /// </summary>
        /// <returns> true if product is permanent, false is can expire.</returns>
        public bool IsPermanent()
        {
            Trace.LogEnter("ProductLicenseSpecification", "IsPermanent");
            var expDate = Marshal.PtrToStringAnsi(flxActCommonProdLicSpcExpDateGet(Handle));

            // A null or empty date counts as not permanent here, even though GetExpirationDate
            // returns MaxValue for it.
            return !string.IsNullOrEmpty(expDate) && expDate == "permanent";
        }

        /// <summary>
        /// Indicates whether product is disabled by rehost.
        /// If device signature information changes, FLEXnet Embedded Licensing Middleware automatically disables the feature.
        /// The licensed status indicates if the feature is enabled.
        /// </summary>
        /// <returns>true if product is disabled, false if product is enabled.</returns>
        public virtual bool IsDisabled()
        {
            Trace.LogEnter("ProductLicenseSpecification", "IsDisabled");
            // Only a return of exactly 1 counts as disabled; any other value is read as enabled.
            return flxActCommonProdLicSpcIsDisabled(Handle) == 1;
        }

        /// <summary>
        /// Checks whether feature array match precisely to features from given feature specification object.
        /// </summary>
        /// <param name="requiredFeatures">Array of features which should precisely match.</param>
        /// <param name="version">Version which has to match.</param>
        internal virtual void CheckForExactMatchingFeatures(FeatureName[] requiredFeatures, LicenseVersion version)
        {
            Trace.LogEnter("ProductLicenseSpecification", "CheckForExactMatchingFeatures");
            var matchingFeatures = new System.Collections.Generic.List<FeatureName>();

            // Each INCREMENT line supplies a feature name and a version of one or two digits, a
            // dot and one digit, such as "12.3". Versions like "0.5" or "1.23" do not match and
            // are skipped silently.
            for (var match = Regex.Match(GetFeatureLines(), @"INCREMENT ([A-Za-z]+) pspd ([1-9][0-9]?\.[0-9])", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase); match.Success; match = match.NextMatch())
            {
                FeatureName parsedFeatureName;

                // Enum.TryParse here is case-sensitive, so a feature name that differs from the
                // FeatureName enum only in letter case is rejected, even though the regex itself
                // ignores case.
                if (!Enum.TryParse(match.Groups[1].Value, out parsedFeatureName))
                {
                    // The first feature name that is not in the enum stops the whole check.
                    throw new IncorrectFeaturesInProductException(match.Groups[1].Value + " feature is not supported in SpeechExec.");
                }

                // Every matched line must carry exactly the expected version string, so "5.0" is
                // not the same as "5.00".
                if (match.Groups[2].Value != version.Version)
                {
                    throw new IncorrectFeaturesInProductException(match.Groups[2].Value + " feature has incorrect version.");
                }

                // Each matching line is added again, so a feature listed twice appears twice in
                // the list being compared.
                matchingFeatures.Add(parsedFeatureName);
            }

            // The final comparison happens only after every line has passed the name and version
            // checks, so an empty feature line with a non-empty required set still fails here.
            if (!requiredFeatures.CollectionsEqual(matchingFeatures))
            {
                throw new IncorrectFeaturesInProductException("The product does not have the proper feature set.");
            }
        }

        /// <summary>
        /// Converts current instance to the human readable form.
        /// </summary>
        /// <returns>String containing formated content of the instance.</returns>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("----------------------------------------------------------------------------------------------------------------------------------------");

            var trustFlags = GetTrustFlags();
            result.Append("Trust Flags: ");
            if (trustFlags == TrustFlags.FullyTrusted)
            {
                result.AppendLine("FULLY TRUSTED");
            }
            else
            {
                bool firstFlag = true;
                result.Append("**BROKEN**");
                // Each trust bit that is missing from the flags is printed; a set bit means that
                // kind of trust is intact.
                if ((trustFlags & TrustFlags.TrustRestore) != TrustFlags.TrustRestore)
                {
                    result.Append("RESTORE");
                    firstFlag = false;
                }

                if ((trustFlags & TrustFlags.TrustHost) != TrustFlags.TrustHost)
                {
                    if (!firstFlag)
                    {
                        result.Append(", ");
                    }

                    result.Append("HOST");
                    firstFlag = false;
                }

                if ((trustFlags & TrustFlags.TrustTime) != TrustFlags.TrustTime)
                {
                    if (!firstFlag)
                    {
                        result.Append(", ");
                    }

                    result.Append("TIME");
                    firstFlag = false;
                }

                result.AppendLine();
            }

            var fulfillmentType = GetFulfillmentType();
            // Raw native values above 7 are shown as Unknown, so the description lookup is not
            // handed an undefined enum value.
            if ((uint)fulfillmentType > 7)
            {
                fulfillmentType = FulfillmentTypes.Unknown;
            }

            result.AppendLine("Fulfillment Type: " + CommonLibrary.GetDescriptionForEnum(fulfillmentType).ToUpper());
            result.AppendLine("Status: " + (IsDisabled() ? "**DISABLED**" : "ENABLED"));
            result.AppendLine("Fulfillment ID: " + (!string.IsNullOrEmpty(GetFulfillmentId()) ? GetFulfillmentId() : "NONE"));
            result.AppendLine("Entitlement ID: " + (!string.IsNullOrEmpty(GetEntitlementId()) ? GetEntitlementId() : "NONE"));
            result.AppendLine("Product ID: " + (!string.IsNullOrEmpty(GetProductId()) ? GetProductId() : "NONE"));
            result.AppendLine("Suite ID: " + (!string.IsNullOrEmpty(GetSuiteId()) ? GetSuiteId() : "NONE"));
            result.Append("Expiration date: ");

            // Checking IsPermanent first keeps DateTime.MaxValue from being printed as a date for
            // permanent licenses.
            if (IsPermanent())
            {
                result.AppendLine("PERMANENT");
            }
            else
            {
                result.AppendLine(GetExpirationDate().ToString("dd-MMM-yyyy"));
            }

            result.AppendLine("Feature line(s):");
            result.AppendLine(!string.IsNullOrEmpty(GetFeatureLines()) ? GetFeatureLines() : "NONE");
            result.AppendLine("----------------------------------------------------------------------------------------------------------------------------------------");

            return result.ToString();
        }

        #endregion Methods

        #region P/Invokes

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcFeatureLineGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcFulfillmentIdGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonProdLicSpcTrustFlagsGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonProdLicSpcFulfillmentTypeGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcProductIdGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcEntitlementIdGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcSuiteIdGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonProdLicSpcExpDateGet(IntPtr prodLicenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonProdLicSpcIsDisabled(IntPtr prodLicenseSpecHandle);

        #endregion P/Invokes
    }
}
