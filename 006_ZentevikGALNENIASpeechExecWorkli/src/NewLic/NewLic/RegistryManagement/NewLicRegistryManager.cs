/*
 * Reads and writes per-product licensing values under HKEY_LOCAL_MACHINE, in a key made of
 * ROOT_SPEECHEXEC_PRODUCT_INFO_NODE_NAME plus the product type name. Reads open that key read-only
 * and go through GetRegistryValue, and their exceptions are caught and turned into null or false.
 * Writes do not touch the registry in this process: SetRegistryValue starts the application
 * elevated with a SetLocalMachineRegistryValue command and throws when that process returns a
 * non-zero value.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.NewLic.RegistryManagement
{
    public class NewLicRegistryManager
    {
        #region Constants

        public const string ROOT_SPEECHEXEC_PRODUCT_INFO_NODE_NAME = @"SOFTWARE\Zentevik Speech\SpeechExecProductInformation\";

        private const string KeyNameAutoActivateAtFirstStart = "AutoActivate";

        #endregion

        #region Constructors
        public NewLicRegistryManager()
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(NewLicRegistryManager));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolves an instance from ObjectFactory on each access rather than storing one here.
        /// </summary>
        public static NewLicRegistryManager I => ObjectFactory.GetInstance<NewLicRegistryManager>();

        #endregion

        #region Methods

        /// <summary>
        /// The value name is the enum member's name; any exception while opening or reading gives
        /// null.
        /// </summary>
        public virtual object GetProductSpecificRegValue(ProductType productType,
            CustomerInfoRegistryValueName regValueName)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(GetProductSpecificRegValue));

            try
            {
                var regKey = GetProductSpecificRegKey(productType, false);
                return GetRegistryValue(regKey, regValueName.ToString());
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the key does not exist, as OpenSubKey does, and also when opening
        /// throws, for example for lacking access rights.
        /// </summary>
        public virtual RegistryKey GetProductSpecificRegKey(ProductType productType, bool writable)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(GetProductSpecificRegKey), "{0}", writable);

            try
            {
                var regKeyPath = CreateProductSpecificRegKeyPath(productType);
                return OpenProductSpecificKey(regKeyPath, writable);
            }
            catch
            {
                  return null;
            }
        }

        public virtual string CreateProductSpecificRegKeyPath(ProductType productType)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(CreateProductSpecificRegKeyPath));

            // The root already ends with a backslash, so ProductType.SD gives the root followed by
            // SD.
            var keyPath = System.IO.Path.Combine(ROOT_SPEECHEXEC_PRODUCT_INFO_NODE_NAME, productType.ToString());
            return keyPath;
        }

        public virtual string GetProductSpecificBaseActivationKey(ProductType productType)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(GetProductSpecificBaseActivationKey));

            try
            {
                var regKey = GetProductSpecificRegKey(productType, false);
                // The base key lives in a value named after the product type itself; a stored
                // value that is not a string yields null through as.
                return GetRegistryValue(regKey, productType.ToString()) as string;
            }
            catch 
            {
                return null;
            }
        }

        public virtual void SetProductSpecificBaseActivationKey(ProductType productType, string newProductKey)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(SetProductSpecificBaseActivationKey));
            var regKeyPath = CreateProductSpecificRegKeyPath(productType);
            SetRegistryValue(regKeyPath, productType.ToString(), newProductKey);
        }

        public virtual string GetProductSpecificSRActivationKey(ProductType productType)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(GetProductSpecificSRActivationKey));

            // SD and ST have no SR key here: this getter returns null for them and the setter
            // throws.
            if (productType == ProductType.SD || productType == ProductType.ST)
            {
                return null;
            }

            try
            {
                var regKey = GetProductSpecificRegKey(productType, false);
                // The SR key's value name is the product type name with SR appended.
                return GetRegistryValue(regKey, productType.ToString() + "SR") as string;
            }
            catch 
            {
                return null;
            }
        }

        public virtual bool IsAutoActivationAllowed(ProductType productType)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(IsAutoActivationAllowed));

            try
            {
                var regKey = GetProductSpecificRegKey(productType, false);
                // Only a DWORD of exactly 1 allows auto activation; a missing value makes the
                // unboxing cast throw, as does a non-int value, and the catch turns both into
                // false.
                return (int)GetRegistryValue(regKey, KeyNameAutoActivateAtFirstStart) == 1;
            }
            catch
            {
                return false;
            }
        }

        public virtual void SetProductSpecificSRActivationKey(ProductType productType, string newProductKey)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(SetProductSpecificSRActivationKey));
            if (productType == ProductType.SD || productType == ProductType.ST)
            {
                throw new Exception();
            }
            var regKeyPath = CreateProductSpecificRegKeyPath(productType);
            SetRegistryValue(regKeyPath, productType.ToString() + "SR", newProductKey);
        }

        public virtual RegistryKey OpenProductSpecificKey(string registryNodePath, bool writable)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(OpenProductSpecificKey), "{0}", writable);
            // Always opened under HKEY_LOCAL_MACHINE, so only machine-wide values are read.
            return Registry.LocalMachine.OpenSubKey(registryNodePath, writable);
        }

        public virtual object GetRegistryValue(RegistryKey regKey, string regValueName)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(GetRegistryValue));
            try
            {
                // A null key, as returned for a missing product key, yields null without throwing.
                return regKey?.GetValue(regValueName);
            }
            catch
            {
            }

            return null;
        }

        public virtual void SetRegistryValue(string regKeyPath, string regValueName, string value)
        {
            Trace.LogEnter(nameof(NewLicRegistryManager), nameof(SetRegistryValue));

            var processHelper = ObjectFactory.GetInstance<ProcessHelper>();
            // Each argument is escaped and wrapped in double quotes so paths with spaces or quotes
            // reach the elevated process intact; its return value is checked next.
            var elevateProcessReturnValue = processHelper.StartElevated(Program.AppName, Program.AppPath, string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"",
                "SetLocalMachineRegistryValue", EscapeQuotedArgument(regKeyPath), EscapeQuotedArgument(regValueName), EscapeQuotedArgument(value)), int.MaxValue);

            if (elevateProcessReturnValue != 0)
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Applies the Windows command-line quoting rules: backslashes before a quote are doubled
        /// and the quote gets a backslash, so a"b becomes a\"b. Trailing backslashes are doubled so
        /// they do not escape the closing quote the caller adds, so x\ becomes x\\. Null or empty
        /// input comes back unchanged.
        /// </summary>
        private static string EscapeQuotedArgument(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                return argument;
            }

            var escaped = Regex.Replace(argument, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        #endregion
    }
}
