/*
 * Unit tests for the carousel view models. They cover stepping the selection through a list padded
 * with dummy cards, and when a card's ProcessCommand may run and what it does while it runs or
 * fails. The first test works on the shared CarouselVM.I and the static DictationVM.SelectedItem,
 * and assigns ItemsPerPage and a fresh Dictations list before stepping; the second uses only fresh
 * cards.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using Xunit;

namespace SpExec.Controls.Wpf.Carousel.Tests
{
    public class CarouselViewModelTests
    {
        [Fact]
        public void SelectNextDictation_StepsAndStopsAtThePaddingCards()
        {
            // The list as CarouselWindow pads it: two dummy cards on each side of a, b, c.
            DictationVM a = Card("a"), b = Card("b"), c = Card("c");
            CarouselVM vm = CarouselVM.I;
            vm.ItemsPerPage = 5;
            vm.Dictations = new ObservableCollection<DictationVM>
            {
                new DummyCarouselCardVM(), new DummyCarouselCardVM(), a, b, c, new DummyCarouselCardVM(), new DummyCarouselCardVM()
            };

            vm.SelectNextDictation(true);      // nothing selected: lands on the first real card
            Assert.Same(a, vm.SelectedDictation);
            vm.SelectNextDictation(false);     // would reach a padding card
            Assert.Same(a, vm.SelectedDictation);
            vm.SelectNextDictation(true);
            Assert.Same(b, vm.SelectedDictation);
            // From b, the first step reaches c at index 4 and the second would reach the dummy at
            // index 5, so the selection stays on c.
            vm.SelectNextDictation(true);
            vm.SelectNextDictation(true);
            Assert.Same(c, vm.SelectedDictation);
            // The card chosen through the carousel is also DictationVM's static SelectedItem.
            Assert.Same(c, DictationVM.SelectedItem);

            vm.SelectedDictation = vm.Dictations[5];   // a padding card is never stored
            Assert.Same(c, vm.SelectedDictation);
        }

        [Fact]
        public void ProcessCommand_RunsForTheSelectedUnlockedCardAndHandsOnItsPath()
        {
            DictationVM card = Card(@"C:\Dictations\d1.dss");
            int canExecuteChanges = 0;
            card.ProcessCommand.CanExecuteChanged += (s, e) => canExecuteChanges++;
            Assert.False(card.ProcessCommand.CanExecute(null));

            card.IsSelected = true;
            Assert.True(card.ProcessCommand.CanExecute(null));
            // Locking a selected card disables the command again; each of the two property changes
            // raised CanExecuteChanged once.
            card.IsLocked = true;
            Assert.False(card.ProcessCommand.CanExecute(null));
            Assert.Equal(2, canExecuteChanges);

            string processed = null;
            bool processingWhileRunning = false;
            card.ProcessDictation += path => { processed = path; processingWhileRunning = card.ProcessCommand.CanExecute(null); };
            // The card is locked and CanExecute is false here, yet Execute still runs the handler,
            // so it does not check CanExecute itself.
            card.ProcessCommand.Execute(null);
            Assert.Equal(@"C:\Dictations\d1.dss", processed);
            Assert.True(processingWhileRunning);   // IsProcessing overrides the lock while it runs
            Assert.False(card.IsProcessing);

            DictationVM failing = Card("f");
            failing.ProcessDictation += path => throw new InvalidOperationException();
            // The same holds here: the card is not selected. The handler's exception reaches the
            // caller, and IsProcessing is false again afterwards.
            Assert.Throws<InvalidOperationException>(() => failing.ProcessCommand.Execute(null));
            Assert.False(failing.IsProcessing);
        }

        private static DictationVM Card(string path)
        {
            // FilePath and FileName get the same text; the card is bound to the test thread's
            // dispatcher.
            return new DictationVM(Dispatcher.CurrentDispatcher) { FilePath = path, FileName = path };
        }
    }
}
