using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.NewLic.RegistryManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Change of the product key stored for a product type: the new key must be a supported key of
    /// that type; it is written to the registry (through the elevated configuration tool).
    /// </summary>
    public class ProductKeyModifierVM : DialogVMBase
    {
        private string _newProductKey;

        /// <summary>Change of the key of the product type.</summary>
        public ProductKeyModifierVM(ProductType productType)
        {
            Trace.LogEnter(nameof(ProductKeyModifierVM), nameof(ProductKeyModifierVM));
            ProductType = productType;
            _newProductKey = NewLicRegistryManager.I.GetProductSpecificBaseActivationKey(productType) ?? "";
            SaveCommand = new RelayCommand(Save);
            CancelCommand = new RelayCommand(() => Close(false));
        }

        /// <summary>The product type whose key is changed.</summary>
        public ProductType ProductType { get; private set; }

        /// <summary>The new product key.</summary>
        public string NewProductKey
        {
            get => _newProductKey;
            set { _newProductKey = value; RaisePropertyChanged(nameof(NewProductKey)); ErrorText = null; }
        }

        /// <summary>Stores the new key.</summary>
        public RelayCommand SaveCommand { get; private set; }

        /// <summary>Closes without a change.</summary>
        public RelayCommand CancelCommand { get; private set; }

        private void Save()
        {
            Trace.LogEnter(nameof(ProductKeyModifierVM), nameof(Save));
            string key = (NewProductKey ?? "").Trim().ToUpper();
            ProductInfo product = ExistingVersionsOfProducts.I.GetSupportedProductByKey(key);
            if (product == null || product.ProductType != ProductType)
            {
                ErrorText = Strings.ErrorIncorrectProductKeyForActivation;
                return;
            }
            try
            {
                if (product.Name.IsStandaloneSRProduct())
                    NewLicRegistryManager.I.SetProductSpecificSRActivationKey(ProductType, key);
                else
                    NewLicRegistryManager.I.SetProductSpecificBaseActivationKey(ProductType, key);
                Close(true);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                ErrorText = Strings.ErrorProductKeyNotSaved;
            }
        }
    }
}
