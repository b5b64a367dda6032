using System;
using System.IO;
using System.Linq;
using System.Windows;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

namespace CarouselTest
{
    /// <summary>
    /// The carousel test program: shows the dictations of a folder as cards.
    /// Arguments: [dictation folder (default: the current folder)] [portrait folder (default:
    /// "Portraits" in the dictation folder)]. A file "Author_anything.ext" is a card of that author,
    /// a document with the same base name is its attached document, a read-only file is locked.
    /// </summary>
    public partial class App : Application
    {
        void App_Startup(object sender, StartupEventArgs e)
        {
            Trace.LogEnter("App", "App_Startup");
            string folder = Path.GetFullPath(e.Args.Length > 0 ? e.Args[0] : Environment.CurrentDirectory);
            string portraitFolder = e.Args.Length > 1 ? e.Args[1] : Path.Combine(folder, "Portraits");
            var window = new MainWindow();

            CarouselVM carousel = CarouselVM.I;
            carousel.ItemsPerPage = window.carousel.ViewSettings.ItemsPerPage;
            carousel.TitlePrefix = "Carousel test - {0}";
            carousel.SelectedFolderName = Path.GetFileName(folder);
            carousel.FilteredLabel = "Filtered";
            carousel.CommentLabel = "Comment:";
            carousel.TranscriptionistLabel = "Transcriptionist:";
            carousel.HighPriorityLabel = "High priority";
            carousel.EncryptedLabel = "Encrypted";
            carousel.QueuedForSRLabel = "Queued for speech recognition";
            carousel.HasMainDocumentLabel = "Document attached";
            carousel.StartTranscriptionLabel = "Start transcription";

            // Placeholder cards pad both ends, so the first and last dictation can reach the
            // middle slot.
            int padding = (carousel.ItemsPerPage - 1) / 2;
            window.carousel.SelectionPosition = padding;
            var files = Directory.GetFiles(folder).Where(f => f.fileHasMediaExtension()).OrderBy(f => f).ToList();
            for (int i = 0; i < padding; i++)
            {
                carousel.Dictations.Add(new DummyCarouselCardVM());
            }
            foreach (string file in files)
            {
                var card = CreateCard(file, portraitFolder, window);
                card.ProcessDictation += path => window.statusText.Text = "Process dictation: " + path;
                carousel.Dictations.Add(card);
            }
            for (int i = 0; i < padding; i++)
            {
                carousel.Dictations.Add(new DummyCarouselCardVM());
            }

            window.DataContext = new MainVM { IsFilteringEnabled = true, Dictations = carousel.Dictations };
            if (files.Count > 0)
            {
                carousel.SelectedDictation = carousel.Dictations[padding];
            }
            window.Show();
        }

        static DictationVM CreateCard(string file, string portraitFolder, Window window)
        {
            Trace.LogEnter("App", "CreateCard", "{0}", file);
            string name = Path.GetFileNameWithoutExtension(file);
            var card = new DictationVM(window.Dispatcher);
            card.SetAuthorPortraitFolderPath(portraitFolder);
            card.FileName = Path.GetFileName(file);
            card.FilePath = file;
            card.Author = name.Contains("_") ? name.Substring(0, name.IndexOf('_')) : "";
            card.Worktype = "";
            card.Comment = "";
            card.Transcriptionist = "";
            card.IsLocked = (File.GetAttributes(file) & FileAttributes.ReadOnly) != 0;
            card.StateText = card.IsLocked ? "Locked" : "New";
            card.MainDocumentPath = Directory.GetFiles(Path.GetDirectoryName(file), name + ".*")
                .FirstOrDefault(f => !f.fileHasMediaExtension());
            card.LengthFormatted = WaveLength(file);
            return card;
        }

        /// <summary>
        /// Length of a PCM wave file as m:ss from its header; "-" for other files.
        /// </summary>
        static string WaveLength(string file)
        {
            if (!file.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
            {
                return "-";
            }
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.BaseStream.Position = 28;
                int bytesPerSecond = reader.ReadInt32();
                var length = TimeSpan.FromSeconds(bytesPerSecond > 0 ? (reader.BaseStream.Length - 44) / bytesPerSecond : 0);
                return string.Format("{0}:{1:00}", (int)length.TotalMinutes, length.Seconds);
            }
        }
    }
}
