using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

namespace CarouselTest
{
    /// <summary>
    /// Makes the test program's cards from dictation files: a file "Author_anything.ext" is a card
    /// of that author, a document with the same base name is its attached document, a read-only
    /// file is locked.
    /// </summary>
    public static class DictationCards
    {
        /// <summary>
        /// The dictation (media) files of the folder, sorted by name.
        /// </summary>
        public static List<string> Files(string folder)
        {
            Trace.LogEnter("DictationCards", "Files", "{0}", folder);
            return Directory.GetFiles(folder).Where(f => f.fileHasMediaExtension()).OrderBy(f => f).ToList();
        }

        /// <summary>
        /// The card of one dictation file.
        /// </summary>
        public static DictationVM Create(string file, string portraitFolder, Dispatcher dispatcher)
        {
            Trace.LogEnter("DictationCards", "Create", "{0}", file);
            string name = Path.GetFileNameWithoutExtension(file);
            var card = new DictationVM(dispatcher);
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
