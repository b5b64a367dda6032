using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Offline activation, first step: the short code the user enters on the activation website
    /// (from another computer) to get the response code.
    /// </summary>
    public class OfflineWebsiteLicenseInfoVM : DialogVMBase
    {
        /// <summary>Shows the short code of the pending offline activation.</summary>
        public OfflineWebsiteLicenseInfoVM(string shortCode)
        {
            Trace.LogEnter(nameof(OfflineWebsiteLicenseInfoVM), nameof(OfflineWebsiteLicenseInfoVM));
            ShortCode = shortCode;
            OpenWebsiteCommand = new RelayCommand(() => ObjectFactory.GetInstance<ProcessHelper>(true).Start(WebsiteUrl));
            CloseCommand = new RelayCommand(() => Close(true));
        }

        /// <summary>The short code to enter on the website.</summary>
        public string ShortCode { get; private set; }

        /// <summary>The activation website.</summary>
        public string WebsiteUrl => NewLicController.OfflineActivationWebsiteUrl;

        /// <summary>Opens the website in the browser.</summary>
        public RelayCommand OpenWebsiteCommand { get; private set; }

        /// <summary>Closes the window.</summary>
        public RelayCommand CloseCommand { get; private set; }
    }
}
