/*
 * A toolbar tool that can also be hidden for a while without changing its configured IsVisible
 * setting. IsReallyVisible combines the two: IsVisible true with IsHiddenTemporary true gives
 * false, and clearing IsHiddenTemporary gives true again. Tools created as always visible ignore
 * temporary hiding.
 */
#region Using Directives
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;

using Zentevik.GALNENIA.SpeechExec;

using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

using SpExec.Common.Environment;
#endregion Using Directives
namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    /// <summary>
    /// Model of Tools that are Temporarily Hideable
    /// </summary>
    public class TemporaryHideableTool: ToolbarTool
    {
        #region Nested Types
        #endregion Nested Types

        #region Static Fields
        private static readonly PropertyChangedEventArgs _IsHiddenTemporaryChangedArgs = ObservableObject.CreateArgs<TemporaryHideableTool>(o => o.IsHiddenTemporary);
        #endregion Static Fields

        #region Fields
        private bool _isHiddenTemporary;
        #endregion Fields

        #region Constructors & Destructor
        public TemporaryHideableTool(CommandTool commandTool, string text, bool alwaysVisible)
            : base(commandTool, text, alwaysVisible)
        {
            Trace.LogEnter("TemporaryHideableTool", "TemporaryHideableTool", "{0}, {1}", text, alwaysVisible);
            // Registers IsReallyVisible as depending on IsHiddenTemporary. Together with the
            // IsVisible dependency added by the base constructor, this covers both inputs of
            // IsReallyVisible.
            this.AddPropertyDependecy(this, (TemporaryHideableTool x) => x.IsHiddenTemporary, (TemporaryHideableTool x) => x.IsReallyVisible);
        }
        #endregion Constructors & Destructor

        #region Properties
        #region Public Properties
        public override bool IsReallyVisible
        {
            get
            {
                return IsVisible && !_isHiddenTemporary;
            }
        }

        public bool IsHiddenTemporary
        {
            get
            {
                return _isHiddenTemporary;
            }
            set
            {
                // Always-visible tools keep this flag false, and setting the value it already has
                // raises no notification.
                if (!IsAlwaysVisible && _isHiddenTemporary != value)
                {
                    _isHiddenTemporary = value;
                    RaisePropertyChanged(_IsHiddenTemporaryChangedArgs);
                }
            }
        }
        #endregion Public Properties
        #endregion Properties
    }
}
