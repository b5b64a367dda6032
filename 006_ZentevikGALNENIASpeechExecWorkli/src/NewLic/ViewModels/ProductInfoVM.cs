using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The licence details of one product (name, state, expiry, fulfilment id, key, pending short
    /// code), also as text for the clipboard.
    /// </summary>
    public class ProductInfoVM : DialogVMBase
    {
        /// <summary>The details of the product.</summary>
        public ProductInfoVM(ProductInfo product)
        {
            Trace.LogEnter(nameof(ProductInfoVM), nameof(ProductInfoVM));
            Product = product;
            Text = product.GetTextForClipboardCopy();
            CopyToClipboardCommand = new RelayCommand(() => System.Windows.Clipboard.SetText(Text));
            CloseCommand = new RelayCommand(() => Close(true));
        }

        /// <summary>The product shown.</summary>
        public ProductInfo Product { get; private set; }

        /// <summary>The details as text.</summary>
        public string Text { get; private set; }

        /// <summary>Copies the details to the clipboard.</summary>
        public RelayCommand CopyToClipboardCommand { get; private set; }

        /// <summary>Closes the window.</summary>
        public RelayCommand CloseCommand { get; private set; }
    }
}
