using System;
using System.IO;
using System.Windows;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Zentevik.GALNENIA.SpeechExec;

namespace CarouselTest
{
    /// <summary>
    /// The carousel test program: shows the dictations of a folder as cards (see DictationCards).
    /// Arguments: [dictation folder (default: the current folder)] [portrait folder (default:
    /// "Portraits" in the dictation folder)].
    /// </summary>
    public partial class App : Application
    {
        void App_Startup(object sender, StartupEventArgs e)
        {
            Trace.LogEnter("App", "App_Startup");
            string folder = Path.GetFullPath(e.Args.Length > 0 ? e.Args[0] : Environment.CurrentDirectory);
            string portraitFolder = e.Args.Length > 1 ? e.Args[1] : Path.Combine(folder, "Portraits");
            CarouselVM carousel = CarouselVM.I;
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
            var window = new MainWindow();
            carousel.ItemsPerPage = window.carousel.ViewSettings.ItemsPerPage;

            // Placeholder cards pad both ends, so the first and last dictation can reach the
            // middle slot.
            int padding = (carousel.ItemsPerPage - 1) / 2;
            window.carousel.SelectionPosition = padding;
            var files = DictationCards.Files(folder);
            for (int i = 0; i < padding; i++)
            {
                carousel.Dictations.Add(new DummyCarouselCardVM());
            }
            foreach (string file in files)
            {
                var card = DictationCards.Create(file, portraitFolder, Dispatcher);
                card.ProcessDictation += path => window.statusText.Text = "Process dictation: " + path;
                carousel.Dictations.Add(card);
            }
            for (int i = 0; i < padding; i++)
            {
                carousel.Dictations.Add(new DummyCarouselCardVM());
            }

            // The list gets its items before the selection, so the selected card is in the list.
            window.DataContext = new MainVM { IsFilteringEnabled = true, Dictations = carousel.Dictations };
            if (files.Count > 0)
            {
                carousel.SelectedDictation = carousel.Dictations[padding];
            }
            window.Show();
        }
    }
}
