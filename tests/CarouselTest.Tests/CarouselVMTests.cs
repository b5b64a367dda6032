/*
 * Tests the process-wide carousel view model: moving the selection by one card, refusing
 * placeholder cards as the selection, and a selected placeholder handing selection back to the
 * last real card. Each test rebuilds the singleton's cards through Carousel, so earlier tests
 * leave no cards behind.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Xunit;

// CarouselVM.I and DictationVM.SelectedItem are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarouselTest.Tests
{
    public class CarouselVMTests
    {
        /// <summary>
        /// Fills the carousel (five cards per page) after a pattern: "C" a dictation card, "D" a
        /// placeholder card; then selects the card at index selected.
        /// </summary>
        private static CarouselVM Carousel(string cards, int selected)
        {
            CarouselVM carousel = CarouselVM.I;
            carousel.ItemsPerPage = 5;
            // Clears the selection left by an earlier test, on both the carousel and the static
            // item, before the new cards go in.
            carousel.SelectedDictation = null;
            DictationVM.SelectedItem = null;
            carousel.Dictations = new ObservableCollection<DictationVM>(
                cards.Select(c => c == 'D' ? new DummyCarouselCardVM() : new DictationVM(null)));
            carousel.SelectedDictation = carousel.Dictations[selected];
            return carousel;
        }

        /// <summary>
        /// With "DDCCCCDD" the real cards sit at indexes 2 to 5: from 2 going right gives 3 and
        /// from 5 going left gives 4, while 2 going left and 5 going right stay where they are.
        /// </summary>
        [Theory]
        [InlineData(2, true, 3)]
        [InlineData(5, false, 4)]
        [InlineData(2, false, 2)]
        [InlineData(5, true, 5)]
        public void SelectNextDictation_MovesOneCardWithinTheClampedRange(int start, bool right, int expected)
        {
            CarouselVM carousel = Carousel("DDCCCCDD", start);

            carousel.SelectNextDictation(right);

            Assert.Same(carousel.Dictations[expected], carousel.SelectedDictation);
            // Only the new card stays selected.
            Assert.Equal(new[] { expected }, Enumerable.Range(0, carousel.Dictations.Count).Where(i => carousel.Dictations[i].IsSelected));
        }

        /// <summary>
        /// Both rows select card 2 first and then try placeholder 0; "DDCCCCDD" has eight cards and
        /// keeps card 2, while "DDCD" has four.
        /// </summary>
        [Theory]
        [InlineData("DDCCCCDD", true)]
        [InlineData("DDCD", false)]
        public void SelectedDictation_RefusesPlaceholderCards(string cards, bool keepsSelection)
        {
            CarouselVM carousel = Carousel(cards, 2);
            DictationVM selected = carousel.SelectedDictation;

            carousel.SelectedDictation = carousel.Dictations[0];

            // One card short of a page, the selection is cleared instead.
            Assert.Same(keepsSelection ? selected : null, carousel.SelectedDictation);
        }

        [Fact]
        public void PlaceholderCard_SelectedReselectsTheLastRealCard()
        {
            // Selecting and then deselecting the card makes it the last real card selected, which
            // the placeholder is expected to hand the selection back to.
            var card = new DictationVM(null) { IsSelected = true };
            card.IsSelected = false;
            var placeholder = new DummyCarouselCardVM();

            placeholder.IsSelected = true;

            Assert.False(placeholder.IsSelected);
            Assert.True(card.IsSelected);
            Assert.Same(card, DictationVM.SelectedItem);
        }
    }
}
