using SpeechExec.Core.UI.Help;
using System.Windows;
using System.Windows.Input;
using SpeechExec.Core.UI;

namespace SpExec.Core.UI.Wpf.Windows
{
    /// <summary>
    /// pre-implementation of IHelp for WPF, behaves differently than windows forms implementation ..
    /// </summary>
    public class WndBaseWithHelp : Windows.WndBase, IHelp
    {
        public const int DefaultHelpId = 1;

        //General Help property for Dialog and Form
        public virtual int HelpId { get; set; }

        /// <summary>
        /// ApplicationCommands.Help carries the F1 gesture, so F1 in this window calls ShowHelp.
        /// HelpId starts at DefaultHelpId; derived constructors can set their own value after this
        /// body runs.
        /// </summary>
        public WndBaseWithHelp()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBaseWithHelp", "WndBaseWithHelp");
            //capture the SCMethod Help Event Command
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, ExecuteHelp, CanExecuteHelp));
            HelpId = DefaultHelpId;
          }

        /// <summary>
        /// Gets access to help class which has been attached to the skin.
        /// </summary>
        /// <value>The helpsystem.</value>
        public HelpWrapper Help
        {
          get;
          set;
        }

        protected bool IsHelpExecutable
        {
            get
            {
                return (Help != null);
            }
        }

        //Default Auto-Bound Help ability
        protected void CanExecuteHelp(object sender, CanExecuteRoutedEventArgs e)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBaseWithHelp", "CanExecuteHelp");
            // With no Help attached, the command is disabled and F1 does nothing.
            e.CanExecute = IsHelpExecutable;
        }

        protected void ExecuteHelp(object sender, ExecutedRoutedEventArgs e)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBaseWithHelp", "ExecuteHelp");
          ShowHelp();
        }

        public virtual void ShowHelp()
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBaseWithHelp", "ShowHelp");
          ShowHelp(HelpId);
        }

        public virtual void ShowHelp(int helpId)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WndBaseWithHelp", "ShowHelp", "{0}", new object[] {helpId});
            // Without Help attached, any helpId is ignored and no error is raised.
            if (IsHelpExecutable)
            {
                Help.Help(helpId);
            }
        }
    }
}
