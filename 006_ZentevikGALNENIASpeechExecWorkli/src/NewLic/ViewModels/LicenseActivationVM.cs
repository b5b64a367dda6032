using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Activation of a product by product key, online (progress window) or offline (short code
    /// for the activation website). Warns first when the key has one or no activation left.
    /// </summary>
    public class LicenseActivationVM : DialogVMBase
    {
        private string _productKeyText;

        /// <summary>Activation of the product for the customer.</summary>
        public LicenseActivationVM(ProductInfo product, CustomerInfo customerInfo)
        {
            Trace.LogEnter(nameof(LicenseActivationVM), nameof(LicenseActivationVM));
            Product = product;
            CustomerInfo = customerInfo ?? new CustomerInfo();
            _productKeyText = product.ProductKey?.Key ?? "";
            ActivateCommand = new RelayCommand(Activate);
            OfflineActivationCommand = new RelayCommand(ActivateOffline);
            CancelCommand = new RelayCommand(() => Close(false));
        }

        /// <summary>The product to activate.</summary>
        public ProductInfo Product { get; private set; }

        /// <summary>The customer whose data go with the activation.</summary>
        public CustomerInfo CustomerInfo { get; private set; }

        /// <summary>The product key the user entered.</summary>
        public string ProductKeyText
        {
            get => _productKeyText;
            set { _productKeyText = value; RaisePropertyChanged(nameof(ProductKeyText)); ErrorText = null; }
        }

        /// <summary>The progress of the last online activation; null before one ran.</summary>
        public ProgressVM Progress { get; private set; }

        /// <summary>Activates online.</summary>
        public RelayCommand ActivateCommand { get; private set; }

        /// <summary>Starts the offline activation.</summary>
        public RelayCommand OfflineActivationCommand { get; private set; }

        /// <summary>Closes without activating.</summary>
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// The entered key as product key of this product, or null (with the error shown) when it
        /// does not fit the product.
        /// </summary>
        internal ProductKey ValidateProductKey()
        {
            Trace.LogEnter(nameof(LicenseActivationVM), nameof(ValidateProductKey));
            var key = ObjectFactory.GetInstance<ProductKey>(false, (ProductKeyText ?? "").Trim());
            if (key.IsValidForProduct(Product.Name, key.IsDemoProductKey) != ProductKeyValidationResult.Valid)
            {
                ErrorText = Strings.ErrorIncorrectProductKeyForActivation;
                return null;
            }
            return key;
        }

        private void Activate()
        {
            Trace.LogEnter(nameof(LicenseActivationVM), nameof(Activate));
            var key = ValidateProductKey();
            if (key == null || !ConfirmRemainingActivations(key))
            {
                return;
            }
            Product.ProductKey = key;
            Progress = new ProgressVM(Activate);
            RaisePropertyChanged(nameof(Progress));
            NewLicController.I.ActivateInBackground(Product, CustomerInfo, key.IsCommonDemoKeyForProductType(Product.ProductType), Progress);
            if (DialogDisplayer.ShowDialog(Progress) == true || Progress.IsSucceeded)
            {
                Close(true);
            }
        }

        /// <summary>
        /// Asks the entitlement service how many activations the key has left: none shows the
        /// warning and stops, one shows the warning and goes on. Without an answer it goes on.
        /// </summary>
        private bool ConfirmRemainingActivations(ProductKey key)
        {
            Trace.LogEnter(nameof(LicenseActivationVM), nameof(ConfirmRemainingActivations));
            int remaining;
            try
            {
                remaining = ObjectFactory.GetInstance<EntitlementServiceConnector>(false).QueryActivatableItems(key);
            }
            catch (Exception ex)
            {
                Trace.LogDebug(ex);
                return true;
            }
            if (remaining == 0)
            {
                DialogDisplayer.ShowDialog(new WarningNoRemainingActivationsVM());
                return false;
            }
            if (remaining == 1)
            {
                DialogDisplayer.ShowDialog(new WarningOneRemainingActivationVM());
            }
            return true;
        }

        private void ActivateOffline()
        {
            Trace.LogEnter(nameof(LicenseActivationVM), nameof(ActivateOffline));
            var key = ValidateProductKey();
            if (key == null)
            {
                return;
            }
            Product.ProductKey = key;
            try
            {
                string shortCode = NewLicController.I.GenerateShortCodeForOfflineActivation(Product);
                NewLicController.I.UpdateProduct(Product);
                DialogDisplayer.ShowDialog(new OfflineWebsiteLicenseInfoVM(shortCode));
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
