/*
 * Tests the configuration cell editors and a row built around one: dropdown items and display
 * texts, enum member names, reset falling back from the original value to the default, the
 * encryption-key length check chosen by the SDK property name, and sorted display text for app and
 * network lists.
 */
using System.IO;
using System.Linq;
using GALNENIA.SpeechAir.Editor.Configuration;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;
using Xunit;

namespace GALNENIA.SpeechAir.Tests
{
    public class CellEditorTests
    {
        [Fact]
        public void BooleanCellNamesItsItemsAndValuesFromTheResources()
        {
            // The dropdown lists true before false, and the display text of an original value that
            // was never set is null, not an empty string.
            var cell = new BooleanCellEditor("OS", "CameraEnabled") { DefaultValue = true };

            Assert.Equal(new[] { "True", "False" }, cell.DropdownItems.Select(i => i.Name));
            Assert.Equal(new[] { true, false }, cell.DropdownItems.Select(i => i.Id));
            Assert.Equal("True", cell.DefaultValueDisplayText);
            Assert.Null(cell.OriginalValueDisplayText);
            cell.OriginalValue = false;
            Assert.Equal("False", cell.OriginalValueDisplayText);
        }

        [Fact]
        public void EnumCellNamesEachMemberAndValidatesItsValue()
        {
            var cell = new EnumCellEditor("PDR", "DataListRefreshInterval",
                EnumCellEditor.GetEnumSpec<DataListRefreshInterval>());
            cell.Value = DataListRefreshInterval._1_day;

            // The member _1_day is expected to show as "1 day" both in the dropdown and through
            // GetDisplayText.
            Assert.Equal(new[] { "5 min", "15 min", "1 hour", "1 day" }, cell.DropdownItems.Select(i => i.Name));
            Assert.Equal("1 day", cell.GetDisplayText(cell.Value));
            Assert.Equal("OK", cell.WithSDKPropertyName("RefreshInterval").Validate());
        }

        [Theory]
        [InlineData(false, "DS2")]
        [InlineData(true, "WAV")]
        public void ResetReturnsToTheOriginalValueElseToTheDefault(bool hasOriginal, string expected)
        {
            var cell = new EnumCellEditor("PDR", "AudioFormat", EnumCellEditor.GetEnumSpec<AudioFormat>())
            {
                DefaultValue = AudioFormat.DS2
            };
            if (hasOriginal)
            {
                cell.OriginalValue = AudioFormat.WAV;
            }
            // Value is cleared first, so the result can come only from the reset.
            cell.Value = null;

            cell.ResetToDefault();

            Assert.Equal(expected, cell.Value.ToString());
        }

        [Theory]
        [InlineData("", "OK", null)]
        [InlineData("1234567", "EncryptionKeyLength", "Encryption key must be at least 8 characters long.")]
        [InlineData("12345678", "OK", null)]
        public void RowChecksEachNewValueAndGivesTheErrorText(string key, string id, string errorText)
        {
            // Named EncryptionKey, the text cell gets the length rule: an empty key passes, seven
            // characters fail with the id and message, eight pass; the row is expected to update
            // its result on each new Value.
            var row = new Setting<string>("PDR.EncryptionKey", new TextCellEditor("PDR", "EncryptionKey"));

            row.Editor.Value = key;

            Assert.Equal(id, row.ValidationResultId);
            Assert.Equal(errorText, row.ErrorText);
            Assert.Equal(id == "OK", row.IsValid);
        }

        [Fact]
        public void CheckUsesTheSdkPropertyName()
        {
            // Under the name Key the same short text passes; only after
            // WithSDKPropertyName("EncryptionKey") does the length rule apply, so the check
            // follows the SDK name, not the cell's own name.
            var cell = new TextCellEditor("PDR", "Key");
            cell.Value = "short";
            Assert.Equal("OK", cell.Validate());

            Assert.Equal("EncryptionKeyLength", cell.WithSDKPropertyName("EncryptionKey").Validate());
        }

        [Fact]
        public void InstalledAppsAndWlansShowAsSortedText()
        {
            var apps = new InstalledAppList(new[]
            {
                new InstalledApp { DisplayName = "Recorder" }, new InstalledApp { DisplayName = "Camera" }
            });
            // Both lists are given out of order; DisplayText is expected to sort them and join
            // them with a comma and a space.
            var wlans = new InstalledWLANList(new[] { new InstalledWLAN { SSID = "Office" }, new InstalledWLAN { SSID = "Clinic" } });

            Assert.Equal("Camera, Recorder", apps.DisplayText);
            Assert.Equal("Clinic, Office", wlans.DisplayText);
        }
    }
}
