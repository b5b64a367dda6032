/*
 * Builds a throwaway installation for the log tool tests and runs their bodies on a single UI
 * thread. One LogToolEnvironment is shared by every test in the LogTool collection. Each test
 * calls Reset, which rewrites the temp folder, the registry values and WINDIR and clears the
 * tool's cached singletons, so the state of the previous test does not carry over. Ui queues
 * actions to one STA thread, answers modal forms from a timer while an action runs, and reaches
 * private fields and methods by reflection so tests can drive the forms' handlers directly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SpeechExecLogTool.Tests
{
    /// <summary>
    /// One installed application (SEDict) with its config files, three driver ini files and old
    /// logs, all in a temp folder; the registry values point there and %WINDIR% at the ini folder.
    /// Reset() writes everything anew and forgets the tool's cached singletons.
    /// </summary>
    public sealed class LogToolEnvironment : IDisposable
    {
        /// <summary>
        /// Reset and Dispose both delete this key tree under HKEY_LOCAL_MACHINE, and one test
        /// removes its Setup subkey, so the tests need write access to that hive.
        /// </summary>
        internal const string AppKey = @"SOFTWARE\Zentevik Speech\SpeechExec\Dictate";
        private const string ExplorerKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\";

        public LogToolEnvironment()
        {
            // A new Guid for each instance keeps the root apart from other runs. Nothing is
            // created here; the folders are created in Reset.
            Root = Path.Combine(Path.GetTempPath(), "SpeechExecLogToolTests-" + Guid.NewGuid().ToString("N"));
        }

        internal string Root { get; private set; }
        internal string AppDir { get { return Path.Combine(Root, "app"); } }
        internal string IniDir { get { return Path.Combine(Root, "win"); } }
        internal string LogDir { get { return Path.Combine(Root, "logs"); } }
        internal string CfgDir { get { return Path.Combine(Root, "cfg"); } }
        internal string BinDir { get { return Path.Combine(Root, "bin"); } }
        internal string ConfigFile { get { return Path.Combine(AppDir, "SpeechExecLog.config"); } }

        /// <summary>Writes files and registry values anew; with installed false the application key is removed.</summary>
        internal void Reset(bool installed = true)
        {
            // Deleting the whole root first drops any file a previous test created or changed,
            // such as copied config files or a received zip.
            if (Directory.Exists(Root)) { Directory.Delete(Root, true); }
            foreach (string d in new[] { AppDir, IniDir, LogDir, CfgDir, BinDir }) { Directory.CreateDirectory(d); }

            // The config names SEDict.log in the log folder and gives the four components their
            // levels. Worklist and Settings differ, which makes their parent row show multiple
            // selections, while the two audio components match.
            File.WriteAllText(ConfigFile,
                "<SpeechExecLog File=\"" + Path.Combine(LogDir, "SEDict.log") + "\">" +
                "<Component Name=\"Worklist\" Level=\"Debug\" /><Component Name=\"Settings\" Level=\"Info\" />" +
                "<Component Name=\"AudioPlayer\" Level=\"Error\" /><Component Name=\"AudioRecorder\" Level=\"Error\" /></SpeechExecLog>");
            // Only the USB device driver starts switched on; the other two drivers start off.
            WriteIni("UsbDeviceDriver", "On");
            WriteIni("UsbControl", "Off");
            WriteIni("WaveDriver", "Off");
            // Old logs exist so that tests can see that applying the settings deletes them.
            File.WriteAllText(Path.Combine(LogDir, "SEDict.log"), "old se log");
            File.WriteAllText(Path.Combine(LogDir, "UsbDeviceDriver.log"), "old driver log");
            foreach (string f in new[] { "DictProps.xml", "SystemDefault.xml", "tester.xml" })
            {
                File.WriteAllText(Path.Combine(CfgDir, f), "<config />");
            }

            // The logon user name matches tester.xml among the config files, which the tests later
            // expect to find copied and listed.
            Registry.CurrentUser.CreateSubKey(ExplorerKey).SetValue("Logon User Name", "tester");
            // The key is removed even when installed is true, so values from an earlier Reset
            // never mix in. The false argument keeps a missing key from throwing.
            Registry.LocalMachine.DeleteSubKeyTree(AppKey, false);
            if (installed)
            {
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(AppKey))
                {
                    // The application path is stored with a trailing directory separator.
                    k.SetValue("Path", AppDir + Path.DirectorySeparatorChar);
                    k.SetValue("DictationCfgFile", Path.Combine(CfgDir, "DictProps.xml"));
                    k.SetValue("SystemDefFile", Path.Combine(CfgDir, "SystemDefault.xml"));
                    k.SetValue("UserCfgDir", CfgDir);
                    using (RegistryKey s = k.CreateSubKey("Setup"))
                    {
                        s.SetValue("CONFIGFILELOCATIONTYPE", "Local");
                        s.SetValue("USERCONFIGFILELOCATIONTYPE", "Roaming");
                    }
                }
            }
            // Pointing WINDIR at the ini folder makes the tool use the driver ini files in the
            // temp tree. The variable is changed for the whole process.
            Environment.SetEnvironmentVariable("WINDIR", IniDir);

            // Each of these types keeps its instance in a static m_Inst field. Setting that field
            // to null forgets the cached instance, so it cannot carry values from an earlier test.
            foreach (string typeName in new[] { "SpeechExecLogTool.DataHandling.SysInfo", "SpeechExecLogTool.DataHandling.LogComponentHelper",
                "SpeechExecLogTool.DataHandling.DriverIniHelper" })
            {
                typeof(Forms.FrmSendLogs).Assembly.GetType(typeName)
                    .GetField("m_Inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        /// <summary>
        /// The ini holds a Logging section with the level and a log file named after the driver in
        /// the log folder.
        /// </summary>
        internal void WriteIni(string driver, string level)
        {
            File.WriteAllText(Path.Combine(IniDir, driver + ".ini"),
                "[Logging]\nLevel=" + level + "\nFile=" + Path.Combine(LogDir, driver + ".log") + "\n");
        }

        public void Dispose()
        {
            // The parent keys are removed only when empty and from the innermost outward, so any
            // other values under them stay and each parent that becomes empty can go in turn.
            Registry.LocalMachine.DeleteSubKeyTree(AppKey, false);
            DeleteIfEmpty(@"SOFTWARE\Zentevik Speech\SpeechExec");
            DeleteIfEmpty(@"SOFTWARE\Zentevik Speech");
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(ExplorerKey, true))
            {
                if (k != null) { k.DeleteValue("Logon User Name", false); }
            }
            // An IOException is ignored so that a file still held open does not fail disposal; the
            // folder then stays in the temp directory.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private static void DeleteIfEmpty(string key)
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
            {
                // The key is checked and closed before deletion, and a key with any subkey or
                // value is kept.
                if (k == null || k.SubKeyCount > 0 || k.ValueCount > 0) { return; }
            }
            Registry.LocalMachine.DeleteSubKey(key, false);
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another and gives them one fixture
    /// instance. They need this because they share the registry, WINDIR and PATH.
    /// </summary>
    [CollectionDefinition("LogTool")]
    public class LogToolCollection : ICollectionFixture<LogToolEnvironment> { }

    /// <summary>
    /// Runs test bodies on one UI thread, and answers the message boxes and dialogs the tool opens.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Actions queued here run one at a time, in order, on the thread started below.
        /// </summary>
        private static readonly BlockingCollection<Action> s_queue = new BlockingCollection<Action>();

        static Ui()
        {
            // The thread is a background thread so it does not keep the process alive after the
            // tests end. It is STA because Windows Forms and the clipboard need a single-threaded
            // apartment.
            Thread t = new Thread(() => { foreach (Action a in s_queue.GetConsumingEnumerable()) { a(); } });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>Runs the action on the UI thread and rethrows what it throws.</summary>
        internal static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The exception is caught on the UI thread and rethrown in the caller as the inner
                // exception. A failed assert in the body therefore fails the test instead of
                // ending the UI thread's loop.
                s_queue.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                // A body that blocks for 60 seconds fails with TimeoutException, though it keeps
                // running on the UI thread and holds up later actions.
                if (!done.Wait(TimeSpan.FromSeconds(60))) { throw new TimeoutException("UI action did not finish"); }
            }
            if (error != null) { throw new Exception("UI action failed", error); }
        }

        /// <summary>
        /// While <paramref name="action"/> runs, each modal form that opens is handed to
        /// <paramref name="answer"/> (which closes it); returns the texts of the message boxes seen.
        /// </summary>
        internal static List<string> Answering(Action action, Action<Form> answer)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread whenever a message loop runs. A modal
            // dialog opened by the action runs its own loop, so a tick can find and answer the
            // dialog before the action returns.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    // The open forms are copied to a list first, because answering a form closes
                    // it and changes the collection.
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                    {
                        // Because of the handled set, a form is answered only once, even if it is
                        // still visible on a later tick while it closes.
                        if (f.Modal && f.Visible && !handled.Contains(f))
                        {
                            handled.Add(f);
                            if (f.GetType().Name.Contains("MessageBox"))
                            {
                                // The message text is read from the msgbox_text field when the
                                // type has one, and otherwise from the text of all its controls.
                                // Each entry is the caption, a newline, then that text.
                                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                                seen.Add(f.Text + "\n" + (text == null ? AllText(f) : (string)text.GetValue(f)));
                            }
                            answer(f);
                        }
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        private static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) { yield return f; }
        }

        private static string AllText(Control c)
        {
            string s = c.Text;
            foreach (Control ch in c.Controls) { s += "\n" + AllText(ch); }
            return s;
        }

        /// <summary>Gets a private field of an object.</summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Calls a private method of an object.</summary>
        internal static object Call(object o, string name, params object[] args)
        {
            // The walk goes up the base types with DeclaredOnly, so a non-public instance method
            // declared in a base class, such as a control's OnMouseDown, is found and invoked on
            // the object.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) { return m.Invoke(o, args); }
            }
        }
    }
}
