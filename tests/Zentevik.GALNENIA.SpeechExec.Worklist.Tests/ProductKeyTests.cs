/*
 * Checks product keys, the product catalogue and licence versions with no shared setup, so unlike
 * the other test classes it does not derive from WorklistTestBase. Keys are validated against a
 * product name and demo keys against a product type. Catalogue lookups are made by feature, type,
 * version and key text.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Product keys (only malformed keys and the demo keys the code holds), the product catalogue
    /// and licence versions.
    /// </summary>
    public class ProductKeyTests
    {
        /// <summary>
        /// Rows show that letter case is ignored. They expect InvalidKey for a changed last group,
        /// a missing group, an unknown prefix, a '!' character, an older version group and the
        /// empty string. A well-formed key checked against another product gives InvalidPrefix
        /// instead.
        /// </summary>
        [Theory]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG-6B", "PDCO", "Valid")]
        [InlineData("pdco-100-d4fg-26v5-8nwq-2dfg-6b", "PDCO", "Valid")]
        [InlineData("SDBI-100-DFGY-22AV-HN31-XW3J-53", "SDBI", "Valid")]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG-6C", "PDCO", "InvalidKey")]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG", "PDCO", "InvalidKey")]
        [InlineData("XXCO-100-D4FG-26V5-8NWQ-2DFG-6B", "PDCO", "InvalidKey")]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2D!G-6B", "PDCO", "InvalidKey")]
        [InlineData("PDCO-072-D4FG-26V5-8NWQ-2DFG-6B", "PDCO", "InvalidKey")]
        [InlineData("", "PDCO", "InvalidKey")]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG-6B", "PTCO", "InvalidPrefix")]
        public void IsValidForProduct_FormatVersionPrefixChecksum(string key, string product, string expected)
        {
            // The result is compared by enum name, so the data rows stay plain strings.
            var result = new ProductKey(key).IsValidForProduct((ProductName)Enum.Parse(typeof(ProductName), product));

            Assert.Equal(expected, result.ToString());
        }

        [Fact]
        public void DemoKeys_AreDemoAndCommonForTheirTypeOnly()
        {
            // A PT demo key counts as common only for its own type, and changing its first
            // character after the prefix groups drops the demo status.
            var key = new ProductKey("PTDR-100-D98A-62N3-479A-3BD2-5P");

            Assert.True(key.IsDemoProductKey);
            Assert.True(key.IsCommonDemoKeyForProductType(ProductType.PT));
            Assert.False(key.IsCommonDemoKeyForProductType(ProductType.PD));
            Assert.False(new ProductKey("PTDR-100-X98A-62N3-479A-3BD2-5P").IsDemoProductKey);
        }

        [Fact]
        public void Version_OfOldKeyIsTheCataloguesOldVersion()
        {
            // Version group 072 must map to the catalogue's own Version72 instance, hence
            // Assert.Same, and that version must not be supported.
            var key = new ProductKey("SDBI-072-AAAA-AAAA-AAAA-AAAA-AA");

            Assert.Same(ExistingVersionsOfProducts.Version72, key.Version);
            Assert.False(ExistingVersionsOfProducts.I.IsLicenseVersionSupported(key.Version));
        }

        [Fact]
        public void Catalogue_ProductsOfFeatureAndRecognitionProduct()
        {
            var catalogue = ExistingVersionsOfProducts.I;

            var withSr = catalogue.GetProductsByFeature(FeatureName.PDSR, ExistingVersionsOfProducts.Version100).Select(p => p.Name).ToArray();

            // Assert.Equal compares the arrays element by element, so the catalogue must return
            // PDCO before PDDR for the recognition feature.
            Assert.Equal(new[] { ProductName.PDCO, ProductName.PDDR }, withSr);
            Assert.Equal(ProductName.PDCO, catalogue.GetSRProduct(ProductType.PD, ExistingVersionsOfProducts.Version100).Name);
            // PD has no base product at Version70, and asking SD for its recognition feature name
            // throws ArgumentException.
            Assert.Null(catalogue.GetBaseProduct(ProductType.PD, ExistingVersionsOfProducts.Version70));
            Assert.Throws<ArgumentException>(() => catalogue.GetSRFeatureNameForProductType(ProductType.SD));
            Assert.Equal(ProductName.PTCO, catalogue.GetSupportedProductByKey("PTCO-100-D7HB-55FA-9LKM-32BS-DP").Name);
        }

        [Fact]
        public void LicenseVersion_EqualByText()
        {
            // Equality goes through the == operator, so a new LicenseVersion built from the same
            // text equals the catalogue's instance.
            Assert.True(new LicenseVersion("10.0") == ExistingVersionsOfProducts.Version100);
            Assert.False(new LicenseVersion("8.0") == ExistingVersionsOfProducts.Version100);
            Assert.Equal(ProductName.PTBI, ProductName.PTDR.GetBIProductName());
        }
    }
}
