/*
 * Lists the installed applications that can take the activation and starts the chosen one with the
 * activation arguments. The data constructor turns each entry into a list item whose link calls
 * OnListItemClick. That handler finds the matching entry by application type, builds the argument
 * string from the stored command-line information, starts the executable and then closes the
 * hosting form. If starting fails, the failure is logged and shown in an error box before the form
 * closes. The host form also calls OnListItemClick itself when exactly one application is
 * available.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SELive.ActivationStarter.Utility;
using SELive.ActivationStarter.Model;
using SELive.ActivationStarter.Enums;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using SELive.ActivationStarter.Activation.InputArguments;
using SELive.ActivationStarter.Controls.Factories;
using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SELive.ActivationStarter.Controls.Pages
{
    public partial class SelectApplicationForActivationPage
        : BasePages.ApplicationItemListPresenterBaseControl
    {
        /// <summary>
        /// OnListItemClick reads this to map a clicked item's type back to its executable path. The
        /// parameterless constructor leaves this field and m_cmdLineInfo null.
        /// </summary>
        private List<InstalledApplicationInfo> m_SuitableApplicationList;
        private IActivationCommandLineInformation m_cmdLineInfo;

        public SelectApplicationForActivationPage()
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "SelectApplicationForActivationPage");

            InitializeComponent();

            lblNoSuitableAppFound.ForeColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer controls exist before the items
        /// are set.
        /// </summary>
        public SelectApplicationForActivationPage(List<InstalledApplicationInfo> suitableApplicationList, IActivationCommandLineInformation cmdLineInfo)
            : this()
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "SelectApplicationForActivationPage");

            m_SuitableApplicationList = suitableApplicationList;
            m_cmdLineInfo = cmdLineInfo;

            SetApplicationItems(CreateAppListItems(suitableApplicationList));
        }

        internal ActivationApplicationItemControlBase CreateAppListItem(
            ActivationApplicationItemFactory itemFactory
            , InstalledApplicationInfo appInfo)
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "CreateAppListItem");

            // Every item's link is routed to OnListItemClick, and its link text is the name of the
            // item's application type.
            ActivationApplicationItemControlBase newItem = itemFactory.CreateWithLinkHandler(appInfo.ApplicationType, OnListItemClick);
            newItem.LinkText = newItem.ApplicationType.ToString();

            return newItem;
        }

        internal List<ActivationApplicationItemControlBase> CreateAppListItems(List<InstalledApplicationInfo> suitableApplicationList)
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "CreateAppListItems");

            List<ActivationApplicationItemControlBase> _retVal = new List<ActivationApplicationItemControlBase>();

            // One factory instance serves all items. The result keeps the input order and is empty
            // for an empty list.
            ActivationApplicationItemFactory _factory = ObjectFactory.GetInstance<ActivationApplicationItemFactory>();

            suitableApplicationList.ForEach(appInfo =>
            {
                _retVal.Add(CreateAppListItem(_factory, appInfo));
            });

            return _retVal;
        }

        internal string CreateSpeechExecCommandLineArguments(IActivationCommandLineInformation cmdLineInfo)
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "CreateSpeechExecCommandLineArguments");

            // Example: activation id X, subscription 42 and user info abc give
            // " /activateselive:X /subscription:42 /extra1:abc". The leading space separates the
            // arguments from the path when both are joined for the error message.
            string cmdLineArguments = " /{4}:{5} /{0}:{1} /{2}:{3}";

            // The placeholders are reordered, so the activation ID, passed last, appears first in
            // the output.
            return string.Format(
                cmdLineArguments
                , "subscription"
                , cmdLineInfo.SubscriptionID.ToString()
                , "extra1"
                , cmdLineInfo.UserInfo.ToString()
                , "activateselive"
                , cmdLineInfo.ActivationIDString
                );
        }

        internal void OnListItemClick(ActivationApplicationItemLinkClickedEventArgs e)
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "OnListItemClick");

            string _executablePath = "";
            string _execParams = "";
            // Fetched before the try so the error box can be parented to it even when starting
            // fails.
            Form hostingForm = FindForm();

            try
            {
                // Find returns the first entry with the clicked type. If none matches, the null
                // result throws here and the catch reports it with an empty path.
                _executablePath = m_SuitableApplicationList.Find(i => i.ApplicationType == e.SourceApplicationItem.ApplicationType).ExecutableInstallationPath;

                _execParams = CreateSpeechExecCommandLineArguments(m_cmdLineInfo);

                ObjectFactory.GetInstance<ProcessHelper>().Start(_executablePath, _execParams);
            }
            catch (Exception ex)
            {
                HandleProcessStartException(_executablePath + _execParams, hostingForm, ex);
            }

            // The form closes whether or not the start succeeded.
            if (hostingForm != null)
            {
                ObjectFactory.GetInstance<FormUtilities>().CloseForm(hostingForm);
            }
        }

        private void HandleProcessStartException(
            string fullSEAppPath
            , Form hostingForm
            , Exception ex)
        {
            Trace.LogEnter("SelectApplicationForActivationPage", "HandleProcessStartException", "{0}", new object[] { fullSEAppPath });

            Trace.LogError(string.Format("Error when starting application ({0}): {1}", fullSEAppPath, ex.Message));

            Trace.LogDebug(ex);

            // Failures while building or showing the message are only logged, so the caller still
            // goes on to close the form.
            try
            {
                string message = string.Format(ActivationStarterStrings.ErrorWhenStartingApplicationForActivation, fullSEAppPath, ex.Message);
                ObjectFactory.GetInstance<MessageBoxDisplayer>().ShowError(hostingForm, message);
            }
            catch (Exception dispEx)
            {
                Trace.LogError("Unexpected exception in HandleProcessStartException!", dispEx);
            }
        }
    }
}
