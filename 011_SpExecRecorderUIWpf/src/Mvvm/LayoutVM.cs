/*
 * Builds and keeps the recorder window's layout model: view mode, menus, transport buttons and
 * host buttons, all driving the commands of one AudioManagerVM. The constructor builds the
 * transport buttons first and the menu tree second. Both go through Tool, which caches one
 * CommandTool per RecorderMenuItem, so a menu entry and a button for the same function share a
 * single tool. AudioManagerVM property changes for State, RecordMode and ChannelMode run
 * UpdateGoingOn, which sets IsGoingOn on the cached tools. Menu entries the window must handle do
 * not run audio commands; they raise HostFunctionRequested for whoever subscribes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Exceptions;
using SpExec.Recorder.UI.Wpf.Mvvm.Layout;

namespace SpExec.Recorder.UI.Wpf.Mvvm
{
    /// <summary>
    /// Layout of the recorder window: the UI mode, the title bar options, the menus, the transport
    /// buttons and the host's custom buttons, all bound to the commands of one AudioManagerVM.
    /// </summary>
    public class LayoutVM : ObservableObject
    {
        /// <summary>
        /// Event args are built once per property and reused on every change notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs _UIModeChangedArgs = CreateArgs<LayoutVM>(o => o.UIMode);
        private static readonly PropertyChangedEventArgs _TitleBarInCompactModeChangedArgs = CreateArgs<LayoutVM>(o => o.TitleBarInCompactMode);

        private readonly AudioManagerVM _audioVM;
        /// <summary>
        /// Cache of command tools by menu id, filled by Tool while the buttons and menus are built.
        /// UpdateGoingOn relies on it to find the tool behind each id.
        /// </summary>
        private readonly Dictionary<RecorderMenuItem, CommandTool> _commandTools = new Dictionary<RecorderMenuItem, CommandTool>();
        private UIMode _uiMode;
        private TitleBarInCompactModeType _titleBarInCompactMode;

        /// <summary>
        /// Builds the layout over the commands of <paramref name="audioVM"/>.
        /// </summary>
        public LayoutVM(AudioManagerVM audioVM)
        {
            Trace.LogEnter("LayoutVM", "LayoutVM");
            _audioVM = audioVM;
            // Both mode commands must exist before CreateMenu runs, because the View menu wraps
            // them. Each can run only when the window is not already in its target mode, and
            // listens on UIMode so that condition follows mode changes.
            CompactModeCommand = new RelayCommand(() => UIMode = UIMode.Compact, () => UIMode != UIMode.Compact)
                .ListenOn(this, x => x.UIMode);
            ExpandedModeCommand = new RelayCommand(() => UIMode = UIMode.None, () => UIMode != UIMode.None)
                .ListenOn(this, x => x.UIMode);
            CustomButtons = new ObservableCollection<CustomButtonTool>();
            // Buttons are built before the menu, so the transport entries of the Player menu reuse
            // the tools the buttons created.
            AudioButtons = CreateAudioButtons();
            MenuItems = CreateMenu();
            _audioVM.PropertyChanged += AudioVM_PropertyChanged;
            // Runs once after both trees are built, so the initial state, record mode and channel
            // mode are marked before any change arrives.
            UpdateGoingOn();
        }

        /// <summary>
        /// Raised for the menu entries the view or the host carries out: AudioSettings (needs the
        /// window handle), Help and DictationProperties.
        /// </summary>
        public event Action<RecorderMenuItem> HostFunctionRequested;

        /// <summary>
        /// The full window (None) or the compact one.
        /// </summary>
        public UIMode UIMode
        {
            get { return _uiMode; }
            set
            {
                // Setting the same mode again raises nothing, so bound commands and menu
                // visibility are not re-checked for no reason.
                if (_uiMode != value)
                {
                    _uiMode = value;
                    RaisePropertyChanged(_UIModeChangedArgs);
                }
            }
        }

        /// <summary>
        /// Where the title of the compact window goes.
        /// </summary>
        public TitleBarInCompactModeType TitleBarInCompactMode
        {
            get { return _titleBarInCompactMode; }
            set
            {
                if (_titleBarInCompactMode != value)
                {
                    _titleBarInCompactMode = value;
                    RaisePropertyChanged(_TitleBarInCompactModeChangedArgs);
                }
            }
        }

        /// <summary>
        /// Switches to the compact window.
        /// </summary>
        public RelayCommand CompactModeCommand { get; private set; }

        /// <summary>
        /// Switches to the full window.
        /// </summary>
        public RelayCommand ExpandedModeCommand { get; private set; }

        /// <summary>
        /// The audio view model the layout is bound to.
        /// </summary>
        public AudioManagerVM AudioVM
        {
            get { return _audioVM; }
        }

        /// <summary>
        /// The top-level menus with their entries and separators.
        /// </summary>
        public ObservableKeyedCollection<MenuItemTool> MenuItems { get; private set; }

        /// <summary>
        /// The transport buttons in their order on the window.
        /// </summary>
        public ObservableCollection<AudioButtonTool> AudioButtons { get; private set; }

        /// <summary>
        /// The host's buttons (Custom1..Custom4).
        /// </summary>
        public ObservableCollection<CustomButtonTool> CustomButtons { get; private set; }

        /// <summary>
        /// The menu entry with the given id at any depth, or null.
        /// </summary>
        public MenuItemTool GetMenuItem(RecorderMenuItem id)
        {
            Trace.LogEnter("LayoutVM", "GetMenuItem", "{0}", id);
            return MenuItems.GetItemFromAllChildren(id);
        }

        /// <summary>
        /// The transport button with the given id, or null.
        /// </summary>
        public AudioButtonTool GetAudioButton(RecorderMenuItem id)
        {
            Trace.LogEnter("LayoutVM", "GetAudioButton", "{0}", id);
            // Every transport button's ID is a RecorderMenuItem, which makes this cast hold;
            // custom buttons carry UIControlEvent ids and sit in a separate collection.
            return AudioButtons.FirstOrDefault(b => (RecorderMenuItem)b.ID == id);
        }

        /// <summary>
        /// Adds a host button that runs one of the custom commands (Custom1..Custom4); a second button
        /// for the same command throws <see cref="CustomButtonAlreadyExistsException"/>.
        /// </summary>
        public CustomButtonTool AddCustomButton(UIControlEvent id, string text, string iconSource)
        {
            Trace.LogEnter("LayoutVM", "AddCustomButton", "{0}, {1}", id, text);
            // The duplicate check runs before the id is checked, but no button with a non-custom
            // id can ever be added. Any id other than Custom1..Custom4 therefore ends in the
            // ArgumentException below.
            if (CustomButtons.Any(b => (UIControlEvent)b.ID == id))
            {
                throw new CustomButtonAlreadyExistsException("A custom button for " + id + " already exists.");
            }
            ICommand command;
            switch (id)
            {
                case UIControlEvent.Custom1:
                    command = _audioVM.Custom1Command;
                    break;
                case UIControlEvent.Custom2:
                    command = _audioVM.Custom2Command;
                    break;
                case UIControlEvent.Custom3:
                    command = _audioVM.Custom3Command;
                    break;
                case UIControlEvent.Custom4:
                    command = _audioVM.Custom4Command;
                    break;
                default:
                    throw new ArgumentException("Only Custom1..Custom4 can have a custom button.", "id");
            }
            // The tool is created directly rather than through Tool, so custom buttons never enter
            // _commandTools and UpdateGoingOn never marks them.
            var button = new CustomButtonTool(new CommandTool(id, text, command));
            button.IconSource = iconSource;
            button.IsVisible = true;
            CustomButtons.Add(button);
            return button;
        }

        private ObservableCollection<AudioButtonTool> CreateAudioButtons()
        {
            Trace.LogEnter("LayoutVM", "CreateAudioButtons");
            // Record is built on its own so its visibility can follow IsRecorder, while the loop
            // below makes every other button visible.
            var record = new AudioButtonTool(Tool(RecorderMenuItem.Record, _audioVM.RecordCommand), RecorderAudioFunctionalityImages.Record, RecorderAudioFunctionalityImages.Record_mouseover, RecorderAudioFunctionalityImages.Record_pressed, TextOf(RecorderMenuItem.Record));
            // The player has no record button.
            record.IsVisible = _audioVM.IsRecorder;
            // The list order is the left-to-right order on the window: Home, FastRewind, Stop,
            // Play, Record, FastForward, End.
            var buttons = new ObservableCollection<AudioButtonTool>
            {
                new AudioButtonTool(Tool(RecorderMenuItem.Home, _audioVM.HomeCommand), RecorderAudioFunctionalityImages.Home, RecorderAudioFunctionalityImages.Home_mouseover, RecorderAudioFunctionalityImages.Home_pressed, TextOf(RecorderMenuItem.Home)),
                new AudioButtonTool(Tool(RecorderMenuItem.FastRewind, _audioVM.FastRewindCommand), RecorderAudioFunctionalityImages.FastRewind, RecorderAudioFunctionalityImages.FastRewind_mouseover, RecorderAudioFunctionalityImages.FastRewind_pressed, TextOf(RecorderMenuItem.FastRewind)),
                new AudioButtonTool(Tool(RecorderMenuItem.Stop, _audioVM.StopCommand), RecorderAudioFunctionalityImages.Stop, RecorderAudioFunctionalityImages.Stop_mouseover, RecorderAudioFunctionalityImages.Stop_pressed, TextOf(RecorderMenuItem.Stop)),
                // While playing, the play button shows the pause images.
                new AudioButtonTool(Tool(RecorderMenuItem.Play, _audioVM.PlayCommand), RecorderAudioFunctionalityImages.Play, RecorderAudioFunctionalityImages.Play_mouseover, RecorderAudioFunctionalityImages.Play_pressed, RecorderAudioFunctionalityImages.Pause, RecorderAudioFunctionalityImages.Pause_mouseover, RecorderAudioFunctionalityImages.Pause_pressed, TextOf(RecorderMenuItem.Play)),
                record,
                new AudioButtonTool(Tool(RecorderMenuItem.FastForward, _audioVM.FastForwardCommand), RecorderAudioFunctionalityImages.FastForward, RecorderAudioFunctionalityImages.FastForward_mouseover, RecorderAudioFunctionalityImages.FastForward_pressed, TextOf(RecorderMenuItem.FastForward)),
                new AudioButtonTool(Tool(RecorderMenuItem.End, _audioVM.EndCommand), RecorderAudioFunctionalityImages.End, RecorderAudioFunctionalityImages.End_mouseover, RecorderAudioFunctionalityImages.End_pressed, TextOf(RecorderMenuItem.End))
            };
            // The check skips record, so a player keeps its hidden record button.
            foreach (var button in buttons)
            {
                if (button != record)
                {
                    button.IsVisible = true;
                }
            }
            return buttons;
        }

        private ObservableKeyedCollection<MenuItemTool> CreateMenu()
        {
            Trace.LogEnter("LayoutVM", "CreateMenu");
            // Visibility rules for menu entries. isSpokenRecorder needs both a recorder and spoken
            // instructions enabled, so a player never shows the entries that record spoken
            // instructions.
            Predicate<AudioManagerVM> isRecorder = vm => vm.IsRecorder;
            Predicate<AudioManagerVM> isSpokenRecorder = vm => vm.IsRecorder && vm.IsSpokenInstructionEnabled;
            Predicate<AudioManagerVM> isSpoken = vm => vm.IsSpokenInstructionEnabled;
            Predicate<AudioManagerVM> isStereo = vm => vm.IsStereo;

            // Each Group is a block of entries, shown with separators between blocks. The second
            // argument of Menu is true only for the record mode and channel mode submenus, which
            // show the image of their checked entry.
            var edit = Menu(RecorderMenuItem.EditMenu, false,
                Group(Item(RecorderMenuItem.MarkBeginning, _audioVM.MarkBeginCommand),
                      Item(RecorderMenuItem.MarkEnd, _audioVM.MarkEndCommand),
                      Item(RecorderMenuItem.Unmark, _audioVM.UnmarkCommand)),
                Group(Item(RecorderMenuItem.DeleteSelection, _audioVM.DeleteSelectionCommand, isRecorder),
                      Item(RecorderMenuItem.UndoDeleteSelection, _audioVM.UndoDeleteSelectionCommand, isRecorder)));

            // Each record mode entry wraps the shared RecordModeCommand with its own mode. Its id
            // differs from every other entry, so the Insert, Overwrite and Append tools stay
            // separate and UpdateGoingOn can mark the active one.
            var recordMode = Menu(RecorderMenuItem.RecordModeMenu, true,
                Group(Item(RecorderMenuItem.Insert, RecordModeCommand(RecordMode.Insert), isRecorder),
                      Item(RecorderMenuItem.Overwrite, RecordModeCommand(RecordMode.Overwrite), isRecorder),
                      Item(RecorderMenuItem.Append, RecordModeCommand(RecordMode.Append), isRecorder)));
            // Record, Play, Stop, Home, FastRewind, FastForward and End already have cached tools
            // from CreateAudioButtons. These entries reuse them, and the command passed here is
            // not used for those tools.
            var player = Menu(RecorderMenuItem.PlayerMenu, false,
                Group(Item(RecorderMenuItem.Record, _audioVM.RecordCommand, isRecorder),
                      Item(RecorderMenuItem.Play, _audioVM.PlayCommand),
                      Item(RecorderMenuItem.Stop, _audioVM.StopCommand)),
                Group(Item(RecorderMenuItem.Home, _audioVM.HomeCommand),
                      Item(RecorderMenuItem.FastRewind, _audioVM.FastRewindCommand),
                      Item(RecorderMenuItem.FastForward, _audioVM.FastForwardCommand),
                      Item(RecorderMenuItem.End, _audioVM.EndCommand)),
                Group(recordMode),
                Group(Item(RecorderMenuItem.Finish, _audioVM.FinishCommand),
                      Item(RecorderMenuItem.Suspend, _audioVM.SuspendCommand),
                      Item(RecorderMenuItem.Close, _audioVM.CloseCommand)));

            // Playing a special instruction has no rule, so the player keeps it; recording and
            // deleting need a recorder.
            var special = Menu(RecorderMenuItem.SpecialInstructionMenu, false,
                Group(Item(RecorderMenuItem.RecordSpecialInstruction, _audioVM.RecordSpecialInstructionCommand, isRecorder),
                      Item(RecorderMenuItem.PlaySpecialInstruction, _audioVM.PlaySpecialInstructionCommand),
                      Item(RecorderMenuItem.DeleteSpecialInstruction, _audioVM.DeleteSpecialInstructionCommand, isRecorder)));
            var spoken = Menu(RecorderMenuItem.SpokenInstructionMenu, false,
                Group(Item(RecorderMenuItem.RecordSpokenInstruction, _audioVM.RecordSpokenInstructionCommand, isSpokenRecorder),
                      Item(RecorderMenuItem.RecordIndexMarker, _audioVM.RecordIndexMarkerCommand, isSpokenRecorder)),
                Group(Item(RecorderMenuItem.PreviousSpokenInstruction, _audioVM.GoToPreviousSpokenInstructionCommand, isSpoken),
                      Item(RecorderMenuItem.NextSpokenInstruction, _audioVM.GoToNextSpokenInstructionCommand, isSpoken)));
            var instruction = Menu(RecorderMenuItem.InstructionMenu, false, Group(special), Group(spoken));

            var channelMode = Menu(RecorderMenuItem.ChannelModeMenu, true,
                Group(Item(RecorderMenuItem.ChannelModeStereo, ChannelModeCommand(AudioChannelMode.Stereo), isStereo),
                      Item(RecorderMenuItem.ChannelModeMono, ChannelModeCommand(AudioChannelMode.Mono), isStereo),
                      Item(RecorderMenuItem.ChannelModeLeft, ChannelModeCommand(AudioChannelMode.Left), isStereo),
                      Item(RecorderMenuItem.ChannelModeRight, ChannelModeCommand(AudioChannelMode.Right), isStereo)));
            // SettingItem always takes a visibility rule, so settings that are never hidden get
            // one that always returns true.
            Predicate<AudioManagerVM> always = vm => true;
            var volume = Menu(RecorderMenuItem.VolumeMenu, false,
                Group(SettingItem(RecorderMenuItem.VolumeIncrease, RecorderMenuItem.Volume, _audioVM.VolumeCommand, SettingChangeType.Increase, always),
                      SettingItem(RecorderMenuItem.VolumeDecrease, RecorderMenuItem.Volume, _audioVM.VolumeCommand, SettingChangeType.Decrease, always)),
                Group(SettingItem(RecorderMenuItem.RecordingVolumeIncrease, RecorderMenuItem.RecordingVolume, _audioVM.RecordingVolumeCommand, SettingChangeType.Increase, isRecorder),
                      SettingItem(RecorderMenuItem.RecordingVolumeDecrease, RecorderMenuItem.RecordingVolume, _audioVM.RecordingVolumeCommand, SettingChangeType.Decrease, isRecorder)));
            var speed = Menu(RecorderMenuItem.SpeedMenu, false,
                Group(SettingItem(RecorderMenuItem.SpeedIncrease, RecorderMenuItem.Speed, _audioVM.SpeedCommand, SettingChangeType.Increase, always),
                      SettingItem(RecorderMenuItem.SpeedDecrease, RecorderMenuItem.Speed, _audioVM.SpeedCommand, SettingChangeType.Decrease, always)));
            var tone = Menu(RecorderMenuItem.ToneMenu, false,
                Group(SettingItem(RecorderMenuItem.ToneIncrease, RecorderMenuItem.Tone, _audioVM.ToneCommand, SettingChangeType.Increase, always),
                      SettingItem(RecorderMenuItem.ToneDecrease, RecorderMenuItem.Tone, _audioVM.ToneCommand, SettingChangeType.Decrease, always)));
            // Channel mode, then the three stepping submenus, then the two entries the host
            // carries out through HostFunctionRequested.
            var settings = Menu(RecorderMenuItem.SettingsMenu, false,
                Group(channelMode),
                Group(volume, speed, tone),
                Group(Item(RecorderMenuItem.AudioSettings, HostCommand(RecorderMenuItem.AudioSettings)),
                      Item(RecorderMenuItem.DictationProperties, HostCommand(RecorderMenuItem.DictationProperties))));

            // Compact shows only in the full window (None) and Expanded only in the compact one.
            // The menu therefore offers one switch at a time, and a mode change flips which one
            // shows.
            var compact = Item(RecorderMenuItem.CompactMode, CompactModeCommand)
                .AttachIsVisibleToProperty<LayoutVM, UIMode, MenuItemTool>(this, x => x.UIMode, vm => vm.UIMode == UIMode.None);
            var expanded = Item(RecorderMenuItem.ExpandedMode, ExpandedModeCommand)
                .AttachIsVisibleToProperty<LayoutVM, UIMode, MenuItemTool>(this, x => x.UIMode, vm => vm.UIMode == UIMode.Compact);
            var view = Menu(RecorderMenuItem.ViewMenu, false, Group(compact, expanded));
            var help = Menu(RecorderMenuItem.HelpMenu, false, Group(Item(RecorderMenuItem.Help, HostCommand(RecorderMenuItem.Help))));

            // The six top-level menus form one group. Its Children collection becomes MenuItems,
            // which GetMenuItem searches at any depth.
            return new MenuItemGroupCollection(new[] { Group(edit, player, instruction, settings, view, help) }).Children;
        }

        private MenuItemTool Item(RecorderMenuItem id, ICommand command)
        {
            // Without a rule, the entry is made visible once and stays so.
            var item = new MenuItemTool(id, Tool(id, command));
            item.IsVisible = true;
            return item;
        }

        private MenuItemTool Item(RecorderMenuItem id, ICommand command, Predicate<AudioManagerVM> isVisible)
        {
            // The rule is re-evaluated when IsSpokenInstructionEnabled or IsStereo changes.
            // IsRecorder gets no listener, so a rule that reads only IsRecorder follows its value
            // at the time these attachments evaluate it.
            var item = new MenuItemTool(id, Tool(id, command));
            // Each rule reads properties that announce their changes: IsRecorder is fixed, the others
            // follow the opened file.
            item.AttachIsVisibleToProperty<AudioManagerVM, bool, MenuItemTool>(_audioVM, x => x.IsSpokenInstructionEnabled, isVisible);
            item.AttachIsVisibleToProperty<AudioManagerVM, bool, MenuItemTool>(_audioVM, x => x.IsStereo, isVisible);
            return item;
        }

        /// <summary>
        /// An entry that steps a setting (volume, speed, tone, recording volume) up or down; it shows
        /// the setting's image, so both directions of one setting share it.
        /// </summary>
        private MenuItemTool SettingItem(RecorderMenuItem id, RecorderMenuItem imageId, RelayCommand<SettingChangeType> command, SettingChangeType changeType, Predicate<AudioManagerVM> isVisible)
        {
            // The parameterized setting command is wrapped in a parameterless one that always
            // passes this entry's direction. For example, VolumeIncrease runs VolumeCommand with
            // Increase.
            var item = Item(id, new RelayCommand(() => command.Execute(changeType)), isVisible);
            // Increase and decrease of one setting keep distinct ids, and so distinct tools and
            // texts. They share the image of the setting's own id, such as Volume.
            item.ImageId = imageId;
            return item;
        }

        private MenuItemTool Menu(RecorderMenuItem id, bool useImageOfCheckedSubMenuItem, params MenuItemGroup[] groups)
        {
            // Submenus are not built through Tool and have no command tool; their text is derived
            // from the id.
            var menu = new MenuItemTool(id, groups, useImageOfCheckedSubMenuItem);
            menu.Text = TextOf(id);
            return menu;
        }

        private static MenuItemGroup Group(params MenuItemTool[] items)
        {
            return new MenuItemGroup(items);
        }

        /// <summary>
        /// One command tool per entry, shared by the menu entry and the button of the same function,
        /// so both show the same going-on state.
        /// </summary>
        private CommandTool Tool(RecorderMenuItem id, ICommand command)
        {
            CommandTool tool;
            // The first command given for an id wins; later calls with the same id return the
            // existing tool and ignore their command argument.
            if (!_commandTools.TryGetValue(id, out tool))
            {
                tool = new CommandTool(id, TextOf(id), command);
                _commandTools.Add(id, tool);
            }
            return tool;
        }

        private ICommand RecordModeCommand(RecordMode mode)
        {
            // The wrapper asks the shared command whether its mode can run. It listens on State,
            // RecordMode and IsDictationOpenedReadOnly, so availability is re-checked whenever one
            // of these changes.
            return new RelayCommand(() => _audioVM.RecordModeCommand.Execute(mode), () => _audioVM.RecordModeCommand.CanExecute(mode))
                .ListenOn(_audioVM, x => x.State)
                .ListenOn(_audioVM, x => x.RecordMode)
                .ListenOn(_audioVM, x => x.IsDictationOpenedReadOnly);
        }

        private ICommand ChannelModeCommand(AudioChannelMode mode)
        {
            // No can-execute condition is given here; the channel mode entries are shown only for
            // stereo files through the isStereo rule.
            return new RelayCommand(() => _audioVM.ChannelModeCommand.Execute(mode));
        }

        private ICommand HostCommand(RecorderMenuItem id)
        {
            // With no subscriber the entry does nothing. RecorderControl subscribes and handles
            // AudioSettings and Help.
            return new RelayCommand(() =>
            {
                if (HostFunctionRequested != null)
                {
                    HostFunctionRequested(id);
                }
            });
        }

        private void AudioVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three properties feed UpdateGoingOn; any other change from the audio view
            // model is ignored here.
            if (e.PropertyName == _audioVM.GetPropertyName(x => x.State) ||
                e.PropertyName == _audioVM.GetPropertyName(x => x.RecordMode) ||
                e.PropertyName == _audioVM.GetPropertyName(x => x.ChannelMode))
            {
                UpdateGoingOn();
            }
        }

        /// <summary>
        /// Marks the entries whose function is going on: the running transport function, the
        /// record mode and the channel mode.
        /// </summary>
        private void UpdateGoingOn()
        {
            Trace.LogEnter("LayoutVM", "UpdateGoingOn");
            // Exactly one state can hold at a time, so at most one of these seven entries is
            // marked. For example, Playing marks Play and clears Record and the rest. Stop, Home
            // and End are never marked.
            AudioState state = _audioVM.State;
            SetGoingOn(RecorderMenuItem.Play, state == AudioState.Playing);
            SetGoingOn(RecorderMenuItem.Record, state == AudioState.Recording);
            SetGoingOn(RecorderMenuItem.FastRewind, state == AudioState.FastRewind);
            SetGoingOn(RecorderMenuItem.FastForward, state == AudioState.FastForward);
            SetGoingOn(RecorderMenuItem.RecordSpokenInstruction, state == AudioState.SpokenInstructionRecording);
            SetGoingOn(RecorderMenuItem.RecordSpecialInstruction, state == AudioState.MuteRecording);
            SetGoingOn(RecorderMenuItem.PlaySpecialInstruction, state == AudioState.MutePlaying);
            // Record mode and channel mode are marked independently of the state, so the checked
            // record mode and channel mode entries stay marked while playing.
            RecordMode mode = _audioVM.RecordMode;
            SetGoingOn(RecorderMenuItem.Insert, mode == RecordMode.Insert);
            SetGoingOn(RecorderMenuItem.Overwrite, mode == RecordMode.Overwrite);
            SetGoingOn(RecorderMenuItem.Append, mode == RecordMode.Append);
            AudioChannelMode channelMode = _audioVM.ChannelMode;
            SetGoingOn(RecorderMenuItem.ChannelModeStereo, channelMode == AudioChannelMode.Stereo);
            SetGoingOn(RecorderMenuItem.ChannelModeMono, channelMode == AudioChannelMode.Mono);
            SetGoingOn(RecorderMenuItem.ChannelModeLeft, channelMode == AudioChannelMode.Left);
            SetGoingOn(RecorderMenuItem.ChannelModeRight, channelMode == AudioChannelMode.Right);
        }

        private void SetGoingOn(RecorderMenuItem id, bool isGoingOn)
        {
            CommandTool tool;
            // Ids that never got a tool are skipped without error.
            if (_commandTools.TryGetValue(id, out tool))
            {
                tool.IsGoingOn = isGoingOn;
            }
        }

        /// <summary>
        /// Plain text of an entry from its name, e.g. MarkBeginning gives "Mark beginning" and
        /// EditMenu gives "Edit".
        /// </summary>
        internal static string TextOf(RecorderMenuItem id)
        {
            string name = id.ToString();
            // A trailing "Menu" is cut first, so ViewMenu becomes View and a name that is exactly
            // "Menu" becomes empty.
            if (name.EndsWith("Menu", StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - 4);
            }
            var text = new StringBuilder();
            // Each uppercase letter after the first starts a new lowercased word, and '_' becomes
            // a space. For example, ChannelModeLeft gives "Channel mode left". A letter right
            // after '_' keeps its case, so "A_B" gives "A B".
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '_')
                {
                    text.Append(' ');
                }
                else if (char.IsUpper(c) && i > 0 && name[i - 1] != '_')
                {
                    text.Append(' ').Append(char.ToLowerInvariant(c));
                }
                else
                {
                    text.Append(c);
                }
            }
            return text.ToString();
        }
    }
}
