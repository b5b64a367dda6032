/*
 * Tests a device configuration against a device store kept in a text file: loading values and
 * last-known device values, validity and change tracking, saving and reloading, and what a missing
 * store file gives. Each test instance works in its own temporary folder, which Dispose deletes
 * with everything in it.
 */
using System;
using System.IO;
using System.Linq;
using GALNENIA.SpeechAir.Editor.Configuration;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;
using SpeechAirDevice;
using Xunit;

namespace GALNENIA.SpeechAir.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "speechair-" + Guid.NewGuid().ToString("N"));

        public ConfigurationTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        /// <summary>The audio format's row of the configuration.</summary>
        private static Setting<object> FormatRow(DeviceConfiguration configuration)
        {
            // Single throws if the row is missing or appears twice, so "PDR.AudioFormat" must name
            // exactly one Setting<object> row.
            return configuration.Settings.OfType<Setting<object>>().Single(s => s.Key == "PDR.AudioFormat");
        }

        [Fact]
        public void LoadEditCheckAndSaveThroughTheDeviceStore()
        {
            var file = Path.Combine(_Folder, "device.txt");
            // Per the assertions below, the value comes from the [Configuration] section (WAV) and
            // the last-known value from the [Device] section (DS2).
            File.WriteAllText(file, "[Configuration]\nPDR.AudioFormat=WAV\n[Device]\nPDR.AudioFormat=DS2\n");
            var store = new SpeechAirDeviceStore(file);
            var configuration = new DeviceConfiguration(1, EditorType.Device);

            configuration.LoadFrom(store);
            Assert.Equal(AudioFormat.WAV, configuration.AudioFormat.Value);
            Assert.Equal("DS2", FormatRow(configuration).LastKnownValueDisplayText);
            Assert.True(configuration.IsValid);
            Assert.True(configuration.HasChanges);   // keys the store does not hold yet

            configuration.EncryptionKey.Value = "short";
            Assert.False(configuration.IsValid);
            // At eleven characters the key meets the length rule again, and UseEncryption is
            // switched on before saving.
            configuration.EncryptionKey.Value = "long enough";
            configuration.UseEncryption.Value = true;
            Assert.True(configuration.IsValid);
            configuration.SaveTo(store);
            Assert.False(configuration.HasChanges);

            // Reloaded with EditorType.None, the row has no last-known value at all, and after the
            // save nothing differs from the store.
            var reloaded = new DeviceConfiguration(1, EditorType.None);
            reloaded.LoadFrom(store);
            Assert.Equal("long enough", reloaded.EncryptionKey.Value);
            Assert.True(reloaded.UseEncryption.Value);
            Assert.Null(FormatRow(reloaded).LastKnownValue);
            Assert.False(reloaded.HasChanges);
        }

        [Fact]
        public void AnOfflineDeviceGivesNotAvailableLastKnownValues()
        {
            var configuration = new DeviceConfiguration(1, EditorType.Device);

            // none.txt is never written, so the store's file is missing; the row is expected to
            // hold an EmptyLastKnownValue shown as "N/A", and the format to be DS2.
            configuration.LoadFrom(new SpeechAirDeviceStore(Path.Combine(_Folder, "none.txt")));

            Assert.IsType<EmptyLastKnownValue>(FormatRow(configuration).LastKnownValue);
            Assert.Equal("N/A", FormatRow(configuration).LastKnownValueDisplayText);
            Assert.Equal(AudioFormat.DS2, configuration.AudioFormat.Value);
        }
    }
}
