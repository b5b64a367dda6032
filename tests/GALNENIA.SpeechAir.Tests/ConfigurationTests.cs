using System;
using System.IO;
using GALNENIA.SpeechAir.Editor.Configuration;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;
using SpeechAirDevice;
using Xunit;

namespace GALNENIA.SpeechAir.Tests
{
    public class ConfigurationTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "speechair-" + Guid.NewGuid().ToString("N"));

        public ConfigurationTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        /// <summary>A configuration of three settings, as a caller lists them.</summary>
        private class TestConfiguration : EditorConfigurationBase
        {
            public readonly BooleanCellEditor UseEncryption = new BooleanCellEditor("PDR", "UseEncryption") { DefaultValue = false };
            public readonly TextCell Key = new TextCell("EncryptionKey") { DefaultValue = "" };
            public readonly EnumCellEditor Format = new EnumCellEditor("PDR", "AudioFormat",
                EnumCellEditor.GetEnumSpec<AudioFormat>()) { DefaultValue = AudioFormat.DS2 };
            public readonly Setting<object> FormatRow;

            public TestConfiguration(EditorType type) : base(1, type)
            {
                this.FormatRow = new Setting<object>("PDR.AudioFormat", this.Format, typeof(AudioFormat));
                this.Settings.AddRange(
                    new Setting<bool>("PDR.UseEncryption", this.UseEncryption),
                    new Setting<string>("PDR.EncryptionKey", this.Key),
                    this.FormatRow);
            }
        }

        [Fact]
        public void LoadEditCheckAndSaveThroughTheDeviceStore()
        {
            var file = Path.Combine(_Folder, "device.txt");
            File.WriteAllText(file, "[Configuration]\nPDR.AudioFormat=WAV\n[Device]\nPDR.AudioFormat=DS2\n");
            var store = new SpeechAirDeviceStore(file);
            var configuration = new TestConfiguration(EditorType.Device);

            configuration.LoadFrom(store);
            Assert.Equal(AudioFormat.WAV, configuration.Format.Value);
            Assert.Equal("DS2", configuration.FormatRow.LastKnownValueDisplayText);
            Assert.True(configuration.IsValid);
            Assert.True(configuration.HasChanges);   // two keys the store does not hold yet

            configuration.Key.Value = "short";
            Assert.False(configuration.IsValid);
            configuration.Key.Value = "long enough";
            configuration.UseEncryption.Value = true;
            Assert.True(configuration.IsValid);
            configuration.SaveTo(store);
            Assert.False(configuration.HasChanges);

            var reloaded = new TestConfiguration(EditorType.None);
            reloaded.LoadFrom(store);
            Assert.Equal("long enough", reloaded.Key.Value);
            Assert.True(reloaded.UseEncryption.Value);
            Assert.Null(reloaded.FormatRow.LastKnownValue);
            Assert.False(reloaded.HasChanges);
        }

        [Fact]
        public void AnOfflineDeviceGivesNotAvailableLastKnownValues()
        {
            var configuration = new TestConfiguration(EditorType.Device);

            configuration.LoadFrom(new SpeechAirDeviceStore(Path.Combine(_Folder, "none.txt")));

            Assert.IsType<EmptyLastKnownValue>(configuration.FormatRow.LastKnownValue);
            Assert.Equal("N/A", configuration.FormatRow.LastKnownValueDisplayText);
            Assert.Equal(AudioFormat.DS2, configuration.Format.Value);
        }
    }
}
