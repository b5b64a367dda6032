/*
 * Checks which edits between two settings sets the settings comparer reports, and how the
 * changed-event arguments derive their flags. Each comparison case starts from the fixture's
 * settings plus one local folder. It copies them, changes one thing (the pending-folder case
 * changes both sets), and then asks Initialize and Compare whether anything that matters changed.
 */
using System;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    public class ChangeDetectionTests
    {
        public ChangeDetectionTests()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
        }

        [Theory]
        [InlineData("nothing", false)]
        [InlineData("folder hidden", true)]
        [InlineData("folder type", true)]
        [InlineData("folder added", true)]
        [InlineData("pending folder", true)]
        [InlineData("other setting value", false)]
        [InlineData("local folder name", true)]
        public void ComparerReportsTheChangesThatMatter(string change, bool changed)
        {
            var oldSettings = Fixture.Settings();
            // Added before the copy, so both sets hold the local folder "LOCAL" and only the
            // "local folder name" case makes them differ.
            oldSettings.FOLDERS.AddFOLDERSRow("", "LOCAL", "Todo", "To do", true, false, false);
            // DataSet.Copy copies structure and data, so edits to newSettings leave oldSettings as
            // it was.
            var newSettings = (DSAPPSETTINGS)oldSettings.Copy();
            var folder = newSettings.LIVEFOLDERS.FindBySubscriptionIDFolderID(7, Fixture.Archive);
            switch (change)
            {
                case "folder hidden": folder.IsVisible = false; break;
                case "folder type": folder.FolderTypeForCurrentUser = (int)WebDriveFolderTypes.Finished; break;
                case "folder added": newSettings.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General)); break;
                // Both sets have a pending folder for subscription 7, so the reported change is
                // the value going from the archive folder to the shared one.
                case "pending folder":
                    oldSettings.APPSETTINGS.SetSettingDictionary(WebDriveSettingIds.TranscribePendingFolder, 7, Fixture.Archive);
                    newSettings.APPSETTINGS.SetSettingDictionary(WebDriveSettingIds.TranscribePendingFolder, 7, Fixture.Shared);
                    break;
                // A different subscription ID alone does not count as a change.
                case "other setting value": newSettings.APPSETTINGS.SetSettingValue(WebDriveSettingIds.SubscriptionId, 8); break;
                case "local folder name": newSettings.FOLDERS.FindByID("LOCAL").FriendlyName = "Mine"; break;
            }
            var comparer = new SELiveClientSettingsChangeComparer();
            comparer.Initialize(oldSettings, newSettings);

            Assert.Equal(changed, comparer.Compare().Changed);
        }

        [Fact]
        public void OneMissingSettingsSetIsACompleteChange()
        {
            var comparer = new SELiveClientSettingsChangeComparer();
            // A null old set is not an error; the whole set counts as changed.
            comparer.Initialize(null, Fixture.Settings());

            Assert.True(comparer.Compare().CompleteDatasetChanged);
        }

        [Theory]
        [InlineData(false, false, false, false)]
        [InlineData(true, false, true, false)]
        [InlineData(true, true, true, true)]
        [InlineData(false, true, false, false)]
        public void ChangedEventFlagsFollowTheSettings(bool tsInAccount, bool useTs, bool useSr, bool expectTs)
        {
            var ds = Fixture.Settings();
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.TranscriptionServiceEnabledInAccount, tsInAccount);
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseTranscriptionService, useTs);
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseVoiceRecognition, useSr);

            var args = new SELiveClientSettingsChangedEventArgs(ds);

            Assert.Equal(expectTs, args.IsTSEnabled);
            Assert.Equal(useSr, args.IsSREnabled);
            Assert.True(args.IsSELiveConfigured);
        }
    }
}
