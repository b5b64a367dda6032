using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Tests
{
    /// <summary>
    /// A made dictation in a temporary folder: a WAV of one tone per word and an RTF whose bookmarks
    /// name each word's audio, opened in a correction window the way the worklist opens it.
    /// </summary>
    internal sealed class Dictation : IDisposable
    {
        /// <summary>The words and their audio (ms): alpha 200-500, beta 600-900, gamma 1000-1300, delta 1400-1700.</summary>
        internal static readonly string[] Words = { "alpha", "beta", "gamma", "delta" };

        /// <summary>
        /// Samples per second. With 16-bit mono samples, each millisecond is 8 samples and each
        /// second is 16000 bytes.
        /// </summary>
        private const int SampleRate = 8000;

        /// <summary>
        /// A fresh GUID per instance keeps each dictation's files apart, so a folder left behind by
        /// a failed delete cannot clash with the next test.
        /// </summary>
        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "CorrectionTests_" + Guid.NewGuid().ToString("N"));
        internal readonly string AudioPath;
        internal readonly string RtfPath;
        internal FrmCorrection Form;

        /// <param name="silentGamma">Gamma's bookmark gives it no audio (as a recogniser does for punctuation).</param>
        internal Dictation(bool silentGamma = false)
        {
            Directory.CreateDirectory(Folder);
            AudioPath = Path.Combine(Folder, "dictation.wav");
            RtfPath = Path.Combine(Folder, "dictation.rtf");
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            for (int i = 0; i < Words.Length; i++)
            {
                // For word i the bookmark spans Start(i) to Start(i) + 300, for example gamma
                // 1000-1300. With silentGamma, gamma gets 1000-1000, a zero-length span, while the
                // WAV still holds its tone.
                string name = TernBookmark.CreateName(Start(i), silentGamma && i == 2 ? Start(i) : Start(i) + 300);
                // Both bookmark tags sit in front of the word. A space separates the words but
                // none follows the last.
                rtf.Append(@"{\*\bkmkstart ").Append(name).Append(@"}{\*\bkmkend ").Append(name).Append('}');
                rtf.Append(Words[i]).Append(i < Words.Length - 1 ? " " : string.Empty);
            }
            File.WriteAllText(RtfPath, rtf.Append(@"\par}").ToString(), Encoding.ASCII);
            // 2000 ms covers delta's end at 1700 ms and leaves 300 ms of trailing silence.
            WriteWav(AudioPath, 2000);
        }

        /// <summary>
        /// Word 0 starts at 200 ms and each following word 400 ms later (200, 600, 1000, 1400),
        /// which leaves 100 ms of silence between the 300 ms words.
        /// </summary>
        internal static int Start(int word)
        {
            return 200 + 400 * word;
        }

        internal CorrectionControl Control
        {
            get { return Form.CorrectionControl; }
        }

        /// <summary>Opens the dictation in a shown correction window.</summary>
        internal Dictation Open()
        {
            // Installs a Windows Forms synchronization context on the test thread, so work posted
            // through SynchronizationContext.Current lands on this thread and runs when the Pump
            // calls process messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new FrmCorrection();
            // The play and text managers are initialised before the view model opens the files,
            // and Dispose de-initialises them in the same order.
            PlayManager.I.Initialize(new AudioManager.AudioManager());
            PlayManager.I.CorrectionEnableHighlight = true;
            TextManager.I.Initialize(Form.CorrectionControl);
            Form.CorrectionViewModel.DictationPropertiesVM = new SpExec.Controls.Wpf.Common.ViewModels.DictationPropertiesVM();
            // A false result from Open fails the test here, before any test code touches a
            // half-loaded window.
            Assert.True(Form.CorrectionViewModel.Open(AudioPath, RtfPath));
            Form.Show();
            // Gives the shown window 100 ms of message processing before the test acts on it.
            Pump(100);
            return this;
        }

        /// <summary>Runs the window's messages until the condition holds; false after the timeout.</summary>
        internal static bool PumpUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            // The condition is tested first, so a condition that already holds returns true at
            // once without pumping. Otherwise messages are processed in 10 ms steps until it holds
            // or the wall-clock deadline passes.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        internal static void Pump(int ms)
        {
            // The condition is never true, so this always pumps for the full ms, and the false
            // result is dropped.
            PumpUntil(() => false, ms);
        }

        public void Dispose()
        {
            // Form is set only by Open, so a Dictation that was never opened just deletes its
            // folder.
            if (Form != null)
            {
                Form.CorrectionViewModel.Close();
                PlayManager.I.DeInitialize();
                TextManager.I.DeInitialize();
                Form.Dispose();
            }
            // Only an IOException is swallowed, such as one from a file still held open. In that
            // case the folder stays in the temp path.
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        private static void WriteWav(string path, int milliseconds)
        {
            var samples = new List<short>();
            // 2000 ms at 8000 Hz gives 16000 samples. Sample i falls in millisecond i * 1000 /
            // 8000; for example, i = 1600 is 200 ms, alpha's first millisecond.
            for (int i = 0; i < SampleRate * milliseconds / 1000; i++)
            {
                int ms = i * 1000 / SampleRate;
                bool inWord = Enumerable.Range(0, Words.Length).Any(w => ms >= Start(w) && ms < Start(w) + 300);
                // Inside a word the sample is a 440 Hz sine at amplitude 10000, well within the
                // short range. Outside a word it is 0.
                samples.Add(inWord ? (short)(10000 * Math.Sin(2 * Math.PI * 440 * i / SampleRate)) : (short)0);
            }
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size is the 36 header bytes that follow this field plus the data bytes:
                // 36 + 32000 = 32036 for 2000 ms.
                writer.Write(36 + samples.Count * 2);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // Format chunk: 16 bytes follow, holding PCM (1), one channel, the sample rate,
                // bytes per second (8000 * 2 = 16000), block align 2 and 16 bits per sample.
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                // Data size in bytes, two per sample. BinaryWriter then writes each short
                // little-endian, as WAV expects.
                writer.Write(samples.Count * 2);
                samples.ForEach(writer.Write);
            }
        }
    }
}
