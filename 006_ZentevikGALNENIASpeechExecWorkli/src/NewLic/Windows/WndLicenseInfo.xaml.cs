/*
 * Shows the licensed-products window. Initialize creates a LicInfoWindowVM preselected to the
 * user's current product type and makes it the DataContext. When a ProductInfo is passed, the
 * Loaded handler opens the license activation dialog for that product, with customer data read
 * from the product info file. It then replaces the view model's product list with that product
 * type's entries from the registry. Any row selection in the Licenses grid is cleared as soon as
 * it happens.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndLicenseInfo : WndBaseWithHelp
    {
        /// <summary>
        /// Created in Initialize and later used by the Loaded handler to swap in the refreshed
        /// product list.
        /// </summary>
        private LicInfoWindowVM _licInfoWndVM;

        /// <summary>
        /// Chains to the ProductInfo constructor with null, so no activation dialog is scheduled.
        /// </summary>
        public WndLicenseInfo() : this(null)
        {
            Trace.LogEnter(nameof(WndLicenseInfo), nameof(WndLicenseInfo));
        }

        /// <summary>
        /// Constructor that additionally takes an optional ProductInfo object. This is used after an online feature 
        /// activation, to show the feature page of the respective product.
        /// </summary>
        /// <param name="productInfo"></param>
        public WndLicenseInfo(ProductInfo productInfo)
        {
            Trace.LogEnter(nameof(WndLicenseInfo), nameof(WndLicenseInfo));

            InitializeComponent();
            // Runs after the XAML controls exist and sets the view model, help id and DataContext
            // on the built window.
            Initialize();

            if (productInfo != null)
            {
                // Deferred to Loaded so the activation dialog opens only once this window's
                // content is in place.
                Loaded += (sender, e) =>
                {
                    var customerInfo = new CustomerInfo();
                    customerInfo.UpdateDataFromProductInfoFile(productInfo.ProductType);

                    var dialogDisplayer = ObjectFactory.GetInstance<IDialogDisplayer>();
                    dialogDisplayer.ShowDialog<WndLicenseActivation>(ObjectFactory.GetInstance<LicenseActivationVM>(productInfo, customerInfo));

                    // Runs after ShowDialog returns and replaces the whole collection with a fresh
                    // one built from the registry's products of this type.
                    _licInfoWndVM.LicensedProducts = new ObservableCollection<ProductInfo>(NewLicController.I.GetProductsByProductTypeFromRegistry(productInfo.ProductType));
                };
            }
        }

        private void Initialize()
        {
            Trace.LogEnter(nameof(WndLicenseInfo), nameof(Initialize));
            
            this._licInfoWndVM = new LicInfoWindowVM();
            HelpId = 131;
            this._licInfoWndVM.SelectedProductType = UserSettController.I.CurrentProductType;
            DataContext = this._licInfoWndVM;
        }

        /// <summary>
        /// Setting SelectedIndex to -1 raises SelectionChanged again, but the guard stops the
        /// second call from resetting a second time.
        /// </summary>
        private void Licenses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Trace.LogEnter(nameof(WndLicenseInfo), nameof(Licenses_SelectionChanged));
            
            // Need to make sure the selection is unset to avoid a green grid row when opening the dialog
            if (Licenses.SelectedIndex != -1)
            {
                Licenses.SelectedIndex = -1;
            }
        }
    }
}
