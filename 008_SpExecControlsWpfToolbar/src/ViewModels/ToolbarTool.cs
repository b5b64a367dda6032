/*
 * Toolbar button model that adds visibility, customizability and text-display flags to ButtonTool.
 * An always-visible tool starts visible and ignores any attempt to hide it, while other tools
 * start hidden. IsReallyVisible is the value that filtering code reads, and subclasses override it
 * to add conditions. Each setter raises PropertyChanged only when its value actually changes.
 */
#region Using Directives
using System.Linq.Expressions;
using System.Windows;

using Zentevik.GALNENIA.SpeechExec;
using System.ComponentModel;

using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

using SpExec.Common.Environment;
#endregion Using Directives
namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    /// <summary>
    /// Model of Tools that get show on the Toolbar
    /// </summary>
    public class ToolbarTool : ButtonTool
    {
        #region Nested Types
        #endregion Nested Types

        #region Static Fields
        private static readonly PropertyChangedEventArgs _IsTextVisibleChangedArgs = ObservableObject.CreateArgs<ToolbarTool>(o => o.IsTextVisible);
        private static readonly PropertyChangedEventArgs _IsCustomizableChangedArgs = ObservableObject.CreateArgs<ToolbarTool>(o => o.IsCustomizable);
        /// <summary>
        /// Built from ButtonTool's IsVisible, the property this class overrides, so the
        /// notification names that same property.
        /// </summary>
        private static readonly PropertyChangedEventArgs _IsVisibleChangedArgs = ObservableObject.CreateArgs<ButtonTool>(o => o.IsVisible);
        #endregion Static Fields

        #region Fields
        private bool _isVisible;
        private bool _alwaysVisible;
        private bool _isCustomizable;
        private bool _isTextVisible;
        #endregion Fields

        #region Constructors & Destructor
        public ToolbarTool(CommandTool commandTool, string text, bool alwaysVisible)
            : base(commandTool, text)
        {
            Trace.LogEnter("ToolbarTool", "ToolbarTool", "{0}, {1}", text, alwaysVisible);

            // Registers IsReallyVisible as depending on IsVisible, so a change to visibility is
            // also reported for IsReallyVisible.
            this.AddPropertyDependecy(this, (ToolbarTool x) => x.IsVisible, (ToolbarTool x) => x.IsReallyVisible);
            // Tools start customizable, while text display starts off because _isTextVisible keeps
            // its default of false.
            _isCustomizable = true;
            _alwaysVisible = alwaysVisible;
            if (_alwaysVisible)
            {
                _isVisible = true;
            }
        }
        #endregion Constructors & Destructor

        #region Properties
        #region Public Properties
        /// <summary>
        /// Fixed at construction, so it never changes and needs no change notification.
        /// </summary>
        [NotNotifyProperty]
        public bool IsAlwaysVisible
        {
            get
            {
                return _alwaysVisible;
            }
        }

        public virtual bool IsCustomizable
        {
            get
            {
                return _isCustomizable;
            }
            set
            {
                if (_isCustomizable != value)
                {
                    _isCustomizable = value;
                    RaisePropertyChanged(_IsCustomizableChangedArgs);
                }
            }
        }

        public override bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                // For always-visible tools the setter does nothing, so IsVisible stays true as set
                // in the constructor.
                if (!_alwaysVisible && _isVisible != value)
                {
                    _isVisible = value;
                    RaisePropertyChanged(_IsVisibleChangedArgs);
                }
            }
        }

        public bool IsTextVisible
        {
            get
            {
                return _isTextVisible;
            }
            set
            {
                if (_isTextVisible != value)
                {
                    _isTextVisible = value;
                    RaisePropertyChanged(_IsTextVisibleChangedArgs);
                }
            }
        }

        public virtual bool IsReallyVisible
        {
            get
            {
                // The base rule; TemporaryHideableTool also requires that the tool is not
                // temporarily hidden.
                return IsVisible;
            }
        }
        #endregion Public Properties
        #endregion Properties
    }
}
