using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Offline activation, second step: the response code from the activation website completes
    /// the pending activation of the product.
    /// </summary>
    public class ResponseCodeInputVM : DialogVMBase
    {
        private string _responseCode;

        /// <summary>Entry of the response code for the product.</summary>
        public ResponseCodeInputVM(ProductInfo product)
        {
            Trace.LogEnter(nameof(ResponseCodeInputVM), nameof(ResponseCodeInputVM));
            Product = product;
            ApplyCommand = new RelayCommand(Apply, () => !string.IsNullOrWhiteSpace(ResponseCode)).ListenOn(this, o => o.ResponseCode);
            CancelCommand = new RelayCommand(() => Close(false));
        }

        /// <summary>The product whose activation is pending.</summary>
        public ProductInfo Product { get; private set; }

        /// <summary>The response code the user entered.</summary>
        public string ResponseCode
        {
            get => _responseCode;
            set { _responseCode = value; RaisePropertyChanged(nameof(ResponseCode)); ErrorText = null; }
        }

        /// <summary>Processes the response code.</summary>
        public RelayCommand ApplyCommand { get; private set; }

        /// <summary>Closes without processing.</summary>
        public RelayCommand CancelCommand { get; private set; }

        private void Apply()
        {
            Trace.LogEnter(nameof(ResponseCodeInputVM), nameof(Apply));
            try
            {
                NewLicController.I.ProcessResponseCode(ResponseCode.Trim());
                NewLicController.I.UpdateProduct(Product);
                Close(true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                ErrorText = GetErrorText(ex);
            }
        }
    }
}
