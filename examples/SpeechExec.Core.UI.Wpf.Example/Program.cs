/*
 * Runs a wizard view model and a validated form through the steps a bound view would take, and
 * prints each resulting state. Handlers on PropertyChanged and on the Next command's
 * CanExecuteChanged print which notifications each step fires. The wizard moves from the welcome
 * page to the author page, tries Next without an author name, then gets a name, moves on and
 * finishes. The form then takes three initials values in turn. The exit code is 0 when the wizard
 * finished, unless "--window" passes control to the dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SpExec.Core.UI.Wpf.Mvvm;

namespace SpeechExec.Core.UI.Wpf.Example
{
    /// <summary>
    /// Drives a wizard view model and a validated form the way bound buttons and text boxes would,
    /// and prints what a view would see. With "--window" on Windows it also shows the wizard in a
    /// modal WndBaseWithHelp dialog (WPF does not run under Mono).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The first argument not starting with "--" is the author name, so "--window" can come
            // before or after it; without one, a default name is used.
            string author = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Dr. Example";

            SetupWizardVM wizard = new SetupWizardVM();
            wizard.PropertyChanged += (s, e) => Console.WriteLine("  changed: " + e.PropertyName);
            wizard.NextCommand.CanExecuteChanged += (s, e) => Console.WriteLine("  Next button re-checks: " + wizard.NextCommand.CanExecute(null));
            Print(wizard);

            Console.WriteLine("Click Next:");
            wizard.NextCommand.ExecuteIfEnabled();
            Print(wizard);

            Console.WriteLine("Click Next without an author name:");
            Console.WriteLine("  ran: " + wizard.NextCommand.ExecuteIfEnabled());

            Console.WriteLine("Type the author name '" + author + "':");
            wizard.AuthorName = author;
            Console.WriteLine("Click Next, then Finish:");
            wizard.NextCommand.ExecuteIfEnabled();
            wizard.FinishCommand.ExecuteIfEnabled();
            Print(wizard);

            AuthorForm form = new AuthorForm();
            foreach (string initials in new[] { "", "ABCD", "AB" })
            {
                form.Initials = initials;
                // The error is read through the IDataErrorInfo indexer, as WPF bindings read it;
                // the warning text is only looked up when the Warnings dictionary holds the key.
                Console.WriteLine("Initials '{0}': invalid={1}, error='{2}', warning={3} '{4}'", initials, form.IsInvalid,
                    ((IDataErrorInfo)form)["Initials"], form.HasWarning["Initials"],
                    form.Warnings.ContainsKey("Initials") ? form.Warnings["Initials"] : "");
            }

            if (args.Contains("--window"))
            {
                return WizardWindow.Show(wizard);
            }
            return wizard.IsFinished ? 0 : 1;
        }

        private static void Print(SetupWizardVM wizard)
        {
            Console.WriteLine("Page {0} ({1}/{2}): Back {3}, Next {4}, Finish {5}, {6}", wizard.CurrentPage, wizard.CurrentPageIndex + 1,
                wizard.Pages.Length, wizard.BackCommand.CanExecute(null), wizard.NextCommand.CanExecute(null),
                wizard.IsFinishVisible, wizard.Summary);
        }
    }
}
