/*
 * Holds fixed in-memory tables of licensable products for each license version and answers lookups
 * over them. The constructor fills two version-to-product maps, one old and one existing, then
 * copies their keys into version lists, then builds the base-to-update product name map. Every
 * lookup method reads only the existing table; within this class the old table serves only to
 * produce OldVersionNumbers. Key lookups parse a product key, reject versions absent from the
 * existing table, and return the first stored product the key validates for, attaching the parsed
 * key to that shared ProductInfo instance.
 */
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants
{
    public class ExistingVersionsOfProducts
    {
        /// <summary>
        /// These static instances are the dictionary keys. A LicenseVersion built elsewhere, for
        /// example one parsed from a key, finds an entry only if LicenseVersion equality and
        /// hashing treat equal version strings as equal.
        /// </summary>
        public static readonly LicenseVersion Version70 = new LicenseVersion("7.0");
        public static readonly LicenseVersion Version72 = new LicenseVersion("7.2");
        public static readonly LicenseVersion Version80 = new LicenseVersion("8.0");
        public static readonly LicenseVersion Version100 = new LicenseVersion("10.0");

        /// <summary>
        /// Versions 7.0 and 8.0 each hold only SDBI here, while 10.0 holds six products. Every
        /// lookup method below reads this table.
        /// </summary>
        private Dictionary<LicenseVersion, List<ProductInfo>> _existingProducts;

        /// <summary>
        /// Keyed by 7.2, 7.0 and 8.0. In this class it is read only when GetVersionNumbers builds
        /// the old version list.
        /// </summary>
        private Dictionary<LicenseVersion, List<ProductInfo>> _oldProducts;
        private List<LicenseVersion> _oldVersionNumbers;
        private List<LicenseVersion> _existingVersionNumbers;

        // key: because of situations like PD scenario (dictation) needs PDBI, PDSR and PDDR license features then 
        // when checking the existense of update licenses, it should check for each of those: PDBIUPDATE, PDSRUPDATE 
        // and PDDRUPDATE licenses. At this point we could just check for the base product name of 
        // the revaluated product (e.g. PD instead of PDSRUPDATE). To be able to differenciate between
        // PD+SR and PD products, the names of the update product names are to be used. 
        // This dictionary contains the corresponding products for each of the supported versions.
        // value: corresponding update product names for the given base product name
        private Dictionary<ProductName, ProductName> _updateProductRelations;


        /// <summary>
        /// The order matters: GetVersionNumbers copies the keys of both dictionaries, so it must
        /// run after GetProducts has created them.
        /// </summary>
        public ExistingVersionsOfProducts()
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "ExistingVersionsOfProducts");
            GetProducts();
            GetVersionNumbers();
            InitializeUpdateProductRelations();
        }

        public List<LicenseVersion> OldVersionNumbers => _oldVersionNumbers;

        /// <summary>
        /// The property returns the stored list itself, so a caller that changes it also changes
        /// what IsLicenseVersionSupported accepts.
        /// </summary>
        public List<LicenseVersion> ExistingVersionNumbers => _existingVersionNumbers;

        public Dictionary<ProductName, ProductName> UpdateProductRelations => _updateProductRelations;

        /// <summary>
        /// Each access resolves the instance through ObjectFactory; this class keeps no cached copy
        /// of its own.
        /// </summary>
        public static ExistingVersionsOfProducts I => ObjectFactory.GetInstance<ExistingVersionsOfProducts>();

        /// <summary>
        /// This method provide the enumaration of currently supported products for all the supported versions. 
        /// The updates has to be checked separatedly.
        /// </summary>
        private void GetProducts()
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "GetProducts");
            _oldProducts = new Dictionary<LicenseVersion, List<ProductInfo>>();
            // Only the 7.2 list contains SDBI; for 7.0 and 8.0, SDBI sits in the existing table
            // instead. The combined CO products list both the BI and the SR feature.
            List<ProductInfo> oldProductList = new List<ProductInfo>
            {
                new ProductInfo(Version72, ProductName.SDBI, new[] { FeatureName.SDBI }),
                new ProductInfo(Version72, ProductName.STBI, new[] { FeatureName.STBI }),
                new ProductInfo(Version72, ProductName.PDBI, new[] { FeatureName.PDBI }),
                new ProductInfo(Version72, ProductName.PTBI, new[] { FeatureName.PTBI }),
                new ProductInfo(Version72, ProductName.PDSR, new[] { FeatureName.PDSR }),
                new ProductInfo(Version72, ProductName.PTSR, new[] { FeatureName.PTSR }),
                new ProductInfo(Version72, ProductName.PDCO, new[] { FeatureName.PDBI, FeatureName.PDSR }),
                new ProductInfo(Version72, ProductName.PTCO, new[] { FeatureName.PTBI, FeatureName.PTSR })
            };
            _oldProducts.Add(Version72, oldProductList);

            oldProductList = new List<ProductInfo>
            {
                new ProductInfo(Version70, ProductName.STBI, new[] { FeatureName.STBI }),
                new ProductInfo(Version70, ProductName.PDBI, new[] { FeatureName.PDBI }),
                new ProductInfo(Version70, ProductName.PTBI, new[] { FeatureName.PTBI }),
                new ProductInfo(Version70, ProductName.PDSR, new[] { FeatureName.PDSR }),
                new ProductInfo(Version70, ProductName.PTSR, new[] { FeatureName.PTSR }),
                new ProductInfo(Version70, ProductName.PDCO, new[] { FeatureName.PDBI, FeatureName.PDSR }),
                new ProductInfo(Version70, ProductName.PTCO, new[] { FeatureName.PTBI, FeatureName.PTSR })
            };
            _oldProducts.Add(Version70, oldProductList);

            oldProductList = new List<ProductInfo>
            {
                new ProductInfo(Version80, ProductName.STBI, new[] { FeatureName.STBI }),
                new ProductInfo(Version80, ProductName.PDBI, new[] { FeatureName.PDBI }),
                new ProductInfo(Version80, ProductName.PTBI, new[] { FeatureName.PTBI }),
                new ProductInfo(Version80, ProductName.PDSR, new[] { FeatureName.PDSR }),
                new ProductInfo(Version80, ProductName.PTSR, new[] { FeatureName.PTSR }),
                new ProductInfo(Version80, ProductName.PDCO, new[] { FeatureName.PDBI, FeatureName.PDSR }),
                new ProductInfo(Version80, ProductName.PTCO, new[] { FeatureName.PTBI, FeatureName.PTSR })
            };
            _oldProducts.Add(Version80, oldProductList);

            // Version 10.0 has no standalone PDBI, PTBI, PDSR or PTSR entries, so those features
            // appear only through the combined CO and DR products.
            _existingProducts = new Dictionary<LicenseVersion, List<ProductInfo>>();
            List<ProductInfo> existingProductList = new List<ProductInfo>
            {
                new ProductInfo(Version70, ProductName.SDBI, new[] { FeatureName.SDBI })
            };
            _existingProducts.Add(Version70, existingProductList);

            existingProductList = new List<ProductInfo>
            {
                new ProductInfo(Version80, ProductName.SDBI, new[] { FeatureName.SDBI })
            };
            _existingProducts.Add(Version80, existingProductList);

            existingProductList = new List<ProductInfo>
            {
                new ProductInfo(Version100, ProductName.SDBI, new[] { FeatureName.SDBI }),
                new ProductInfo(Version100, ProductName.STBI, new[] { FeatureName.STBI }),
                new ProductInfo(Version100, ProductName.PDCO, new[] {FeatureName.PDBI, FeatureName.PDSR}),
                new ProductInfo(Version100, ProductName.PTCO, new[] {FeatureName.PTBI, FeatureName.PTSR}),
                new ProductInfo(Version100, ProductName.PDDR, new[] {FeatureName.PDBI, FeatureName.PDSR,FeatureName.PDDR}),
                new ProductInfo(Version100, ProductName.PTDR, new[] {FeatureName.PTBI, FeatureName.PTSR,FeatureName.PTDR})
            };
            _existingProducts.Add(Version100, existingProductList);

        }

        /// <summary>
        /// This method provides the enumeration of currently supported version numbers.
        /// </summary>
        private void GetVersionNumbers()
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "GetVersionNumbers");
            // The keys are copied into new lists, so later changes to the lists do not touch the
            // dictionaries.
            _oldVersionNumbers = new List<LicenseVersion>(_oldProducts.Keys);
            _existingVersionNumbers = new List<LicenseVersion>(_existingProducts.Keys);
        }

        private void InitializeUpdateProductRelations()
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "InitializeUpdateProductRelations");

            // Only these four base products have an update counterpart, for example PDCO maps to
            // PDUS. Indexing with any other name, such as PDSR, PDDR, SDBI or STBI, throws
            // KeyNotFoundException.
            _updateProductRelations =
                new Dictionary<ProductName, ProductName>
                {
                    { ProductName.PDBI, ProductName.PDUB },
                    { ProductName.PDCO, ProductName.PDUS },
                    { ProductName.PTBI, ProductName.PTUB },
                    { ProductName.PTCO, ProductName.PTUS }
                };
        }

        /// <summary>
        /// For PD and PT the combined CO product is returned, not the BI product. An unknown
        /// version throws KeyNotFoundException from the indexer. A product missing from that
        /// version gives null: PD with 7.0 returns null, because 7.0 holds only SDBI.
        /// </summary>
        internal virtual ProductInfo GetBaseProduct(ProductType productType, LicenseVersion productVersion)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetBaseProduct));
            switch (productType)
            {
                case ProductType.PD: return _existingProducts[productVersion].Find(x => x.Name == ProductName.PDCO);
                case ProductType.PT: return _existingProducts[productVersion].Find(x => x.Name == ProductName.PTCO);
                case ProductType.SD: return _existingProducts[productVersion].Find(x => x.Name == ProductName.SDBI);
                case ProductType.ST: return _existingProducts[productVersion].Find(x => x.Name == ProductName.STBI);
                default: return null;

            }
        }

        /// <summary>
        /// Find returns the first match in list order. For PD with 10.0, PDCO comes before PDDR, so
        /// PDCO is returned. Versions 7.0 and 8.0 hold no SR-capable product, so they give null.
        /// </summary>
        internal virtual ProductInfo GetSRProduct(
                ProductType productType,
                LicenseVersion productVersion)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetSRProduct));
            switch (productType)
            {
                case ProductType.PD:
                    return _existingProducts[productVersion]
                            .Find(x => x.Name == ProductName.PDSR || x.Name == ProductName.PDCO || x.Name == ProductName.PDDR);
                case ProductType.PT:
                    return _existingProducts[productVersion]
                            .Find(x => x.Name == ProductName.PTSR || x.Name == ProductName.PTCO || x.Name == ProductName.PTDR);
                default: return null;
            }
        }

        /// <summary>
        /// 1. one ProductKey can be matched to multiple products e. g. 08ED0-PDBI-0005-ZZ-999 can be matched to the base dictation product 
        /// and also to the update product; 2. verification of the ProductKeyString itself has to be evaluated first; this is the main difference
        /// from the ProductInfo.IsValidForProduct which assumes a valid key string at the beginning
        /// </summary>
        /// <param name="productKeyString"></param>
        /// <returns></returns>
        internal virtual ProductInfo GetSupportedProductByKey(string productKeyString)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetSupportedProductByKey), "{0}", productKeyString);
            ProductKey productKey = ObjectFactory.GetInstance<ProductKey>(false, productKeyString);

            LicenseVersion version = productKey.Version;
            // A null or unsupported version returns null here, before the indexer below could
            // throw for a missing key.
            if (!IsLicenseVersionSupported(version))
            {
                return null;
            }

            // If the key validates for more than one product of this version, the one listed
            // earlier in the table is returned.
            foreach (ProductInfo existingProduct in _existingProducts[version])
            {
                if (productKey.IsValidForProduct(existingProduct.Name) == ProductKeyValidationResult.Valid)
                {
                    // The key is assigned to the ProductInfo stored in the table, not to a copy.
                    // It therefore stays visible to every later lookup that returns this product,
                    // until the next match overwrites it.
                    existingProduct.ProductKey = productKey;
                    return existingProduct;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetBaseProduct, an unknown product type throws ArgumentException here instead of
        /// returning null.
        /// </summary>
        internal virtual FeatureName GetBaseFeatureNameForProductType(ProductType productType)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetBaseFeatureNameForProductType));
            switch (productType)
            {
                case ProductType.PD: return FeatureName.PDBI;
                case ProductType.PT: return FeatureName.PTBI;
                case ProductType.SD: return FeatureName.SDBI;
                case ProductType.ST: return FeatureName.STBI;
                default: throw new System.ArgumentException($"Invalid product type: {productType}");
            }
        }

        /// <summary>
        /// Only PD and PT have an SR feature. SD, ST and any other type throw ArgumentException.
        /// </summary>
        internal virtual FeatureName GetSRFeatureNameForProductType(ProductType productType)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetSRFeatureNameForProductType));
            switch (productType)
            {
                case ProductType.PD: return FeatureName.PDSR;
                case ProductType.PT: return FeatureName.PTSR;
                default: throw new System.ArgumentException($"Invalid product type: {productType}");
            }
        }

        /// <summary>
        /// Same pattern as the SR variant: only PD and PT have a DR feature, and every other type
        /// throws.
        /// </summary>
        internal virtual FeatureName GetDragonSDKFeatureNameForProductType(ProductType productType)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetDragonSDKFeatureNameForProductType));
            switch (productType)
            {
                case ProductType.PD: return FeatureName.PDDR;
                case ProductType.PT: return FeatureName.PTDR;
                default: throw new System.ArgumentException($"Invalid product type: {productType}");
            }
        }

        internal virtual ProductInfo[] GetProductsByFeature(FeatureName feature, LicenseVersion version)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(GetProductsByFeature));
            List<ProductInfo> result = new List<ProductInfo>();

            // The ContainsKey check means an unknown version yields an empty array instead of an
            // exception. For example, PDSR with 10.0 yields PDCO and PDDR, while PDSR with 7.0
            // yields an empty array.
            if (_existingProducts.ContainsKey(version))
            {
                foreach (ProductInfo product in _existingProducts[version])
                {
                    foreach (FeatureName productFeature in product.Features)
                    {
                        if (feature == productFeature)
                        {
                            result.Add(product);
                            // The break stops scanning this product's features once it has been
                            // added, so a product is added at most once.
                            break;
                        }
                    }
                }
            }

            return result.ToArray();
        }

        internal virtual bool IsLicenseVersionSupported(LicenseVersion version)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", nameof(IsLicenseVersionSupported));
            // The null check short-circuits, so Contains is never called with a null version.
            return (version != null) && _existingVersionNumbers.Contains(version);
        }

        internal virtual ProductInfo GetProductByVersionAndName(LicenseVersion version, ProductName productName)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "GetProductByTypeAndVersion");

            // The indexer throws KeyNotFoundException for a version absent from the existing
            // table, so callers need a version that IsLicenseVersionSupported accepts. A name not
            // listed under that version gives null.
            return _existingProducts[version].Find(product => product.Name == productName);
        }

        internal virtual bool IsSupportedBaseProduct(ProductInfo product)
        {
            Trace.LogEnter($"ExistingVersionsOfProducts", "IsSupportedBaseProduct");
            // The product is compared with what GetBaseProduct returns, which is the instance
            // stored in the table, using ProductInfo's == operator. For 10.0, PDDR is not a base
            // product even though it includes PDBI, because the base for PD is PDCO. A null
            // product throws, and so does a product whose version is not in the existing table.
            return product == GetBaseProduct(product.ProductType, product.LicenseVersion);
        }
    }
}
