/*
 * Tests the licence view models and NewLicController against objects registered in ObjectFactory,
 * checking which error text, dialog and result each path ends on. UseStandInLibrary registers an
 * ActivationPerformer and a TrustedStorageAccessor over a new CommonLibrary. RemainingActivations
 * registers a FixedEntitlement, which fixes the remaining-activation count per test. Both are
 * called before the view model under test is built. Dialogs.Shown lists the dialogs opened during
 * a test, and Worker holds what elevated calls received and the exit code they return.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Activation, offline activation, key change, return of a licence and the startup activation:
    /// each runs into the licensing stand-in's refusal (over a library whose handle the stand-in
    /// never opened) with the code's own error text.
    /// </summary>
    public class ActivationTests : WorklistTestBase
    {
        /// <summary>
        /// Looks up the catalogue entry for Version100 and ProductName.PDCO; every test that needs
        /// a product takes it from here.
        /// </summary>
        private static ProductInfo ProDictate()
        {
            return ExistingVersionsOfProducts.I.GetProductByVersionAndName(ExistingVersionsOfProducts.Version100, ProductName.PDCO);
        }

        /// <summary>
        /// Each of the two registered objects gets its own new CommonLibrary instance rather than a
        /// shared one.
        /// </summary>
        private static void UseStandInLibrary()
        {
            ObjectFactory.RegisterInstance(new ActivationPerformer(new CommonLibrary()));
            ObjectFactory.RegisterInstance<TrustedStorageAccessor>(new TrustedStorageAccessor(new CommonLibrary()));
        }

        /// <summary>
        /// Registered under the EntitlementServiceConnector base type, so that is the type the
        /// count is asked for under.
        /// </summary>
        private static void RemainingActivations(int remaining)
        {
            ObjectFactory.RegisterInstance<EntitlementServiceConnector>(new FixedEntitlement(remaining));
        }

        [Fact]
        public void Activate_DemoKeyRunsIntoStandInRefusal()
        {
            UseStandInLibrary();
            RemainingActivations(5);
            var vm = new LicenseActivationVM(ProDictate(), new CustomerInfo()) { ProductKeyText = ProDictateDemoKey };

            // With 5 activations left, no warning comes first, so the single dialog expected is
            // the ProgressVM. It ends failed, with the online configuration error and a retry
            // offered, and Result stays null.
            vm.ActivateCommand.Execute(null);

            Assert.True(vm.Progress.IsFailed);
            Assert.Equal(Strings.FlexNetOnlineConfugurationFailed, vm.Progress.ResultMessage);
            Assert.True(vm.Progress.IsRetryVisible);
            Assert.IsType<ProgressVM>(Dialogs.Shown.Single());
            Assert.Null(vm.Result);
        }

        [Theory]
        [InlineData("PDCO-100-D4FG-26V5-8NWQ-2DFG-6C")]
        [InlineData("PTCO-100-D7HB-55FA-9LKM-32BS-DP")]
        [InlineData("")]
        public void Activate_MalformedOrOtherProductsKeyShowsErrorOnly(string key)
        {
            // No library or entitlement is registered here. Both commands are expected to stop at
            // key validation for each key, leaving the incorrect-key error and opening no dialog.
            var vm = new LicenseActivationVM(ProDictate(), new CustomerInfo()) { ProductKeyText = key };

            vm.ActivateCommand.Execute(null);
            vm.OfflineActivationCommand.Execute(null);

            Assert.Equal(Strings.ErrorIncorrectProductKeyForActivation, vm.ErrorText);
            Assert.Empty(Dialogs.Shown);
        }

        [Theory]
        [InlineData(0, typeof(WarningNoRemainingActivationsVM), false)]
        [InlineData(1, typeof(WarningOneRemainingActivationVM), true)]
        public void Activate_WarnsForOneOrNoRemainingActivations(int remaining, Type warning, bool activationRuns)
        {
            UseStandInLibrary();
            RemainingActivations(remaining);
            var vm = new LicenseActivationVM(ProDictate(), new CustomerInfo()) { ProductKeyText = ProDictateDemoKey };

            // With 0 left, the no-remaining warning comes first and Progress stays null, so
            // activation never starts. With 1, the one-remaining warning comes first and Progress
            // is set afterward.
            vm.ActivateCommand.Execute(null);

            Assert.IsType(warning, Dialogs.Shown.First());
            Assert.Equal(activationRuns, vm.Progress != null);
        }

        [Fact]
        public void OfflineActivation_ShortCodeRefusedByStandIn()
        {
            UseStandInLibrary();
            var vm = new LicenseActivationVM(ProDictate(), new CustomerInfo()) { ProductKeyText = ProDictateDemoKey };

            // The offline path reports the library's not-initialized error through ErrorText
            // instead of a dialog.
            vm.OfflineActivationCommand.Execute(null);

            Assert.Equal(NewLic.Resources.FlexNetErrorStrings.FlexNetErrorsNotInitialized, vm.ErrorText);
            Assert.Empty(Dialogs.Shown);
        }

        [Fact]
        public void ResponseCode_RefusedByStandIn()
        {
            UseStandInLibrary();
            var vm = new ResponseCodeInputVM(ProDictate());
            // ApplyCommand cannot run before ResponseCode is set. Once it is set, the command runs
            // and fails with the same not-initialized error.
            Assert.False(vm.ApplyCommand.CanExecute(null));

            vm.ResponseCode = "ABCD-1234";
            vm.ApplyCommand.Execute(null);

            Assert.Equal(NewLic.Resources.FlexNetErrorStrings.FlexNetErrorsNotInitialized, vm.ErrorText);
            Assert.Null(vm.Result);
        }

        [Theory]
        [InlineData("PTCO-100-D7HB-55FA-9LKM-32BS-DP", 0, "ErrorIncorrectProductKeyForActivation", 0)]
        [InlineData(ProDictateDemoKey, 1, "ErrorProductKeyNotSaved", 1)]
        [InlineData(ProDictateDemoKey, 0, null, 1)]
        public void ChangeProductKey_ValidatedThenWrittenElevated(string key, int exitCode, string error, int elevatedCalls)
        {
            // The rows trace three outcomes. A key refused by validation makes no elevated call. A
            // valid key with exit code 1 gives ErrorProductKeyNotSaved after one call. Exit code 0
            // leaves ErrorText null and Result true.
            Worker.ElevatedExitCode = exitCode;
            var vm = new ProductKeyModifierVM(ProductType.PD) { NewProductKey = key };

            vm.SaveCommand.Execute(null);

            Assert.Equal(error == null ? null : Strings.ResourceManager.GetString(error), vm.ErrorText);
            Assert.Equal(elevatedCalls, Worker.ElevatedArguments.Count);
            Assert.Equal(error == null ? true : (bool?)null, vm.Result);
            // The product type and the key are each passed quoted, in that order.
            if (elevatedCalls > 0)
                Assert.Contains("\"PD\" \"" + key + "\"", Worker.ElevatedArguments[0]);
        }

        [Fact]
        public void Revoke_LicenceLoadRefusedByStandIn()
        {
            UseStandInLibrary();
            var progress = new ProgressVM();

            // The failure is asserted straight after the call, so in this setup it has already
            // been reported on the given ProgressVM by the time the call returns.
            NewLicController.I.RevokeInBackground(ProDictate(), progress);

            Assert.True(progress.IsFailed);
            Assert.Equal(Strings.ErrorCouldNotRetrieveLicenseInfo, progress.ResultMessage);
        }

        [Theory]
        [InlineData("Trial", 10, true)]
        [InlineData("Trial", -1, false)]
        [InlineData("PublisherActivation", 10, false)]
        public void StartupActivation_TrialGoesOnOtherwiseActivateOrQuit(string type, int days, bool mayGoOn)
        {
            // The spec pairs the parsed fulfilment type with a date days from today. A Trial at
            // +10 may continue. A Trial at -1, or a PublisherActivation at +10, may not.
            UseStorage(new FakeSpec("INCREMENT PDBI pspd 10.0\nINCREMENT PDSR pspd 10.0",
                (FulfillmentTypes)Enum.Parse(typeof(FulfillmentTypes), type), DateTime.Now.Date.AddDays(days)));
            var product = ProDictate();
            // The product is updated from that storage before StartupActivationVM reads it.
            NewLicController.I.UpdateProduct(product);
            var vm = new StartupActivationVM(product, null);

            Assert.Equal(mayGoOn, vm.ContinueTrialCommand.CanExecute(null));
            // Activate opens the activation dialog but leaves Result null; only QuitCommand sets
            // it, to false.
            vm.ActivateCommand.Execute(null);
            Assert.IsType<LicenseActivationVM>(Dialogs.Shown.Single());
            Assert.Null(vm.Result);
            vm.QuitCommand.Execute(null);
            Assert.False(vm.Result);
        }

        /// <summary>
        /// Returns the count it was built with for every key, without calling the base
        /// implementation.
        /// </summary>
        private class FixedEntitlement : EntitlementServiceConnector
        {
            private readonly int _remaining;

            public FixedEntitlement(int remaining)
            {
                _remaining = remaining;
            }

            public override int QueryActivatableItems(ProductKey productKey) => _remaining;
        }
    }
}
