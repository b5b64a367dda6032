using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Common.Environment;
using SpExec.Functionality.Main;
using SpExec.WebDrive.LocalCache;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The start of the worklist: command line, licence checks, then the worklist's classes and its
    /// main window. Without a valid licence it shows the refusal and ends.
    /// </summary>
    internal static class WorklistProgram
    {
        /// <summary>Exit code of a normal end.</summary>
        internal const int ExitOk = 0;

        /// <summary>Exit code when the licence refused the start.</summary>
        internal const int ExitLicenseRefused = 1;

        [STAThread]
        private static int Main(string[] args)
        {
            Trace.LogEnter(nameof(WorklistProgram), nameof(Main), "{0}", string.Join(" ", args));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var commandLine = new CommandLine(args);
            SetProductType(GetProductTypeOfProgram());
            if (!ObjectFactory.ContainsInstance<IDialogDisplayer>())
                ObjectFactory.RegisterInstance<IDialogDisplayer>(new DialogDisplayer());

            string refusal = CheckLicense();
            if (refusal != null)
            {
                Trace.LogError("The licence refused the start: " + refusal);
                MessageBox.Show(refusal, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ExitLicenseRefused;
            }

            try
            {
                RunWorklist(commandLine);
            }
            finally
            {
                NewLicController.I.Deinitialize();
            }
            return ExitOk;
        }

        /// <summary>
        /// Runs the licence checks of the start: the licensing library (its integrity and
        /// initialization), the product key in the registry and the base feature of the product
        /// type. A missing base feature offers the startup activation. Returns the text of the
        /// refusal, or null when the program may run.
        /// </summary>
        internal static string CheckLicense()
        {
            Trace.LogEnter(nameof(WorklistProgram), nameof(CheckLicense));
            ProductType productType = UserSettController.I.CurrentProductType;
            try
            {
                NewLicController.I.Initialize();
            }
            catch (ExInvalidLicense ex)
            {
                return ex.Message;
            }
            catch (SpeechExecLocalizedException ex)
            {
                return ex.LocalizedMessage;
            }
            catch (Exception ex)
            {
                // A damaged licensing library or hash file refuses like a missing one.
                Trace.LogError(ex);
                return CommonErrorStrings.SPX_E_INVALIDLICENSE;
            }

            ProductInfo product = null;
            try
            {
                product = NewLicController.I.GetProductWithBaseFeatureByRegistryProductKey(productType);
                NewLicController.I.CheckOutBaseFeature(productType, product.LicenseVersion);
                return null;
            }
            catch (Exception ex) when (ex is SpeechExecLocalizedException || ex is FlexNetFeatureMissingException)
            {
                Trace.LogError(ex);
                if (product == null)
                    product = NewLic.Constants.ExistingVersionsOfProducts.I.GetBaseProduct(productType, NewLic.Constants.ExistingVersionsOfProducts.Version100);
                var localized = ex as SpeechExecLocalizedException;
                string refusal = localized != null ? localized.LocalizedMessage : ex.Message;
                try
                {
                    return OfferStartupActivation(product) ? null : refusal;
                }
                catch (FileNotFoundException windowsMissing)
                {
                    // The startup activation is a WPF window; where WPF is missing (Mono) the
                    // refusal stands.
                    Trace.LogError(windowsMissing);
                    return refusal;
                }
            }
        }

        /// <summary>
        /// The startup activation for the product (activate, response code, trial or quit); true
        /// when the program may go on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool OfferStartupActivation(ProductInfo product)
        {
            Trace.LogEnter(nameof(WorklistProgram), nameof(OfferStartupActivation));
            var customerInfo = new CustomerInfo();
            customerInfo.UpdateDataFromProductInfoFile(product.ProductType);
            var startupActivation = new StartupActivationVM(product, customerInfo);
            return ObjectFactory.GetInstance<IDialogDisplayer>().ShowDialog(startupActivation) == true || startupActivation.Result == true;
        }

        /// <summary>
        /// The product type the program runs as, from its file name (SEDict: SD, SETrans: ST,
        /// SEPDict: PD, SEPTrans: PT); any other name runs as PD.
        /// </summary>
        internal static ProductType GetProductTypeOfProgram()
        {
            string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location ?? string.Empty).ToUpperInvariant();
            switch (name)
            {
                case "SEDICT": return ProductType.SD;
                case "SETRANS": return ProductType.ST;
                case "SEPTRANS": return ProductType.PT;
                default: return ProductType.PD;
            }
        }

        /// <summary>
        /// Tells every part what the program runs as: the product type, the author or
        /// transcriptionist side, and the application's level (SD/ST workstation, PD/PT
        /// professional) and role (dictation or transcription).
        /// </summary>
        internal static void SetProductType(ProductType productType)
        {
            UserSettController.I.CurrentProductType = productType;
            bool dictation = productType == ProductType.SD || productType == ProductType.PD;
            AppType.I.IsAuthor = dictation;
            ApplicationInfo.I.Level = productType == ProductType.SD || productType == ProductType.ST ? ApplicationLevel.Workstation : ApplicationLevel.Professional;
            ApplicationInfo.I.Role = dictation ? Role.Dictation : Role.ForTranscribers;
        }

        /// <summary>
        /// Behind a valid licence: the cloud drive functionality with the toolbar view model and the
        /// logon values of the command line, the upload queue, and the main window.
        /// </summary>
        internal static void RunWorklist(CommandLine commandLine)
        {
            Trace.LogEnter(nameof(WorklistProgram), nameof(RunWorklist));
            var toolbar = Toolbar.WorklistToolbar.Create(null, f => Trace.LogEnter(nameof(WorklistProgram), "Toolbar", "{0}", f));
            // The local cache of the product type's role (D, T, PD or PT).
            ProductType productType = UserSettController.I.CurrentProductType;
            ObjectFactory.GetInstance<LocalCacheFolderPathProvider>(true,
                productType == ProductType.SD ? WorklistAppType.Author : productType == ProductType.ST ? WorklistAppType.Transcriptionist : WorklistAppType.Both,
                AppType.I.IsAuthor);
            WebDriveFunctionality.I.ActivatedDuringStartup = !string.IsNullOrEmpty(commandLine.ActivationId);
            if (WebDriveFunctionality.I.ActivatedDuringStartup)
                WebDriveFunctionality.I.ShowActivationWizard(commandLine.SubscriptionId, commandLine.ActivationId);
            WebDriveFunctionality.I.InitializeWebDriveClientStateController(toolbar, commandLine.SubscriptionId, commandLine.UserInfo);

            var mainForm = new WLMainForm();
            FormManager.I.WLMain = mainForm;
            mainForm.InitializeUploadQueue(WebDriveQueueUploader.I.UploadQueue);
            WebDriveQueueUploader.I.Start();
            DPMController.I.StartDeviceWatch(1000);
            if (commandLine.IsHidden)
                mainForm.WindowState = FormWindowState.Minimized;
            Application.Run(mainForm);
            DPMController.I.StopDeviceWatch();
            WebDriveQueueUploader.I.Deinitialize();
            WebDriveFunctionality.I.DeinitializeWebDriveClientStateController();
        }
    }
}
