/*
 * Tests the wizard base over an enum of pages and the validation base's bookkeeping of errors and
 * warnings. The wizard orders its pages by enum value, not by declaration order, and steps through
 * them with Next and Back commands. Form only exposes the protected setters, so tests can raise
 * and clear errors and warnings directly and watch the indexer notifications.
 */
using System.Collections.Generic;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using Xunit;

namespace SpeechExec.Core.UI.Wpf.Tests
{
    public class WizardAndValidationTests
    {
        // Declared out of value order on purpose: pages follow the values.
        public enum Pages { Intro = 0, Done = 2, Setup = 1 }

        /// <summary>
        /// The subclass is empty, so paging, flags and commands all come from the base type,
        /// parameterised by Pages.
        /// </summary>
        public class Wizard : WpfWizardViewModelBase<Pages> { }

        public class Form : ValidationObservableObject
        {
            public void Error(string property, string message) { SetError(property, message); }
            public void NoError(string property) { ClearError(property); }
            public void Warning(string property, string message) { SetWarning(property, message); }
            public void NoWarning(string property) { ClearWarning(property); }
        }

        [Fact]
        public void Wizard_WalksPagesInValueOrderWithFlagsAndCommands()
        {
            var wizard = new Wizard();
            int nextChanged = 0;
            wizard.NextCommand.CanExecuteChanged += (s, e) => nextChanged++;

            // Done is declared before Setup but has the value 2, so value order puts it last.
            Assert.Equal(new[] { Pages.Intro, Pages.Setup, Pages.Done }, wizard.Pages);
            Assert.False(wizard.BackCommand.CanExecute(null));
            Assert.True(wizard.IsNextVisible);

            wizard.NextCommand.Execute(null);
            wizard.NextCommand.Execute(null);

            Assert.Equal(Pages.Done, wizard.CurrentPage);
            Assert.False(wizard.NextCommand.CanExecute(null));
            Assert.True(wizard.IsFinishEnabled);
            Assert.True(wizard.IsFinishVisible);
            // Each of the two Next steps raises CanExecuteChanged once. At Done, Next is disabled
            // and Finish is enabled and visible.
            Assert.Equal(2, nextChanged);

            wizard.BackCommand.Execute(null);
            Assert.Equal(Pages.Setup, wizard.CurrentPage);
            Assert.True(wizard.IsBackEnabled);
        }

        [Fact]
        public void Errors_MakeObjectInvalidAndNotifyHasErrorIndexer()
        {
            var form = new Form();
            var hasErrorEvents = new List<string>();
            form.HasError.PropertyChanged += (s, e) => hasErrorEvents.Add(e.PropertyName);

            form.Error("Name", "Name is missing");

            Assert.True(form.IsInvalid);
            Assert.True(form.HasError["Name"]);
            Assert.Equal("Name is missing", ((System.ComponentModel.IDataErrorInfo)form)["Name"]);
            // Setting one error announces the HasError indexer once, under the name "Item".
            Assert.Equal(new[] { "Item" }, hasErrorEvents);

            form.NoError("Name");
            Assert.False(form.IsInvalid);
            // After clearing, IDataErrorInfo gives an empty string for the property, not null.
            Assert.Equal("", ((System.ComponentModel.IDataErrorInfo)form)["Name"]);
        }

        [Fact]
        public void Warnings_NotifyHasWarningIndexerButDoNotInvalidate()
        {
            var form = new Form();
            int hasWarningEvents = 0;
            form.HasWarning.PropertyChanged += (s, e) => { if (e.PropertyName == "Item") hasWarningEvents++; };

            form.Warning("Name", "Unusual name");
            Assert.True(form.HasWarning["Name"]);
            // Warnings are kept apart from errors and do not make the form invalid. Setting and
            // clearing each raise one "Item" notification, hence 2.
            Assert.False(form.IsInvalid);

            form.NoWarning("Name");
            Assert.False(form.HasWarning["Name"]);
            Assert.Equal(2, hasWarningEvents);
        }
    }
}
