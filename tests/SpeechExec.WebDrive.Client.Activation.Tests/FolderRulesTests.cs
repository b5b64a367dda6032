/*
 * Checks how WebDrive folder rows are keyed, named, filtered by product edition and role, and
 * merged when the same server folder is added again. Each test first sets the running product's
 * edition and role through the fixture, because friendly names, valid folder types and the type
 * stored for the current user all depend on it. The rows live in the LIVEFOLDERS table of a
 * settings dataset, which comes either from the fixture or from a new DSAPPSETTINGS.
 */
using System;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using Xunit;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    public class FolderRulesTests
    {
        [Fact]
        public void FolderKeyCarriesSubscriptionAndFolderId()
        {
            // The key joins the subscription number and the folder Guid, so subscription 12 gives
            // S12_F followed by the Guid text, and parsing that text back must recover the same
            // Guid.
            var key = new SELiveFolderKey(12, Fixture.Archive);

            Assert.Equal("S12_F" + Fixture.Archive, key.FolderKey);
            Assert.Equal(Fixture.Archive, SELiveFolderKey.GetSELiveFolderIDFromKey(key.FolderKey));
            // Parsing gives Guid.Empty instead of throwing when the part after _F is not a Guid or
            // when the key is null.
            Assert.Equal(Guid.Empty, SELiveFolderKey.GetSELiveFolderIDFromKey("S12_Fnot-a-guid"));
            Assert.Equal(Guid.Empty, SELiveFolderKey.GetSELiveFolderIDFromKey(null));
        }

        [Fact]
        public void FolderNamesShowTheTypeAndForASharedFolderItsOwner()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            var ds = Fixture.Settings();
            // The shared folder is stored with General as its type, marked as not owned by the
            // current user, with an owner text, and with Finished as the type the current user
            // sees. The lookup of the Archive row below relies on the fixture settings already
            // holding an Archive folder for subscription 7.
            ds.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General, false, "Ann", (int)WebDriveFolderTypes.Finished));
            var sharedRow = ds.LIVEFOLDERS.FindBySubscriptionIDFolderID(7, Fixture.Shared);
            var ownRow = ds.LIVEFOLDERS.FindBySubscriptionIDFolderID(7, Fixture.Archive);

            Assert.Equal(WebDriveFolderTypes.Archive.GetFolderTypeName(), ownRow.GetFriendlyName());
            // A shared folder's name shows its owner text and the type the current user sees,
            // which is Finished, not its stored General type.
            Assert.Contains("Ann", sharedRow.GetFriendlyName());
            Assert.Contains(WebDriveFolderTypes.Finished.GetFolderTypeName(), sharedRow.GetFriendlyName());
            // Building the same folder again without adding it to a table gives the same name, so
            // the name comes from the folder data alone.
            Assert.Equal(sharedRow.GetFriendlyName(), Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General, false, "Ann", (int)WebDriveFolderTypes.Finished).GetFriendlyName());
            Assert.NotNull(WebDriveFolderTypes.RecMade.GetFolderTypeName());

            var vm = FolderVM.CreateFromLIVEFOLDERSRow(sharedRow);
            Assert.Equal(sharedRow.GetFriendlyName(), vm.FriendlyName);
            // The view model's type name comes from the stored type, General, while its friendly
            // name still shows Finished.
            Assert.Equal(WebDriveFolderTypes.General.GetFolderTypeName(), vm.FolderTypeName);
        }

        [Theory]
        [InlineData(WebDriveFolderTypes.Suspended, ApplicationLevel.RemoteAuthor, Role.Author, false)]
        [InlineData(WebDriveFolderTypes.Suspended, ApplicationLevel.Premium, Role.Author, true)]
        [InlineData(WebDriveFolderTypes.Finished, ApplicationLevel.Premium, Role.ForTranscribers, false)]
        [InlineData(WebDriveFolderTypes.Finished, ApplicationLevel.Enterprise, Role.ForTranscribers, true)]
        [InlineData(WebDriveFolderTypes.Pending, ApplicationLevel.Premium, Role.ForTranscribers, true)]
        [InlineData(WebDriveFolderTypes.Pending, ApplicationLevel.Premium, Role.Author, false)]
        [InlineData(WebDriveFolderTypes.General, ApplicationLevel.Premium, Role.ForTranscribers, true)]
        [InlineData(WebDriveFolderTypes.General, ApplicationLevel.RemoteAuthor, Role.ForTranscribers, false)]
        [InlineData(WebDriveFolderTypes.Archive, ApplicationLevel.RemoteAuthor, Role.Author, false)]
        [InlineData(WebDriveFolderTypes.RecMade, ApplicationLevel.Premium, Role.ForTranscribers, false)]
        public void FolderTypesAreValidPerEditionAndRole(WebDriveFolderTypes type, ApplicationLevel level, Role role, bool valid)
        {
            // Validity is read from the product set here, so each data row is one edition and role
            // pair. For example, Finished is refused to transcribers in Premium but allowed in
            // Enterprise, and Pending is offered to transcribers but not to authors.
            Fixture.Product(level, role);

            Assert.Equal(valid, LiveFolderExtensions.IsValidFolderTypeForProduct(type));
        }

        [Theory]
        [InlineData(true, Role.ForTranscribers, WebDriveFolderTypes.Pending)]
        [InlineData(false, Role.ForTranscribers, WebDriveFolderTypes.RecMade)]
        [InlineData(true, Role.Author, WebDriveFolderTypes.RecMade)]
        public void AServerRecordingFolderIsAPendingFolderForAStandardTranscriber(bool isStandard, Role role, WebDriveFolderTypes stored)
        {
            // The third argument marks the transcriber as standard. Only a standard transcriber
            // gets a server recording folder stored as Pending; a non-standard transcriber and an
            // author keep RecMade.
            Fixture.Product(ApplicationLevel.Premium, role, isStandard);
            var table = new DSAPPSETTINGS().LIVEFOLDERS;

            // Subscription 3 holds no folders in a new dataset, so the folder is reported as
            // added.
            var result = table.AddOrUpdateWebDriveFolder(3, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.RecMade));

            Assert.True(result.FolderAdded);
            Assert.Equal((int)stored, table.FindBySubscriptionIDFolderID(3, Fixture.Shared).FolderTypeForCurrentUser);
        }

        [Fact]
        public void MergingAKnownFolderKeepsItsOwnerTextAndReportsOnlyRealChanges()
        {
            Fixture.Product(ApplicationLevel.Premium, Role.Author);
            var table = new DSAPPSETTINGS().LIVEFOLDERS;
            table.AddOrUpdateWebDriveFolder(3, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General, false, "Ann"));

            // The same type with a different owner text counts as no change, and the owner text
            // from the first add stays in the row.
            var same = table.AddOrUpdateWebDriveFolder(3, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.General, false, "Bob"));
            // Changing the type from General to Archive is a real change, so it is reported as
            // modified and not as added.
            var moved = table.AddOrUpdateWebDriveFolder(3, Fixture.Folder(Fixture.Shared, WebDriveFolderTypes.Archive, false, "Bob"));

            Assert.False(same.FolderAdded || same.FolderModified);
            Assert.True(moved.FolderModified);
            Assert.False(moved.FolderAdded);
            Assert.Equal("Ann", table.FindBySubscriptionIDFolderID(3, Fixture.Shared).OtherOwnerText);
        }
    }
}
