/*
 * Reads a device configuration from the file named by the first argument, prints one row per
 * setting, then edits the encryption key, the encryption switch and the audio format and saves
 * only if every value is valid. The same file object serves as both source and target, through
 * LoadFrom and SaveTo. An optional firmware file is checked by a cell editor that reports
 * asynchronously, so the main thread waits on an event until a version arrives or ten seconds
 * pass. Two in-memory lists show how apps and WLANs are rendered as display text.
 */
using System;
using System.IO;
using System.Threading;
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Editor.Configuration;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;
using SpeechAirDevice;

namespace GALNENIA.SpeechAir.Example
{
    /// <summary>
    /// Loads a device configuration from the device stand-in's file, shows it, sets the encryption key
    /// and the audio format, checks and saves it; checks a firmware file; shows installed apps and WLANs.
    /// Usage: GALNENIA.SpeechAir.Example.exe &lt;device-file&gt; [&lt;encryption-key&gt;] [&lt;firmware-file&gt;]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GALNENIA.SpeechAir.Example.exe <device-file> [<encryption-key>] [<firmware-file>]");
                // Exit code 2 marks a usage error, 0 a finished run.
                return 2;
            }
            var store = new SpeechAirDeviceStore(args[0]);
            var configuration = new DeviceConfiguration(1, EditorType.Device);

            configuration.LoadFrom(store);
            Console.WriteLine("Loaded from " + store.Path);
            Print(configuration);

            if (args.Length > 1)
            {
                configuration.EncryptionKey.Value = args[1];
                // Encryption is switched on only for a non-empty key, so an empty second argument
                // stores an empty key and turns encryption off.
                configuration.UseEncryption.Value = args[1].Length > 0;
            }
            configuration.AudioFormat.Value = AudioFormat.WAV;
            Console.WriteLine();
            Console.WriteLine("Edited:");
            Print(configuration);
            // IsValid gates the save below, and HasChanges shows that the edits are tracked before
            // saving.
            Console.WriteLine("IsValid={0} HasChanges={1}", configuration.IsValid, configuration.HasChanges);
            if (configuration.IsValid)
            {
                configuration.SaveTo(store);
                // HasChanges is printed again so the effect of SaveTo on change tracking can be
                // seen.
                Console.WriteLine("Saved; HasChanges={0}", configuration.HasChanges);
            }
            else
            {
                Console.WriteLine("Not saved: the configuration holds an invalid value.");
            }

            if (args.Length > 2)
            {
                CheckFirmware(args[2]);
            }

            // These lists exist only to show their DisplayText and are not read from the device.
            var apps = new InstalledAppList(new[]
            {
                new InstalledApp { DisplayName = "Recorder", PackageName = "recorder", VersionCode = 12, VersionName = "1.2" },
                new InstalledApp { DisplayName = "Camera", PackageName = "camera", VersionCode = 3, VersionName = "0.3" },
            });
            var wlans = new InstalledWLANList(new[] { new InstalledWLAN { SSID = "Office" }, new InstalledWLAN { SSID = "Clinic" } });
            Console.WriteLine();
            Console.WriteLine("{0} {1}", Res.GetString("Editor", "InstalledApps"), apps.DisplayText);
            Console.WriteLine("{0} {1}", Res.GetString("Editor", "InstalledWLANs"), wlans.DisplayText);
            return 0;
        }

        private static void Print(EditorConfigurationBase configuration)
        {
            Console.WriteLine("{0,-28} {1,-14} {2,-24} {3}", Res.GetString("Editor", "SettingNameColumnHeader"),
                Res.GetString("Editor", "ValueColumnHeader"), Res.GetString("Editor", "LastKnownValueColumnHeader"),
                Res.GetString("Editor", "StatusColumnHeader"));
            foreach (var setting in configuration.Settings)
            {
                // Rows are matched by their exact generic type, so a setting whose value type is
                // not bool, string or object is not printed.
                if (setting is Setting<bool>) Print((Setting<bool>)setting);
                else if (setting is Setting<string>) Print((Setting<string>)setting);
                else if (setting is Setting<object>) Print((Setting<object>)setting);
            }
        }

        private static void Print<T>(Setting<T> row)
        {
            var editor = row.Editor;
            // The name comes from the "Settings" resources, keyed by the editor's prefix and
            // property name; the status column holds "OK" or the row's error text.
            Console.WriteLine("{0,-28} {1,-14} {2,-24} {3}", Res.GetString("Settings", editor.PrefixText, editor.PropertyName),
                editor.GetDisplayText(editor.Value), row.LastKnownValueDisplayText,
                row.IsValid ? "OK" : row.ErrorText);
        }

        private static void CheckFirmware(string path)
        {
            // The check reports back through the current synchronization context.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            // The base SynchronizationContext posts callbacks to the thread pool, so the check's
            // reports can arrive while this thread is blocked in done.Wait.
            var cell = new FirmwarePathCellEditor("OS", "Firmware");
            var done = new ManualResetEventSlim();
            string resultId = null, details = null;
            // Both handlers are attached before Path is set, so a result raised by that assignment
            // is not missed.
            cell.ValidationChanged += (id, text) => { resultId = id; details = text; };
            // A change of FileFirmwareVersion is taken as the end of the check.
            cell.PropertyChanged += (s, e) => { if (e.PropertyName == "FileFirmwareVersion") done.Set(); };
            cell.Path = Path.GetFullPath(path);
            Console.WriteLine();
            // Validate returns a synchronous verdict at once; the asynchronous result is printed
            // after the wait.
            Console.WriteLine("{0} {1} -> {2}", Res.GetString("Editor", "FirmwareCell", "SelectFileLabel"), cell.Path, cell.Validate());
            if (!done.Wait(TimeSpan.FromSeconds(10)))
            {
                Console.WriteLine("No result from the firmware check.");
                return;
            }
            // For "OK" the file's version is printed; any other id is looked up under
            // "Editor"/"Error". Details get a leading space only when non-empty.
            Console.WriteLine("Firmware check: {0} {1}{2}", resultId,
                resultId == "OK" ? "version " + cell.FileFirmwareVersion : Res.GetString("Editor", "Error", resultId),
                string.IsNullOrEmpty(details) ? "" : " " + details);
        }
    }
}
