/*
 * View model for the licence information window. Setting SelectedProductType rereads, through
 * NewLicController.I, the products of that type from the registry and replaces LicensedProducts
 * with them. The product commands take the ProductInfo to act on and are enabled only when it is
 * non-null and its matching availability flag is true. Most actions open a further dialog through
 * DialogDisplayer and reread the list after it closes, so the grid shows the registry state the
 * action left behind. Errors from cancelling a pending activation go to ErrorText instead of
 * propagating.
 */
using System;
using System.Collections.ObjectModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The licence information window: the products licensed for the selected product type (from
    /// the keys in the registry) with their state, and the licence actions on a product.
    /// </summary>
    public class LicInfoWindowVM : DialogVMBase
    {
        private ProductType _selectedProductType;
        private ObservableCollection<ProductInfo> _licensedProducts = new ObservableCollection<ProductInfo>();

        /// <summary>The licence information.</summary>
        public LicInfoWindowVM()
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(LicInfoWindowVM));
            // The second lambda is the CanExecute test; the same pattern guards each product
            // command with that product's own availability flag.
            ActivateCommand = new RelayCommand<ProductInfo>(Activate, p => p != null && p.IsActivateAvailable);
            RevokeCommand = new RelayCommand<ProductInfo>(Revoke, p => p != null && p.IsRevokeAvailable);
            InfoCommand = new RelayCommand<ProductInfo>(p => DialogDisplayer.ShowDialog(new ProductInfoVM(p)), p => p != null && p.IsInfoAvailable);
            EnterActivationCodeCommand = new RelayCommand<ProductInfo>(EnterActivationCode, p => p != null && p.IsEnterActivationCodeAvailable);
            CancelPendingActivationCommand = new RelayCommand<ProductInfo>(CancelPendingActivation, p => p != null && p.IsCancelPendingActivationAvailable);
            ChangeProductKeyCommand = new RelayCommand(ChangeProductKey);
            // Close(true) sets Result to true before raising RequestClose, so closing through this
            // command reports success.
            CloseCommand = new RelayCommand(() => Close(true));
        }

        /// <summary>The product type shown; setting it reads its products from the registry.</summary>
        public ProductType SelectedProductType
        {
            get => _selectedProductType;
            set
            {
                _selectedProductType = value;
                RaisePropertyChanged(nameof(SelectedProductType));
                // There is no equality check, so setting the same type again still rereads the
                // registry.
                Refresh();
            }
        }

        /// <summary>The products licensed for the selected type.</summary>
        public ObservableCollection<ProductInfo> LicensedProducts
        {
            get => _licensedProducts;
            set { _licensedProducts = value; RaisePropertyChanged(nameof(LicensedProducts)); }
        }

        /// <summary>Activates a product.</summary>
        public RelayCommand<ProductInfo> ActivateCommand { get; private set; }

        /// <summary>Returns the licence of a product.</summary>
        public RelayCommand<ProductInfo> RevokeCommand { get; private set; }

        /// <summary>Shows the details of a product.</summary>
        public RelayCommand<ProductInfo> InfoCommand { get; private set; }

        /// <summary>Enters the response code of a pending offline activation.</summary>
        public RelayCommand<ProductInfo> EnterActivationCodeCommand { get; private set; }

        /// <summary>Cancels a pending offline activation.</summary>
        public RelayCommand<ProductInfo> CancelPendingActivationCommand { get; private set; }

        /// <summary>Changes the product key of the selected type.</summary>
        public RelayCommand ChangeProductKeyCommand { get; private set; }

        /// <summary>Closes the window.</summary>
        public RelayCommand CloseCommand { get; private set; }

        /// <summary>Reads the products of the selected type again.</summary>
        public void Refresh()
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(Refresh));
            // A new collection is assigned rather than the old one cleared, so the setter raises
            // PropertyChanged and bindings pick up the replaced list.
            LicensedProducts = new ObservableCollection<ProductInfo>(NewLicController.I.GetProductsByProductTypeFromRegistry(SelectedProductType));
        }

        private void Activate(ProductInfo product)
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(Activate));
            var customerInfo = new CustomerInfo();
            // The customer data for the activation dialog are loaded from the product information
            // file for this product's type.
            customerInfo.UpdateDataFromProductInfoFile(product.ProductType);
            DialogDisplayer.ShowDialog(new LicenseActivationVM(product, customerInfo));
            // The list is reread whatever the dialog's result, since an activation can have
            // changed the registry.
            Refresh();
        }

        private void Revoke(ProductInfo product)
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(Revoke));
            // The progress view model is handed a delegate that reruns this whole method for the
            // same product.
            var progress = new ProgressVM(() => Revoke(product));
            NewLicController.I.RevokeInBackground(product, progress);
            // The revoke is already running in the background when the modal progress window
            // opens; ShowDialog returns only after that window closes.
            DialogDisplayer.ShowDialog(progress);
            Refresh();
        }

        private void EnterActivationCode(ProductInfo product)
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(EnterActivationCode));
            DialogDisplayer.ShowDialog(new ResponseCodeInputVM(product));
            Refresh();
        }

        private void CancelPendingActivation(ProductInfo product)
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(CancelPendingActivation));
            try
            {
                NewLicController.I.CancelOfflineActivation(product);
                // UpdateProduct follows the cancel to store the product's changed state; the list
                // itself is not reread here.
                NewLicController.I.UpdateProduct(product);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                // The user sees the localized message where the exception has one, else its plain
                // message.
                ErrorText = GetErrorText(ex);
            }
        }

        private void ChangeProductKey()
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(ChangeProductKey));
            // The list is reread only when the key dialog closed with true, that is after a saved
            // key; cancel leaves it as it is.
            if (DialogDisplayer.ShowDialog(new ProductKeyModifierVM(SelectedProductType)) == true)
                Refresh();
        }
    }
}
