/*
 * Tests single dictation cards built without a model object: blank text shown as a hyphen, the
 * attached-document flag following the main document path, the author portrait path, and when the
 * process command runs and what it raises.
 */
using System.Collections.Generic;
using System.IO;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Xunit;

namespace CarouselTest.Tests
{
    public class DictationVMTests
    {
        [Theory]
        [InlineData("", "-")]
        [InlineData("   ", "-")]
        [InlineData(" a ", " a ")]
        public void TextFields_ShowAHyphenWhenBlank(string text, string expected)
        {
            // The same text goes into all four fields, so each row checks all of them; text of
            // only spaces counts as blank, while text with spaces around it is shown unchanged.
            var card = new DictationVM(null) { Author = text, Worktype = text, Comment = text, Transcriptionist = text };

            Assert.Equal(new[] { expected, expected, expected, expected }, new[] { card.Author, card.Worktype, card.Comment, card.Transcriptionist });
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("letter.rtf", true)]
        public void HasAttachedDocument_FollowsMainDocumentPath(string path, bool expected)
        {
            // Starting from a non-empty path makes both rows a real change, so the notification is
            // expected whether the flag turns false or stays true.
            var card = new DictationVM(null) { MainDocumentPath = "old.rtf" };
            var changed = new List<string>();
            card.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            card.MainDocumentPath = path;

            Assert.Equal(expected, card.HasAttachedDocument);
            Assert.Contains("HasAttachedDocument", changed);
        }

        [Fact]
        public void ImagePath_IsTheAuthorsPortrait()
        {
            var card = new DictationVM(null) { Author = "Miller" };
            string folder = Path.Combine(Path.GetTempPath(), "portraits");

            card.SetAuthorPortraitFolderPath(folder);

            // The expected path is the folder joined with the author's name plus ".png".
            Assert.Equal(Path.Combine(folder, "Miller.png"), card.ImagePath);
        }

        [Fact]
        public void ProcessCommand_RaisesProcessDictationWithTheFilePath()
        {
            var card = new DictationVM(null) { FilePath = "/dictations/Miller_0001.wav", IsSelected = true };
            string processed = null;
            bool processing = false;
            // The handler reads IsProcessing while the event runs: the test expects it true inside
            // the handler and false once Execute has returned.
            card.ProcessDictation += path => { processed = path; processing = card.IsProcessing; };

            card.ProcessCommand.Execute(null);

            Assert.Equal("/dictations/Miller_0001.wav", processed);
            Assert.True(processing);
            Assert.False(card.IsProcessing);
        }

        /// <summary>
        /// The rows give the rule: a selected unlocked card is enabled, an unselected or locked one
        /// is not, but a card that is processing is enabled even when locked and unselected.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, true)]
        [InlineData(false, false, false, false)]
        [InlineData(true, true, false, false)]
        [InlineData(false, true, true, true)]
        public void ProcessCommand_IsEnabledForASelectedUnlockedOrProcessingCard(bool selected, bool locked, bool processing, bool expected)
        {
            var card = new DictationVM(null) { IsSelected = selected, IsLocked = locked, IsProcessing = processing };
            int changes = 0;
            card.ProcessCommand.CanExecuteChanged += (s, e) => changes++;

            bool enabled = card.ProcessCommand.CanExecute(null);
            // Flipping IsLocked after the check must raise CanExecuteChanged exactly once.
            card.IsLocked = !locked;

            Assert.Equal(expected, enabled);
            Assert.Equal(1, changes);
        }
    }
}
