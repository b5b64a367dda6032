/*
 * Lets a user pick which toolbar tools are shown, working on visible and not-visible tools with
 * one selection for each. Selecting on one side clears the other, so at most one of
 * SelectedVisibleItem and SelectedNotVisibleItem is non-null. The add and remove commands flip
 * that tool's IsVisible and then clear both selections. ResetToStandard recomputes IsVisible for
 * every tool in Groups from the application level, role, admin mode and SpeechMike device counts,
 * and otherwise falls back to the dictionary given to the constructor. All three actions end by
 * raising SettingChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SpExec.Common.Tools;
using SpExec.Common.Environment;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Functionality.Main;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;

namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
	public class ToolbarCustomizingVM : ObservableObject, Zentevik.GALNENIA.SpeechExec.Core.Interfaces.ISettingModifier
	{
		/// <summary>
		/// defaultVisibilities needs an entry for every tool ID that has no special case in
		/// ResetToStandard, because the indexer there throws KeyNotFoundException for a missing
		/// key.
		/// </summary>
		public ToolbarCustomizingVM(Dictionary<MainFunctionality, bool> defaultVisibilities)
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter(GetType().Name, "ToolbarCustomizingVM");
			_defaultVisibilities = defaultVisibilities;
			// Adding needs a not-visible selection. Removing needs a visible selection that is not
			// IsAlwaysVisible, so always-visible tools cannot be taken off through this command.
			AddToVisibleCommand = new RelayCommand(AddToVisible, () => SelectedNotVisibleItem != null);
			RemoveFromVisibleCommand = new RelayCommand(RemoveFromVisible, () => SelectedVisibleItem != null && !SelectedVisibleItem.IsAlwaysVisible);
			ResetToStandardCommand = new RelayCommand(ResetToStandard);
        }

		public RelayCommand AddToVisibleCommand { get; private set; }
		public RelayCommand RemoveFromVisibleCommand { get; private set; }
		public RelayCommand ResetToStandardCommand { get; private set; }
        
        private IEnumerable<Group> _groups;
		public IEnumerable<Group> Groups
		{
			get { return _groups; }
			set
			{
				if (_groups != value)
				{
					_groups = value;
					// Groups is compared by reference, so assigning the same collection instance
					// again raises no notification, even if its content has changed.
					RaisePropertyChanged(_ToolbarItemsChangedArgs);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _ToolbarItemsChangedArgs = CreateArgs<ToolbarCustomizingVM>(o => o.Groups);

		private ToolbarTool _selectedVisibleItem;
		public ToolbarTool SelectedVisibleItem
		{
			get { return _selectedVisibleItem; }
			set
			{
				if (_selectedVisibleItem != value)
				{
					_selectedVisibleItem = value;
					// The other selection is cleared through its field rather than its setter, so
					// both notifications are raised here; for example, picking a visible tool
					// while a not-visible one is selected reports a change for both.
					_selectedNotVisibleItem = null;
					RaisePropertyChanged(_SelectedVisibleItem);
					RaisePropertyChanged(_SelectedNotVisibleItem);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _SelectedVisibleItem = CreateArgs<ToolbarCustomizingVM>(o => o.SelectedVisibleItem);

		private ToolbarTool _selectedNotVisibleItem;
		public ToolbarTool SelectedNotVisibleItem
		{
			get { return _selectedNotVisibleItem; }
			set
			{
				if (_selectedNotVisibleItem != value)
				{
					_selectedNotVisibleItem = value;
					_selectedVisibleItem = null;
					RaisePropertyChanged(_SelectedNotVisibleItem);
					RaisePropertyChanged(_SelectedVisibleItem);
				}
			}
		}
		private static readonly PropertyChangedEventArgs _SelectedNotVisibleItem = CreateArgs<ToolbarCustomizingVM>(o => o.SelectedNotVisibleItem);

		
		/// <summary>
		/// Only ResetToStandard reads this flag; when it is true, every special-cased tool resets
		/// to hidden.
		/// </summary>
		public bool IsInAdminMode { get; set; }

		private void AddToVisible()
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ToolbarCustomizingVM", "AddToVisible");
			// The tool is changed before the selections are cleared, since clearing sets
			// SelectedNotVisibleItem to null. Both setters are called because each does nothing
			// when its own field is already null.
			SelectedNotVisibleItem.IsVisible = true;
			SelectedVisibleItem = null;
			SelectedNotVisibleItem = null;

			if (SettingChanged != null)
			{
				SettingChanged(this, EventArgs.Empty);
			}
		}

		private void RemoveFromVisible()
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ToolbarCustomizingVM", "RemoveFromVisible");
			// The order is the same as in AddToVisible: the visible selection is used before it is
			// cleared.
			SelectedVisibleItem.IsVisible = false;
			SelectedVisibleItem = null;
			SelectedNotVisibleItem = null;

			if (SettingChanged != null)
			{
				SettingChanged(this, EventArgs.Empty);
			}
		}

		private void ResetToStandard()
		{
			Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ToolbarCustomizingVM", "ResetToStandard");
			// _groups must be set before this runs; each entry in Tools is cast to ButtonTool and
			// its ID to MainFunctionality.
			foreach (var group in _groups)
			{
				foreach (ButtonTool tool in group.Tools)
				{
					switch ((MainFunctionality)tool.ID)
					{
                        case MainFunctionality.FIDM_STARTSPEECHMIKERECORDING:
                        case MainFunctionality.FIDM_STARTSPEECHMIKEPLAYBACK:
							// Example: an EndUser with the Author role, not in admin mode, for
							// whom GetNumberOfDevices reports one LFH_0612, gets both tools shown;
							// with zero such devices they are hidden whatever the role.
							tool.IsVisible = (ApplicationInfo.I.Level != ApplicationLevel.EndUser || ApplicationInfo.I.Role == Role.Author)
								&& !IsInAdminMode && SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.LFH_0612) > 0;
							break;
						case MainFunctionality.FIDM_BUTTON_SEND:
							// The rule matches the one above, but the EndUser exception is the
							// Typist role and the device type counted is LFH_3621.
							tool.IsVisible = (ApplicationInfo.I.Level != ApplicationLevel.EndUser || ApplicationInfo.I.Role == Role.Typist)
								&& !IsInAdminMode && SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDeviceType.LFH_3621) > 0;
							break;
						case MainFunctionality.FIDM_PROGRESS_MODE:
							// This is stricter than the cases above: it needs both a non-EndUser
							// level and the Author role, plus at least one device of any type.
							tool.IsVisible = ApplicationInfo.I.Level != ApplicationLevel.EndUser && ApplicationInfo.I.Role == Role.Author
								&& !IsInAdminMode && SpeechMikeManager.I.GetNumberOfDevices(SpeechMikeDevice.ANY_DEVICE_TYPE) > 0;
							break;
						case MainFunctionality.FIDM_ASRPROFILEMIGRATION:
							// There is no device check here; any level other than EndUser, outside
							// admin mode, shows this tool.
							tool.IsVisible = ApplicationInfo.I.Level != ApplicationLevel.EndUser && !IsInAdminMode;
							break;
						default:
							tool.IsVisible = _defaultVisibilities[(MainFunctionality)tool.ID];
							break;
					}
				}
			}
			// Selections are cleared because the reset may have changed the IsVisible of a
			// selected tool.
			SelectedVisibleItem = null;
			SelectedNotVisibleItem = null;

			if (SettingChanged != null)
			{
				SettingChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// This is raised synchronously with EventArgs.Empty after add, remove and reset; the null
		/// checks skip it when nothing is subscribed.
		/// </summary>
		public event EventHandler SettingChanged;

		private Dictionary<MainFunctionality, bool> _defaultVisibilities;
	}
}
