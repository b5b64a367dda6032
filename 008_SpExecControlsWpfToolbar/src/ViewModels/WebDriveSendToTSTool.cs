/*
 * A toolbar tool whose tooltip switches between two texts: while IsAdditionalToolTipRequired is
 * true, ToolTipText returns the text stored in the base property, and otherwise it returns
 * BaseToolTipText. The flag raises its own change notification, and the constructor ties
 * ToolTipText to that flag.
 */
using System.ComponentModel;
using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    public class WebDriveSendToTSTool : TemporaryHideableTool
    {
        public WebDriveSendToTSTool(CommandTool commandTool, string text, bool alwaysVisible)
            : base(commandTool, text, alwaysVisible)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter(GetType().Name, "WebDriveSendToTSTool", "{0}, {1}", text, alwaysVisible);
           // ToolTipText is registered as depending on the flag, because the getter's result
           // changes with the flag even when no text is assigned.
           this.AddPropertyDependecy(this, x => x.IsAdditionalToolTipRequired, x => x.ToolTipText);
        }
        
        public override string ToolTipText
        {
            set
            {
                // This compares against the stored base text, not the getter's result, so
                // assigning the stored value raises nothing, even while BaseToolTipText is the
                // text displayed.
                if (base.ToolTipText != value)
                {
                    base.ToolTipText = value;
                    RaisePropertyChanged(_ToolTipTextChangedArgs);
                }
            }
            get
            {
                return IsAdditionalToolTipRequired ? base.ToolTipText : BaseToolTipText;
            }
        }

        bool _isAdditionalToolTipRequired;
        public bool IsAdditionalToolTipRequired
        {
            set
            {
                if (_isAdditionalToolTipRequired != value)
                {
                    _isAdditionalToolTipRequired = value;
                    RaisePropertyChanged(_IsAdditionalToolTipRequiredChangedArgs);
                }
            }
            get
            {
                return _isAdditionalToolTipRequired;
            }
        }

        private static readonly PropertyChangedEventArgs _IsAdditionalToolTipRequiredChangedArgs = CreateArgs<WebDriveSendToTSTool>(o => o.IsAdditionalToolTipRequired);
        private static readonly PropertyChangedEventArgs _ToolTipTextChangedArgs = CreateArgs<TemporaryHideableTool>(o => o.ToolTipText);
    }
}
