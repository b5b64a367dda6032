/*
 * Builds the main toolbar's view model and then changes it on request. Construction parses the
 * default toolbar XML into groups of tools, and each tool wraps a command bound to one
 * functionality. A tool's starting visibility comes from the user XML where that XML names the
 * tool. The id-based setters then enable, check, show or hide tools through a shared tool
 * container. Enablement is kept in a separate map that each command's can-execute delegate reads
 * when queried. The device and login methods run after construction, and CurrentVisibilities saves
 * and restores visibilities, leaving device-driven tools alone.
 */
namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Resources;

    using Common.Environment;
    using Common.Tools;
    using Core.UI.Wpf.Mvvm.Foundation;
    using Functionality.Main;
    using Functionality.Main.ToolbarXml;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.Core.Extensions;

    public class MainToolbarVM : ObservableObject
    {
        /// <summary>
        /// Number of trailing characters cut from each binding's FunctionalityID to get its
        /// resource key; for example, an ID of 40 characters keeps its first 7.
        /// </summary>
        public const int GUIDSuffixLength = 33;

        /// <summary>
        /// Joined with the upper-cased group key to find a group's display text, so a key of "file"
        /// looks up TOOLBAR_GROUP_FILE.
        /// </summary>
        private const string GroupResourcePrefix = "TOOLBAR_GROUP_";
        /// <summary>
        /// Appended to a tool's resource key to find the extra tooltip line.
        /// </summary>
        private const string ToolTipDescriptionPostFix = "_DESCRIPTION";

        private ToolContainer<ToolbarTool> _toolContainer;
        /// <summary>
        /// Enablement per tool id; an id missing here counts as disabled, both in
        /// GetFunctionalityEnabled and in the command's can-execute predicate.
        /// </summary>
        private Dictionary<Enum, bool> _enabledStateForFunctionalities;
        private ResourceManager _resourceManager;
        private bool _isTextVisible;
        /// <summary>
        /// When set, the upload tool and the temporary-hideable tools start visible whatever the
        /// user XML says.
        /// </summary>
        private bool _resetWebDriveToolbarItems;
        /// <summary>
        /// When set, the buy-license tool is marked always visible.
        /// </summary>
        private bool _appLicenseIsTrialOnly;

        public MainToolbarVM(Dictionary<MainFunctionality, FunctionalityBinding> funtionalityBindings, string userGroupXml, string defaultGroupXml, ResourceManager resourceManager, bool resetWebDriveToolbarItems, bool appLicenseIsTrialOnly)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "MainToolbarVM", "{0}, {1}", new object[]{ userGroupXml, defaultGroupXml });
            this._enabledStateForFunctionalities = new Dictionary<Enum, bool>();
            this._resourceManager = resourceManager;
            this._resetWebDriveToolbarItems = resetWebDriveToolbarItems;
            this._appLicenseIsTrialOnly = appLicenseIsTrialOnly;
            // The resource manager and both flags are stored before this call because Initialize
            // reads them while building the tools.
            this.Initialize(funtionalityBindings, userGroupXml, defaultGroupXml);
        }

        /// <summary>
        /// Ids not in the toolbar are ignored and not recorded, so enabling an absent tool has no
        /// later effect.
        /// </summary>
        public void SetFunctionalityEnabled(Enum toolId, bool isEnabled)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "SetFunctionalityEnabled", "{0}, {1}", new object[]{ toolId, isEnabled });
            if (this._toolContainer.ContainsKey(toolId))
            {
                // The value is stored before CanExecuteChanged is raised, so bound controls
                // re-query the predicate built in Initialize and read the new value. The cast
                // relies on each tool's command being that RelayCommand.
                this._enabledStateForFunctionalities[toolId] = isEnabled;
                ((RelayCommand)this._toolContainer[toolId].CommandTool.Command)
                    .RaiseCanExecuteChanged();
            }
        }

        public bool GetFunctionalityEnabled(Enum toolId)
        {
            // True only if the tool exists and was explicitly enabled; a tool never passed to
            // SetFunctionalityEnabled reads as false.
            return this._toolContainer.ContainsKey(toolId) && this._enabledStateForFunctionalities.ContainsKey(toolId) && this._enabledStateForFunctionalities[toolId];
        }

        public void SetFunctionalityChecked(Enum toolId, bool isChecked)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "SetFunctionalityChecked", "{0}, {1}", new object[]{ toolId, isChecked });
            if (this._toolContainer.ContainsKey(toolId))
            {
                // Sets the tool's on or checked state; unknown ids are ignored.
                this._toolContainer[toolId].CommandTool.IsGoingOn = isChecked;
            }
        }

        public bool GetFunctionalityVisibility(Enum toolId)
        {
            // Unknown ids read as hidden.
            return this._toolContainer.ContainsKey(toolId) && this._toolContainer[toolId].IsVisible;
        }

        public void SetFunctionalityVisibility(Enum toolId, bool isVisible)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "SetFunctionalityVisibility", "{0}, {1}", new object[]{ toolId, isVisible });
            if (this._toolContainer.ContainsKey(toolId))
            {
                this._toolContainer[toolId].IsVisible = isVisible;
            }
        }

        /// <summary>
        /// Only tools built as TemporaryHideableTool react, and for all other ids the call does
        /// nothing. The flag is inverted, so passing false sets IsHiddenTemporary, and the tool's
        /// own IsVisible is not touched.
        /// </summary>
        public void SetFunctionalityVisibilityTemporary(Enum toolId, bool temporaryVisiblity)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "SetFunctionalityVisibilityTemporary", "{0}, {1}", new object[]{ toolId, temporaryVisiblity });
            if (this._toolContainer.ContainsKey(toolId))
            {
                TemporaryHideableTool hideableTool = this._toolContainer[toolId] as TemporaryHideableTool;
                if ((object)hideableTool != null)
                {
                    hideableTool.IsHiddenTemporary = !temporaryVisiblity;
                }
            }
        }

        /// <summary>
        /// Reads both XML strings for visibilities, then walks the default XML's groups in order.
        /// The default XML alone decides which tools exist and where they sit, and a tool named
        /// only in the user XML is never created.
        /// </summary>
        private void Initialize(Dictionary<MainFunctionality, FunctionalityBinding> functionalityBindings, string userGroupXml, string defaultGroupXml)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "Initialize", "{0}, {1}", new object[]{ userGroupXml, defaultGroupXml });
            // Creating a fresh container, enablement map and group list leaves every tool disabled
            // until SetFunctionalityEnabled is called.
            this._toolContainer = new ToolContainer<ToolbarTool>();
            this._enabledStateForFunctionalities = new Dictionary<Enum, bool>();
            this.Groups = new ObservableCollection<Group>();
            
            Zentevik.GALNENIA.SpeechExec.Trace.LogDebug("Parsing user group xml...", new object[0]);
            // Where a functionality is missing from this map, the descriptor's own IsVisible is
            // used below.
            Dictionary<MainFunctionality, bool> userSetVisibilities = GetVisibilities(userGroupXml);

            Zentevik.GALNENIA.SpeechExec.Trace.LogDebug("Parsing default group xml...", new object[0]);
            // Parsed from the same XML that defines the groups and tools built below.
            this.DefaultVisibilities = GetVisibilities(defaultGroupXml);

            ObjectFactory.GetInstance<ToolbarXml>().Parse(defaultGroupXml).ForEach(
                delegate(KeyValuePair<string, List<FunctionalityDescriptor>> groupDefinition)
                {
                    Group group = new ToolbarGroup(groupDefinition.Key)
                    {
                        Text = this._resourceManager.GetString(GroupResourcePrefix + groupDefinition.Key.ToUpperInvariant())
                    };
                    
                    groupDefinition.Value.ForEach(
                        delegate(FunctionalityDescriptor descriptor)
                        {
                            MainFunctionality functionality = descriptor.Functionality;
                            // A Clone of the binding is used rather than the shared entry. A
                            // functionality in the default XML with no entry in the bindings
                            // dictionary makes this lookup throw KeyNotFoundException.
                            FunctionalityBinding binding = functionalityBindings[functionality].Clone();

                            // Removes the last GUIDSuffixLength characters; an ID shorter than
                            // that makes Remove throw ArgumentOutOfRangeException.
                            string functionalityID = binding.FunctionalityID.Remove(binding.FunctionalityID.Length - GUIDSuffixLength);

                            // Each & in the resource text becomes _, which is the access-key
                            // marker in WPF.
                            string text = this._resourceManager.GetString(functionalityID)
                                .Replace("&", "_");

                            // May be null or empty, and in that case no second tooltip line is
                            // added below.
                            string toolTipText = this._resourceManager.GetString(functionalityID + ToolTipDescriptionPostFix);

                            // The predicate reads the shared enablement map each time it is
                            // queried, so later SetFunctionalityEnabled calls take effect without
                            // rebuilding the command. A missing entry means disabled.
                            RelayCommand command = new RelayCommand(binding.Execute, () => this._enabledStateForFunctionalities.ContainsKey(functionality) ? this._enabledStateForFunctionalities[functionality] : false);
                            CommandTool commandTool = new CommandTool(functionality, text, command);

                            ToolbarTool tool = null;

                            // Picks the tool type. Upload-related functionalities get specialised
                            // tools, BuyLicense depends on the trial flag, and all others get a
                            // plain ToolbarTool.
                            switch (functionality)
                            {
                                case MainFunctionality.CLEAR_UPLOAD_QUEUE:
                                case MainFunctionality.SEND_TO_TS_TOOL:
                                case MainFunctionality.SEND_TO_SPEECHLIVESR:
                                case MainFunctionality.GET_TRANSCRIPTION:
                                case MainFunctionality.SEND_TO_ASR_TOOL:
                                case MainFunctionality.NEW_DICT:
                                case MainFunctionality.SEND_TO_TS_TIP:
                                {
                                    // A user setting wins over the default descriptor. The reset
                                    // flag only forces visibility on for the upload tool and the
                                    // temporary-hideable tools, not for the send to transcription
                                    // service and send to speech recognition tools.
                                    bool userSaysToolIsVisible = userSetVisibilities.ContainsKey(functionality) ? userSetVisibilities[functionality] : descriptor.IsVisible;

                                    // For example, if the user XML hides the upload tool but the
                                    // reset flag is set, the tool still starts visible.
                                    bool visibleByDefaultAndOrUserSaysIfIs = this._resetWebDriveToolbarItems || userSaysToolIsVisible;

                                    if (functionality == MainFunctionality.CLEAR_UPLOAD_QUEUE) //WebDrive Upload
                                    {
                                        tool = new WebDriveUploadsTool(commandTool, text, descriptor.IsAlwaysVisible) 
                                        {
                                            IsVisible = (visibleByDefaultAndOrUserSaysIfIs)
                                        };
                                    }
                                    else if (functionality == MainFunctionality.SEND_TO_TS_TOOL || functionality == MainFunctionality.SEND_TO_ASR_TOOL) //WebDrive Send to Transcription Service & Send to Speech Recognition
                                    {
                                        // The two send tools share this tool type and
                                        // always keep the user's choice, even when the reset flag
                                        // is set.
                                        tool = new WebDriveSendToTSTool(commandTool, text, descriptor.IsAlwaysVisible) 
                                        {
                                            IsVisible = (userSaysToolIsVisible)
                                        };
                                    }
                                    else if (functionality == MainFunctionality.GET_TRANSCRIPTION || functionality == MainFunctionality.SEND_TO_SPEECHLIVESR ||
                                             functionality == MainFunctionality.NEW_DICT || functionality == MainFunctionality.SEND_TO_TS_TIP)
                                    {
                                        //Get Transcription & Send to cloud speech recognition & New Dictation & Send to Transcription Service tip
                                        //are temporary hideable tools
                                        tool = new TemporaryHideableTool(commandTool, text, descriptor.IsAlwaysVisible) 
                                        {
                                            IsVisible = (visibleByDefaultAndOrUserSaysIfIs)
                                        };
                                    }

                                    // Each functionality in these case labels matches one of the
                                    // branches above, so tool is never left null here.
                                    break;
                                }
                                case MainFunctionality.BuyLicense:
                                {
                                    // A trial-only license forces the buy-license tool to be
                                    // always visible; otherwise the descriptor decides. Its
                                    // IsVisible still follows the user setting first and the
                                    // default second.
                                    bool isAlwaysVisible = this._appLicenseIsTrialOnly || descriptor.IsAlwaysVisible;
                                    
                                    tool = new ToolbarTool(commandTool, text, isAlwaysVisible) 
                                    {
                                        IsVisible = (userSetVisibilities.ContainsKey(functionality) ? userSetVisibilities[functionality] : descriptor.IsVisible)
                                    };

                                    break;
                                }
                                default:
                                {
                                    tool = new ToolbarTool(commandTool, text, descriptor.IsAlwaysVisible) 
                                    {
                                        IsVisible = (userSetVisibilities.ContainsKey(functionality) ? userSetVisibilities[functionality] : descriptor.IsVisible)
                                    };

                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(toolTipText))
                            {
                                // The description is appended on a new line after the tooltip text
                                // the tool already has.
                                tool.ToolTipText += Environment.NewLine + toolTipText;
                            }

                            // The same tool object goes into both the container and the group, so
                            // the id-based setters and the group-based properties act on one
                            // instance.
                            this._toolContainer.Add(tool);
                            group.AddTool(tool);
                        });

                    this.Groups.Add(group);
                });

            // Runs after all groups exist, so the setter pushes false to every tool.
            this.IsToolbarButtonTextVisible = false;
        }

        /// <summary>
        /// Must run after construction because it looks up these tools with the container indexer
        /// without checking that they exist. Each block ties a tool's visibility to a device state
        /// or to the application level, and clears IsCustomizable.
        /// </summary>
        public void InitializeDeviceDependentItemsVisibility(bool isDpmConnected, bool isSpeechMikeConnected, bool isFootControlConnected)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "InitializeDeviceDependentItemsVisibility", "{0}, {1}, {2}", new object[]{ isDpmConnected, isSpeechMikeConnected, isFootControlConnected });
            // Applies at any level other than AudioExecutive, and at AudioExecutive only in the
            // server role.
            if (ApplicationInfo.I.Level != ApplicationLevel.AudioExecutive || ApplicationInfo.I.Role == Role.Server)
            {
                SetFunctionalityVisibility(MainFunctionality.TranscriptionServerShowError, isDpmConnected);
                SetFunctionalityVisibility(MainFunctionality.DictationShowError, isDpmConnected);

                this._toolContainer[MainFunctionality.TranscriptionServerShowError].IsCustomizable = false;
                this._toolContainer[MainFunctionality.DictationShowError].IsCustomizable = false;
            }

            // Uses &&, so this applies only to non-AudioExecutive levels running in the server
            // role.
            if (ApplicationInfo.I.Level != ApplicationLevel.AudioExecutive && ApplicationInfo.I.Role == Role.Server)
            {
                SetFunctionalityVisibility(MainFunctionality.SpeechMikeFullscreen, isSpeechMikeConnected);
                this._toolContainer[MainFunctionality.SpeechMikeFullscreen].IsCustomizable = false;
            }

            // Applies at any non-AudioExecutive level, and at AudioExecutive only in the client
            // role.
            if (ApplicationInfo.I.Level != ApplicationLevel.AudioExecutive || ApplicationInfo.I.Role == Role.Client)
            {
                SetFunctionalityVisibility(MainFunctionality.FootControlSetting, isFootControlConnected);
                this._toolContainer[MainFunctionality.FootControlSetting].IsCustomizable = false;
            }

            // Outside AudioExecutive the script library tool is always hidden.
            if (ApplicationInfo.I.Level != ApplicationLevel.AudioExecutive)
            {
                SetFunctionalityVisibility(MainFunctionality.LaunchInterplayScriptLibrary, false);
                this._toolContainer[MainFunctionality.LaunchInterplayScriptLibrary].IsCustomizable = false;
            }
        }

        public void InitializeLoginSettingsDependentItemsVisibility(bool isLoginEnabled)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "InitializeLoginSettingsDependentItemsVisibility", "{0}", new object[]{ isLoginEnabled });
            this.SetFunctionalityVisibility(MainFunctionality.Login, isLoginEnabled);
            // Customizability follows the same flag, so with login disabled the tool is both
            // hidden and not customizable.
            this._toolContainer[MainFunctionality.Login].IsCustomizable = isLoginEnabled;
        }

        /// <summary>
        /// Flattens all groups of the XML into one map. If a functionality appears more than once,
        /// the later entry wins because the indexer overwrites.
        /// </summary>
        private static Dictionary<MainFunctionality, bool> GetVisibilities(string toolbarXml)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("MainToolbarVM", "GetVisibilities", "{0}", new object[]{ toolbarXml });

            Dictionary<MainFunctionality, bool> userSetVisibilities = new Dictionary<MainFunctionality, bool>();
            
            ObjectFactory.GetInstance<ToolbarXml>().Parse(toolbarXml).ForEach(
                delegate(KeyValuePair<string, List<FunctionalityDescriptor>> kvp)
                {
                    kvp.Value.ForEach(
                        delegate(FunctionalityDescriptor descriptor)
                        {
                            Zentevik.GALNENIA.SpeechExec.Trace.Log(string.Format("{0} {1}", kvp.Key.ToString(), descriptor.IsVisible.ToString()));
                            userSetVisibilities[descriptor.Functionality] = descriptor.IsVisible;
                        });
                });
            return userSetVisibilities;
        }

        /// <summary>
        /// Direct container lookup, without the existence check that the Set and Get methods make.
        /// </summary>
        public ToolbarTool this[MainFunctionality id]
        {
            get
            {
                return this._toolContainer[id];
            }
        }

        public ObservableCollection<Group> Groups { get; private set; }

        /// <summary>
        /// The setter stores the flag and pushes it to every tool in every group; the cast requires
        /// each tool to be a ToolbarTool.
        /// </summary>
        public virtual bool IsToolbarButtonTextVisible
        {
            get
            {
                return _isTextVisible;
            }
            set
            {
                _isTextVisible = value;
                Groups.ForEach(x =>
                    {
                        x.Tools.ForEach(y => ((ToolbarTool)y).IsTextVisible = value);
                    }
                );
            }
        }

        public Dictionary<MainFunctionality, bool> DefaultVisibilities { get; private set; }

        /// <summary>
        /// Rebuilt from the groups on every read; Add would throw ArgumentException if one id sat
        /// in two groups.
        /// </summary>
        public Dictionary<MainFunctionality, bool> CurrentVisibilities
        {
            get
            {
                var currentDict = new Dictionary<MainFunctionality, bool>();
                Groups.ForEach(x =>
                    {
                        x.Tools.ForEach(y => currentDict.Add((MainFunctionality)y.ID, y.IsVisible));
                    }
                );
                return currentDict;
            }

            // Applies only ids that are present in value and absent from
            // DynamicallyVisibleFunctionalities. Device-driven tools keep the visibility set by
            // InitializeDeviceDependentItemsVisibility, and tools missing from value stay as they
            // are.
            set
            {
                Groups.ForEach(x =>
                    {
                        x.Tools.ForEach(y =>
                                            {
                                                var checkmainFunctionality = (MainFunctionality)y.ID;
                                                if (!this.DynamicallyVisibleFunctionalities.Contains(checkmainFunctionality)
                                                    && value.ContainsKey(checkmainFunctionality))
                                                {
                                                    y.IsVisible = value[checkmainFunctionality];
                                                }
                                            });
                    });
            }
        }

        /// <summary>
        /// Returns a new list on each get, and the setter above reads it once per tool. These are
        /// the tools whose visibility InitializeDeviceDependentItemsVisibility sets.
        /// </summary>
        public List<MainFunctionality> DynamicallyVisibleFunctionalities
        {
            get
            {
                return new List<MainFunctionality>()
                    {
                        MainFunctionality.DictationShowError
                        , MainFunctionality.TranscriptionServerShowError
                        , MainFunctionality.SpeechMikeFullscreen
                        , MainFunctionality.FootControlSetting
                        , MainFunctionality.LaunchInterplayScriptLibrary
                    };
            }
        }
    }
}
