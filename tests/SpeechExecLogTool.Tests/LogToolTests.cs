/*
 * Drives the log tool's forms on the UI thread against the installation that LogToolEnvironment
 * builds. It covers the main form's grids of application and driver log levels and paths, the path
 * browser, silent runs that apply the stored settings, the send-logs dialog, the configuration
 * info dialog and the licence storage reset. Every test first calls Reset, so it starts from the
 * same files and registry values. It then calls the form's load handler by reflection, shows the
 * form and answers its dialogs through Ui.Answering, or runs ActivateForm(false). Checks on files
 * are made after Ui.Run has returned.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using SpeechExecLogTool.DataHandling;
using SpeechExecLogTool.Forms;
using SpeechExecLogTool.Resources;
using Xunit;

namespace SpeechExecLogTool.Tests
{
    [Collection("LogTool")]
    public class LogToolTests
    {
        /// <summary>
        /// xUnit injects this from the LogTool collection fixture, so the same instance is shared
        /// by every test here.
        /// </summary>
        private readonly LogToolEnvironment m_env;

        public LogToolTests(LogToolEnvironment env)
        {
            m_env = env;
        }

        /// <summary>
        /// The Load handler is called directly instead of showing the form, so the grids fill
        /// without a window. Tests that open modal dialogs show the form afterwards.
        /// </summary>
        private static FrmSpeechExecLogToolMain LoadedMainForm()
        {
            FrmSpeechExecLogToolMain form = new FrmSpeechExecLogToolMain();
            Ui.Call(form, "FrmSpeechExecLogToolMain_Load", null, EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// First throws when no row has that component name, which fails the test.
        /// </summary>
        private static UltraGridRow Row(UltraGrid grid, string name)
        {
            return grid.Rows.Cast<UltraGridRow>().First(r => (string)r.Cells["C_ComponentName"].Value == name);
        }

        private static UltraGridRow Child(UltraGridRow parent, string name)
        {
            return parent.ChildBands[0].Rows.Cast<UltraGridRow>().First(r => (string)r.Cells["C_ComponentName"].Value == name);
        }

        [Fact]
        public void Load_ShowsInstalledApplicationWithItsLevelsAndTheDrivers()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    // With the application key present, SEDict is selected, and its log path comes
                    // from the File attribute of the config.
                    Assert.Equal("SEDict", Ui.Field<UltraComboEditor>(form, "cbInstalledApplications").SelectedItem.DataValue);
                    Assert.Equal(Path.Combine(m_env.LogDir, "SEDict.log"), Ui.Field<UltraTextEditor>(form, "txtBrowseSELogDir").Text);

                    UltraGrid se = Ui.Field<UltraGrid>(form, "griSEModules");
                    // Application shows the multiple-selections text because its children Worklist
                    // (Debug) and Settings (Info) differ. Both audio children are Error, so Audio
                    // shows Error.
                    Assert.Equal(SELogToolStrings.TEXT_MULTIPLE_SELECTIONS, Row(se, "Application").Cells["C_LogLevel"].Value);
                    Assert.Equal("Debug", Child(Row(se, "Application"), "Worklist").Cells["C_LogLevel"].Value);
                    Assert.Equal("Error", Row(se, "Audio").Cells["C_LogLevel"].Value);
                    Assert.Equal(Activation.Disabled, Row(se, "Licensing").Activation);

                    UltraGrid drv = Ui.Field<UltraGrid>(form, "griDriverModules");
                    UltraGridRow usb = Row(drv, "USB device driver");
                    Assert.Equal("On", Child(usb, "UsbDeviceDriver").Cells["C_LogLevel"].Value);
                    // The driver parent row shows the folder of its children's log files, not a
                    // file path.
                    Assert.Equal(m_env.LogDir, usb.Cells["C_LogFilePath"].Value);
                }
            });
        }

        [Fact]
        public void SilentRun_WithoutInstalledApplication_EndsAndStillSavesTheDrivers()
        {
            m_env.Reset(installed: false);
            Ui.Run(() =>
            {
                FrmSpeechExecLogToolMain form = new FrmSpeechExecLogToolMain();
                // false runs the form silently. With no application key, the combo shows the
                // no-installation text and the driver tab is selected.
                form.ActivateForm(false);
                Assert.Equal(SELogToolStrings.TEXT_NO_SPEECHEXEC_INSTALLATION_FOUND,
                    Ui.Field<UltraComboEditor>(form, "cbInstalledApplications").SelectedItem.DataValue);
                Assert.Equal("DriverComponents", Ui.Field<UltraTabControl>(form, "ultraTabControl1").SelectedTab.Key);
            });
            // The old driver log is deleted, so the driver settings were applied even without the
            // application.
            Assert.False(File.Exists(Path.Combine(m_env.LogDir, "UsbDeviceDriver.log")));
        }

        [Theory]
        [InlineData("Audio", null, "Debug", "Debug", "Debug")]
        [InlineData("Audio", "AudioPlayer", "Debug", "Error", "(Multiple Selections)")]
        [InlineData("Application", "Worklist", "Info", "Info", "Info")]
        public void PickingALevel_CascadesBetweenParentAndChildren(string parent, string child, string picked, string otherChild, string parentShows)
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    UltraGrid se = Ui.Field<UltraGrid>(form, "griSEModules");
                    UltraGridRow parentRow = Row(se, parent);
                    UltraGridCell cell = (child == null ? parentRow : Child(parentRow, child)).Cells["C_LogLevel"];
                    if (parent == "Application")
                    {
                        // SEDict is set to Info first, so after Worklist becomes Info every
                        // Application child is Info and the parent shows Info instead of multiple
                        // selections.
                        Child(parentRow, "SEDict").Cells["C_LogLevel"].Value = "Info";
                    }
                    // The index comes from the level order Fatal, Error, Info, Debug, so Debug is
                    // 3 and Info is 2. Picking Debug on Audio sets both children to Debug. Picking
                    // Debug on AudioPlayer alone leaves AudioRecorder at Error, so the parent
                    // shows multiple selections.
                    se.PerformCellListSelect(cell, Array.IndexOf(new[] { "Fatal", "Error", "Info", "Debug" }, picked));

                    string other = parent == "Audio" ? "AudioRecorder" : "Settings";
                    Assert.Equal(otherChild, Child(parentRow, other).Cells["C_LogLevel"].Value);
                    Assert.Equal(parentShows, parentRow.Cells["C_LogLevel"].Value);
                }
            });
        }

        [Fact]
        public void PathBrowser_ResolvesPlaceholdersAndInsertsThePickedVariable()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                // The initial path has text before its placeholder, and the browser keeps only the
                // part from %TEMP% on.
                using (FrmPathBrowser browser = new FrmPathBrowser(SEApplicationType.SEDict, "C:\\x\\%TEMP%\\"))
                {
                    UltraTextEditor path = Ui.Field<UltraTextEditor>(browser, "txtPath");
                    UltraGrid variables = Ui.Field<UltraGrid>(browser, "griVariables");
                    Assert.Equal("%TEMP%\\", path.Text);

                    // The button of the third variable row appends %EXEFILENAME%.log. The resolved
                    // path replaces TEMP with the temp folder and the placeholder with SEDict.
                    variables.PerformClickCellButton(variables.Rows[2].Cells["C_ID"]);

                    Assert.Equal("%TEMP%\\%EXEFILENAME%.log", browser.SelectedPath);
                    Assert.Equal(Path.Combine(Path.GetTempPath(), "SEDict.log"), Ui.Field<UltraTextEditor>(browser, "txtResolvedPath").Text);
                }
            });
        }

        [Fact]
        public void DriverPaths_CascadeFromParentToChildrenAndBack()
        {
            m_env.Reset();
            string other = Path.Combine(m_env.Root, "other");
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    UltraGridRow usb = Row(Ui.Field<UltraGrid>(form, "griDriverModules"), "USB device driver");
                    // A folder set on the parent row is passed to each child together with the
                    // child's own log file name.
                    usb.Cells["C_LogFilePath"].Value = m_env.Root;
                    Assert.Equal(Path.Combine(m_env.Root, "UsbControl.log"), Child(usb, "UsbControl").Cells["C_LogFilePath"].Value);

                    // Changing one child makes the children differ, so the parent shows the
                    // multiple-path text.
                    Child(usb, "UsbControl").Cells["C_LogFilePath"].Value = other + "\\";
                    Assert.Equal(Path.Combine(other + "\\", "UsbControl.log"), Child(usb, "UsbControl").Cells["C_LogFilePath"].Value);
                    Assert.Equal(SELogToolStrings.TEXT_MULTIPLE_PATH_SELECTIONS, usb.Cells["C_LogFilePath"].Value);

                    // The browse button of a component row stores the picked folder (the dialog's
                    // "Personal" entry) itself.
                    Ui.Answering(() => Ui.Field<UltraGrid>(form, "griDriverModules").PerformClickCellButton(usb.Cells["C_LogFilePath"]), f =>
                    {
                        // The folder dialog is answered by choosing the first child of the first
                        // tree node and pressing OK; the asserts expect that node to be the
                        // Personal folder.
                        TreeView folders = f.Controls.OfType<TreeView>().First();
                        folders.SelectedNode = folders.Nodes[0].Nodes[0];
                        f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    });
                    string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // The picked folder goes to the parent and, just as with a typed path, to each
                    // child.
                    Assert.Equal(personal, usb.Cells["C_LogFilePath"].Value);
                    Assert.Equal(Path.Combine(personal, "UsbControl.log"), Child(usb, "UsbControl").Cells["C_LogFilePath"].Value);
                }
            });
        }

        [Fact]
        public void SilentRun_AppliesTheSettings()
        {
            m_env.Reset();
            // A silent run on an installed application writes back the settings it loaded.
            Ui.Run(() => new FrmSpeechExecLogToolMain().ActivateForm(false));

            string config = File.ReadAllText(m_env.ConfigFile);
            // The config keeps its log file and levels and the driver ini stays On. The old logs
            // are deleted, and SystemDefault.xml and tester.xml are copied into the log folder.
            Assert.Contains("File=\"" + Path.Combine(m_env.LogDir, "SEDict.log") + "\"", config);
            Assert.Contains("<Component Name=\"Worklist\" Level=\"Debug\" />", config);
            Assert.Contains("Level=On", File.ReadAllText(Path.Combine(m_env.IniDir, "UsbDeviceDriver.ini")));
            Assert.False(File.Exists(Path.Combine(m_env.LogDir, "SEDict.log")));
            Assert.False(File.Exists(Path.Combine(m_env.LogDir, "UsbDeviceDriver.log")));
            Assert.True(File.Exists(Path.Combine(m_env.LogDir, "SystemDefault.xml")));
            Assert.True(File.Exists(Path.Combine(m_env.LogDir, "tester.xml")));
        }

        [Fact]
        public void SilentRun_WithoutTheApplicationsSetupKey_StillCopiesTheUserConfig()
        {
            m_env.Reset();
            // Removing only the Setup subkey leaves the config location types unknown, and the
            // user config must still be copied.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(LogToolEnvironment.AppKey + @"\Setup");

            Ui.Run(() => new FrmSpeechExecLogToolMain().ActivateForm(false));

            Assert.True(File.Exists(Path.Combine(m_env.LogDir, "tester.xml")));
        }

        [Fact]
        public void Apply_ConfirmedByTheUser_AlsoWritesTheDiagnosticsFile()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    form.Show();
                    // Every dialog Apply opens is answered with OK. This confirms the apply, and
                    // the diagnostics file is then written to the log folder.
                    Ui.Answering(() => Ui.Call(form, "btnApply_Click", form, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                }
            });
            Assert.Contains("Application Directory: \t" + m_env.AppDir, File.ReadAllText(Path.Combine(m_env.LogDir, "SpeechExecSystemInfo.txt")));
        }

        [Fact]
        public void Apply_WithAnEnabledDriverLoggingIntoAMissingFolder_MarksTheRowAndSavesNothing()
        {
            m_env.Reset();
            // UsbControl is switched on and set to log into a folder under the root that does not
            // exist.
            File.WriteAllText(Path.Combine(m_env.IniDir, "UsbControl.ini"), "[Logging]\nLevel=On\nFile=" + Path.Combine(m_env.Root, "missing", "u.log") + "\n");
            // The config is deleted first, so its absence after Apply shows that nothing was
            // saved.
            File.Delete(m_env.ConfigFile);
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    // No dialog is answered here, so this path has to end without opening a modal
                    // box. The error is set on the column of the child's data row.
                    Ui.Call(form, "btnApply_Click", null, EventArgs.Empty);
                    UltraGridRow usb = Row(Ui.Field<UltraGrid>(form, "griDriverModules"), "USB device driver");
                    Assert.Equal(SELogToolStrings.MESSAGE_TEXT_INVALID_PATH,
                        ((System.Data.DataRowView)Child(usb, "UsbControl").ListObject).Row.GetColumnError("C_LogFilePath"));
                }
            });
            Assert.False(File.Exists(m_env.ConfigFile));
        }

        [Fact]
        public void DisableAll_SetsFatalAndOffAndApplies()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    form.Show();
                    // Disable All is confirmed with OK. It sets every application component to
                    // Fatal and every driver to Off, then applies the settings.
                    Ui.Answering(() => Ui.Call(form, "btnDisableAll_Click", form, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                }
            });
            string config = File.ReadAllText(m_env.ConfigFile);
            Assert.Contains("<Component Name=\"Worklist\" Level=\"Fatal\" />", config);
            // No Debug level is left anywhere in the config.
            Assert.DoesNotContain("Debug", config);
            Assert.Contains("Level=Off", File.ReadAllText(Path.Combine(m_env.IniDir, "UsbDeviceDriver.ini")));
        }

        [Fact]
        public void WithoutInstalledApplication_DriverLevelsArePickedAndDisableAllSwitchesThemOff()
        {
            m_env.Reset(installed: false);
            Ui.Run(() =>
            {
                FrmSpeechExecLogToolMain form = null;
                // Any box the load opens without an installation is answered with OK. The form is
                // captured in the lambda and then disposed by the using block.
                Ui.Answering(() => form = LoadedMainForm(), f => f.DialogResult = DialogResult.OK);
                using (form)
                {
                    form.Show();
                    UltraGrid drv = Ui.Field<UltraGrid>(form, "griDriverModules");
                    UltraGridRow usb = Row(drv, "USB device driver");
                    // Index 0 picks Off for UsbDeviceDriver. UsbControl and WaveDriver are already
                    // Off, so the parent shows Off.
                    drv.PerformCellListSelect(Child(usb, "UsbDeviceDriver").Cells["C_LogLevel"], 0);
                    Assert.Equal("Off", usb.Cells["C_LogLevel"].Value);

                    Ui.Answering(() => Ui.Call(form, "btnDisableAll_Click", form, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                }
            });
            Assert.Contains("Level=Off", File.ReadAllText(Path.Combine(m_env.IniDir, "UsbDeviceDriver.ini")));
        }

        [Fact]
        public void SendLogFiles_HandsAZipOfTheCheckedFilesToTheMailProgram()
        {
            m_env.Reset();
            string received = Path.Combine(m_env.Root, "received.zip");
            string script = Path.Combine(m_env.BinDir, "xdg-email");
            // A script named xdg-email in the bin folder copies the file passed after --attach to
            // received.zip, so the test can open what was handed over.
            File.WriteAllText(script, "#!/bin/sh\nwhile [ $# -gt 0 ]; do if [ \"$1\" = --attach ]; then cp \"$2\" '" + received + "'; fi; shift; done\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // Putting the bin folder first on PATH makes this script the one that is found, and
            // PATH is restored in finally.
            Environment.SetEnvironmentVariable("PATH", m_env.BinDir + Path.PathSeparator + oldPath);
            try
            {
                Ui.Run(() =>
                {
                    using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                    {
                        form.Show();
                        // The send-logs dialog is confirmed with its Send button, which keeps
                        // every listed file checked.
                        Ui.Answering(() => Ui.Call(form, "btnSendLogFiles_Click", form, EventArgs.Empty),
                            f => Ui.Field<Button>(f, "btnSendLogFiles").PerformClick());
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
            using (ZipArchive zip = ZipFile.OpenRead(received))
            {
                // Only the two checked log files are in the zip, and the zip the tool builds in
                // the temp folder is deleted after sending.
                Assert.Equal(new[] { "SEDict.log", "UsbDeviceDriver.log" }, zip.Entries.Select(e => e.Name).OrderBy(n => n));
            }
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "SpeechExecLogFiles.zip")));
        }

        [Fact]
        public void SendLogFiles_WithoutMailProgram_ReportsTheFormattedError()
        {
            m_env.Reset();
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // PATH holds only the bin folder, which Reset left empty, so no mail program can be
            // started.
            Environment.SetEnvironmentVariable("PATH", m_env.BinDir);
            System.Collections.Generic.List<string> boxes = null;
            try
            {
                Ui.Run(() =>
                {
                    using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                    {
                        form.Show();
                        boxes = Ui.Answering(() => Ui.Call(form, "btnSendLogFiles_Click", form, EventArgs.Empty), f =>
                        {
                            // The send dialog is confirmed, and any other form, such as the error
                            // box, gets OK.
                            if (f is FrmSendLogs) { Ui.Field<Button>(f, "btnSendLogFiles").PerformClick(); }
                            else { f.DialogResult = DialogResult.OK; }
                        });
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
            string box = Assert.Single(boxes);
            // The box's caption is the error title, and its text has the code filled in with no
            // {0} left.
            Assert.StartsWith(SELogToolStrings.TEXT_ERROR + "\nError occured (Code: ", box);
            Assert.DoesNotContain("{0}", box);
        }

        [Fact]
        public void SpaceInSendList_TogglesTheSelectedFilesAndTheSendButton()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                StringCollection files = new StringCollection { Path.Combine(m_env.LogDir, "SEDict.log"), Path.Combine(m_env.LogDir, "UsbDeviceDriver.log") };
                using (FrmSendLogs dlg = new FrmSendLogs(files))
                {
                    dlg.Show();
                    UltraGrid grid = Ui.Field<UltraGrid>(dlg, "griLogFiles");
                    // Both rows are selected, so Space toggles both. The first press unchecks
                    // them, which disables Send and empties the list, and the second checks them
                    // again.
                    grid.Selected.Rows.AddRange(new[] { grid.Rows[0], grid.Rows[1] });
                    Button send = Ui.Field<Button>(dlg, "btnSendLogFiles");

                    Ui.Call(dlg, "griLogFiles_KeyDown", grid, new KeyEventArgs(Keys.Space));
                    Assert.False(send.Enabled);
                    Assert.Empty(dlg.LogFilesToSend);

                    Ui.Call(dlg, "griLogFiles_KeyDown", grid, new KeyEventArgs(Keys.Space));
                    Assert.True(send.Enabled);
                    Assert.Equal(2, dlg.LogFilesToSend.Count);
                }
            });
        }

        [Fact]
        public void ClickOnTheSendCell_TogglesThatFile()
        {
            m_env.Reset();
            Ui.Run(() =>
            {
                StringCollection files = new StringCollection { Path.Combine(m_env.LogDir, "SEDict.log"), Path.Combine(m_env.LogDir, "UsbDeviceDriver.log") };
                using (FrmSendLogs dlg = new FrmSendLogs(files))
                {
                    dlg.Show();
                    UltraGrid grid = Ui.Field<UltraGrid>(dlg, "griLogFiles");
                    // The grid's first control is a DataGridView, and the click goes to its
                    // OnMouseDown at a point inside the cell in column 0, row 1.
                    DataGridView view = (DataGridView)grid.Controls[0];
                    System.Drawing.Rectangle cell = view.GetCellDisplayRectangle(0, 1, false);

                    Ui.Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));

                    // Clicking the send cell of the second row unchecks that file and leaves only
                    // the first.
                    Assert.Equal(new[] { files[0] }, dlg.LogFilesToSend.Cast<string>());
                }
            });
        }

        [Fact]
        public void ConfigurationInfo_ListsTheConfigFilesAndCopiesThem()
        {
            m_env.Reset();
            string shown = null;
            string copied = null;
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    form.Show();
                    // The dialog's text is read, copied to the clipboard and the dialog is closed,
                    // all on the STA UI thread the clipboard needs.
                    Ui.Answering(() => Ui.Call(form, "btnConfigInfo_Click", form, EventArgs.Empty), f =>
                    {
                        shown = ((FrmConfigurationInfo)f).ConfigInfo;
                        Ui.Call(f, "btnCopyToClipboard_Click", f, EventArgs.Empty);
                        copied = Clipboard.GetText();
                        f.Close();
                    });
                }
            });
            // The system configuration line ends with the Local location type from the Setup key,
            // and the user config path uses the tester logon name.
            Assert.Contains(SELogToolStrings.TEXT_SYSTEM_CONFIGURATION + "Local", shown);
            Assert.Contains(Path.Combine(m_env.CfgDir, "tester.xml"), shown);
            Assert.Equal(shown, copied);
        }

        [Fact]
        public void ResetOfLicenceStorage_StaysRefused()
        {
            m_env.Reset();
            System.Collections.Generic.List<string> boxes = null;
            Ui.Run(() =>
            {
                using (FrmSpeechExecLogToolMain form = LoadedMainForm())
                {
                    form.Show();
                    // Boxes titled with the error text get OK and every other box gets Yes, so the
                    // request is accepted and can still be refused.
                    boxes = Ui.Answering(() => Ui.Call(form, "btnResetTrustedStorage_Click", form, EventArgs.Empty),
                        f => f.DialogResult = f.Text == SELogToolStrings.TEXT_ERROR ? DialogResult.OK : DialogResult.Yes);
                }
            });
            // Two boxes appear; the first is answered with Yes and the second carries the refusal
            // text.
            Assert.Equal(2, boxes.Count);
            Assert.Contains("License reset cannot be performed", boxes[1]);
        }
    }
}
