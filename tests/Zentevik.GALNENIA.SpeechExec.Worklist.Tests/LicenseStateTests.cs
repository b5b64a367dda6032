/*
 * Drives the licence controller against licences served by FakeStorage and checks product state,
 * the product lookup from the registry, the licence info window's view model and feature checkout.
 * Each test first arranges storage or registry values through the base class helpers, then calls
 * NewLicController.I or a view model, and then asserts on the ProductInfo it passed in or got
 * back. ProDictate fetches the catalogue's PDCO product for Version100, and ProDictateLines holds
 * the feature lines the tests treat as that product's complete licence.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The licence state of a product from its licence record, products from the registry, the
    /// licence info window and the feature checkout.
    /// </summary>
    public class LicenseStateTests : WorklistTestBase
    {
        /// <summary>
        /// Two feature lines separated by a line break, PDBI and PDSR at 10.0. The second theory
        /// shows that dropping PDSR, lowering the version or renaming a feature leaves the product
        /// NonExisting.
        /// </summary>
        private const string ProDictateLines = "INCREMENT PDBI pspd 10.0\nINCREMENT PDSR pspd 10.0";

        /// <summary>
        /// Tests keep the returned object in a local because UpdateProducts writes its results onto
        /// that instance, and the assertions read them back from it.
        /// </summary>
        private static ProductInfo ProDictate()
        {
            return ExistingVersionsOfProducts.I.GetProductByVersionAndName(ExistingVersionsOfProducts.Version100, ProductName.PDCO);
        }

        /// <summary>
        /// Per the rows, a ShortCode licence or a publisher activation without expiry reads
        /// Activated. A publisher activation with a future date reads Demo, a trial with a future
        /// date reads Trial, and any past date reads Expired. Losing full trust turns even a
        /// ShortCode licence into Expired.
        /// </summary>
        [Theory]
        [InlineData("ShortCode", 0, true, "Activated")]
        [InlineData("PublisherActivation", int.MaxValue, true, "Activated")]
        [InlineData("PublisherActivation", 30, true, "Demo")]
        [InlineData("PublisherActivation", -2, true, "Expired")]
        [InlineData("Trial", 10, true, "Trial")]
        [InlineData("Trial", -1, true, "Expired")]
        [InlineData("ShortCode", 0, false, "Expired")]
        public void UpdateProducts_StateFromFulfilmentExpiryAndTrust(string type, int days, bool trusted, string expected)
        {
            // int.MaxValue marks "no expiry" and maps to DateTime.MaxValue, because adding
            // int.MaxValue days to today would throw ArgumentOutOfRangeException. Other values
            // count days from today's midnight, so 30 is thirty days ahead and -2 is two days
            // past.
            DateTime expiry = days == int.MaxValue ? DateTime.MaxValue : DateTime.Now.Date.AddDays(days);
            // The type string is parsed by name into FulfillmentTypes, so a misspelt row fails in
            // Enum.Parse rather than in the assertion. Untrusted rows get TrustFlags.TrustHost
            // instead of FullyTrusted.
            UseStorage(new FakeSpec(ProDictateLines, (FulfillmentTypes)Enum.Parse(typeof(FulfillmentTypes), type), expiry,
                trusted ? TrustFlags.FullyTrusted : TrustFlags.TrustHost));
            var product = ProDictate();

            NewLicController.I.UpdateProducts(new[] { product });

            Assert.Equal(expected, product.State.ToString());
            // Trust also drives IsTimeTampered: each partially trusted row must report tampering,
            // and each fully trusted row must not.
            Assert.Equal(!trusted, product.IsTimeTampered);
        }

        [Theory]
        [InlineData("INCREMENT PDBI pspd 10.0")]
        [InlineData("INCREMENT PDBI pspd 8.0\nINCREMENT PDSR pspd 8.0")]
        [InlineData("INCREMENT PDBI pspd 10.0\nINCREMENT XXSR pspd 10.0")]
        public void UpdateProducts_LicenceOfOtherFeaturesLeavesProductNonExisting(string lines)
        {
            UseStorage(new FakeSpec(lines, FulfillmentTypes.ShortCode, DateTime.MaxValue));
            var product = ProDictate();

            NewLicController.I.UpdateProducts(new[] { product });

            Assert.Equal(LicenseState.NonExisting, product.State);
            // The same lines, checked directly on a specification against the product's features
            // and licence version, must throw IncorrectFeaturesInProductException. A new FakeSpec
            // is built because this check runs outside storage.
            Assert.Throws<IncorrectFeaturesInProductException>(() =>
                new FakeSpec(lines, FulfillmentTypes.ShortCode, DateTime.MaxValue).CheckForExactMatchingFeatures(product.Features, product.LicenseVersion));
        }

        [Fact]
        public void State_TrialInstalledWithCommonDemoKeyReadsNonExisting()
        {
            // A Trial fulfilment five days ahead gives a product that first reads Trial.
            UseStorage(new FakeSpec(ProDictateLines, FulfillmentTypes.Trial, DateTime.Now.Date.AddDays(5)));
            var product = ProDictate();
            NewLicController.I.UpdateProducts(new[] { product });
            Assert.Equal(LicenseState.Trial, product.State);

            // State changes after setting the common demo key, with no second UpdateProducts call,
            // so State depends on the key currently set.
            product.ProductKey = new ProductKey(ProDictateDemoKey);

            Assert.Equal(LicenseState.NonExisting, product.State);
        }

        /// <summary>
        /// Rows: no key at all, the PD demo key with its last character changed, and a PT key
        /// stored under the PD type.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG-6C")]
        [InlineData("PTCO-100-D7HB-55FA-9LKM-32BS-DP")]
        public void ProductFromRegistry_InvalidOrOtherTypeKeyThrows(string key)
        {
            // The null row leaves the registry value absent and accepts any exception. Only rows
            // with a key check for InvalidProductKeyException carrying the startup message.
            if (key != null)
                SetRegistryKey(ProductType.PD, "PD", key);

            var ex = Assert.ThrowsAny<Exception>(() => NewLicController.I.GetProductWithBaseFeatureByRegistryProductKey(ProductType.PD));

            if (key != null)
                Assert.Equal(Strings.ErrorInvalidKeyFoundAtStartup, Assert.IsType<InvalidProductKeyException>(ex).LocalizedMessage);
        }

        [Fact]
        public void LicenseInfoWindow_ListsProductsOfTypeWithTheirState()
        {
            // The demo key in the registry plus a publisher activation twenty days ahead is the
            // combination expected to read Demo.
            SetRegistryKey(ProductType.PD, "PD", ProDictateDemoKey);
            UseStorage(new FakeSpec(ProDictateLines, FulfillmentTypes.PublisherActivation, DateTime.Now.Date.AddDays(20)));

            // LicensedProducts is read straight after the initializer sets SelectedProductType, so
            // the list must be filled without any further call.
            var vm = new LicInfoWindowVM { SelectedProductType = ProductType.PD };

            var product = Assert.Single(vm.LicensedProducts);
            Assert.Equal(ProductName.PDCO, product.Name);
            Assert.Equal(LicenseState.Demo, product.State);
            // A Demo product can be activated but not revoked. The failed pending short-code check
            // is recorded in its Errors rather than thrown.
            Assert.True(vm.ActivateCommand.CanExecute(product));
            Assert.False(vm.RevokeCommand.CanExecute(product));
            Assert.Contains(LicenseError.CheckPendingShortCodeFailed, product.Errors.Values);
        }

        /// <summary>
        /// Only the integer 1 allows auto-activation; RegistryKey.SetValue stores an int as a
        /// DWORD. The value 0, the string "1" and a missing value all refuse.
        /// </summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        [InlineData("1", false)]
        [InlineData(null, false)]
        public void AutoActivation_OnlyDwordOneAllowsIt(object value, bool allowed)
        {
            // The demo key is written first, so the PD subkey already exists and CreateSubKey
            // opens it to add the flag next to the key.
            SetRegistryKey(ProductType.PD, "PD", ProDictateDemoKey);
            if (value != null)
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(RegistryRoot + @"\PD"))
                    key.SetValue("AutoActivate", value);
            }

            Assert.Equal(allowed, NewLic.NewLic.RegistryManagement.NewLicRegistryManager.I.IsAutoActivationAllowed(ProductType.PD));
            // Reading the flag must leave the base activation key of the same type readable and
            // unchanged.
            Assert.Equal(ProDictateDemoKey, NewLic.NewLic.RegistryManagement.NewLicRegistryManager.I.GetProductSpecificBaseActivationKey(ProductType.PD));
        }

        [Fact]
        public void CheckOutFeatures_StandInHasNoFeature()
        {
            // Neither checkout finds a feature: not the base one for PD at Version100, and not the
            // recognition one for PT.
            var baseEx = Assert.Throws<FlexNetFeatureMissingException>(() =>
                NewLicController.I.CheckOutBaseFeature(ProductType.PD, ExistingVersionsOfProducts.Version100));
            var srEx = Assert.Throws<FlexNetFeatureMissingException>(() => NewLicController.I.CheckOutSRFeature(ProductType.PT));

            Assert.False(string.IsNullOrEmpty(baseEx.LocalizedMessage));
            // The recognition failure names the missing PT feature in its message, and the base
            // failure carries a non-empty localized text.
            Assert.Contains("PTSR", srEx.Message);
        }
    }
}
