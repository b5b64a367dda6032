// The worklist's side of the correction editor: it prepares the player and the text manager, opens a
// correction for an audio file and its recognised RTF document, and shows the window.
//
//   Zentevik.GALNENIA.SpeechExec.Recognition.UI.Example.exe [audio.wav document.rtf] [/play] [/button:EVENT] [/close:SECONDS]
//
// Without files, a sample dictation (a WAV of tones and an RTF whose bookmarks give each word's audio)
// is written to a temporary folder. /play starts the playback once the window is shown; /button sends a
// SpeechMike button event (e.g. PlayTriggerPlayBtn) through the audio library stand-in instead;
// /close ends the program after the given seconds (for unattended runs). /live opens the document in the
// live dictation editor's toolbar and rich-text box instead (see LiveEditor.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Correction;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;
using global::SpeechExec.Recognition.Settings.UI.Enums;
using global::SpeechExec.Recognition.Settings.UI.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Example
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Options are the names below (alone or with ":value"); every other argument is a file, so an
            // absolute path starting with "/" is a file too.
            string[] options = { "/play", "/live", "/train", "/button", "/close", "/hear" };
            string[] files = args.Where(a => !options.Any(o => a.Equals(o, StringComparison.OrdinalIgnoreCase) || a.StartsWith(o + ":", StringComparison.OrdinalIgnoreCase))).ToArray();
            bool live = args.Contains("/live", StringComparer.OrdinalIgnoreCase);
            bool play = args.Contains("/play", StringComparer.OrdinalIgnoreCase);
            string button = Option(args, "/button:");
            string close = Option(args, "/close:");

            string audioPath;
            string rtfPath;
            if (files.Length >= 2 || (live && files.Length == 1))
            {
                // The document is the last file; the live editor needs no audio.
                audioPath = Path.GetFullPath(files[0]);
                rtfPath = Path.GetFullPath(files[files.Length - 1]);
            }
            else
            {
                string folder = Path.Combine(Path.GetTempPath(), "CorrectionExample");
                Directory.CreateDirectory(folder);
                audioPath = Path.Combine(folder, "dictation.wav");
                rtfPath = Path.Combine(folder, "dictation.rtf");
                SampleDictation.Write(audioPath, rtfPath);
            }

            if (live)
            {
                if (!File.Exists(rtfPath))
                {
                    Console.Error.WriteLine(new RtfDocumentNotFoundException(rtfPath).Message);
                    return 1;
                }
                return LiveEditor.Run(rtfPath, Option(args, "/hear:"), args.Contains("/train", StringComparer.OrdinalIgnoreCase) ? string.Empty : Option(args, "/train:"), close);
            }

            using (var form = new FrmCorrection())
            using (var dictation = new SpeechExecDictation())
            {
                // The worklist prepares the player and the text manager, then opens the dictation.
                PlayManager.I.Initialize(new AudioManager.AudioManager());
                PlayManager.I.CorrectionEnableHighlight = true;
                TextManager.I.Initialize(form.CorrectionControl);
                form.CorrectionViewModel.DictationPropertiesVM = new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertiesVM();
                form.EnableSpeechMikeSupport += (s, e) => CorrectionSpeechMikeHelper.I.Initialize(form.CorrectionViewModel, new HotkeyItem[0], dictation);
                form.DisableSpeechMikeSupport += (s, e) => CorrectionSpeechMikeHelper.I.Deinitialize();

                // A missing audio file or document is refused with its message.
                try
                {
                    if (!form.CorrectionViewModel.Open(audioPath, rtfPath))
                    {
                        Console.Error.WriteLine("The document could not be opened: " + rtfPath);
                        return 1;
                    }
                }
                catch (CorrectionBaseException e)
                {
                    Console.Error.WriteLine(e.LocalizedMessage);
                    return 1;
                }
                catch (Exception e) when (e is RtfDocumentNotFoundException || e is RtfDocumentNotValidException)
                {
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
                form.SetFormTitle(audioPath, rtfPath);
                form.CorrectionViewModel.InitializeAutoSaveTimer(30, 60);

                form.Shown += (s, e) =>
                {
                    if (play)
                    {
                        form.CorrectionViewModel.ExecutePlayerFunctionality(RecorderToolbarItems.Playback);
                    }
                    if (button != null)
                    {
                        SmXDeviceEvents.Send(button, 1);
                    }
                    if (close != null)
                    {
                        var timer = new Timer { Interval = (int)(double.Parse(close, CultureInfo.InvariantCulture) * 1000) };
                        timer.Tick += (ts, te) => { timer.Stop(); Application.Exit(); };
                        timer.Start();
                    }
                };
                form.VisibleChanged += (s, e) =>
                {
                    // Finish, suspend and cancel hide the window; the worklist then reads the result.
                    if (!form.Visible)
                    {
                        Console.WriteLine("Finished: " + form.FinishReason + ", export " + form.ExportOption + " " + form.ExportPath);
                        Application.Exit();
                    }
                };
                Application.Run(form);
                form.CorrectionViewModel.Close();
                PlayManager.I.DeInitialize();
                TextManager.I.DeInitialize();
            }
            return 0;
        }

        private static string Option(string[] args, string name)
        {
            string arg = args.FirstOrDefault(a => a.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            return arg == null ? null : arg.Substring(name.Length);
        }
    }

    /// <summary>
    /// A sample dictation: each word is a tone in the WAV, and the RTF marks each word with a bookmark
    /// naming its audio (T&lt;start&gt;_&lt;end&gt; in ms).
    /// </summary>
    internal static class SampleDictation
    {
        private const int SampleRate = 8000;

        internal static void Write(string audioPath, string rtfPath)
        {
            string[] lines =
            {
                "The patient was seen today for a follow up visit.",
                "Blood pressure is normal and the wound heals well.",
                "Please schedule the next appointment in two weeks."
            };
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs22 ");
            var samples = new List<short>();
            int time = 300;
            AddSilence(samples, time);
            foreach (string line in lines)
            {
                foreach (string word in line.Split(' '))
                {
                    int length = 150 + 45 * word.Length;
                    string name = TernBookmark.CreateName(time, time + length);
                    rtf.Append(@"{\*\bkmkstart ").Append(name).Append(@"}{\*\bkmkend ").Append(name).Append('}').Append(word).Append(' ');
                    AddTone(samples, length, 220 + 40 * word.Length);
                    AddSilence(samples, 120);
                    time += length + 120;
                }
                rtf.Append(@"\par ");
                AddSilence(samples, 400);
                time += 400;
            }
            rtf.Append('}');
            File.WriteAllText(rtfPath, rtf.ToString(), Encoding.ASCII);
            WriteWav(audioPath, samples);
        }

        private static void AddSilence(List<short> samples, int milliseconds)
        {
            samples.AddRange(Enumerable.Repeat((short)0, SampleRate * milliseconds / 1000));
        }

        private static void AddTone(List<short> samples, int milliseconds, int frequency)
        {
            int count = SampleRate * milliseconds / 1000;
            for (int i = 0; i < count; i++)
            {
                double envelope = Math.Sin(Math.PI * i / count);
                samples.Add((short)(12000 * envelope * Math.Sin(2 * Math.PI * frequency * i / SampleRate)));
            }
        }

        private static void WriteWav(string path, List<short> samples)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                int dataLength = samples.Count * 2;
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + dataLength);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(dataLength);
                foreach (short sample in samples)
                {
                    writer.Write(sample);
                }
            }
        }
    }
}
