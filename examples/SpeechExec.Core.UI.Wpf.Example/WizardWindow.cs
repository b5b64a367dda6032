using System;
using System.Windows.Controls;
using SpExec.Core.UI.Wpf.Windows;

namespace SpeechExec.Core.UI.Wpf.Example
{
    /// <summary>
    /// The wizard in a product dialog window (Windows only): modal without an owner, F1 help
    /// disabled because no help file is attached, WindowClosed reported.
    /// </summary>
    internal static class WizardWindow
    {
        internal static int Show(SetupWizardVM wizard)
        {
            WndBaseWithHelp window = new WndBaseWithHelp { Title = "Setup", Width = 360, Height = 160, DataContext = wizard };
            TextBlock text = new TextBlock { Margin = new System.Windows.Thickness(12) };
            text.SetBinding(TextBlock.TextProperty, "Summary");
            window.Content = text;
            window.WindowClosed += w => Console.WriteLine("Window closed.");
            window.ShowDialogWithNoParent();
            return 0;
        }
    }
}
