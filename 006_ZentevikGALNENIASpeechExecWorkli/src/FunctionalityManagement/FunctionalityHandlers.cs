/*
 * Static handlers behind worklist commands: they split a single dictation, show the about, search,
 * license, EULA, system-info and DPM dialogs, transfer a dongle license through an elevated
 * external tool, and send privacy-change mails built from stored registration data. Each handler
 * logs its entry, reads the active controller or a singleton such as FormManager.I, and then
 * either opens a modal dialog owned by the top-most form or returns early after a warning. After a
 * transfer attempt, TransferLicense calls RequestLicense, so the license info form is refreshed
 * from the dongle manager. The consent dialog and SendMailAboutPrivacyAndConsentChange both read
 * the registration file through UserDemographicsHelper. The DPM entry points all funnel into two
 * private helpers that set a wait cursor and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Core.Threading.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;
using SpExec.Property.UI;
using SpeechExec.Core.UI.WinForms.Forms;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {

        /// <summary>
        /// Runs a chain of guard checks on exactly one selected dictation and opens the split
        /// wizard only if every check passes. A failed check shows one warning and returns, so the
        /// first rule that fails decides the message. Exceptions from the checks or from the wizard
        /// are shown through ErrorHelper and are not propagated.
        /// </summary>
        internal static void SplitDictation()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(SplitDictation));

            try
            {
                // Only a file list can supply selected file specs, so any other active controller
                // ends the command after a message box.
                FileListController dictController = MainGridController.ActiveController as FileListController;

                if (dictController == null)
                {
                    MessageBox.Show(@"FunctionalityHandlers.innerEncryptOrDecryptSelectedDictations() problem");
                    return;
                }

                // Zero or several selected files end the command silently, because the wizard
                // works on a single file spec.
                String[] dictsToSplit = dictController.SelectedDictationFileSpecs;

                if (dictsToSplit.Length != 1)
                {
                    return;
                }

                // This flag ends up true only for a .ds2 or .dss file that the file manager does
                // not report as a Zentevik DSS file. It is also true when that check throws,
                // because it is set before the call. Other extensions leave it false.
                Boolean bDssFileIsNotZentevik = false;
                // The extension test uses the lower-cased file name, so "REC.DSS" and "rec.ds2"
                // both take the DSS check path.
                String dictNameLower = Path.GetFileName(dictsToSplit[0]).ToLower();
                if (dictNameLower.EndsWith(".ds2") || dictNameLower.EndsWith(".dss"))
                {
                    bDssFileIsNotZentevik = true;
                    try
                    {
                        bDssFileIsNotZentevik = !((IDictationFileManagerExtension)DictContWrapper.DictFileMan).IsZentevikDssFile(dictsToSplit[0]);
                    }
                    catch (Exception) { }
                }

                // The state, encryption and length rules need the dictation's property object.
                // When none is returned, no check runs and no wizard opens.
                var dictPropObject = DictContWrapper.getDictationPropertyObject(dictsToSplit[0]);
                if (dictPropObject != null)
                {
                    // The state tests come first, so an in-progress, inactive or finished
                    // dictation is rejected before encryption or the DSS flag is looked at.
                    if (dictPropObject.State == enDictationState.InProgress)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_INPROGRESS_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (dictPropObject.State == enDictationState.Inactive)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_DICTATION_INPROGRESS_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (dictPropObject.State == enDictationState.Finished)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TRANSCRIPTION_FINISHED_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (dictPropObject.Encrypted)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_ENCRYPTED_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The DSS flag computed above is acted on only here, after the state and
                    // encryption checks. A DSS file that fails the file manager check and is also
                    // encrypted therefore gets the encryption message.
                    if (bDssFileIsNotZentevik)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_NON_ZENTEVIK_DSS_FILE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // A DictationLength below 120000 is refused; a value of exactly 120000 passes
                    // on to the wizard.
                    if (dictPropObject.DictationLength < 120000)
                    {
                        FormManager.MsgBox(WLStrings.MESSAGE_ERROR_CANNOT_SPLIT_TOO_SHORT_DICTATION, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The using block disposes the wizard once its modal dialog closes, and the
                    // top-most form is passed as the dialog's owner.
                    using (FrmDictSplitWiz frmWiz = new FrmDictSplitWiz(dictsToSplit[0]))
                    {
                        frmWiz.ShowDialog(FormManager.I.TopMostForm);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorHelper.ShowErrorMessage(exc);
            }
        }


        /// <summary>
        /// Fills the about box from several sources. Each source is read in its own try block, so a
        /// failure only logs the error and leaves that field unset while the other fields are still
        /// filled and the box is still shown.
        /// </summary>
        internal static void showAboutBox()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showAboutBox));

            using (FrmAboutBoxBase frmAboutBox = new FrmAboutBoxBase())
            {
                try
                {
                    frmAboutBox.DPMInfo = DPMController.I.DPMInfoForAboutBox;
                }
                catch (Exception eee) { Trace.LogError(eee); }

                try
                {
                    frmAboutBox.SetSiteLicenseInfo(SiteLicHelper.I.SiteLicInfo, SiteLicHelper.I.RemainingOfflineDayText);
                }
                catch (Exception eee) { Trace.LogError(eee); }

                try
                {
                    frmAboutBox.SpeechMikeInfo = SpeechMike2ConfigHelper.I.ConnectedSpeechMikeInfo;
                }
                catch (Exception eee) { Trace.LogError(eee); }

                try
                {
                    frmAboutBox.SpeechAirInfo = SpeechAirController.I.SpeechAirInfoForAboutBox;
                }
                catch (Exception eee) { Trace.LogError(eee); }

                frmAboutBox.Picture = AppSpecificResources.AboutBoxImage;
                // The main form's caption serves both as the window title and as the product name
                // shown inside the box.
                frmAboutBox.Text = frmAboutBox.GALNENIAProdName = WorklistMainClass.I.NormalMainForm.Text;


                try
                {
                    // A failure to copy the icon is swallowed without logging, unlike the info
                    // sources above.
                    frmAboutBox.Icon = WorklistMainClass.I.MainForm.Icon;
                }
                catch { }


                frmAboutBox.ShowDialog(FormManager.I.TopMostForm);
            }
        }

        /// <summary>
        /// Opens the search panel only when the active controller is a file list whose grid shows
        /// at least one row.
        /// </summary>
        internal static void showSearchPanel()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showSearchPanel));

            FileListController dictController = MainGridController.ActiveController as FileListController;
            if (dictController == null || dictController.Grid == null)
            {
                return;
            }

            // A FilteredInRowCount of zero covers a grid that has rows but whose current filter
            // hides all of them. Searching is then refused with the same warning as for an empty
            // list.
            if (dictController.Grid.Rows == null || dictController.Grid.Rows.Count == 0 || dictController.Grid.Rows.FilteredInRowCount == 0)
            {
                MessageBox.Show(WLStrings.MESSAGE_NO_DICTATION_IN_THE_LIST, FormManager.I.WLMain.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The panel is created once and kept in DictSearchHelper.SearchPanel. While it exists,
            // calling this again does nothing, so a second panel is never opened.
            if (DictSearchHelper.SearchPanel == null)
            {// Prepare and show the Search Panel.
                DictSearchHelper.InitializeSearchPanel();
                DictSearchHelper.SearchPanel.Show(FormManager.I.TopMostForm);
            }
        }


        internal static void showLicenseInfo()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showLicenseInfo));
            // The WPF window is given the Win32 handle of the top-most form as its owner.
            new WndLicenseInfo().ShowDialog(FormManager.I.TopMostForm.Handle);
        }

        /// <summary>
        /// Requests the license id chosen by EntLicHelper from the dongle manager, then copies the
        /// resulting state, serial number and remaining time into the license info form. Exceptions
        /// reach the caller; TransferLicense catches only DongleBaseException from this call.
        /// </summary>
        internal static void RequestLicense()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(RequestLicense));
            try
            {
                LicenseController licencing = (LicenseController)PlayRecController.I.Dictation.EnterpriseLicensing;
                licencing.DongleLicenseManager.RequestLicense(EntLicHelper.GetRequestableLicenseId());
                DongleLicenseInformation info = licencing.DongleLicenseManager.LicenseInformation;
                m_frmLicInfo.SetLicenseInfo(true, info.AcquiredLicenseState, info.SerialNumber, info.RemainingTime);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Moves a dongle license by starting the external smart key tool with elevation. It first
        /// checks that a suitable dongle is connected and, for a normal transfer, asks the user to
        /// confirm. The outer finally restores the cursor on every path, including the early
        /// returns.
        /// </summary>
        internal static void TransferLicense(Boolean isUpload, Boolean download30DayLicense)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(TransferLicense), "{0}, {1}", isUpload, download30DayLicense);

            int nResult = 0; // 1 == TRANSFER COMPLETED; 2 == CANCELED BY USER; otherwise - ERROR

            try
            {
                // Cursor.Current stays at the wait cursor during all the synchronous work below,
                // including the elevated tool run.
                Cursor.Current = Cursors.WaitCursor;

                // This is the worklist's own file path. Only its directory is passed on, as the
                // working folder of the tool.
                String worklistDirPath = typeof(FunctionalityHandlers).Assembly.Location;

                LicenseController licController = (LicenseController)PlayRecController.I.Dictation.EnterpriseLicensing;
                DongleLicenseManager licManager = licController.DongleLicenseManager;

                // This one id drives the product parameter, the dongle availability check and the
                // error text.
                DongleLicenseId licId = EntLicHelper.GetRequestableLicenseId();

                String licProductParameterName = "";
                // Only these three license ids map to a tool product name. Any other id leaves the
                // name empty, and the method returns without a message.
                switch (licId)
                {
                    case DongleLicenseId.ProDictate: licProductParameterName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PRODICTATE; break;
                    case DongleLicenseId.ProTranscribe: licProductParameterName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PROTRANSCRIBE; break;
                    case DongleLicenseId.Transcribe: licProductParameterName = StringConstants.SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_TRANSCRIBE; break;
                }

                if (String.IsNullOrEmpty(licProductParameterName))
                {
                    return;
                }

                String uploadDownloadParameter = isUpload ? StringConstants.SMARTKEYLICENSETOOL_PARAM_UPLOAD : StringConstants.SMARTKEYLICENSETOOL_PARAM_DOWNLOAD;
                // Falls back to "en" when reading the UI language from the registry throws.
                String languageParameter = "en";
                try
                {
                    languageParameter = CommonRegistrySettings.CommonInstance.UILanguage;
                }
                catch { }

                // Availability is checked for the chosen direction. For a download the negation of
                // download30DayLicense is passed on, so a 30-day download and a full download are
                // checked differently.
                if (isUpload ?
                        licManager.IsConnectedDongleAvailableForUpload(licId) :
                        licManager.IsConnectedDongleAvailableForDownload(licId, !download30DayLicense))
                {
                    // The yes/no confirmation is skipped whenever download30DayLicense is true, on
                    // upload as well as on download.
                    if (!download30DayLicense)
                    {
                        if (FormManager.MsgBox(isUpload ?
                                    WLStrings.MESSAGE_CONFIRM_UPLOADING_SMART_KEY_LICENSE :
                                    WLStrings.MESSAGE_CONFIRM_DOWNLOADING_SMART_KEY_LICENSE, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    try
                    {
                        // The arguments are the quoted product name, the direction, the language
                        // and the hidden flag. For example, an upload for ProDictate with UI
                        // language "en" passes the quoted ProDictate name, the upload parameter,
                        // en and the hidden parameter. The tool starts in the worklist's own
                        // directory, and its result code goes into nResult.
                        nResult = ObjectFactory.GetInstance<ProcessHelper>(true).StartElevated(
                            StringConstants.SMARTKEYLICENSETOOL_APP_NAME,
                            Path.GetDirectoryName(worklistDirPath),
                            $"\"{licProductParameterName}\" {uploadDownloadParameter} {languageParameter} {StringConstants.SMARTKEYLICENSETOOL_PARAM_HIDDEN}", 5000);
                    }
                    catch (UserCanceledElevationException)
                    {
                        // A refused elevation prompt counts as a cancel by the user.
                        nResult = 2;
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        // int.MinValue marks an exception. It matches no case below, so the only
                        // trace it leaves is the log entry.
                        nResult = int.MinValue;
                    }
                    finally
                    {
                        // This runs in finally, so the result is checked on every path. Only a
                        // completed transfer (1) shows a message.
                        switch (nResult)
                        {
                            case 1:
                                FormManager.MsgBox(isUpload ? WLStrings.MESSAGE_INFO_LICENSE_HAS_BEEN_UPLOADED : WLStrings.MESSAGE_INFO_LICENSE_HAS_BEEN_DOWNLOADED,
                                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            case 0:
                                break;
                            case 2:
                                break;
                        }
                    }

                    try
                    {
                        // The license is requested again after the attempt, whether it succeeded
                        // or not, so the license info form shows the dongle's current state. Only
                        // dongle exceptions are caught here; others leave the method.
                        RequestLicense();
                    }
                    catch (DongleBaseException ex)
                    {
                        Trace.LogError(ex);
                        FormManager.MsgBoxError(ex.LocalizedMessage);
                    }

                }
                else
                {
                    // Picks the recovery-dongle text for upload and the full-license text for
                    // download, and formats the application name derived from the license id into
                    // it.
                    FormManager.MsgBoxError(String.Format(isUpload ?
                            WLStrings.MESSAGE_ERROR_NO_RECOVERY_LICENSE_DONGLE_CONNECTED :
                            WLStrings.MESSAGE_ERROR_NO_FULL_LICENSE_DONGLE_CONNECTED,
                            licManager.ConvertLicenseIdToProperAppName(licId)));
                }

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Shows a task dialog with five options. Option 0 runs its callback inside the dialog and
        /// sends the update mail itself. Options 1 and 2 close the dialog with codes 101 and 102,
        /// which are turned into mails after ShowDialog returns. Option 3 opens the privacy page,
        /// and option 4 closes with 2.
        /// </summary>
        internal static void ShowUpdateConsentAndPrivacyDialog()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowUpdateConsentAndPrivacyDialog));

            using (FrmTaskDialog taskDlg = new FrmTaskDialog())
            {
                taskDlg.Title = WLStrings.TEXT_UPDATE_CONSENT_AND_PRIVACY;
                taskDlg.Icon = System.Drawing.SystemIcons.Information;

                // The product is read before the dialog opens, so the option-0 callback and the
                // later mails use the same instance.
                ProductInfo product = NewLicController.I.GetProductWithBaseFeatureByRegistryProductKey(UserSettController.I.CurrentProductType);
                // True when the registration file holds at least one entry. It is passed as the
                // last argument of the first three options.
                Boolean regInfoExists = new UserDemographicsHelper().ReadUserDemographicsFile().RegInfo.Count > 0;

                taskDlg.SetButtonOptions(0, WLStrings.TEXT_UPDATE_REGISTRATION_INFORMATION, WLStrings.TEXT_INFO_EMAIL_WILL_BE_SENT_FOR_CHANGING_PRIVACY_AND_CONSENT,
                    String.Empty, () =>
                    {
                        // The callback returns 1 only when the demographics window reports true. A
                        // null or false result returns 0 and sends nothing.
                        Boolean? result = new UserDemographicsHelper().ShowUserDemographicsWindow(product.IsExpired, true);
                        if (result.HasValue && result.Value)
                        {
                            SendMailAboutPrivacyAndConsentChange(product, WLStrings.TEXT_EMAIL_SUBJECT_UPDATE_CONSENT_AND_PRIVACY, WLStrings.TEXT_EMAIL_BODY_UPDATE_CONSENT_AND_PRIVACY);
                            return 1;
                        }
                        return 0;
                    }, regInfoExists);

                taskDlg.SetButtonOptions(1, WLStrings.TEXT_ERASE_REGISTRATION_INFORMATION, WLStrings.TEXT_INFO_EMAIL_WILL_BE_SENT_FOR_CHANGING_PRIVACY_AND_CONSENT,
                    String.Empty, 101, null, regInfoExists);

                taskDlg.SetButtonOptions(2, WLStrings.TEXT_WITHDRAW_MARKETING_CONSENT, WLStrings.TEXT_INFO_EMAIL_WILL_BE_SENT_FOR_CHANGING_PRIVACY_AND_CONSENT,
                    String.Empty, 102, null, regInfoExists);

                taskDlg.SetButtonOptions(3, WLStrings.TEXT_PRIVACY_POLICY, String.Empty,
                    String.Empty, () =>
                    {
                        new ProcessHelper().Start("https://www.privacy-info.example/nav/privacy-policy/");
                        return 1;
                    }, true);

                taskDlg.SetButtonOptions(4, WLStrings.TEXT_CANCEL, String.Empty, 2, null);

                taskDlg.IsCancelable = true;
                taskDlg.Message = String.Empty; // No header.


                int selectedOption = taskDlg.ShowDialog(FormManager.I.TopMostForm);
                // Only 101 and 102 need work after the dialog closes; any other result sends
                // nothing here.
                if (selectedOption == 101)
                {
                    SendMailAboutPrivacyAndConsentChange(product, WLStrings.TEXT_EMAIL_SUBJECT_ERASE_REGISTRATION_INFO, WLStrings.TEXT_EMAIL_BODY_ERASE_REGISTRATION_INFO);
                }
                else if (selectedOption == 102)
                {
                    SendMailAboutPrivacyAndConsentChange(product, WLStrings.TEXT_EMAIL_SUBJECT_WITHDRAW_MARKETING_CONSENT, WLStrings.TEXT_EMAIL_BODY_WITHDRAW_MARKETING_CONSENT);
                }


            }
        }

        /// <summary>
        /// Builds the mail body parameters from a new read of the registration file plus the
        /// product's fulfillment id and key. The given subject and template are then sent through
        /// MailManager.
        /// </summary>
        private static void SendMailAboutPrivacyAndConsentChange(ProductInfo product, String subject, String bodyTemplate)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(SendMailAboutPrivacyAndConsentChange));

            EULAProductInfo userDemographicsData = new UserDemographicsHelper().ReadUserDemographicsFile();

            // Looks up one field and normalises it: the industry code becomes its display text,
            // the state loses its prefix, and a null or empty result becomes the not-specified
            // placeholder.
            Func<String, String> getValueIfExist = (fieldName) =>
            {
                String regInfoValue = userDemographicsData.RegInfo.GetValueIfExist(fieldName);
                if (fieldName == "IndustryCode")
                {
                    // SingleOrDefault keeps the raw code when no industry matches, and it throws
                    // if two entries match.
                    SelectableEnumValuePair enumVal = UserProperty.UserDemographicsConstants.Industries.SingleOrDefault(x => (String)x.Value == regInfoValue);
                    if (enumVal != null)
                    {
                        regInfoValue = enumVal.DisplayValue;
                    }
                }
                else if (fieldName == "StateProvince")
                {
                    // Keeps the text after the first underscore, so "US_Texas" gives "Texas". With
                    // no underscore, IndexOf returns -1 and Substring(0) keeps the whole value. A
                    // null value throws, is logged, and then maps to the placeholder.
                    try { regInfoValue = regInfoValue.Substring(regInfoValue.IndexOf('_') + 1); }
                    catch (Exception ex) { Trace.LogError(ex); }
                }

                if (String.IsNullOrEmpty(regInfoValue))
                {
                    return WLStrings.TEXT_EMAIL_PLACEHOLDER_NOT_SPECIFIED;
                }
                return regInfoValue;
            };

            // Operation follows the stored AcceptAdvertisements flag: true gives the give text and
            // false gives the withdraw text.
            Dictionary<String, String> bodyParams = new Dictionary<String, String>()
            {
                { "Email", getValueIfExist("Email") },
                { "FirstName", getValueIfExist("FirstName") },
                { "LastName", getValueIfExist("LastName") },
                { "Company", getValueIfExist("Company") },
                { "IndustryCode", getValueIfExist("IndustryCode") },
                { "PhoneNr", getValueIfExist("PhoneNr") },
                { "Address", getValueIfExist("Address") },
                { "City", getValueIfExist("City") },
                { "ZipCode", getValueIfExist("ZipCode") },
                { "StateProvince", getValueIfExist("StateProvince") },
                { "PlaceOfPurchase", getValueIfExist("PlaceOfPurchase") },
                { "LicenseID", product.FulfillmentID},
                { "ProductKey", product.ProductKey.Key },
                { "Operation", userDemographicsData.AcceptAdvertisements ? WLStrings.TEXT_GIVE : WLStrings.TEXT_WITHDRAW}
            };

            // The recipient is fixed; the subject and template come from the caller.
            new MailManager().SendMailWithTemplate(
                "info@privacy-info.example",
                subject,
                bodyTemplate,
                bodyParams);
        }


        /// <summary>
        /// Collects plugin test results from the delivery controller, when one exists, and shows
        /// them in a summary form owned by the main form.
        /// </summary>
        internal static void showSystemInfoDialog()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showSystemInfoDialog));

            // TestPlugins appends its results to this list; without a delivery controller, the
            // summary opens empty.
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            if (DeliveryController.I != null)
            {
                DeliveryController.I.TestPlugins(list);
            }

            using (FrmSummary frm = new FrmSummary())
            {
                // foreach casts each element to LogItem. Null entries and entries without a name
                // are skipped.
                foreach (LogItem logItem in list)
                {
                    if (logItem != null && !String.IsNullOrEmpty(logItem.ItemName))
                    {
                        // The simple MAPI entry is hidden only for transcriptionists. Names are
                        // compared trimmed and lower-cased, so differences in spacing or case
                        // still match.
                        if (!(logItem.ItemName.Trim().ToLower() == WLStrings.DELIVERY_SIMPLE_MAPI.Trim().ToLower() && RoleInfo.IsTranscriptionist))
                        {
                            frm.AddLogItem(logItem);
                        }
                    }
                }

                frm.Text = WLStrings.FORM_TITLE_SYSTEM_INFO;

                frm.ShowDialog(WorklistMainClass.I.MainForm);
            }

        }


        internal static void ShowEULA()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(ShowEULA));

            EulaController eulaController = new EulaController(WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);
            eulaController.ShowEULAWindow(FormManager.I.TopMostForm.Handle, true);
        }


        /// <summary>
        /// Opens the DPM settings without a preselected advanced page.
        /// </summary>
        private static void showDPMSettDlg(Boolean bShowWizard)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDPMSettDlg), "{0}", bShowWizard);

            showDPMSettDlg(bShowWizard, DPMAdvancedSettingsPage.none);
        }

        /// <summary>
        /// The return inside try still runs finally. So after the dialog, or after an error
        /// message, garbage collection is forced and the main form cursor is reset.
        /// </summary>
        private static void showDPMSettDlg(Boolean bShowWizard, DPMAdvancedSettingsPage advSettPage)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDPMSettDlg), "{0}", bShowWizard);

            try
            {
                WLMainForm.Cursor = Cursors.WaitCursor;

                DPMController.I.showSettingsDialog(bShowWizard, advSettPage);
                return;
            }
            catch (Exception exp)
            {
                ErrorHelper.ShowErrorMessage(exp);
            }
            finally
            {
                WorklistMainClass.forceGC(true);
                WLMainForm.Cursor = Cursors.Default;
            }
        }


        internal static void showDPMAdvSettingsDownloadSettingsPage()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDPMAdvSettingsDownloadSettingsPage));
            showDPMSettDlg(false, DPMAdvancedSettingsPage.DownloadSettings);
        }

        internal static void showDPMAdvSettings()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDPMAdvSettings));
            showDPMSettDlg(false);
        }

        internal static void showDPMWizard()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(showDPMWizard));
            showDPMSettDlg(true);
        }


        internal static void performDPMManualDownload()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(performDPMManualDownload));
            performDPMDownload(true);
        }

        internal static void performDPMAutoDownload()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(performDPMAutoDownload));
            performDPMDownload(false);
        }


        /// <summary>
        /// Does nothing while either of the two blocking form types is open. Otherwise it runs a
        /// manual or an automatic download with a wait cursor on the top-most form, and it shows
        /// any exception without propagating it.
        /// </summary>
        private static void performDPMDownload(Boolean bForcedDownload)
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(performDPMDownload), "{0}", bForcedDownload);

            // CurrentlyOpenFormTypes is a set of flags, and each mask test is true when that form
            // type is open.
            if ((FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.DpmSourceTrainingInfo) == OpenFormTypes.DpmSourceTrainingInfo ||
                (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.FlexNetLicenseWindow) == OpenFormTypes.FlexNetLicenseWindow)
            {
                // Do not make the feature active if either the Source Training Info window or the FlexNet License Window is already open.
                return;
            }

            try
            {
                FormManager.I.TopMostForm.FormCursor = Cursors.WaitCursor;
                // A forced download takes the manual path; otherwise an automatic download of type
                // FromDPM runs.
                if (bForcedDownload)
                {
                    DPMAutoDownloadHelper.I.performDPMManualDownload();
                }
                else
                {
                    DPMAutoDownloadHelper.I.performDPMAutoDownload(enDPMDownloadType.FromDPM);
                }

                return;
            }
            catch (Exception exp)
            {
                ErrorHelper.ShowErrorMessage(exp);
            }
            finally
            {
                FormManager.I.TopMostForm.FormCursor = Cursors.Default;
            }
        }

    }
}
