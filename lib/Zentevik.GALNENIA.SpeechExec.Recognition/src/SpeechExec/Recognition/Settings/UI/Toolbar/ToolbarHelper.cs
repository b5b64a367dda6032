using Zentevik.GALNENIA.SpeechExec;
using System;
using System.Text;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;

namespace SpeechExec.Recognition.Settings.UI.Toolbar
{
	/// <summary>
	/// Builds the tools of the recognition and correction toolbars: the tool key is the item's name, the
	/// caption comes from ToolbarStrings (TOOL_CAPTION_ + upper-case name), else from the name itself.
	/// </summary>
	public static class ToolbarHelper
	{
		/// <summary>The row the editing toolbars share below the menu and the player toolbar.</summary>
		private const int EditToolbarsRow = 2;

		/// <summary>
		/// Creates a push button for the item.
		/// </summary>
		public static ButtonTool CreateButtonToolForInfraToolbar(Enum item)
		{
			return CreateButtonToolForInfraToolbar(item, null);
		}

		/// <summary>
		/// Creates a push button for the item; a parent item (a menu) gives the image when the item has none.
		/// </summary>
		public static ButtonTool CreateButtonToolForInfraToolbar(Enum item, Enum parentItem)
		{
			Trace.LogEnter("ToolbarHelper", "CreateButtonToolForInfraToolbar", "{0}", item);
			ButtonTool tool = new ButtonTool(item.ToString());
			InitializeTool(tool, item);
			return tool;
		}

		/// <summary>
		/// Creates a button that stays pressed for the item.
		/// </summary>
		public static StateButtonTool CreateStateButtonToolForInfraToolbar(Enum item)
		{
			Trace.LogEnter("ToolbarHelper", "CreateStateButtonToolForInfraToolbar", "{0}", item);
			StateButtonTool tool = new StateButtonTool(item.ToString());
			InitializeTool(tool, item);
			return tool;
		}

		/// <summary>
		/// The common settings of a toolbars manager of the recognition editors.
		/// </summary>
		public static void CustomToolbarInitialize(UltraToolbarsManager manager)
		{
			Trace.LogEnter("ToolbarHelper", "CustomToolbarInitialize");
			manager.ShowQuickCustomizeButton = false;
			manager.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
			manager.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
		}

		/// <summary>
		/// Places the toolbars side by side, in the given order, on the row below the player toolbar.
		/// </summary>
		public static void SetToolbarPositions(params UltraToolbar[] toolbars)
		{
			Trace.LogEnter("ToolbarHelper", "SetToolbarPositions");
			for (int i = 0; i < toolbars.Length; i++)
			{
				if (toolbars[i] != null)
				{
					toolbars[i].DockedRow = EditToolbarsRow;
					toolbars[i].DockedColumn = i;
				}
			}
		}

		/// <summary>
		/// Menus show the small images of their tools.
		/// </summary>
		public static void ApplySmallImagesForMenuAppearance(PopupMenuTool menu)
		{
			Trace.LogEnter("ToolbarHelper", "ApplySmallImagesForMenuAppearance");
			foreach (ToolBase tool in menu.Tools)
			{
				tool.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image ?? tool.SharedProps.AppearancesLarge.Appearance.Image;
			}
		}

		/// <summary>
		/// Whether a player or workflow tool of the live editor is enabled: every tool is, in every
		/// mode and state.
		/// </summary>
		public static bool IsItemEnabled(bool isSimple, RecognitionState state, RecorderToolbarItems item)
		{
			return true;
		}

		/// <summary>
		/// Whether a text tool of the live editor is enabled: every tool is, in every mode and state.
		/// </summary>
		public static bool IsOnlineToolbarItemEnabled(bool isSimple, RecognitionState state, RTFToolbarItems item)
		{
			return true;
		}

		/// <summary>
		/// Whether cut, copy, paste or merge is enabled: copy needs a selection, cut also an editable
		/// text, paste an editable text and something on the clipboard, merge an editable text.
		/// </summary>
		public static bool IsCutCopyPasteMergeEnabled(bool isReadOnly, RecognitionState state, RTFToolbarItems item, bool selectionExists, bool clipboardHasData)
		{
			switch (item)
			{
				case RTFToolbarItems.Copy:
					return selectionExists;
				case RTFToolbarItems.Cut:
					return !isReadOnly && selectionExists;
				case RTFToolbarItems.Paste:
					return !isReadOnly && clipboardHasData;
				default:
					return !isReadOnly;
			}
		}

		/// <summary>
		/// Whether undo or redo is enabled: an editable text with something to undo or redo.
		/// </summary>
		public static bool IsUndoRedoEnabled(bool isReadOnly, RecognitionState state, RTFToolbarItems item, bool canUndo, bool canRedo)
		{
			return !isReadOnly && (item == RTFToolbarItems.Redo ? canRedo : canUndo);
		}

		/// <summary>
		/// The caption of an item: TOOL_CAPTION_ + upper-case name in ToolbarStrings, else the name in words.
		/// </summary>
		public static string GetCaption(Enum item)
		{
			string caption = ToolbarStrings.ResourceManager.GetString("TOOL_CAPTION_" + item.ToString().ToUpperInvariant(), ToolbarStrings.Culture);
			if (!string.IsNullOrEmpty(caption))
			{
				return caption;
			}
			string name = item.ToString().Replace("_", string.Empty);
			StringBuilder words = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
				{
					words.Append(' ');
					words.Append(char.ToLowerInvariant(name[i]));
				}
				else
				{
					words.Append(name[i]);
				}
			}
			return words.ToString();
		}

		private static void InitializeTool(ToolBase tool, Enum item)
		{
			tool.SharedProps.Caption = GetCaption(item);
			tool.SharedProps.ToolTipText = tool.SharedProps.Caption;
		}
	}
}
