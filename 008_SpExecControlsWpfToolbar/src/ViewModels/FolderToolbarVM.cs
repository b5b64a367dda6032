/*
 * Builds the folder toolbar's buttons from main functionalities and tracks which of them are
 * enabled. AddTool turns a functionality into a ToolbarTool whose command runs a clone of its
 * binding and reads its can-execute state from a shared dictionary. FunctionalityEnabledChanged
 * writes to that dictionary and makes the commands of matching buttons re-query. A button
 * therefore stays disabled until its functionality has been reported enabled at least once.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Common.Tools;
using System.Collections.ObjectModel;
using Zentevik.GALNENIA.SpeechExec;
using System.Resources;
using SpExec.Functionality.Main;
#endregion Using Directives

namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    /// <summary>
    /// The FolderToolbarVM usesd by the FolderToolbar
    /// </summary>
    public class FolderToolbarVM : ObservableObject
    {
        #region Nested Types
        #endregion Nested Types

        #region Static Fields
        #endregion Static Fields

        #region Fields
        /// <summary>
        /// Keyed by MainFunctionality values; a functionality with no entry counts as disabled.
        /// </summary>
        private Dictionary<Enum, bool> _enabledStateForFunctionalities;
        private ResourceManager _textResourceManager;
        #endregion Fields

        #region Constructors & Destructor
        public FolderToolbarVM(Dictionary<MainFunctionality, FunctionalityBinding> functionalityBindings, ResourceManager textResourceManager)
        {
            Trace.LogEnter("FolderToolbarVM", "FolderToolbarVM");
            _enabledStateForFunctionalities = new Dictionary<Enum, bool>();
            _textResourceManager = textResourceManager;
            Buttons = new ObservableCollection<Tool>();
            FunctionalityBindings = functionalityBindings;
        }
        #endregion Constructors & Destructor

        #region Properties
        public Dictionary<MainFunctionality, FunctionalityBinding> FunctionalityBindings { get; set; }
        #endregion Properties

        #region Events
        #endregion Events

        #region Delegates
        #endregion Delegates

        #region Public Methods
        public void AddTool(MainFunctionality mainFunctionality)
        {
            Trace.LogEnter("FolderToolbarVM", "AddTool");

            // The functionality must be a key in FunctionalityBindings or the indexer throws. Each
            // button gets its own clone, so calling AddTool twice for one functionality gives two
            // independent buttons.
            FunctionalityBinding clone = FunctionalityBindings[mainFunctionality].Clone();

            string text = "";
            if (mainFunctionality == MainFunctionality.OpenRecorderToSetCommandsFunctionalityGuid)
            {
                text = _textResourceManager.GetString("TEXT_RECORDER_SETTINGS");
            }
            else
            {
                // The resource key is the functionality ID with its last
                // MainToolbarVM.GUIDSuffixLength characters cut off. The resource must exist:
                // GetString returns null for a missing key, and Replace would then throw.
                // Ampersands become underscores, which WPF uses as the access-key marker.
                text = _textResourceManager.GetString(clone.FunctionalityID.Remove(clone.FunctionalityID.Length - MainToolbarVM.GUIDSuffixLength)).Replace("&", "_");
            }
            RelayCommand executeGenericMainFunctionalityCommand = new RelayCommand(clone.Execute, 
                () => (_enabledStateForFunctionalities.ContainsKey(mainFunctionality)) ? _enabledStateForFunctionalities[mainFunctionality] : false);
            CommandTool commandTool = new CommandTool(mainFunctionality, text, executeGenericMainFunctionalityCommand);
            // Passing true makes the button always visible, so it cannot be hidden through
            // IsVisible.
            ToolbarTool newTool = new ToolbarTool(commandTool, text, true);
            this.Buttons.Add(newTool);
        }

        #endregion Public Methods

        #region Properties
        #region Public Properties
        public ObservableCollection<Tool> Buttons { get; private set; }
        #endregion Public Properties
        #endregion Properties

        #region Methods
        #region Non-Public Methods
        public void FunctionalityEnabledChanged(MainFunctionality mainFunctionality, bool newEnabledState)
        {
            Trace.LogEnter("FolderToolbarVM", "FunctionalityEnabledChanged", "{0}", newEnabledState);
            // The state is stored even when no button for this functionality exists yet, so a
            // button added later starts with it.
            _enabledStateForFunctionalities[mainFunctionality] = newEnabledState;
            
            // Every button must be a ToolbarTool whose ID is a MainFunctionality and whose command
            // is a RelayCommand, or the casts throw. All matching buttons are refreshed, including
            // duplicates.
            foreach (ToolbarTool tool in this.Buttons)
            {
                if ((MainFunctionality)tool.ID == mainFunctionality)
                {
                    ((RelayCommand)tool.CommandTool.Command).RaiseCanExecuteChanged();
                }
            }
        }
        #endregion Non-Public Methods
        #endregion Methods

    }
}
