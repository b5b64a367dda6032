/*
 * Checks how the client state controller combines the connection manager's offline flag with the
 * loaded settings into one aggregated state. It also checks that its event fires only when that
 * state actually changes.
 */
using System.Collections.Generic;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Controllers;
using Zentevik.GALNENIA.SpeechExec.Core;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    public class ClientStateTests
    {
        [Fact]
        public void StateFollowsConnectionAndSettingsAndIsReportedOnChangeOnly()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            var connection = new ConnectionManager();
            var settings = new WebDriveSettingsController();
            var controller = new ClientStateController();
            var reported = new List<AggregatedClientState>();
            controller.AggregatedClientStateChanged += e => reported.Add(e.ClientState);

            controller.Initialize(connection, settings);
            // Before any settings are loaded, the state is Unknown.
            Assert.Equal(AggregatedClientState.Unknown, controller.ClientState);

            settings.LoadSettings(Fixture.Settings());
            connection.IsOffline = true;
            connection.IsOffline = false;
            // Hiding the archive folder leaves the state at FullFunctionality, so nothing is
            // reported; the expected list has no entry for it.
            settings.SetSELiveFolderVisibility(WebDriveFolderTypes.Archive, false);
            var azure = new FakeAzureController();
            // Deleting the settings uses the AzureController from the object factory, so it is
            // registered only around that call, and finally removes it even if the call throws.
            ObjectFactory.RegisterInstance<AzureController>(azure);
            try
            {
                settings.DeleteNonProxySettings();
            }
            finally
            {
                ObjectFactory.UnregisterInstance<AzureController>(azure);
            }

            // Trace: loading gives FullFunctionality, going offline gives ConnectionProblem, going
            // online again gives FullFunctionality, and deleting the settings gives
            // NoConnectionAvailable.
            Assert.Equal(new[] { AggregatedClientState.FullFunctionality, AggregatedClientState.ConnectionProblem, AggregatedClientState.FullFunctionality,
                AggregatedClientState.NoConnectionAvailable }, reported.ToArray());
        }

        [Theory]
        [InlineData(true, true, false, AggregatedClientState.FullFunctionality)]
        [InlineData(true, false, false, AggregatedClientState.ConnectionAvailable)]
        [InlineData(true, true, true, AggregatedClientState.ConnectionProblem)]
        [InlineData(false, true, false, AggregatedClientState.NoConnectionAvailable)]
        public void StateOfSettingsAndConnection(bool useWebDrive, bool withFolders, bool offline, AggregatedClientState expected)
        {
            // A new, empty set has no folders, which turns FullFunctionality into
            // ConnectionAvailable when online.
            var ds = withFolders ? Fixture.Settings() : new DSAPPSETTINGS();
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseWebDrive, useWebDrive);
            var settings = new WebDriveSettingsController();
            settings.LoadSettings(ds);
            var connection = new ConnectionManager { IsOffline = offline };
            var controller = new ClientStateController();

            controller.Initialize(connection, settings);

            Assert.Equal(expected, controller.ClientState);
        }
    }
}
