/*
 * Drives RegisterLicenseVM through its pages and checks what it writes to the product information
 * folder. It also checks how UserDemographicsHelper and CustomerInfo read that data back, and
 * sends a registration to a RegistrationServiceStandIn on a local port. Fill sets the demographics
 * page's items by index, so the tests depend on the order of that page's properties. Each test
 * gets a fresh, uncreated product information folder from the base class, so whether the folder
 * exists shows whether anything was written.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RegistrationService;
using SpExec.Property.Interface;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.SalesForce;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels.RegisterLicensePages;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The registration wizard, the encrypted demographics file and the registration service.
    /// </summary>
    public class RegistrationTests : WorklistTestBase
    {
        /// <summary>
        /// Indexes 0 to 3 and 7 take the values under test, and the other filled indexes get fixed
        /// values, so theory rows differ only in e-mail, confirmation, names and phone. The cast to
        /// List throws if Items is another type.
        /// </summary>
        private static void Fill(UserDemographicsVM page, string email, string confirm, string first, string last, string phone)
        {
            var items = (System.Collections.Generic.List<UserProperty>)page.Items;
            items[0].Value = email;
            items[1].Value = confirm;
            items[2].Value = first;
            items[3].Value = last;
            items[7].Value = phone;
            items[4].Value = "Acme";
            items[6].Value = "Shop";
            items[9].Value = "Main St 1";
            items[10].Value = "20095";
            items[11].Value = "Hamburg";
            // The country is chosen from the enum property's value range by its value, and Single
            // throws unless exactly one entry matches.
            items[12].EnumValue = ((SpExec.Property.DataTypes.EnumPropertyDataType)items[12].PropertyDataType).ValueRange.Single(x => (string)x.Value == "DE");
        }

        [Fact]
        public void Wizard_PrivacyConsentsGateTheWayToTheDemographics()
        {
            var vm = new RegisterLicenseVM(false, false);
            vm.WhyRegister.WantToRegisterCommand.Execute(null);
            Assert.Equal(RegisterLicenseVM.PrivacyAndConsentPage, vm.CurrentPage);
            // Next stays disabled on the consent page until both the storage and support consents
            // are accepted. The advertisement consent is not needed to move on.
            Assert.False(vm.NextCommand.CanExecute(null));

            vm.PrivacyAndConsent.AcceptActivationStorage = true;
            vm.PrivacyAndConsent.AcceptSupportPurposes = true;
            vm.NextCommand.Execute(null);

            Assert.Equal(RegisterLicenseVM.UserDemographicsPage, vm.CurrentPage);
        }

        /// <summary>
        /// Rows cover a minimal address, a confirmation that differs, a one-letter first name and a
        /// missing address. Each must keep the wizard from registering.
        /// </summary>
        [Theory]
        [InlineData("a@b", "a@b", "Jo", "Miller", "12345")]
        [InlineData("ann@example.com", "ann@example.org", "Ann", "Miller", "12345")]
        [InlineData("ann@example.com", "ann@example.com", "A", "Miller", "12345")]
        [InlineData(null, null, "Ann", "Miller", "12345")]
        public void Wizard_InvalidDemographicsAreNotWritten(string email, string confirm, string first, string last, string phone)
        {
            var vm = new RegisterLicenseVM(false, true);
            Fill(vm.UserDemographics, email, confirm, first, last, phone);
            // Setting the page directly skips the consent pages, so Next runs the demographics
            // step at once.
            vm.CurrentPage = RegisterLicenseVM.UserDemographicsPage;

            vm.NextCommand.Execute(null);

            Assert.False(vm.NeedToRegister);
            // The base class never creates this folder, so its absence shows nothing was written.
            Assert.False(Directory.Exists(ProductInfoFolder));
        }

        [Fact]
        public void Wizard_ValidDemographicsWrittenEncryptedAndReadBack()
        {
            var vm = new RegisterLicenseVM(false, true);
            vm.PrivacyAndConsent.AcceptAdvertisements = true;
            Fill(vm.UserDemographics, "ann@example.com", "ann@example.com", "Ann", "Müller", "0401234");
            vm.CurrentPage = RegisterLicenseVM.UserDemographicsPage;

            vm.NextCommand.Execute(null);

            Assert.True(vm.NeedToRegister);
            Assert.True(vm.Result);
            // The file is encrypted: the plain e-mail text must not appear in it, yet the helper
            // reads every value back.
            string file = Path.Combine(ProductInfoFolder, "ProductInfo.seprodinfo.enc");
            Assert.DoesNotContain("ann@example.com", File.ReadAllText(file));
            var read = new UserDemographicsHelper().ReadUserDemographicsFile();
            Assert.Equal("Müller", read.RegInfo["LastName"]);
            Assert.True(read.AcceptAdvertisements);
            // CustomerInfo turns the stored country code into the country's full name, and
            // CreateCopyWithoutAccents replaces the umlaut in the last name with a plain letter.
            var customer = new CustomerInfo();
            customer.UpdateDataFromProductInfoFile(ProductType.PD);
            Assert.Equal("Germany", customer.Country);
            Assert.Equal("Muller", customer.CreateCopyWithoutAccents().LastName);
        }

        [Theory]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        [InlineData(true, true, true)]
        public void Wizard_SkipAsksFirstAndIsRefusedForExpiredLicence(bool expired, bool confirm, bool stillOpen)
        {
            // Every dialog returns the row's confirm value, which is the answer given to the skip
            // warning.
            Dialogs.Answer = o => confirm;
            var vm = new RegisterLicenseVM(expired, false);

            // For an expired licence Skip cannot execute, so no warning appears and the wizard
            // stays open. Otherwise one WarningSkipRegistrationVM is shown, and the wizard closes
            // (Result set) only when the warning is confirmed.
            Assert.Equal(!expired, vm.SkipCommand.CanExecute(null));
            if (!expired)
                vm.SkipCommand.Execute(null);

            Assert.Equal(stillOpen, vm.Result == null);
            Assert.Equal(expired ? 0 : 1, Dialogs.Shown.OfType<WarningSkipRegistrationVM>().Count());
        }

        [Fact]
        public void Registration_SentToRegistrationService()
        {
            // Random.Next(2000) yields 0 to 1999, so the port lies between 18000 and 19999.
            int port = 18000 + new Random().Next(2000);
            using (var service = new RegistrationServiceStandIn(port, null))
            using (var key = Registry.LocalMachine.CreateSubKey(CommonRegistrySettings.CommonSettingsKey))
            {
                // The service URL goes into the common settings key under the name
                // SalesForceCommunication defines. The finally block deletes it so later tests do
                // not reach this local service.
                key.SetValue(SalesForceCommunication.RegistrationServiceUrlValueName, service.Url);
                try
                {
                    // Switches the product type to ST for this test only; the base class
                    // constructor sets PD again before the next test.
                    WorklistProgram.SetProductType(ProductType.ST);
                    var helper = new UserDemographicsHelper();
                    // Reading before writing keeps whatever the file already holds and changes
                    // only the e-mail.
                    var info = helper.ReadUserDemographicsFile();
                    info.RegInfo["Email"] = "ann@example.com";
                    helper.WriteUserDemographicsFile(info);

                    Assert.True(new SalesForceCommunication().Send(new ProductKey(ProDictateDemoKey)));
                    Assert.True(new SalesForceCommunication().Download());
                }
                finally
                {
                    key.DeleteValue(SalesForceCommunication.RegistrationServiceUrlValueName, false);
                }

                // Exactly one registration must arrive, carrying the key, the e-mail and the
                // product element. Download must then save the service's registration XML
                // unchanged as SalesForce.xml in the product information folder.
                var sent = Assert.Single(service.Registrations);
                Assert.Contains(ProDictateDemoKey, sent);
                Assert.Contains("ann@example.com", sent);
                Assert.Contains("<Product>T</Product>", sent);
                Assert.Equal(RegistrationServiceStandIn.RegistrationXml, File.ReadAllText(Path.Combine(ProductInfoFolder, "SalesForce.xml")));
            }
        }
    }
}
