// The worklist's side of live dictation, without the WPF panels the editor control hosts (Mono has no
// ElementHost): the recognition window with the recognition toolbar over the editor's rich-text box,
// the online view model behind the toolbar, and the engine stand-in's live side typing what it hears.
//
//   Zentevik.GALNENIA.SpeechExec.Recognition.UI.Example.exe /live [document.rtf] [/hear:TEXT] [/train[:FAULT]] [/close:SECONDS]
//
// /train runs the engine's general training for the profile first (FAULT: an engine fault of the stand-in,
// e.g. Crashed, to see the error with its troubleshooting link).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using DragonEngine;
using RichTextLib;
using SpExec.Core.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using global::SpeechExec.Recognition.Settings.UI.Enums;
using RTFToolbarItems = Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums.RTFToolbarItems;
using RtfBox = Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls.RichTextBox;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Example
{
    internal static class LiveEditor
    {
        /// <summary>
        /// Builds the window, wires the toolbar to the view model and the rich-text box, and
        /// initialises the engine; the Shown handler then trains if asked, hooks heard text,
        /// toggles recording, feeds the /hear text, bolds the first word and arms the close timer.
        /// A null train skips training and an empty one trains without a fault; a null close keeps
        /// the window open. The shown code returns 0 in every case.
        /// </summary>
        internal static int Run(string rtfPath, string hear, string train, string close)
        {
            using (var form = new FrmRecognition())
            {
                form.Text = "Live dictation - " + Path.GetFileName(rtfPath);
                form.ClientSize = new Size(860, 480);
                var rtf = new RtfBox { Dock = DockStyle.Fill };
                var toolbar = new RecognitionToolbar { Dock = DockStyle.Top, Height = 84 };
                form.Controls.Add(toolbar);
                form.Controls.Add(rtf);
                // Docking lays out controls from the back of the z-order; bringing the box to the
                // front makes the top-docked toolbar take its strip first, so the filling box does
                // not lie under it.
                rtf.BringToFront();
                rtf.TextRTF = File.ReadAllText(rtfPath);

                // The model starts in dictation; each state change is shown in the window's status
                // bar.
                var model = new OnlineViewModel { CurrentState = RecognitionState.Dictation };
                model.StateChanged += (oldState, newState) => form.SetStatusbarText("State: " + newState);
                // Only the Record item is handled, as a recording toggle; other recorder items do
                // nothing.
                toolbar.RecordingToolClick += item =>
                {
                    if (item == RecorderToolbarItems.Record)
                    {
                        model.ProcessToolbarAction(RecorderToolbarItems.CMD_TOGGLE_RECORDING);
                    }
                };
                // The value argument is not used, and items outside this list do nothing.
                toolbar.RtfToolClick += (item, value) =>
                {
                    switch (item)
                    {
                        case RTFToolbarItems.Bold: rtf.ChangeSelectionBold(); break;
                        case RTFToolbarItems.Italic: rtf.ChangeSelectionItalic(); break;
                        case RTFToolbarItems.Underline: rtf.ChangeSelectionUnderline(); break;
                        case RTFToolbarItems.AlignLeft: rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfLeft); break;
                        case RTFToolbarItems.Center: rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfCenter); break;
                        case RTFToolbarItems.AlignRight: rtf.ChangeSelectionAlignment(SelAlignmentConstants.rtfRight); break;
                        case RTFToolbarItems.Cut: rtf.Cut(); break;
                        case RTFToolbarItems.Copy: rtf.Copy(); break;
                        case RTFToolbarItems.Paste: rtf.Paste(); break;
                        case RTFToolbarItems.Undo: rtf.Undo(); break;
                        case RTFToolbarItems.Redo: rtf.Redo(); break;
                    }
                };

                // The engine opens a profile in a temporary folder; what it hears goes in at the caret.
                string profileFolder = Path.Combine(Path.GetTempPath(), "LiveDictationExample", "profile");
                // Runs before the message loop, with progress, for online recognition; training
                // later builds a profile with the same name and folder.
                RecognitionHelper.InitializeDragonWithProgress(new DragonProfile("author", profileFolder), RecognitionHelper.InitializingFor.OnlineRecognition);

                form.Shown += (s, e) =>
                {
                    if (train != null)
                    {
                        // The fault name must match an EngineFault member exactly or Enum.Parse
                        // throws. Resetting it to None right after training limits the fault to
                        // that one call.
                        SpeechEngine.Fault = train.Length > 0 ? (EngineFault)Enum.Parse(typeof(EngineFault), train) : EngineFault.None;
                        TrainManager.I.TrainUser(new Owner(form), new DragonProfile("author", profileFolder), () => Console.WriteLine("Troubleshooting link clicked"));
                        SpeechEngine.Fault = EngineFault.None;
                        Console.WriteLine("Profile trained: " + TrainManager.I.IsProfileTrained(profileFolder, "author", 0));
                    }
                    // Training opens the profile anew: the text comes from the engine open now.
                    if (SingletonManager.DragonWrapper.Engine != null)
                    {
                        // Text can arrive off the UI thread, so Invoke moves the write onto it;
                        // assigning SelText inserts at the caret, replacing any selection.
                        SingletonManager.DragonWrapper.Engine.TextHeard += text =>
                        {
                            if (form.InvokeRequired)
                            {
                                form.Invoke(new Action(() => rtf.SelText = text));
                            }
                            else
                            {
                                rtf.SelText = text;
                            }
                        };
                    }
                    // Recording is toggled on and the caret moved to the end before the /hear text
                    // is sent, so it lands after the loaded text; the leading space keeps it apart
                    // from the last word.
                    model.ProcessToolbarAction(RecorderToolbarItems.CMD_TOGGLE_RECORDING);
                    rtf.SelStart = rtf.TextLength;
                    if (hear != null && SingletonManager.DragonWrapper.Engine != null)
                    {
                        SingletonManager.DragonWrapper.Engine.Hear(" " + hear);
                    }
                    rtf.SelStart = 0;
                    // Selects the first word: for "Dear doctor", IndexOf(' ') is 4, selecting
                    // "Dear"; a text with no space, or one starting with a space, selects nothing.
                    // The Bold click below then reaches ChangeSelectionBold through the
                    // RtfToolClick handler.
                    rtf.SelLength = rtf.Text.IndexOf(' ') > 0 ? rtf.Text.IndexOf(' ') : 0;
                    toolbar.ClickOnAToolbarItem(RTFToolbarItems.Bold.ToString());
                    if (close != null)
                    {
                        // Seconds are parsed with the invariant culture, e.g. "2.5" gives 2500 ms;
                        // stopping the timer on its first tick makes Application.Exit run once.
                        var timer = new Timer { Interval = (int)(double.Parse(close, CultureInfo.InvariantCulture) * 1000) };
                        timer.Tick += (ts, te) => { timer.Stop(); Application.Exit(); };
                        timer.Start();
                    }
                };
                Application.Run(form);
                Console.WriteLine("Live dictation ended in state " + model.CurrentState + ": " + rtf.Text.Trim());
            }
            return 0;
        }
    }

    /// <summary>The recognition window as the owner the training expects.</summary>
    internal sealed class Owner : IWindow
    {
        private readonly IWin32Window _window;

        internal Owner(IWin32Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Read from the wrapped window on each access, so it gives the window's handle at that
        /// moment.
        /// </summary>
        public IntPtr Handle
        {
            get { return _window.Handle; }
        }
    }
}
