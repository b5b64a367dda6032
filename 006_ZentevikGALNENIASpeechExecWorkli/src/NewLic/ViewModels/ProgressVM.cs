using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The progress window of a background licensing operation: text, bar, and at the end the
    /// result with Close (and Retry after a failure when a retry action is given).
    /// </summary>
    public class ProgressVM : ObservableObject, IProgressHandler
    {
        private readonly Action _retry;
        private bool _isAdvancedUI;
        private string _progressText;
        private bool _isProgressVisible;
        private bool _isIndeterminate;
        private string _title;
        private string _resultMessage;
        private bool _isSucceeded;
        private bool _isFailed;

        /// <summary>
        /// A progress view model; retry (may be null) runs the operation again after a failure.
        /// </summary>
        public ProgressVM(Action retry = null)
        {
            Trace.LogEnter(nameof(ProgressVM), nameof(ProgressVM));
            _retry = retry;
            CloseCommand = new RelayCommand(() => RequestClose?.Invoke(IsSucceeded), () => IsCloseVisible);
            RetryCommand = new RelayCommand(Retry, () => IsRetryVisible);
        }

        /// <summary>Raised when the window shall close; the argument is the dialog result.</summary>
        public event Action<bool?> RequestClose;

        /// <summary>Raised once when the operation ended (successfully or not).</summary>
        public event Action Finished;

        /// <summary>The advanced look (title and result text) is shown.</summary>
        public bool IsAdvancedUI { get => _isAdvancedUI; private set { _isAdvancedUI = value; RaisePropertyChanged(nameof(IsAdvancedUI)); } }

        /// <summary>The text under the progress bar.</summary>
        public string ProgressText { get => _progressText; private set { _progressText = value; RaisePropertyChanged(nameof(ProgressText)); } }

        /// <summary>The progress bar is shown.</summary>
        public bool IsProgressVisible { get => _isProgressVisible; private set { _isProgressVisible = value; RaisePropertyChanged(nameof(IsProgressVisible)); } }

        /// <summary>The progress bar runs without a known end.</summary>
        public bool IsIndeterminate { get => _isIndeterminate; private set { _isIndeterminate = value; RaisePropertyChanged(nameof(IsIndeterminate)); } }

        /// <summary>The title of the advanced look.</summary>
        public string Title { get => _title; private set { _title = value; RaisePropertyChanged(nameof(Title)); } }

        /// <summary>The message at the end (success or error text).</summary>
        public string ResultMessage { get => _resultMessage; private set { _resultMessage = value; RaisePropertyChanged(nameof(ResultMessage)); } }

        /// <summary>The operation ended successfully.</summary>
        public bool IsSucceeded { get => _isSucceeded; private set { _isSucceeded = value; RaisePropertyChanged(nameof(IsSucceeded)); RaiseButtons(); } }

        /// <summary>The operation failed.</summary>
        public bool IsFailed { get => _isFailed; private set { _isFailed = value; RaisePropertyChanged(nameof(IsFailed)); RaiseButtons(); } }

        /// <summary>Close is offered (the operation has ended); until then the window can't be closed.</summary>
        public bool IsCloseVisible => IsSucceeded || IsFailed;

        /// <summary>Retry is offered after a failure when a retry action exists.</summary>
        public bool IsRetryVisible => IsFailed && _retry != null;

        /// <summary>Closes the window.</summary>
        public RelayCommand CloseCommand { get; private set; }

        /// <summary>Runs the operation again.</summary>
        public RelayCommand RetryCommand { get; private set; }

        /// <inheritdoc />
        public void SetAdvancedUI(bool advanced) => IsAdvancedUI = advanced;

        /// <inheritdoc />
        public void SetProgressText(string text) => ProgressText = text;

        /// <inheritdoc />
        public void SetProgressVisibility(bool visible) => IsProgressVisible = visible;

        /// <inheritdoc />
        public void SetProgressIndeterminateState(bool indeterminate) => IsIndeterminate = indeterminate;

        /// <inheritdoc />
        public void SetProgressAdvancedTitle(string title) => Title = title;

        /// <inheritdoc />
        public void SetProgressFinishedSuccessfully(string message)
        {
            Trace.LogEnter(nameof(ProgressVM), nameof(SetProgressFinishedSuccessfully), "{0}", message);
            IsProgressVisible = false;
            ResultMessage = message;
            IsSucceeded = true;
            Finished?.Invoke();
        }

        /// <inheritdoc />
        public void SetProgressFailed(string message)
        {
            Trace.LogEnter(nameof(ProgressVM), nameof(SetProgressFailed), "{0}", message);
            IsProgressVisible = false;
            ResultMessage = message;
            IsFailed = true;
            Finished?.Invoke();
        }

        private void Retry()
        {
            Trace.LogEnter(nameof(ProgressVM), nameof(Retry));
            IsFailed = false;
            ResultMessage = null;
            _retry();
        }

        private void RaiseButtons()
        {
            RaisePropertyChanged(nameof(IsCloseVisible));
            RaisePropertyChanged(nameof(IsRetryVisible));
            CloseCommand?.RaiseCanExecuteChanged();
            RetryCommand?.RaiseCanExecuteChanged();
        }
    }
}
