/*
 * Checks licensed features by checking out one license from the native license manager and handing
 * it back at once, so a missing feature shows up as an exception. CheckIfFeatureValid adds a
 * product check: it gets the products for the feature and version, updates them through the
 * controller, and then requires at least one that is not expired or not found. The codec is
 * switched on or off by sending one message to a driver's DriverProc, but only if that driver file
 * exists in the system folder. The native checkout and check-in go through virtual wrappers that
 * derived classes can override.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    internal class Feature
    {
        #region Private Consts
        private const string PspgruFileName = "PSPGRU.ACM";
        /// <summary>
        /// EnableCodec sends the message one above this value.
        /// </summary>
        private const int DriverUserMessage = 0x4000;
        #endregion Private Consts

        #region DLL Imports
        [DllImport("senl.dll", CharSet = CharSet.Ansi)]
        static extern int FNP_checkout(string featureName, string featureVersion, int numberOfLicenses, string licPath);

        [DllImport("senl.dll", CharSet = CharSet.Ansi)]
        static extern void FNP_checkin(string featureName);

        /// <summary>
        /// EnableCodec calls this only after finding the file in the Windows system folder.
        /// </summary>
        [DllImport("PSPGRU.ACM", EntryPoint = "DriverProc", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern long CodecDriverProc(UInt32 dwDriverID, IntPtr hDriver, UInt16 wMessage, int lParam1, int lParam2);
        #endregion DLL Imports

        #region Internal Methods
        /// <summary>
        /// Check out license from license manager
        /// </summary>
        /// <param name="featureName">Feature to check out</param>
        /// <param name="licenseVersion">Feature version required</param>
        internal virtual void CheckOut(FeatureName featureName, LicenseVersion licenseVersion)
        {
            Trace.LogEnter(nameof(Feature), nameof(CheckOut));
            string featureNameStr = featureName.ToString();
            // This requests one license of the given version, using "." as the license path. Zero
            // means success, and any other result is passed into the exception as the failure
            // code.
            int checkResult = NativeCheckOut(featureNameStr, licenseVersion.Version, 1, ".");
            if (checkResult != 0)
            {
                throw new FlexNetFeatureMissingException(featureName, checkResult);
            }

            try
            {
                // The license is returned immediately, because the checkout only confirms the
                // feature. A failed check-in is logged rather than thrown, since the feature was
                // already confirmed.
                NativeCheckIn(featureNameStr);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        internal virtual void CheckIfFeatureValid(FeatureName featureName, LicenseVersion licenseVersion)
        {
            Trace.LogEnter(nameof(Feature), nameof(CheckIfFeatureValid));
            // If the feature is missing, CheckOut throws here, so products are examined only after
            // a successful checkout.
            CheckOut(featureName, licenseVersion);
            var products = ExistingVersionsOfProducts.I.GetProductsByFeature(featureName, licenseVersion);
            // The products are updated before their State values are read below.
            NewLicController.I.UpdateProducts(products);
            bool anyProductValid = false;
            foreach (var product in products)
            {
                var state = product.State;

                // A product in state Expired or NotFound is skipped, and so is one whose IsExpired
                // is true. The first product that passes all three tests ends the search.
                if (state != LicenseState.Expired && state != LicenseState.NotFound && !product.IsExpired)
                {
                    anyProductValid = true;
                    break;
                }
            }

            // An empty product list also ends up here and throws.
            if (!anyProductValid)
            {
                throw new FlexNetFeatureMissingException(featureName);
            }
        }

        internal virtual void EnableCodec()
        {
            Trace.LogEnter(nameof(Feature), nameof(EnableCodec));
            EnableCodec(true);
        }

        internal virtual void DisableCodec()
        {
            Trace.LogEnter(nameof(Feature), nameof(DisableCodec));
            EnableCodec(false);
        }

        private void EnableCodec(bool enable)
        {
            Trace.LogEnter(nameof(Feature), nameof(EnableCodec), "{0}", enable);
            var driverFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), PspgruFileName);

            if (File.Exists(driverFilePath))
            {
                // lParam1 carries 1 to enable and 0 to disable. The return value is ignored.
                CodecDriverProc(0, IntPtr.Zero, DriverUserMessage + 1, enable ? 1 : 0, 0);
            }
        }

        internal virtual int NativeCheckOut(string featureName, string licenseVersion, int numberOfLicenses, string licPath)
        {
            Trace.LogEnter(nameof(Feature), nameof(NativeCheckOut), "{0}, {1}, {2}, {3}", featureName, licenseVersion, numberOfLicenses, licPath);
            // The native result is returned unchanged; CheckOut treats 0 as success.
            return FNP_checkout(featureName, licenseVersion, numberOfLicenses, licPath);
        }

        internal virtual void NativeCheckIn(string featureName)
        {
            Trace.LogEnter(nameof(Feature), nameof(NativeCheckIn), "{0}", featureName);
            FNP_checkin(featureName);
        }
        #endregion Internal Methods
    }
}
