/*
 * Models one recorder menu entry in one of three forms: a submenu built from item groups, a
 * separator, or a leaf wrapping a CommandTool. A submenu owns a MenuItemGroupCollection and
 * listens to its children; whenever a child's IsVisible changes, it recomputes whether any child
 * is visible, and its own IsVisible reads that result, so hiding every child hides the parent and
 * the change travels up through further parents. With useImageOfCheckedSubMenuItem, a submenu also
 * takes its ImageId from a child whose command reports IsGoingOn. Leaves read their shortcut text
 * from MenuItemHotkeys once, when constructed.
 */
using System.Linq.Expressions;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Common.Tools;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    public class MenuItemTool : Tool
    {
        private MenuItemGroupCollection _menuItemGroup;
        private CommandTool _commandTool;
        private bool _isVisible;
        /// <summary>
        /// Result of the last child scan; comparing against it limits change notifications to real
        /// flips.
        /// </summary>
        private bool _isAnyChildVisible;
        private RecorderMenuItem _imageId;
        private string _gestureText;
        
        /// <summary>
        /// Built once in the static constructor and reused for every notification of the matching
        /// property.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsVisibleChangedArgs;
        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsImageIdChangedArgs;
        private static readonly System.ComponentModel.PropertyChangedEventArgs _GestureTextChangedArgs;


        public MenuItemTool(RecorderMenuItem id,
                            MenuItemGroup[] menuItemGroup) : this(id, menuItemGroup, false)
        {
            Trace.LogEnter("MenuItemTool", "MenuItemTool");
        }

        public MenuItemTool(RecorderMenuItem id,
                            MenuItemGroup[] menuItemGroup,
                            bool useImageOfCheckedSubMenuItem) : base(id)
        {
            Trace.LogEnter("MenuItemTool", "MenuItemTool", "{0}", useImageOfCheckedSubMenuItem);
            _menuItemGroup = new MenuItemGroupCollection(menuItemGroup);
            // Starts with its own ID as the image, so it keeps that icon when no child is going
            // on.
            this.ImageId = id;
            this.CommandTool = new CommandTool(id, null);
            // Children already holds the flattened group items and the inserted separators, so
            // separators are subscribed too.
            foreach (var menuItem in Children)
            {
                menuItem.PropertyChanged += SubMenuItem_PropertyChanged;
                // Each call scans all children, so the first call settles the flag and later
                // iterations raise nothing new.
                UpdateVisibleBasedOnSubMenuItems();
                // Only children with a command are watched for IsGoingOn; the others cannot supply
                // the image.
                if (useImageOfCheckedSubMenuItem &&
                    menuItem.HasCommand == true)
                {
                    menuItem.CommandTool.PropertyChanged += SubMenuItemCommandTool_PropertyChanged;
                    UpdateImageIdBasedOnSubMenuItems();
                }
            }
        }

        public MenuItemTool()
            : base(RecorderMenuItem.Separator)
        {
            Trace.LogEnter("MenuItemTool", "MenuItemTool");
            _menuItemGroup = new MenuItemGroupCollection(new MenuItemGroup[] {});
            _commandTool = new CommandTool(RecorderMenuItem.Separator, null);
            // With IsSeparator true and no command, the getter returns _isVisible, so separators
            // are shown or hidden only through this setter.
            this.IsSeparator = true;
            this.IsVisible = true;
        }

        public MenuItemTool(RecorderMenuItem id, CommandTool commandTool)
            : base(id, (commandTool != null && commandTool.Text != null) ? commandTool.Text : string.Empty)
        {
            Trace.LogEnter("MenuItemTool", "MenuItemTool");
            _menuItemGroup = new MenuItemGroupCollection(new MenuItemGroup[]{});
            ImageId = id;
            this.CommandTool = commandTool;
            // Read once here; a hotkey list set later does not update this text.
            GestureText = MenuItemHotkeys.I.GetHotkeyString(id);
        }

        void SubMenuItemCommandTool_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Trace.LogEnter("MenuItemTool", "SubMenuItemCommandTool_PropertyChanged");
            var commandTool = sender as CommandTool;
            if (commandTool != null)
            {
                if (e.PropertyName == commandTool.GetPropertyName(x => x.IsGoingOn))
                {
                    UpdateImageIdBasedOnSubMenuItems();
                }
            }
        }

        void UpdateImageIdBasedOnSubMenuItems()
        {
            Trace.LogEnter("MenuItemTool", "UpdateImageIdBasedOnSubMenuItems");
            // Every child is checked and the last one going on wins; when none is going on,
            // ImageId keeps its current value. Example: if children A and B are both going on,
            // ImageId ends up equal to B's.
            foreach (MenuItemTool menuitem in Children)
            {
                if (menuitem.HasCommand &&
                    menuitem.CommandTool.IsGoingOn == true)
                {
                    ImageId = menuitem.ImageId;
                }
            }
        }

        void SubMenuItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Trace.LogEnter("MenuItemTool", "SubMenuItem_PropertyChanged");
            MenuItemTool menuItem = sender as MenuItemTool;
            if (menuItem != null)
            {
                if (e.PropertyName == menuItem.GetPropertyName(x => x.IsVisible))
                {
                    UpdateVisibleBasedOnSubMenuItems();
                }
            }
        }

        void UpdateVisibleBasedOnSubMenuItems()
        {
            Trace.LogEnter("MenuItemTool", "UpdateVisibleBasedOnSubMenuItems");
            var oldState = _isAnyChildVisible;
            // Separators count as children here; because MenuItemGroupCollection subscribed to
            // each group item before this class did, UpdateSeparators has already hidden every
            // separator by the time this runs with no other child visible.
            _isAnyChildVisible = false;
            foreach (var child in Children)
            {
                if (child.IsVisible == true)
                {
                    _isAnyChildVisible = true;
                    break;
                }
            }
            if (_isAnyChildVisible != oldState)
            {
                // Raised on the submenu itself, so its own parent and the collection holding it
                // can react in turn.
                RaisePropertyChanged(_IsVisibleChangedArgs);
            }
        }

        /// <summary>
        /// command which is called when someone clicks the menu item. Might be null.
        /// </summary>
        public RelayCommand RelayCommand { get; private set; }
        [NotNotifyProperty]
        public CommandTool CommandTool { get; private set; }
        [NotNotifyProperty]
        public bool HasCommand
        {
            get
            {
                return CommandTool != null && CommandTool.Command != null;
            }
        }
        [NotNotifyProperty]
        public ObservableKeyedCollection<MenuItemTool> Children
        {
            get { return _menuItemGroup.Children; }
        }
        [NotNotifyProperty]
        public bool IsSeparator { get; set; }

        /// <summary>
        /// For a submenu (no command and not a separator), the getter ignores the stored flag, so
        /// values written through the setter do not affect what it reports.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (HasCommand == false 
                    && IsSeparator == false)
                {
                    return _isAnyChildVisible;
                }
                return _isVisible;
            }
            set
            {
                // Notification is raised only when the stored flag changes.
                if (_isVisible != value)
                {
                    _isVisible = value;
                    RaisePropertyChanged(_IsVisibleChangedArgs);
                }
            }
        }

        public RecorderMenuItem ImageId
        {
            get
            {
                return _imageId;
            }
            set
            {
                if (_imageId != value)
                {
                    _imageId = value;
                    RaisePropertyChanged(_IsImageIdChangedArgs);
                }
            }
        }

        public string GestureText
        {
            get
            {
                return _gestureText;
            }
            set
            {
                if (_gestureText != value)
                {
                    _gestureText = value;
                    RaisePropertyChanged(_GestureTextChangedArgs);
                }
            }
        }

        static MenuItemTool()
        {
            _IsVisibleChangedArgs = CreateArgs((MenuItemTool o) => o.IsVisible);
            _IsImageIdChangedArgs = CreateArgs((MenuItemTool o) => o.ImageId);
            _GestureTextChangedArgs = CreateArgs((MenuItemTool x) => x.GestureText);
        }
    }
}
