using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Reads the licences of the trusted storage (through the licensing library) into the
    /// products, and loads the trial licences (ASR files) of products.
    /// </summary>
    internal class TrustedStorageAccessor : IDisposable
    {
        /// <summary>Folder of the trial licence files, beside the program.</summary>
        internal const string TrialAsrFolderName = "TrialASR";

        private readonly CommonLibrary _appLibrary;
        private LicenseSpecification _licenseSpecification;
        private bool _disposed;

        /// <summary>An accessor over the opened licensing library.</summary>
        public TrustedStorageAccessor(CommonLibrary appLibrary)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(TrustedStorageAccessor));
            _appLibrary = appLibrary;
        }

        /// <summary>
        /// Sets the licence information of each product from the licence of the trusted storage
        /// whose features and version match it exactly; a product without one is NonExisting.
        /// </summary>
        public virtual void UpdateProducts(ProductInfo[] productInfos)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(UpdateProducts));
            var specifications = LoadProductSpecifications();
            foreach (var product in productInfos)
            {
                product.ResetLicenseInfo();
                foreach (var specification in specifications)
                {
                    if (specification.IsDisabled())
                        continue;
                    try
                    {
                        product.UpdateLicenseInfo(specification);
                    }
                    catch (IncorrectFeaturesInProductException)
                    {
                        // another product's licence
                    }
                }
            }
        }

        /// <summary>The product is licensed as demo (demo key or demo licence state).</summary>
        public virtual bool IsDemoProduct(ProductInfo product)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(IsDemoProduct));
            if (product.ProductKey != null && product.ProductKey.IsDemoProductKey)
                return true;
            UpdateProducts(new[] { product });
            return product.State == LicenseState.Demo;
        }

        /// <summary>
        /// Adds the trial licence of the product (file "&lt;name&gt;&lt;version&gt;.asr" in the trial
        /// folder beside the program) to the trusted storage.
        /// </summary>
        public virtual void LoadTrialAsrForProduct(ProductInfo product)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(LoadTrialAsrForProduct));
            string asrPath = GetTrialAsrPath(product);
            if (!File.Exists(asrPath))
                throw new FileNotFoundException("No trial licence file for the product.", asrPath);
            GetLicenseSpecification().AddTrialASR(asrPath);
        }

        /// <summary>
        /// The licence of the trusted storage that belongs to the product (features and version
        /// match); it lives until this accessor is disposed.
        /// </summary>
        public virtual ProductLicenseSpecification GetProductLicenseSpecificationForProduct(ProductInfo product)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(GetProductLicenseSpecificationForProduct));
            foreach (var specification in LoadProductSpecifications())
            {
                try
                {
                    specification.CheckForExactMatchingFeatures(product.Features, product.LicenseVersion);
                    return specification;
                }
                catch (IncorrectFeaturesInProductException)
                {
                    // another product's licence
                }
            }
            throw new FlexNetLicenseLoadFailedException(FlexNetErrorCodes.Empty);
        }

        /// <summary>Days left in the trial of the product; 0 when it has no running trial.</summary>
        public virtual int GetRemainingTrialDaysForProduct(ProductInfo product)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(GetRemainingTrialDaysForProduct));
            UpdateProducts(new[] { product });
            return product.State == LicenseState.Trial && !product.IsExpired ? product.RemainingDays : 0;
        }

        /// <summary>
        /// A demo of a base-and-recognition product (CO) gets the trial licence of its base
        /// product, so the base feature runs during the demo.
        /// </summary>
        public virtual void LoadBITrialAsrForCODemoProductIfNecessary(ProductInfo productInfo)
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(LoadBITrialAsrForCODemoProductIfNecessary));
            if (!IsDemoProduct(productInfo))
                return;
            var baseProduct = new ProductInfo(productInfo.LicenseVersion, productInfo.Name.GetBIProductName(),
                new[] { ExistingVersionsOfProducts.I.GetBaseFeatureNameForProductType(productInfo.ProductType) });
            LoadTrialAsrForProduct(baseProduct);
        }

        /// <summary>The path of the trial licence file of the product.</summary>
        internal static string GetTrialAsrPath(ProductInfo product)
        {
            string folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), TrialAsrFolderName);
            return Path.Combine(folder, product.Name + product.LicenseVersion.Version.Replace(".", "") + ".asr");
        }

        private LicenseSpecification GetLicenseSpecification()
        {
            if (_licenseSpecification == null)
                _licenseSpecification = new LicenseSpecification(_appLibrary);
            return _licenseSpecification;
        }

        /// <summary>The licences of the trusted storage, read through the licensing library.</summary>
        protected virtual List<ProductLicenseSpecification> LoadProductSpecifications()
        {
            var licenseSpecification = GetLicenseSpecification();
            licenseSpecification.PopulateAllFromTrustedStorage();
            var result = new List<ProductLicenseSpecification>();
            uint count = licenseSpecification.GetNumberOfProducts();
            for (int i = 0; i < count; i++)
                result.Add(licenseSpecification.GetProduct(i));
            return result;
        }

        /// <summary>Frees the licence objects read.</summary>
        public void Dispose()
        {
            Trace.LogEnter(nameof(TrustedStorageAccessor), nameof(Dispose));
            if (_disposed)
                return;
            _disposed = true;
            _licenseSpecification?.Dispose();
        }
    }
}
