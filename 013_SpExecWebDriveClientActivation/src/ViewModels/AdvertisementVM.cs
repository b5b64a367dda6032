/*
 * Shows the advert image for one placement and refreshes it on a timer. Start creates a timer
 * whose callback UpdateAdProc asks Advertiser for the current image of that placement. The
 * callback then publishes the image's cached file path and a tooltip through change-notifying
 * properties. The image fetched last is kept, so OpenAdUrlCommand opens the link for what is on
 * screen. Stop halts and discards the timer, and the next Start builds a new one.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Interfaces.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Views;
using SpExec.WebDrive.Client.Advert;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    public class AdvertisementVM : ObservableObject
    {
        #region Fields

        private string _AdImageLocalCacheFile;
        private static readonly PropertyChangedEventArgs _AdImageLocalCacheFileChangedArgs = CreateArgs<AdvertisementVM>(o => o.AdImageLocalCacheFile);

        private string _ToolTipText;
        private static readonly PropertyChangedEventArgs _ToolTipTextChangedArgs = CreateArgs<AdvertisementVM>(o => o.ToolTipText);

        /// <summary>
        /// Starts true, so the slot shows until something sets it to false.
        /// </summary>
        private bool _IsVisible = true;
        private static readonly PropertyChangedEventArgs _IsVisibleChangedArgs = CreateArgs<AdvertisementVM>(o => o.IsVisible);

        /// <summary>
        /// Holds the template after the locale has been filled in, not the raw value given to the
        /// setter.
        /// </summary>
        private string fallbackImageSource;

        private SEADPlacementType placement;

        /// <summary>
        /// Written by the timer callback and read by OpenAdUrl. It stays null until the first
        /// update, and again whenever Advertiser has no image for the placement.
        /// </summary>
        private AdImage currentAdvertImage;

        private ThreadingTimerWrapper timer;

        #endregion

        #region Constructors

        public AdvertisementVM(SEADPlacementType placement)
        {
            Trace.LogEnter("AdvertisementVM", "AdvertisementVM");

            this.placement = placement;

            InitializeCommands();
        }

        #endregion

        #region Properties

        public RelayCommand OpenAdUrlCommand { get; private set; }

        public string AdImageLocalCacheFile
        {
            get { return _AdImageLocalCacheFile; }
            set
            {
                if (_AdImageLocalCacheFile != value)
                {
                    _AdImageLocalCacheFile = value;
                    RaisePropertyChanged(_AdImageLocalCacheFileChangedArgs);
                }
            }
        }

        public string ToolTipText
        {
            get { return _ToolTipText; }
            set
            {
                if (_ToolTipText != value)
                {
                    _ToolTipText = value;
                    RaisePropertyChanged(_ToolTipTextChangedArgs);
                }
            }
        }

        public virtual bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    RaisePropertyChanged(_IsVisibleChangedArgs);
                }
            }
        }

        public string FallbackImageSource
        {
            get { return fallbackImageSource; }
            set
            {
                // The value is a format string with a {0} slot for the language. Only the exact
                // culture names "fr" and "de" are used as they are; any other name, including
                // "de-DE", falls back to "en". For example, "ads/{0}/ad.png" becomes
                // "ads/de/ad.png" under "de" and "ads/en/ad.png" under "de-DE".
                string locale = Zentevik.GALNENIA.SpeechExec.Common.Resources.CultureInfoManager.CurrentSpeechExecCultureInfo.Name;

                switch (locale)
                {
                    case "fr":
                    case "de":
                        fallbackImageSource = string.Format(value, locale);
                        break;

                    default:
                        fallbackImageSource = string.Format(value, "en");
                        break;
                }
            }
        }

        #endregion

        #region Methods

        internal virtual void Start()
        {
            Trace.LogEnter("AdvertisementVM", "Start");

            // The timer is created only when none exists, that is on the first Start after
            // construction or after Stop. A repeated Start keeps the same timer and only resets
            // its schedule.
            if (timer == null)
            {
                timer = ObjectFactory.GetInstance<ThreadingTimerWrapper>();
                timer.Initialize(UpdateAdProc);
            }

            // Converts seconds to milliseconds, so 30 gives 30000. A due time of 0 runs the first
            // update at once instead of after a full interval.
            int timerInterval = Advertiser.AdvertImageSwitchIntervalSeconds * 1000;
            timer.Change(0, timerInterval);
        }

        internal virtual void Stop()
        {
            Trace.LogEnter("AdvertisementVM", "Stop");

            if (timer != null)
            {
                // Disables further callbacks before disposing. Clearing the field lets the next
                // Start create a fresh timer instead of reusing a disposed one.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                timer.Dispose();
                timer = null;
            }
        }

        private void InitializeCommands()
        {
            Trace.LogEnter("AdvertisementVM", "InitializeCommands");

            OpenAdUrlCommand = new RelayCommand(() => { OpenAdUrl(); });
        }

        private void OpenAdUrl()
        {
            Trace.LogEnter("AdvertisementVM", "OpenAdUrl");

            Advertiser.I.OpenAdUrl(currentAdvertImage, placement);
        }

        /// <summary>
        /// Timer callback; the state argument is not used. Each run replaces currentAdvertImage, so
        /// the command and the displayed image change together.
        /// </summary>
        internal void UpdateAdProc(object state)
        {
            Trace.LogEnter("AdvertisementVM", "UpdateAdProc");

            currentAdvertImage = Advertiser.I.GetCurrentAdImage(placement);

            if (currentAdvertImage != null)
            {
                AdImageLocalCacheFile = currentAdvertImage.LocalCacheFilePath;
                ToolTipText = string.Format(SpExec.WebDrive.Client.Properties.Resources.AdvertImageTooltipText, currentAdvertImage.Url);
            }
            else
            {
                AdImageLocalCacheFile = null;
                ToolTipText = string.Format(SpExec.WebDrive.Client.Properties.Resources.AdvertImageTooltipText, Advertiser.I.GetDefaultAdUrl(placement));
            }
        }
        #endregion
    }
}
