/*
 * Builds editors for six device settings, each with its default, and registers each one as a row
 * under its repository key so that loading, saving and checks run through those rows. The editor
 * properties return the same instances the rows hold, so a value set through a property is the
 * value its row saves.
 */
using GALNENIA.SpeechAir.Common.Device;
using GALNENIA.SpeechAir.Editor.Configuration;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;

namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>Audio formats of the recorder (names as in the resources).</summary>
    internal enum AudioFormat { DS2, WAV }

    /// <summary>Microphone sensitivity of the recorder.</summary>
    internal enum MicrophoneSensitivity { Low, Medium, High }

    /// <summary>Data list refresh intervals; each name gives the resource key's last part.</summary>
    internal enum DataListRefreshInterval { _5_minutes, _15_minutes, _1_hour, _1_day }

    /// <summary>
    /// A device configuration with a few of its settings, each a row of an editor and a key.
    /// </summary>
    internal class DeviceConfiguration : EditorConfigurationBase
    {
        /// <summary>
        /// lfh and editorType go to the base unchanged. The editors must exist before the rows
        /// because each row subscribes to its editor's events when it is created.
        /// </summary>
        public DeviceConfiguration(int lfh, EditorType editorType)
            : base(lfh, editorType)
        {
            this.UseEncryption = new BooleanCellEditor(SettingPrefix.PDR, "UseEncryption") { DefaultValue = false };
            this.EncryptionKey = new TextCellEditor(SettingPrefix.PDR, "EncryptionKey") { DefaultValue = "" };
            // The enum default is qualified with the namespace because, inside this class,
            // AudioFormat means the property. DataListRefreshInterval below needs no qualifier
            // because that property is named RefreshInterval.
            this.AudioFormat = new EnumCellEditor(SettingPrefix.PDR, "AudioFormat",
                EnumCellEditor.GetEnumSpec<AudioFormat>()) { DefaultValue = Configuration.AudioFormat.DS2 };
            this.MicrophoneSensitivity = new EnumCellEditor(SettingPrefix.PDR, "MicrophoneSensitivity",
                EnumCellEditor.GetEnumSpec<MicrophoneSensitivity>()) { DefaultValue = Configuration.MicrophoneSensitivity.Medium };
            this.RefreshInterval = new EnumCellEditor(SettingPrefix.PDR, "DataListRefreshInterval",
                EnumCellEditor.GetEnumSpec<DataListRefreshInterval>()) { DefaultValue = DataListRefreshInterval._1_hour };
            this.CameraEnabled = new BooleanCellEditor(SettingPrefix.OS, "CameraEnabled") { DefaultValue = true };

            // Each key is the editor's prefix and name joined by a dot, written out by hand, so a
            // rename must change both. The enum rows are Setting<object> and pass the enum type,
            // so the repository text is converted by enum name. For example, "DS2" loads as
            // AudioFormat.DS2.
            this.Settings.AddRange(
                new Setting<bool>("PDR.UseEncryption", this.UseEncryption),
                new Setting<string>("PDR.EncryptionKey", this.EncryptionKey),
                new Setting<object>("PDR.AudioFormat", this.AudioFormat, typeof(AudioFormat)),
                new Setting<object>("PDR.MicrophoneSensitivity", this.MicrophoneSensitivity, typeof(MicrophoneSensitivity)),
                new Setting<object>("PDR.DataListRefreshInterval", this.RefreshInterval, typeof(DataListRefreshInterval)),
                new Setting<bool>("OS.CameraEnabled", this.CameraEnabled));
        }

        /// <summary>
        /// These are set only in the constructor.
        /// </summary>
        public BooleanCellEditor UseEncryption { get; private set; }
        public TextCellEditor EncryptionKey { get; private set; }
        public EnumCellEditor AudioFormat { get; private set; }
        public EnumCellEditor MicrophoneSensitivity { get; private set; }
        public EnumCellEditor RefreshInterval { get; private set; }
        public BooleanCellEditor CameraEnabled { get; private set; }
    }
}
