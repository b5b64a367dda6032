/*
 * Hosts the offline recognition queue in a WinForms user control. One grid, shared by four tabs,
 * shows either the active, finished or rejected rows of the queue table or the adaptation folder
 * list. Two explorer bars hold the per-view tasks and the global actions. Setting QueueManager
 * builds filtered DataViews over the queue table and subscribes to its events. Each tab change
 * then calls SwitchGridView, which rebinds the grid, swaps the task items and restyles the
 * columns, while UpdateTaskItems and UpdateStartStopQueueItem recompute which items are enabled
 * from the selection and queue state. Adaptation rows come from a folder monitor that is acquired
 * once a parent form exists.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using SpeechExec.Core.UI.WinForms.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using RecognitionState = Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.OfflineRecognitionState;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
	/// <summary>
	/// Expected order of use: construct, then set QueueManager (this builds the views and binds the
	/// Active view), then IsSrAvailableAndEnabled. StartAdaptationFolderMonitoring may be called
	/// before the panel has a parent form; the start is then deferred until OnParentChanged has a
	/// monitor.
	/// </summary>
	public class RecognitionQueuePanel : UserControl
	{
		#region --- CONSTANTS ---
		// Explorer bar keys
		private static string KEY_TASKS = "KEY_TASKS";

		// ValueList keys
		private const string VALUELIST_ADAPTATION_MODE = "AdaptationModeValueList";
		/// <summary>
		/// Keys of the two grid value lists created in InitializeViews. ApplyGridStyle fetches the
		/// lists back by these keys so that state and mode integers show as localized text.
		/// </summary>
		private const string VALUELIST_RECOGNITION_MODE = "RecognitionStateValueList";
		#endregion

		#region --- OBJECTS ---
		/// <summary>
		/// Start and end colours handed to RecognitionGridDrawFilter for the progress cells of the
		/// queue table.
		/// </summary>
		private Color m_colProgressStart = Color.FromArgb(203, 250, 208);
		private Color m_colProgressEnd = Color.FromArgb(44, 248, 66);
		private Color m_currentRecognizedRowColor = Color.FromArgb(183, 239, 226);

	    /// <summary>
	    /// Four views over two tables. The first three filter the same queue table by recognition
	    /// state, and the fourth wraps the adaptation table. All four stay null until
	    /// InitializeViews runs.
	    /// </summary>
	    private DataView m_dvActive = null;
	    private DataView m_dvFinished = null;
	    private DataView m_dvRejected = null;
	    private DataView m_dvAdaptation = null;

	    /// <summary>
	    /// The view currently bound to the grid. SwitchGridView compares against it to skip
	    /// rebinding, and ApplyGridStyle, UpdateFolderPathAccessible and OnGridAfterSelectChange
	    /// branch on it. The first bind happens through the null DataSource check in
	    /// SwitchGridView, whatever this field's initial value is.
	    /// </summary>
	    private RecognitionView m_actView;


	    /// <summary>
	    /// Plain and alternate row back colours for each view. The adaptation view reuses the
	    /// finished pair.
	    /// </summary>
	    private Color m_colActiveGridRow = Color.FromArgb(255, 255, 255);
	    private Color m_colActiveGridRowAlternate = Color.FromArgb(243, 244, 245);
	    private Color m_colFinishedGridRow = Color.FromArgb(204, 251, 233);
	    private Color m_colFinishedGridRowAlternate = Color.FromArgb(171, 247, 218);
	    private Color m_colRejectedGridRow = Color.FromArgb(253, 236, 236);
	    private Color m_colRejectedGridRowAlternate = Color.FromArgb(245, 217, 217);
		
	    /// <summary>
	    /// Stays null until the QueueManager setter runs. Some paths null-check it, but
	    /// ApplyGridStyle reads its Queue columns without a check, so a queue view must not be
	    /// styled before a manager is set.
	    /// </summary>
	    private QueueManager _queueManager = null;
	    /// <summary>
	    /// Written only through IsSrAvailableAndEnabled, whose setter refreshes the action items
	    /// after each write.
	    /// </summary>
	    private bool _isSrAvailableAndEnabled = false;

	    /// <summary>
	    /// Taken from AdaptationManager.I in the constructor. It supplies the adaptation folder
	    /// path and a content-changed event that this panel subscribes to.
	    /// </summary>
	    private AdaptationManager _adaptationManager = null;
	    /// <summary>
	    /// Null until OnParentChanged sees a parent form. When StartAdaptationFolderMonitoring is
	    /// called earlier, it sets _startAdaptFolderMonitorAtCreation instead, and OnParentChanged
	    /// replays the start.
	    /// </summary>
	    private AdaptationFolderMonitor _adaptFolderMonitor = null;
	    private bool _startAdaptFolderMonitorAtCreation = false;
	    /// <summary>
	    /// Backing table for m_dvAdaptation. It is cleared and refilled on each folder content
	    /// change, so it never holds rows from an earlier listing.
	    /// </summary>
	    private DSAdaptationQueue.AdaptationQueueDataTable _adaptationDataTable = new DSAdaptationQueue.AdaptationQueueDataTable();
	    /// <summary>
	    /// Starts true, is set false by the folder-not-available event and is set back to true by
	    /// any content change. Only the adaptation view reads it.
	    /// </summary>
	    private bool _isFolderPathAccessible = true;
	    

		/// <summary>
		/// The start/stop action item swaps between these two appearances. UpdateStartStopQueueItem
		/// assigns one of them as a whole rather than changing its image.
		/// </summary>
		private Infragistics.Win.Appearance _queueStoppedAppearance = null;
		private Infragistics.Win.Appearance _queueStartedAppearance = null;

        /// <summary>
        /// Maps each state item key (active, finished, rejected, adaptation) to the task items for
        /// that view. It is built once in InitializeExplorerBar and replayed into the task group by
        /// SwitchGridView. Dictionary.Add throws on a repeated key, so InitializeExplorerBar must
        /// run only once.
        /// </summary>
        private Dictionary<string, List<UltraExplorerBarItem>> m_htSubCommandItems =
		    new Dictionary<string, List<UltraExplorerBarItem>>();

	    #endregion

        #region Constructors 
        /// <summary>
		/// Recognition Queue Panel constructor
		/// </summary>
		public RecognitionQueuePanel()
		{
		    // Order matters here. InitializeComponent creates every control that later steps
		    // touch, and both appearances must exist before UpdateStartStopQueueItem assigns one.
		    // No queue manager exists yet, so the start/stop item ends up disabled and the grid
		    // has no data source until QueueManager is set.
		    Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RecognitionQueuePanel));

            InitializeComponent();

			// Obtain adaptation manager
			_adaptationManager = AdaptationManager.I;

			// Prepare Start/Stop Queue appearances
			_queueStoppedAppearance = new Infragistics.Win.Appearance
			{
				Image = Properties.Resources.start_recognition
			};
			_queueStartedAppearance = new Infragistics.Win.Appearance
			{
				Image = Properties.Resources.stop_recognition
			};

            // Initialize explorer bar items
            InitializeExplorerBar();

			// Initialize Recognition grid
			InitializeGrid();

			// Apply resources
			ApplyResources();

			// Prepare initial panel state
			this.pnlRecognitionEngineStatus.BringToFront();
			// The grid panel is hidden here, and UpdateRecognitionPanelState below shows it again
			// in front of the engine status panel.
			this.pnlRecognitionGrid.Visible = false;
			// The reject info box starts visible so that the first ShowHideRejectedInfo(false)
			// runs its branch and gives the box's height back to the grid. A hidden start would
			// make that call a no-op and leave the grid short.
			this.grbRejectInfo.Visible = true;
			// Rejection labels and SR information start blank. OnGridAfterSelectChange and
			// QueueManager_QueueStateChange fill them later.
			this.lblRejectedDictationPath.Text = "";
			this.lblRejectionReason.Text = "";
			this.lblSrInformation.Text = "";
			// Enable deleting rows only via 'delete' button
			this.griRecognition.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;

			// Prepare items for display
			UpdateRecognitionPanelState();
			// With no queue manager yet, this disables the start/stop item. It also runs
			// UpdateTaskItems, which finds no task items to change because none have been placed
			// in the task group yet.
			UpdateStartStopQueueItem();

			// Subscribe tab changed event
		    tabRecognition.SelectedTabChanged += tabRecognition_SelectedTabChanged;

            // This box shares the tab page with the grid. UpdateFolderPathAccessible later decides
            // which of the two is shown.
            this.grbAdpatationFolderIsNotAccessible.Visible = false;
		}

	    #region --- Apply resources ---------------------------------------------
		/// <summary>
		/// Applies resources.
		/// </summary>
		private void ApplyResources()
		{
			// Each tab's tooltip copies the caption set on the line before it, so the paired lines
			// must stay in this order.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ApplyResources));

			// Tab captions
			this.tpActiveView.Tab.Text = Strings.RECOGNITION_PANEL_ITEM_STATE_ACTIVE_DESCRIPTION;
			this.tpActiveView.Tab.ToolTipText = this.tpActiveView.Tab.Text;
			this.tpFinishedView.Tab.Text = Strings.RECOGNITION_PANEL_ITEM_STATE_FINISHED_DESCRIPTION;
			this.tpFinishedView.Tab.ToolTipText = this.tpFinishedView.Tab.Text;
			this.tpRejectedView.Tab.Text = Strings.RECOGNITION_PANEL_ITEM_STATE_REJECTED_DESCRIPTION;
			this.tpRejectedView.Tab.ToolTipText = this.tpRejectedView.Tab.Text;

			// Adaptation tab
			this.tpAdaptationView.Tab.Text = Strings.TEXT_ADAPTATION_TAB_TITLE;
			this.tpAdaptationView.Tab.ToolTipText = this.tpAdaptationView.Tab.Text;

			// Labels
			grbTasks.Text = Strings.TEXT_TASKS;
			grbActions.Text = Strings.TEXT_ACTIONS;
			grbRejectInfo.Text = Strings.TEXT_REJECTION_INFORMATION;
		}
		#endregion

		#region --- CreateExplorerItem ------------------------------------------
		/// <summary>
		/// Create explorer bar item
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		private UltraExplorerBarItem CreateExplorerItem(RecognitionPanelItem item)
		{
			// Builds a new explorer bar item from the panel item descriptor. Its Key becomes the
			// item key that UpdateTaskItems and ExplRecognition_ItemClick match against, and Text
			// and Image become the small-appearance caption and icon.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(CreateExplorerItem));

			return new UltraExplorerBarItem(item.Key)
			{
				Text = item.Text,
				Settings =
				{
					AppearancesSmall = 
					{
						Appearance =
						{
							Image = item.Image
						}
					}
				}
			};
		}
		#endregion

        #region --- InitializeExplorerBar ---------------------------------------
		/// <summary>
		/// Initialize explorer bar tasks
		/// </summary>
		private void InitializeExplorerBar()
		{
			// Both bars get the shared style first. The task items are then created once per view
			// and held in m_htSubCommandItems instead of being added to the bar, because
			// SwitchGridView clears the task group and re-adds only the current view's items. The
			// rejected view gets three items (remove, requeue, requeue all); the other views get
			// one each.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(InitializeExplorerBar));

			// Set explorer bar style
			ApplyExplorerBarStyle(this.explRecognition);
			ApplyExplorerBarStyle(this.explActions);

			this.explRecognition.ShowDefaultContextMenu = false;

			// Disable WD Grip
			this.explRecognition.NavigationAllowGroupReorder = false;

			// ACTIVE

			// Add items to explorer bar
			List<UltraExplorerBarItem> lstUltraExplorerBarItemsStateActive = new List<UltraExplorerBarItem>();
			lstUltraExplorerBarItemsStateActive.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE));
			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_ACTIVE.Key, lstUltraExplorerBarItemsStateActive);

			// FINISHED

			// Add items to explorer bar
			List<UltraExplorerBarItem> lstUltraExplorerBarItemsStateFinished = new List<UltraExplorerBarItem>();
			lstUltraExplorerBarItemsStateFinished.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR));
			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_FINISHED.Key, lstUltraExplorerBarItemsStateFinished);

			// REJECTED

			// Add items to explorer bar
			List<UltraExplorerBarItem> lstUltraExplorerBarItemsStateRejected = new List<UltraExplorerBarItem>();
			lstUltraExplorerBarItemsStateRejected.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE));
			lstUltraExplorerBarItemsStateRejected.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE));
			lstUltraExplorerBarItemsStateRejected.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL));
			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_REJECTED.Key, lstUltraExplorerBarItemsStateRejected);

			// ADAPTATION

			List<UltraExplorerBarItem> lstUltraExplorerBarItemsStateAdaptation = new List<UltraExplorerBarItem>();
			lstUltraExplorerBarItemsStateAdaptation.Add(CreateExplorerItem(RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH));
			m_htSubCommandItems.Add(RecognitionPanelItems.ITEM_STATE_ADAPTATION.Key, lstUltraExplorerBarItemsStateAdaptation);

			// The panel takes the tab control's back colour, so the area around the bars matches
			// the tabs.
			this.BackColor = this.tabRecognition.Appearance.BackColor;
		}
		#endregion

        #region --- ApplyExplorerBarStyle ---------------------------------------
		/// <summary>
		/// Applies explorer bar style.
		/// </summary>
		/// <param name="explorerBar"></param>
		private void ApplyExplorerBarStyle(UltraExplorerBar explorerBar)
		{
			// Applied to both bars. It sets two-line item captions, Office 2007 button colours for
			// normal and hot-tracked items, and mnemonics on groups and items, and it installs
			// InfragisticsControlNoFocusRectDrawFilter as the bar's draw filter.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ApplyExplorerBarStyle));

			// Set tasks properties
			explorerBar.ItemSettings.MaxLines = 2;
			explorerBar.ItemSettings.AppearancesSmall.Appearance.ForeColor = Office2007ColorTable.Colors.ButtonForeColor;
			explorerBar.ItemSettings.AppearancesSmall.Appearance.BorderColor = Color.Transparent;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BackColor = Office2007ColorTable.Colors.ButtonHighlightGradientLight;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BackColor2 = Office2007ColorTable.Colors.ButtonHighlightGradientDark;
			explorerBar.ItemSettings.AppearancesSmall.HotTrackAppearance.BorderColor = Office2007ColorTable.Colors.ButtonHighlightBorderGradientDark;
			explorerBar.GroupSettings.UseMnemonics = DefaultableBoolean.True;
			explorerBar.ItemSettings.UseMnemonics = DefaultableBoolean.True;
			explorerBar.DrawFilter = new InfragisticsControlNoFocusRectDrawFilter();
		}
		#endregion

        #region --- UpdateRecognitionPanelState ---------------------------------
		/// <summary>
		/// Updates recognition panel state
		/// </summary>
		private void UpdateRecognitionPanelState()
		{
			// Puts the grid panel in front of the engine status panel and shows it. The
			// constructor calls this right after hiding the grid panel, so the panel is visible
			// once construction ends.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(UpdateRecognitionPanelState));

			// Initialize recognition panel state
			this.pnlRecognitionEngineStatus.SendToBack();
			this.pnlRecognitionGrid.BringToFront();
			this.pnlRecognitionGrid.Visible = true;
		}
		#endregion

        #region --- InitializeViews ---------------------------------------------
		/// <summary>
		/// Initializes grid views.
		/// </summary>
		private void InitializeViews()
		{
			// Called from the QueueManager setter, possibly off the UI thread, so it re-enters
			// itself on the UI thread through Invoke. It builds the four DataViews, registers the
			// two value lists and the progress draw filter, and then binds the Active view.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(InitializeViews));

			// Always use the Invoke() - for backward compatibility!
			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(InitializeViews));
				return;
			}

			// Initialize Queue data views
			m_dvActive = new DataView(_queueManager.Queue);
			m_dvActive.RowFilter = "RecognitionState <> " + ((int)RecognitionState.Finished).ToString() +
				" AND RecognitionState <> " + ((int)RecognitionState.Rejected).ToString();
			m_dvActive.Sort = "RecognitionState DESC, DictationCreationTime";
			// CurrentRows keeps deleted rows out of the active grid while still showing added and
			// modified ones.
			m_dvActive.RowStateFilter = DataViewRowState.CurrentRows;

			// The finished and rejected views each show exactly one state, oldest dictation first.
			m_dvFinished = new DataView(_queueManager.Queue);
			m_dvFinished.RowFilter = "RecognitionState = " + ((int)RecognitionState.Finished).ToString();
			m_dvFinished.Sort = "DictationCreationTime";

			m_dvRejected = new DataView(_queueManager.Queue);
			m_dvRejected.RowFilter = "RecognitionState = " + ((int)RecognitionState.Rejected).ToString();
			m_dvRejected.Sort = "DictationCreationTime";

			// Adaptation rows are sorted by file name and have no filter.
			m_dvAdaptation = new DataView(_adaptationDataTable);
			m_dvAdaptation.Sort = "DictationFileName";

			// Set ValueList.
			var valueList = this.griRecognition.DisplayLayout.ValueLists.Add(VALUELIST_RECOGNITION_MODE);

			//Defines value
			valueList.ValueListItems.Add((int)RecognitionState.Queued, Strings.RECOGNITION_STATE_QUEUED);
			valueList.ValueListItems.Add((int)RecognitionState.Converting, Strings.RECOGNITION_STATE_CONVERTING);
			valueList.ValueListItems.Add((int)RecognitionState.Recognizing, Strings.RECOGNITION_STATE_RECOGNIZING);
			valueList.ValueListItems.Add((int)RecognitionState.Finished, Strings.RECOGNITION_STATE_FINISHED);
			valueList.ValueListItems.Add((int)RecognitionState.Rejected, Strings.RECOGNITION_STATE_REJECTED);
			valueList.ValueListItems.Add((int)RecognitionState.Canceling, Strings.RECOGNITION_STATE_CANCELING);
			valueList.ValueListItems.Add((int)RecognitionState.Synchronizing, Strings.RECOGNITION_STATE_SYNCHRONIZING);

			// The draw filter gets the queue table, both progress colours and the grid itself. It
			// is installed once here and stays on the grid for every view, including adaptation.
			this.griRecognition.DrawFilter = new RecognitionGridDrawFilter(this._queueManager.Queue, this.m_colProgressStart, this.m_colProgressEnd, this.griRecognition);

			// Second value list, for the adaptation mode column. Mixed is shown as the acoustic
			// and vocabulary captions joined with ", ".
			valueList = this.griRecognition.DisplayLayout.ValueLists.Add(VALUELIST_ADAPTATION_MODE);
			valueList.ValueListItems.Add((int)AdaptationMode.Acoustic, Strings.TEXT_ADAPTATION_ACOUSTIC_MODE);
			valueList.ValueListItems.Add((int)AdaptationMode.Vocabulary, Strings.TEXT_ADAPTATION_VOCABULARY_MODE);
			valueList.ValueListItems.Add((int)AdaptationMode.Mixed, string.Format("{0}, {1}", Strings.TEXT_ADAPTATION_ACOUSTIC_MODE, Strings.TEXT_ADAPTATION_VOCABULARY_MODE));

			// Binds the Active view immediately. SwitchGridView rebinds even if m_actView already
			// equals Active, because the grid has no data source yet.
			SwitchGridView(RecognitionView.Active);
		}
		#endregion

        #region --- InitializeGrid ----------------------------------------------
		/// <summary>
		/// Initialize properties of grid
		/// </summary>
		private void InitializeGrid()
		{
			// Runs in the constructor before any data source exists. It copies the shared grid
			// template onto this grid and then turns on app styling with a fixed style library and
			// style set.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(InitializeGrid));

			// Copy grid template
			TemplateFormWrapper.I.CopyGridTemplate(griRecognition);
            this.griRecognition.UseAppStyling = true;
		    this.griRecognition.StyleLibraryName = "NEWSTYLESET";
		    this.griRecognition.StyleSetName = "FILELISTGRID";
		}
		#endregion

        #region --- SwitchGridView ----------------------------------------------
		/// <summary>
		/// Switches the grid to the given view.
		/// </summary>
        private void SwitchGridView(RecognitionView recView)
        {
            Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(SwitchGridView));

            // The grid is rebound only when the view actually changes or nothing is bound yet. A
            // repeated request for the same view refreshes only the task items and the grid style below.
            if (this.m_actView != recView || this.griRecognition.DataSource == null)
            {
                this.m_actView = recView;
                // Recomputed on every rebind. Only the adaptation view can hide the grid behind
                // the folder-not-accessible box, and any other view forces the grid visible again.
                this.UpdateFolderPathAccessible();

                // Every branch follows the same order: first ApplySortingStyle, which unbinds the
                // grid and sets the header click behaviour, then the new DataSource, the row
                // colours, the task item swap and the reject info box.
                switch (this.m_actView)
                {
                    case RecognitionView.Active:
                    {
                        // The active view blocks user sorting so that the DataView's
                        // state-then-time order stays in force. Every other view passes true.
                        this.ApplySortingStyle(false);

                        this.griRecognition.DataSource = m_dvActive;
                        if (this._queueManager != null)
                        {
                            // The progress display column is visible only in the active view. It
                            // is looked up in the queue band by table and column name, and that
                            // band exists only once a queue DataView is bound, which is why this
                            // follows the DataSource line.
                            this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = false;
                        }

                        this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = this.m_colActiveGridRow;
                        this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = this.m_colActiveGridRowAlternate;

                        // Group 0 is the only task group. Clearing it first leaves only this
                        // view's items, and the same item instances are re-added on each switch.
                        this.explRecognition.Groups[0].Items.Clear();
                        foreach (UltraExplorerBarItem ultraExplorerBarItem in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_ACTIVE.Key])
                        {
                            this.explRecognition.Groups[0].Items.Add(ultraExplorerBarItem);
                        }
                        // Passing false gives the reject info box's height back to the grid if the
                        // box was shown.
                        this.ShowHideRejectedInfo(false);

                    }
                        break;
                    case RecognitionView.Finished:
                    {
                        this.ApplySortingStyle(true);

                        this.griRecognition.DataSource = m_dvFinished;
                        if (this._queueManager != null)
                        {
                            this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = true;
                        }

                        this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = this.m_colFinishedGridRow;
                        this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = this.m_colFinishedGridRowAlternate;

                        this.explRecognition.Groups[0].Items.Clear();
                        foreach (UltraExplorerBarItem ultraExplorerBarItem in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_FINISHED.Key])
                        {
                            this.explRecognition.Groups[0].Items.Add(ultraExplorerBarItem);
                        }
                        this.ShowHideRejectedInfo(false);

                    }
                        break;
                    case RecognitionView.Rejected:
                    {
                        this.ApplySortingStyle(true);

                        this.griRecognition.DataSource = m_dvRejected;
                        if (this._queueManager != null)
                        {
                            this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ProgressDisplayColumn.ColumnName].Hidden = true;
                        }

                        this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = this.m_colRejectedGridRow;
                        this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = this.m_colRejectedGridRowAlternate;

                        this.explRecognition.Groups[0].Items.Clear();
                        foreach (UltraExplorerBarItem ultraExplorerBarItem in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_REJECTED.Key])
                        {
                            this.explRecognition.Groups[0].Items.Add(ultraExplorerBarItem);
                        }
                        // The labels are cleared before the box is shown, so a previous
                        // selection's path and reason never appear over a new rejected list.
                        this.ClearRejectReasonInfo();
                        this.ShowHideRejectedInfo(true);

                    }
                        break;
                    case RecognitionView.Adaptation:
                    {
                        this.ApplySortingStyle(true);

                        // The adaptation table has no progress column, so this branch touches no
                        // queue column and leaves captions and value lists to ApplyGridStyle.
                        this.griRecognition.DataSource = this.m_dvAdaptation;

                        this.griRecognition.DisplayLayout.Override.RowAppearance.BackColor = this.m_colFinishedGridRow;
                        this.griRecognition.DisplayLayout.Override.RowAlternateAppearance.BackColor = this.m_colFinishedGridRowAlternate;

                        this.explRecognition.Groups[0].Items.Clear();
                        foreach (UltraExplorerBarItem ultraExplorerBarItem in m_htSubCommandItems[RecognitionPanelItems.ITEM_STATE_ADAPTATION.Key])
                        {
                            this.explRecognition.Groups[0].Items.Add(ultraExplorerBarItem);
                        }

                        this.ShowHideRejectedInfo(false);
						break;
                    }
                }
            }

            // These run even when no rebind happened, so a repeated request still refreshes item
            // enablement and column styling.
            UpdateTaskItems();
            ApplyGridStyle();
        }
		#endregion

        #region --- ApplyGridStyle ----------------------------------------------
		/// <summary>
		/// Applies grid header styles.
		/// </summary>
		private void ApplyGridStyle()
		{
			// Columns are reached by band name and then column name, so the bound table must match
			// the branch: adaptation needs the adaptation table, and every other view needs the
			// queue table. The queue branch dereferences _queueManager, so it runs only after
			// QueueManager has been set.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ApplyGridStyle));

			if (this.m_actView == RecognitionView.Adaptation)
			{
				this.griRecognition.DisplayLayout.Bands[this._adaptationDataTable.TableName].Columns[this._adaptationDataTable.DictationFileNameColumn.ColumnName].Header.Caption = Strings.TEXT_FILE_NAME;
				this.griRecognition.DisplayLayout.Bands[this._adaptationDataTable.TableName].Columns[this._adaptationDataTable.AdaptationModeColumn.ColumnName].Header.Caption = Strings.TEXT_ADAPTATION_ADAPT_MODE;
				this.griRecognition.DisplayLayout.Bands[this._adaptationDataTable.TableName].Columns[this._adaptationDataTable.AdaptationModeColumn.ColumnName].CellActivation = Activation.Disabled;
				this.griRecognition.DisplayLayout.Bands[this._adaptationDataTable.TableName].Columns[this._adaptationDataTable.AdaptationModeColumn.ColumnName].ValueList = this.griRecognition.DisplayLayout.ValueLists[VALUELIST_ADAPTATION_MODE];
				this.griRecognition.DisplayLayout.Bands[this._adaptationDataTable.TableName].Columns[this._adaptationDataTable.AdaptationModeColumn.ColumnName].CellAppearance.TextHAlign = HAlign.Center;
			}
			else
			{
				// Only file name, state and, in the active view, progress display stay visible.
				// Path, error text, raw progress, timestamps and workstation remain in the band
				// because DeleteSelectedRows, the requeue methods and OnGridAfterSelectChange read
				// those cells.
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ErrorMessageColumn.ColumnName].Hidden = true;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ProgressColumn.ColumnName].Hidden = true;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationPathColumn.ColumnName].Hidden = true;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationFileNameColumn.ColumnName].Hidden = false;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.RecognitionStateColumn.ColumnName].Hidden = false;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.LastStateChangeDateColumn.ColumnName].Hidden = true;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationCreationTimeColumn.ColumnName].Hidden = true;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.WorkstationColumn.ColumnName].Hidden = true;

				// Set grid header strings
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.RecognitionStateColumn.ColumnName].Header.Caption = Resources.Strings.TEXT_RECOGNITION_STATE;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationFileNameColumn.ColumnName].Header.Caption = Resources.Strings.TEXT_FILE_NAME;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.ProgressDisplayColumn.ColumnName].Header.Caption = Resources.Strings.TEXT_PROGRESS;

				// Recognition State
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.RecognitionStateColumn.ColumnName].ValueList = this.griRecognition.DisplayLayout.ValueLists[VALUELIST_RECOGNITION_MODE];
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.RecognitionStateColumn.ColumnName].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.RecognitionStateColumn.ColumnName].CellAppearance.TextHAlign = HAlign.Center;

				// File name
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationFileNameColumn.ColumnName].AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
				// ActivateOnly lets a file name cell take focus and be selected without entering
				// edit mode.
				this.griRecognition.DisplayLayout.Bands[this._queueManager.Queue.TableName].Columns[this._queueManager.Queue.DictationFileNameColumn.ColumnName].CellActivation = Activation.ActivateOnly;
			}

            // Columns are stretched to fill the grid width after the visibility changes above.
            this.griRecognition.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			// Set the Delete key functionality for grid, row not included so it will not remove the row accidently at the FinishedSuccessfully state
			this.griRecognition.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
		}
		#endregion

        #region --- ApplySortingStyle -------------------------------------------
		/// <summary>
		/// Applies sorting style to grid.
		/// </summary>
		/// <param name="allowSorting"></param>
		private void ApplySortingStyle(bool allowSorting)
		{
			// Unbinds the grid first, so the header click action changes with no data attached;
			// every caller rebinds right after. The handler is removed before it is added back
			// conditionally, so it is attached at most once however often the views switch.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ApplySortingStyle), "{0}", allowSorting);

			this.griRecognition.SetDataBinding(null, null);

			// Remove sort comparer to allow sorting by states
			try
			{
				this.griRecognition.BeforeSortChange -= OnGridBeforeSortChange;
			}
			catch
			{
				// Silently ignore.
			}

			UltraGridLayout layout = this.griRecognition.DisplayLayout;
			// With SortSingle the grid sorts on header clicks. With ExternalSortSingle the grid
			// does not reorder rows itself, and the handler added below cancels the sort change as
			// well.
			layout.Override.HeaderClickAction = allowSorting ? HeaderClickAction.SortSingle : HeaderClickAction.ExternalSortSingle;

			// Activate sort comparer if sorting is not allowed
			if (!allowSorting)
			{
				this.griRecognition.BeforeSortChange += OnGridBeforeSortChange;
			}
		}
		#endregion

        #region --- OnGridBeforeSortChange --------------------------------------
		/// <summary>
		/// Called if before sort change is executed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The BeforeSortChangeEventArgs instance containing the event data.</param>
		private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			// Attached only while the active view is shown. Cancelling keeps the active DataView's
			// state-then-time order intact.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnGridBeforeSortChange));

			// Prevent sorting
			e.Cancel = true;
		}
		#endregion

        #region --- ShowHideRejectedInfo ----------------------------------------
		/// <summary>
		/// Shows or hides rejected info.
		/// </summary>
		/// <param name="show">if set to <c>true</c> shows rejected info; otherwise hides item.</param>
		private void ShowHideRejectedInfo(bool show)
		{
			// The grid and the info box share the page height: showing the box takes its height
			// from the grid, and hiding it returns the height. The visibility check prevents
			// applying the change twice. For example, with a 300 px grid and a 71 px box, showing
			// gives 229, hiding gives 300, and a second hide leaves 300.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ShowHideRejectedInfo), "{0}", show);

			if (this.grbRejectInfo.Visible != show)
			{
				if (show)
				{
					this.griRecognition.Height -= this.grbRejectInfo.Height;
				}
				else
				{
					this.griRecognition.Height += this.grbRejectInfo.Height;
				}

				this.grbRejectInfo.Visible = show;
			}
		}
		#endregion

        #region --- OnShowSRSettings --------------------------------------------
		/// <summary>
		/// Called to fire ShowSRSettings event
		/// </summary>
		private void OnShowSRSettings()
		{
			// Raises ShowSRSettings only when a handler is attached. With none attached, the
			// settings action does nothing.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnShowSRSettings));

			if (ShowSRSettings != null)
			{
				ShowSRSettings();
			}
		}
		#endregion

        #region --- ClearFinishedRows -------------------------------------------
		/// <summary>
		/// Clears finished rows.
		/// </summary>
		private void ClearFinishedRows()
		{
			// Collects the path and last state change date of every row in the finished view. It
			// then asks the queue manager to remove them from the Finished view with the final
			// flag false, where DeleteSelectedRows passes true. Rows that do not cast to QueueRow
			// are skipped, and any exception is swallowed after a debug assertion.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ClearFinishedRows));

			try
			{
                // Count is read once. The two lists stay index-aligned because a path and its date
                // are always added together.
                int count = m_dvFinished.Count;
                List<string> dictationPaths = new List<string>(count);
			    List<DateTime> lastChangeDates = new List<DateTime>(count);
                for (int actQueueItemIdx = 0; actQueueItemIdx < count; actQueueItemIdx++)
                {
                    DSRecognitionQueue.QueueRow actRow = m_dvFinished[actQueueItemIdx].Row as DSRecognitionQueue.QueueRow;
                    if (actRow != null)
                    {
                        dictationPaths.Add(actRow.DictationPath);
                        // The remove call receives both lists, so they must keep the same length
                        // and order. For example, with three finished rows both lists hold three
                        // entries, and entry 1 of each comes from the same row.
                        lastChangeDates.Add(Convert.ToDateTime(actRow.LastStateChangeDate));
                    }
                }

                if (this._queueManager != null)
                {
                    this._queueManager.Remove(dictationPaths, OfflineRecognitionView.Finished, lastChangeDates, false);
                }
			}
			catch
			{
				Debug.Assert(false);
			}
		}
		#endregion
        #region --- ClearRowsSelection ------------------------------------------
        /// <summary>
		/// Clears grid selection.
		/// </summary>
		public void ClearRowsSelection()
		{
			// Clears only the grid's SelectedRows collection. The task items and reject labels are
			// not refreshed by this method itself.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ClearRowsSelection));
			// Clear rows selection
			this.griRecognition.SelectedRows.Clear();
		}
		#endregion

        #region --- DeleteSelectedRows ------------------------------------------
		/// <summary>
		/// Deletes selected rows.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="remove"></param>
		private void DeleteSelectedRows(UltraGrid g, bool remove)
		{
			// Maps the bound DataSource back to the view it came from. In the adaptation view, or
			// with nothing bound, it asserts and returns without removing anything. Each selected
			// row is read by index inside its own try block, so rows that cannot be read are
			// skipped instead of aborting the whole deletion.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(DeleteSelectedRows), "{0}", remove);

			// Decide from which view will be deletion done
			OfflineRecognitionView removeFrom;
			object o = this.griRecognition.DataSource;
			if (o == this.m_dvActive)
			{
				removeFrom = OfflineRecognitionView.Active;
			}
			else if (o == this.m_dvFinished)
			{
				removeFrom = OfflineRecognitionView.Finished;
			}
			else if (o == this.m_dvRejected)
			{
				removeFrom = OfflineRecognitionView.Rejected;
			}
			else
			{
				Debug.Assert(false);
				return;
			}

			try
			{
				// Collect the selected rows
				// This block is used instead of the for-each loop
				// Some event styles were loosing of sync with the dict. data layer and raising a exception
				// Moreover on this way we can check if the selected row is deletable
				List<string> removeListDictation = new List<string>();
				List<DateTime> removeListDateTime = new List<DateTime>();
				UltraGridRow selRow = null;

				for (int ii = 0; ii < g.Selected.Rows.Count; ii++)
				{
					selRow = null;
					try
					{
						selRow = g.Selected.Rows[ii];
					}
					catch
					{
						selRow = null;
					}

					if (selRow != null)
					{
						// The state cell value is cast straight to the enum. Only Queued, Finished
						// and Rejected rows are collected.
						OfflineRecognitionState offlineRecoginitionState = (OfflineRecognitionState)selRow.Cells[QueueManager.Queue.RecognitionStateColumn.ColumnName].Value;
						if (IsSelectedRowDeletable(offlineRecoginitionState))
						{
							removeListDictation.Add(selRow.Cells[QueueManager.Queue.DictationPathColumn.ColumnName].Text);
							// The date is the cell's value, so it matches the stored one exactly.
							removeListDateTime.Add(Convert.ToDateTime(selRow.Cells[QueueManager.Queue.LastStateChangeDateColumn.ColumnName].Value));
						}
					}
				}
                if (this._queueManager != null)
                {
                    // An empty or fully non-deletable selection still calls Remove, with two empty
                    // lists.
                    this._queueManager.Remove(removeListDictation, removeFrom, removeListDateTime, true);
                }
			}
			catch
			{
				Debug.Assert(false);
			}
			// This runs after the try block, so the reject labels are cleared even when collecting
			// or removing failed.
			if (removeFrom == OfflineRecognitionView.Rejected)
			{
				ClearRejectReasonInfo();
			}
		}
		#endregion

        #region --- IsSelectedRowDeletable --------------------------------------
		/// <summary>
		/// Checks if selected row is deletable.
		/// </summary>
		/// <param name="offlineRecognitionState"></param>
		/// <returns></returns>
		private bool IsSelectedRowDeletable(OfflineRecognitionState offlineRecognitionState)
		{
			// Queued, Finished and Rejected rows may be removed. Every other state returns false,
			// including Canceling and Synchronizing, which fall into the default case.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(IsSelectedRowDeletable));

			switch (offlineRecognitionState)
			{
				case OfflineRecognitionState.Queued:
				case OfflineRecognitionState.Finished:
				case OfflineRecognitionState.Rejected:
					return true;
				case OfflineRecognitionState.Converting:
				case OfflineRecognitionState.Recognizing:
				default:
					return false;
			}
		}
		#endregion

        #region --- RequeueDictations -------------------------------------------
		/// <summary>
		/// Requeues dictations (by copying the new items from Rejected to Queued list).
		/// </summary>
		/// <param name="dictationPaths">The dictation paths.</param>
		/// <param name="lastChangeDates"></param>
		private void RequeueDictations(string[] dictationPaths, DateTime[] lastChangeDates)
		{
			// The wait cursor is set only if FindForm finds a host form, and the finally block
			// restores the saved cursor even when requeueing throws. The two arrays must be
			// parallel: date i belongs to path i.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RequeueDictations));

			// Show WaitCursor
			Form frm = FindForm();
			// With no host form, the saved cursor is null and neither cursor assignment runs.
			Cursor originalCursor = frm ?.Cursor;
			try
			{
				if (frm != null)
				{
					frm.Cursor = Cursors.WaitCursor;
				}

				QueueManager.RequeueRejectedItem(dictationPaths, lastChangeDates);
			}
			finally
			{
				if (frm != null)
				{
					frm.Cursor = originalCursor;
				}
			}
		}
        #endregion

        #region --- RequeueDictationsAll ---------------------------------------
		/// <summary>
		/// Requeues dictations all.
		/// </summary>
		private void RequeueDictationsAll()
		{
			// Walks the rejected view in its current order and reads the path and date from the
			// underlying rows, so it covers every rejected row whether selected or not. It returns
			// early if InitializeViews has not run. An empty view still calls RequeueDictations,
			// with two empty arrays.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RequeueDictationsAll));

			if (this.m_dvRejected == null)
			{
				return;
			}

			string[] rejectedPaths = new string[this.m_dvRejected.Count];
			DateTime[] rejectedLastChangeDates = new DateTime[this.m_dvRejected.Count];
			for (int i = 0; i < rejectedPaths.Length; i++)
			{
				rejectedPaths[i] = this.m_dvRejected[i].Row[QueueManager.Queue.DictationPathColumn.ColumnName].ToString();
				rejectedLastChangeDates[i] = Convert.ToDateTime(this.m_dvRejected[i].Row[QueueManager.Queue.LastStateChangeDateColumn.ColumnName]);
			}

			RequeueDictations(rejectedPaths, rejectedLastChangeDates);
		}
		#endregion

        #region --- CancelAsyncRecognition ---------------------------------------
		/// <summary>
		/// Cancels async recognition.
		/// </summary>
		private void CancelAsyncRecognition()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(CancelAsyncRecognition));
		}
		#endregion

        #region --- ResumeAsyncRecognition --------------------------------------
		/// <summary>
		/// Resumes async recognition.
		/// </summary>
		private void ResumeAsyncRecognition()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ResumeAsyncRecognition));
		}
		#endregion

        #region --- UpdateStartStopQueueItem ------------------------------------
		/// <summary>
		/// Updates start/stop queue item
		/// </summary>
		private void UpdateStartStopQueueItem()
		{
			// Marshals to the UI thread. It then sets the start/stop item's caption, image and
			// enabled flag and the start adaptation item's enabled flag from the queue state, and
			// finishes with UpdateTaskItems. It is called from the constructor, the
			// IsSrAvailableAndEnabled setter and the queue's content and state events.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(UpdateStartStopQueueItem));

			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(UpdateStartStopQueueItem), null);
				return;
			}

			UltraExplorerBarItem startStopQueueItem = this.StartStopQueueItem;

			// isRunning is true when there is no manager or the queue is not running. In that case
			// the item offers Start with the stopped appearance; otherwise it offers Stop with the
			// started one.
			bool isRunning = (this.QueueManager == null || !this.QueueManager.IsQueueRunning);
            
			startStopQueueItem.Text = isRunning ? Strings.TEXT_START_RECOGNITION_QUEUE : Strings.TEXT_STOP_RECOGNITION_QUEUE;
			startStopQueueItem.Settings.AppearancesSmall.Appearance = isRunning ? _queueStoppedAppearance : _queueStartedAppearance;
			if (this.QueueManager == null)
			{
				// No queue manager available
				startStopQueueItem.Settings.Enabled = DefaultableBoolean.False;
			}
			else
			{
				// Queue manager available
				bool bEnabled = true;
				// When not running, the item is enabled only if SR is available and ActiveCount is
				// nonzero, so zero active rows keep Start disabled. When running, it is enabled
				// only while StopType is Ask.
				if (isRunning)
				{
					// Not running
					// Enabled if SR is available AND if there are active records to process
					bEnabled = this.IsSrAvailableAndEnabled && this.QueueManager.ActiveCount != 0;
				}
				else
				{
					// Running
					// Enabled if we can stop
					bEnabled = this.QueueManager.IsQueueRunning && this.QueueManager.StopType == OfflineRecognitionQueueStopType.Ask;
				}

				startStopQueueItem.Settings.Enabled = bEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;

                // Adaptation can be started only while recognition is not running and SR is
                // available. With no manager this line is skipped, and the adaptation item keeps
                // its previous state.
                this.StartAdaptationItem.Settings.Enabled = isRunning && this.IsSrAvailableAndEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			// Update task items state
			UpdateTaskItems();
		}

		#endregion

		#region --- StartStopQueueItem ------------------------------------------
		/// <summary>
		/// Returns start/stop item
		/// </summary>
		private UltraExplorerBarItem StartStopQueueItem
		{
			get
			{
				// Looks the item up by key in the single actions group. The key must match the one
				// assigned to the item in InitializeComponent.
				return (this.explActions.Groups[0]
					.Items[RecognitionPanelItems.ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION.Key]);
			}
		}
        #endregion

        #region --- StartAdaptationItem -------------------------------------------------
        private UltraExplorerBarItem StartAdaptationItem
        {
            get
            {
                return (this.explActions.Groups[0]
                    .Items[RecognitionPanelItems.ITEM_ACTION_START_ADAPTATION.Key]);
            }
        }
		#endregion

        #region --- UpdateTaskItems ---------------------------------------------
		/// <summary>
		/// Updates task items state
		/// </summary>
		private void UpdateTaskItems()
		{
			// Each block first checks that its view's items are present in the task group, so only
			// the block for the current view has any effect. Selection-based items need at least
			// one selected row, while requeue all and clear need at least one row in the grid.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(UpdateTaskItems));

			// Always use the Invoke() - for backward compatibility!
			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(UpdateTaskItems), null);
				return;
			}

			int numOfSelectedRows = this.griRecognition.SelectedRows.Count;

			// Rejected tab specific tasks
			if (this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key) &&
				this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key) &&
				this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key))
			{
				UltraExplorerBarItem requeue = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key];
				UltraExplorerBarItem requeueAll = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key];
				UltraExplorerBarItem removeRejected = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key];

				requeue.Settings.Enabled = numOfSelectedRows > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
				requeueAll.Settings.Enabled = this.griRecognition.Rows.Count > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
				removeRejected.Settings.Enabled = numOfSelectedRows > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			// Finished tab specific tasks
			if (this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key))
			{
				UltraExplorerBarItem clear = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key];
				clear.Settings.Enabled = this.griRecognition.Rows.Count > 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			// Active tab specific tasks
			if (this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key))
			{
				// With exactly one selected row, that row's state decides. With several rows
				// removeVisible stays true and the item is enabled, and DeleteSelectedRows later
				// skips the rows that cannot be removed.
				bool removeVisible = true;
				// Check selected state
				if (numOfSelectedRows == 1)
				{
					OfflineRecognitionState offlineRecoginitionState = (OfflineRecognitionState)this.griRecognition.SelectedRows[0].Cells[QueueManager.Queue.RecognitionStateColumn.ColumnName].Value;
					removeVisible = IsSelectedRowDeletable(offlineRecoginitionState);
				}

				UltraExplorerBarItem remove = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key];
				remove.Settings.Enabled = numOfSelectedRows > 0 && removeVisible ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			if (this.explRecognition.Groups[KEY_TASKS].Items.Exists(RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key))
			{
                UltraExplorerBarItem refresh = this.explRecognition.Groups[KEY_TASKS].Items[RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key];
                // Refresh follows the same rule as the start adaptation item: the queue must not
                // be running (or there is no manager), and SR must be available.
                refresh.Settings.Enabled = (this.QueueManager == null || !this.QueueManager.IsQueueRunning) && this.IsSrAvailableAndEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}
		#endregion

        #region --- EnableTabStop -----------------------------------------------
		/// <summary>
		/// Method to enable tab stop.
		/// </summary>
		/// <remarks>Function doesn't use, just for history reason!</remarks>
		public void EnableTabStop()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(EnableTabStop));

			this.griRecognition.TabStop = true;
			this.tabRecognition.TabStop = true;
			this.TabStop = true;
		}
		#endregion

	    #endregion

		#region Events ---------------------------------------------------------
		#region PUBLIC
		#region --- ShowSRSettings ----------------------------------------------
		/// <summary>
		/// Event that occurs when show speech recognition settings are requested.
		/// </summary>
		public event VoidDelegate ShowSRSettings;
		#endregion

		#region --- RowsSelected ------------------------------------------------
		/// <summary>
		/// Event that occurs when grid row is selected
		/// </summary>
		public event VoidDelegate RowsSelected;
		#endregion
		#endregion

		#region PRIVATE
		#region --- Active Section
		#region Set Events for explorer bar tasks buttons
		#region m_btnActiveStopRecognition --------------------------------------
		/// <summary>
		/// Event handler for m_btnActiveStopRecognition.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void m_btnActiveStopRecognition_Click(object sender, EventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(m_btnActiveStopRecognition_Click));

			CancelAsyncRecognition();
		}
		#endregion
		#region m_btnActiveResume -----------------------------------------------
		/// <summary>
		/// Event handler for m_btnActiveResume.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void m_btnActiveResume_Click(object sender, EventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(m_btnActiveResume_Click));

			ResumeAsyncRecognition();
		}
		#endregion
		#endregion Set Events for explorer bar tasks buttons
		#endregion
		#region --- Finished Section
		#region Set Events for explorer bar tasks buttons
		#region m_btnFinishedClear ----------------------------------------------
		/// <summary>
		/// Event handler for m_btnFinishedClear.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void m_btnFinishedClear_Click(object sender, EventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(m_btnFinishedClear_Click));

			ClearFinishedRows();
		}
		#endregion
		#endregion Set Events for explorer bar tasks buttons
		#endregion
		#region --- Rejected Section
		#region --- Requeue dictation -------------------------------------------
		/// <summary>
		/// Event handler for Rejected section Requeue dictation.
		/// </summary>
		private void RequeueDictations()
		{
			// Builds parallel arrays from the grid's current selection, in selection order, and
			// delegates to the overload. Cells are read by queue column names, so the rejected
			// view must be bound.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RequeueDictations));

			// Obtain dictation paths for selected rows
			string[] rejectedPaths = new String[this.griRecognition.Selected.Rows.Count];
			DateTime[] rejectedLastChangeDates = new DateTime[this.griRecognition.Selected.Rows.Count];
			for (int i = 0; i < rejectedPaths.Length; i++)
			{
				rejectedPaths[i] = this.griRecognition.Selected.Rows[i].Cells[QueueManager.Queue.DictationPathColumn.ColumnName].Text;
				rejectedLastChangeDates[i] = Convert.ToDateTime(this.griRecognition.Selected.Rows[i].Cells[QueueManager.Queue.LastStateChangeDateColumn.ColumnName].Value);
			}

			RequeueDictations(rejectedPaths, rejectedLastChangeDates);
		}
		#endregion
		#region --- m_activeRemoveMenuItem_Click --------------------------------
		/// <summary>
		/// Event handler for m_selectedRowMenu removing active selected row.
		/// </summary>
		private void RemoveActiveSelectedItem()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RemoveActiveSelectedItem));

			DeleteSelectedRows(this.griRecognition, true);
		}
		#endregion
		#endregion Set Events for grid context menu
		#region Set Events for explorer bar task buttons
		#region m_activeStopRecognitionMenuItem ---------------------------------
		/// <summary>
		/// Event handler for m_activeStopRecognitionMenuItem_Click menu.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void m_activeStopRecognitionMenuItem_Click(object sender, EventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(m_activeStopRecognitionMenuItem_Click));

			CancelAsyncRecognition();
		}
		#endregion
		#region m_activeResumeRecognitionMenuItem --------------------------------
		/// <summary>
		/// Event handler for m_activeResumeRecognitionMenuItem_Click menu item.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The EventArgs instance containing the event data.</param>
		private void m_activeResumeRecognitionMenuItem_Click(object sender, EventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(m_activeResumeRecognitionMenuItem_Click));

			ResumeAsyncRecognition();
		}
		#endregion
		#region m_btnRejectedRemove ---------------------------------------------
		/// <summary>
		/// Deletes the selected rejected items.
		/// </summary>
		private void DeleteRejectedItem()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(DeleteRejectedItem));

			DeleteSelectedRows(this.griRecognition, false);
		}
		#endregion
		#endregion Set Events for explorer bar task buttons
		#endregion
		#region --- ClearRejectReasonInfo ---------------------------------------
		/// <summary>
		/// Clears reject reason information.
		/// </summary>
		private void ClearRejectReasonInfo()
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ClearRejectReasonInfo));

			this.lblRejectedDictationPath.Text = "";
			this.lblRejectionReason.Text = "";
		}
		#endregion
		#region --- HandleExplRecognitionClick ----------------------------------
		/// <summary>
		/// Focuses the grid when the active recognition explorer bar item changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExplRecognition_ActiveItemChanged(object sender, ItemEventArgs e)
		{
			// Returns focus to the grid whenever an item becomes active. A null item, which means
			// activation was cleared, is ignored.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ExplRecognition_ActiveItemChanged));

			if (e.Item != null)
			{
				this.griRecognition.Focus();
			}
		}

		/// <summary>
		/// Handles explorer to react to item click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExplRecognition_ItemClick(object sender, ItemEventArgs e)
		{
			// Dispatches task clicks by item key. Only items in group 0 are handled, and each
			// branch returns, so at most one action runs per click.
			Trace.LogEnter(nameof(RecognitionQueuePanel), "HandleExplRecognitionClick");

			// Test for Action group
			if (e.Item.Group.Index == 0)
			{
				String itemKey = e.Item.Key;
				// Activated recognition
				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_ACTIVE_REMOVE.Key)
				{
					RemoveActiveSelectedItem();
					return;
				}

				// Finished recogniztion
				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_FINISHED_CLEAR.Key)
				{
					ClearFinishedRows();
					return;
				}

				// Rejected recognition
				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REMOVE.Key)
				{
					// DeleteSelectedRows clears the labels only when it reaches its end. This
					// extra call also covers its early return.
					DeleteRejectedItem();
					ClearRejectReasonInfo();
					return;
				}

				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE.Key)
				{
					RequeueDictations();
					// The requeued rows leave the rejected view, so a synthetic row-type selection
					// change refreshes the task items and reject labels without waiting for a grid
					// event.
					this.OnGridAfterSelectChange(sender, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
					return;
				}

				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_REJECTED_REQUEUE_ALL.Key)
				{
					RequeueDictationsAll();
					this.OnGridAfterSelectChange(sender, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
					return;
				}

				if (itemKey == RecognitionPanelItems.ITEM_COMMAND_ADAPTATION_REFRESH.Key)
				{
					// The dialog is modal: ShowDialog blocks this handler while the background
					// thread collects dictations and calls Begin and End on the same form. The
					// using block disposes the form once ShowDialog returns.
					using (TransparentProgress progressForm = new TransparentProgress())
					{
						progressForm.RestorePositionInFirstPaint = false;
						progressForm.StartPosition = FormStartPosition.CenterParent;
						// ParentForm must be set, because its Icon is read here without a null
						// check.
						progressForm.Icon = this.ParentForm.Icon;
						progressForm.CancelButtonVisible = false;
						progressForm.ProgressBarVisible = true;

                        RefreshAdaptationDictationsThreadParam thrParam = new RefreshAdaptationDictationsThreadParam()
                        {
                            ProgressForm = progressForm
                        };

                        // Start thread for collecting the dictations for adaptation
					    new Thread(this.CollectDictationsForAdaptationInThread)
					    {
					        // A below-normal-priority background thread that carries the caller's
					        // culture and UI culture. Being a background thread, it does not keep
					        // the process alive at exit.
					        Priority = ThreadPriority.BelowNormal,
					        Name = "CollectDictationsForAdaptationThread",
					        IsBackground = true,
					        CurrentCulture = Thread.CurrentThread.CurrentCulture,
					        CurrentUICulture = Thread.CurrentThread.CurrentUICulture
					    }.Start(thrParam);

					    progressForm.ShowDialog(ParentForm);
					}

				}
			}
		}

        /// <summary>
        /// Runs on the worker thread. It detaches the adaptation manager's content-changed handler
        /// while collecting and reattaches it in finally, so a failed collection still restores the
        /// subscription. The monitor is used without a null check, so OnParentChanged must already
        /// have created it.
        /// </summary>
        private void CollectDictationsForAdaptationInThread(object threadParam)
		{
			RefreshAdaptationDictationsThreadParam collectParam = (RefreshAdaptationDictationsThreadParam)threadParam;

            try
            {
                this._adaptationManager.AdaptationFolderContentChanged -= this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
            }
            catch { }
            try
            {
                // Begin comes before the collection and End is in finally, so the progress form's
                // calls stay paired even when CollectDictations throws.
                collectParam.ProgressForm.Begin();
                this._adaptFolderMonitor.CollectDictations(collectParam, false);
            }
            finally
            {
                this._adaptationManager.AdaptationFolderContentChanged += this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
                collectParam.ProgressForm.End();
            }
		}

		/// <summary>
		/// Wired to both collapsing and expanding on the task bar. Cancelling every request keeps
		/// the single task group fixed.
		/// </summary>
		private void OnGroupExpandCollapseChange(object sender, CancelableGroupEventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnGroupExpandCollapseChange));

			e.Cancel = true;
		}
        #endregion
        #region --- OnGridAfterSelectChange -------------------------------------
		/// <summary>
		/// Set Grid when AfterSelectChange event occurs.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The AfterSelectChangeEventArgs instance containing the event data.</param>
		private void OnGridAfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnGridAfterSelectChange));

			// This checking is here because of Infragistics putting in the collection also non 
			// UltraGridRow objects sometimes. Therefore the PropChange event for Infragistics.Win.AppearanceBase
			// throws an exception in the grid.
			if (e.Type != typeof(UltraGridRow))
				return;

			// Also reached directly from the requeue branches of ExplRecognition_ItemClick, so the
			// count is read fresh rather than taken from the event arguments.
			int numOfSelectedRows = this.griRecognition.SelectedRows.Count;

			UpdateTaskItems();

			// In the rejected view, zero rows clear the labels, one row shows its path and error
			// message through the localized format strings, and several rows show a fixed text
			// with a blank reason.
			if (this.m_actView == RecognitionView.Rejected)
			{
				// Are there any rows selected?
				if (numOfSelectedRows == 0)
				{
					ClearRejectReasonInfo();
				}
				else if (numOfSelectedRows == 1)
				{
					// Value.ToString() needs non-null cell values. A DBNull value formats as empty
					// text.
					this.lblRejectedDictationPath.Text = String.Format(Strings.TEXT_REJECTED_DICTATION_PATH,
						this.griRecognition.SelectedRows[0].Cells[QueueManager.Queue.DictationPathColumn.ColumnName].Value.ToString());
					this.lblRejectionReason.Text = String.Format(Strings.TEXT_REJECTION_REASON,
						this.griRecognition.SelectedRows[0].Cells[QueueManager.Queue.ErrorMessageColumn.ColumnName].Value.ToString());
				}
				else if (numOfSelectedRows > 1)
				{
					this.lblRejectedDictationPath.Text = Strings.TEXT_REJECTION_MULTIPLE_DICT_SELECTED;
					this.lblRejectionReason.Text = "";
				}
			}
			else
			{
				// RowsSelected fires only for a non-empty selection outside the rejected view, so
				// deselecting raises nothing.
				if (numOfSelectedRows > 0 && this.RowsSelected != null)
				{
					this.RowsSelected();
				}

				ClearRejectReasonInfo();
			}
		}
		#endregion
		#region Others
		/// <summary>
		/// Disposes of resources used by this instance.
		/// </summary>
		/// <param name="disposing">Identifies if called from dispose.</param>
		protected override void Dispose(bool disposing)
		{
			// Besides the designer components, this detaches the panel's handlers from the
			// adaptation manager and the folder monitor, both obtained from outside the panel, so
			// their events no longer reference the disposed panel.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && this._adaptationManager != null)
			{
				this._adaptationManager.AdaptationFolderContentChanged -= this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
			}
			if (disposing && this._adaptFolderMonitor != null)
			{
				this._adaptFolderMonitor.AdaptationFolderContentChanged -= this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
				this._adaptFolderMonitor.AdaptationFolderNotAvailable -= this.AdaptationFolderMonitor_AdaptationFolderNotAvailable;
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		private Panel pnlSrInformation;
		private Panel pnlRecognitionEngineStatus;
		/// <summary>
		/// One grid serves all four tabs through the tab control's shared controls page. Every view
		/// switch rebinds and restyles this single grid.
		/// </summary>
		private RecognitionGrid griRecognition;
		private Label lblRecognitionEngineStatus;
		private Panel pnlRecognitionGrid;
		private UltraExplorerBar explRecognition;
		private UltraGroupBox grbRejectInfo;
		private UltraLabel lblRejectionReason;
		private UltraLabel lblRejectedDictationPath;
		private Panel pnlSRProgress;
		private PictureBox picProgress;
		private UltraTabControl tabRecognition;
		private UltraTabSharedControlsPage tabSharedPage;
		private UltraTabPageControl tpActiveView;
		private UltraTabPageControl tpFinishedView;
		private UltraTabPageControl tpRejectedView;
		private UltraGroupBox grbTasks;
		private UltraGroupBox grbActions;
		private UltraExplorerBar explActions;
		private Panel pnlExplorerBars;
		private UltraLabel lblSrInformation;
		private UltraLabel lblSrInformationFiller;
		private UltraTabPageControl tpAdaptationView;
		private UltraGroupBox grbAdpatationFolderIsNotAccessible;
		private UltraLabel lblAdpatationFolderIsNotAccessible;

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecognitionQueuePanel));
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			this.tpActiveView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpFinishedView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpRejectedView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpAdaptationView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grbAdpatationFolderIsNotAccessible = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblAdpatationFolderIsNotAccessible = new Infragistics.Win.Misc.UltraLabel();
			this.griRecognition = new RecognitionGrid();
			this.pnlSrInformation = new System.Windows.Forms.Panel();
			this.lblSrInformationFiller = new Infragistics.Win.Misc.UltraLabel();
			this.lblSrInformation = new Infragistics.Win.Misc.UltraLabel();
			this.pnlExplorerBars = new System.Windows.Forms.Panel();
			this.grbTasks = new Infragistics.Win.Misc.UltraGroupBox();
			this.explRecognition = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.grbActions = new Infragistics.Win.Misc.UltraGroupBox();
			this.explActions = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.pnlRecognitionEngineStatus = new System.Windows.Forms.Panel();
			this.pnlRecognitionGrid = new System.Windows.Forms.Panel();
			this.tabRecognition = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.tabSharedPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.grbRejectInfo = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblRejectionReason = new Infragistics.Win.Misc.UltraLabel();
			this.lblRejectedDictationPath = new Infragistics.Win.Misc.UltraLabel();
			this.pnlSRProgress = new System.Windows.Forms.Panel();
			this.picProgress = new System.Windows.Forms.PictureBox();
			this.lblRecognitionEngineStatus = new System.Windows.Forms.Label();
			this.tpActiveView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbAdpatationFolderIsNotAccessible)).BeginInit();
			this.grbAdpatationFolderIsNotAccessible.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.griRecognition)).BeginInit();
			this.pnlSrInformation.SuspendLayout();
			this.pnlExplorerBars.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbTasks)).BeginInit();
			this.grbTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.explRecognition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grbActions)).BeginInit();
			this.grbActions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.explActions)).BeginInit();
			this.pnlRecognitionEngineStatus.SuspendLayout();
			this.pnlRecognitionGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabRecognition)).BeginInit();
			this.tabRecognition.SuspendLayout();
			this.tabSharedPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grbRejectInfo)).BeginInit();
			this.grbRejectInfo.SuspendLayout();
			this.pnlSRProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picProgress)).BeginInit();
			this.SuspendLayout();
			// 
			// tpActiveView
			// 
			this.tpActiveView.Controls.Add(this.grbAdpatationFolderIsNotAccessible);
			this.tpActiveView.Controls.Add(this.griRecognition);
			resources.ApplyResources(this.tpActiveView, "tpActiveView");
			this.tpActiveView.Name = "tpActiveView";
			// 
			// tpFinishedView
			// 
			resources.ApplyResources(this.tpFinishedView, "tpFinishedView");
			this.tpFinishedView.Name = "tpFinishedView";
			// 
			// tpRejectedView
			// 
			resources.ApplyResources(this.tpRejectedView, "tpRejectedView");
			this.tpRejectedView.Name = "tpRejectedView";
			// 
			// tpAdaptationView
			// 
			resources.ApplyResources(this.tpAdaptationView, "tpAdaptationView");
			this.tpAdaptationView.Name = "tpAdaptationView";
			// 
			// grbAdpatationFolderIsNotAccessible
			// 
			this.grbAdpatationFolderIsNotAccessible.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
			this.grbAdpatationFolderIsNotAccessible.Controls.Add(this.lblAdpatationFolderIsNotAccessible);
			resources.ApplyResources(this.grbAdpatationFolderIsNotAccessible, "grbAdpatationFolderIsNotAccessible");
			this.grbAdpatationFolderIsNotAccessible.MinimumSize = new System.Drawing.Size(292, 71);
			this.grbAdpatationFolderIsNotAccessible.Name = "grbAdpatationFolderIsNotAccessible";
			this.grbAdpatationFolderIsNotAccessible.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// lblAdpatationFolderIsNotAccessible
			// 
			resources.ApplyResources(this.lblAdpatationFolderIsNotAccessible, "lblAdpatationFolderIsNotAccessible");
			appearance16.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance16, "appearance16");
			resources.ApplyResources(appearance16.FontData, "appearance16.FontData");
			appearance16.ForceApplyResources = "|FontData";
			this.lblAdpatationFolderIsNotAccessible.Appearance = appearance16;
			this.lblAdpatationFolderIsNotAccessible.Name = "lblAdpatationFolderIsNotAccessible";
			this.lblAdpatationFolderIsNotAccessible.StyleLibraryName = "NEWSTYLESET";
			this.lblAdpatationFolderIsNotAccessible.StyleSetName = "ULTRALABEL";
			// 
			// griRecognition
			// 
			resources.ApplyResources(this.griRecognition, "griRecognition");
			this.griRecognition.AutoApplySorting = true;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.griRecognition.DisplayLayout.Appearance = appearance10;
			this.griRecognition.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.griRecognition.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance11.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance11.BackColor2 = System.Drawing.SystemColors.Window;
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.griRecognition.DisplayLayout.Override.HeaderAppearance = appearance11;
			appearance12.BorderColor = System.Drawing.SystemColors.Control;
			this.griRecognition.DisplayLayout.Override.RowAppearance = appearance12;
			this.griRecognition.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.Color.White;
			appearance13.BackColor2 = System.Drawing.Color.White;
			scrollBarLook1.TrackAppearance = appearance13;
			this.griRecognition.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.griRecognition.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.griRecognition.GridLinesVisible = true;
			this.griRecognition.Name = "griRecognition";
			this.griRecognition.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.griRecognition.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.griRecognition.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.OnGridAfterSelectChange);
			this.griRecognition.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.OnGridBeforeRowsDeleted);
			// 
			// pnlSrInformation
			// 
			this.pnlSrInformation.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlSrInformation.Controls.Add(this.lblSrInformationFiller);
			this.pnlSrInformation.Controls.Add(this.lblSrInformation);
			resources.ApplyResources(this.pnlSrInformation, "pnlSrInformation");
			this.pnlSrInformation.Name = "pnlSrInformation";
			// 
			// lblSrInformationFiller
			// 
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance14.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			this.lblSrInformationFiller.Appearance = appearance14;
			resources.ApplyResources(this.lblSrInformationFiller, "lblSrInformationFiller");
			this.lblSrInformationFiller.Name = "lblSrInformationFiller";
			// 
			// lblSrInformation
			// 
			resources.ApplyResources(appearance15, "appearance15");
			appearance15.ForceApplyResources = "";
			this.lblSrInformation.Appearance = appearance15;
			resources.ApplyResources(this.lblSrInformation, "lblSrInformation");
			this.lblSrInformation.Name = "lblSrInformation";
			// 
			// pnlExplorerBars
			// 
			this.pnlExplorerBars.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlExplorerBars.Controls.Add(this.grbTasks);
			this.pnlExplorerBars.Controls.Add(this.grbActions);
			resources.ApplyResources(this.pnlExplorerBars, "pnlExplorerBars");
			this.pnlExplorerBars.MinimumSize = new System.Drawing.Size(205, 205);
			this.pnlExplorerBars.Name = "pnlExplorerBars";
			// 
			// grbTasks
			// 
			resources.ApplyResources(this.grbTasks, "grbTasks");
			this.grbTasks.Controls.Add(this.explRecognition);
			this.grbTasks.MinimumSize = new System.Drawing.Size(201, 118);
			this.grbTasks.Name = "grbTasks";
			this.grbTasks.StyleLibraryName = "NEWSTYLESET";
			this.grbTasks.StyleSetName = "ULTRAGRPBOX_SRPANEL";
			this.grbTasks.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// explRecognition
			// 
			resources.ApplyResources(this.explRecognition, "explRecognition");
			this.explRecognition.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			ultraExplorerBarGroup1.Key = "KEY_TASKS";
			appearance7.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
			resources.ApplyResources(appearance7, "appearance7");
			appearance7.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup1.Settings.UseMnemonics = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup1.Settings.AppearancesSmall.Appearance = appearance7;
			appearance8.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
			resources.ApplyResources(appearance8, "appearance8");
			appearance8.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup1.Settings.AppearancesSmall.ItemAreaAppearance = appearance8;
			ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
			ultraExplorerBarGroup1.ForceApplyResources = "";
			this.explRecognition.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
				ultraExplorerBarGroup1});
			this.explRecognition.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.explRecognition.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
			appearance18.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance18.FontData, "appearance18.FontData");
			resources.ApplyResources(appearance18, "appearance18");
			appearance18.ForceApplyResources = "FontData|";
			this.explRecognition.GroupSettings.AppearancesSmall.Appearance = appearance18;
			appearance9.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance9.FontData, "appearance9.FontData");
			resources.ApplyResources(appearance9, "appearance9");
			appearance9.ForceApplyResources = "FontData|";
			this.explRecognition.GroupSettings.AppearancesSmall.ItemAreaAppearance = appearance9;
			this.explRecognition.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
			this.explRecognition.GroupSpacing = 0;
			appearance20.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance20.FontData, "appearance20.FontData");
			resources.ApplyResources(appearance20, "appearance20");
			appearance20.ForceApplyResources = "FontData|";
			this.explRecognition.ItemSettings.AppearancesSmall.Appearance = appearance20;
			this.explRecognition.Margins.Bottom = 5;
			this.explRecognition.Margins.Left = 5;
			this.explRecognition.Margins.Right = 5;
			this.explRecognition.Margins.Top = 5;
			this.explRecognition.Name = "explRecognition";
			this.explRecognition.ShowDefaultContextMenu = false;
			this.explRecognition.StyleLibraryName = "NEWSTYLESET";
			this.explRecognition.StyleSetName = "ULTRAEXPBAR_SRGROUPITEMS";
			this.explRecognition.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
			this.explRecognition.ActiveItemChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveItemChangedEventHandler(this.ExplRecognition_ActiveItemChanged);
			this.explRecognition.GroupCollapsing += new Infragistics.Win.UltraWinExplorerBar.GroupCollapsingEventHandler(this.OnGroupExpandCollapseChange);
			this.explRecognition.GroupExpanding += new Infragistics.Win.UltraWinExplorerBar.GroupExpandingEventHandler(this.OnGroupExpandCollapseChange);
			this.explRecognition.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ExplRecognition_ItemClick);
			// 
			// grbActions
			// 
			resources.ApplyResources(this.grbActions, "grbActions");
			this.grbActions.ContentPadding.Top = 4;
			this.grbActions.Controls.Add(this.explActions);
			this.grbActions.MinimumSize = new System.Drawing.Size(201, 117);
			this.grbActions.Name = "grbActions";
			this.grbActions.StyleLibraryName = "NEWSTYLESET";
			this.grbActions.StyleSetName = "ULTRAGRPBOX_SRPANEL";
			this.grbActions.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// explActions
			// 
			resources.ApplyResources(this.explActions, "explActions");
			this.explActions.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			ultraExplorerBarItem1.Key = "ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION";
			appearance21.Image = Properties.Resources.start_recognition;
			resources.ApplyResources(appearance21.FontData, "appearance21.FontData");
			resources.ApplyResources(appearance21, "appearance21");
			appearance21.ForceApplyResources = "FontData|";
			ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = appearance21;
			resources.ApplyResources(ultraExplorerBarItem1, "ultraExplorerBarItem1");
			ultraExplorerBarItem1.ForceApplyResources = "";
			ultraExplorerBarItem2.Key = "ITEM_ACTION_START_ADAPTATION";
			appearance6.Image = Properties.Resources.start_adaptation;
			resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
			resources.ApplyResources(appearance6, "appearance6");
			appearance6.ForceApplyResources = "FontData|";
			ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = appearance6;
			resources.ApplyResources(ultraExplorerBarItem2, "ultraExplorerBarItem2");
			ultraExplorerBarItem2.ForceApplyResources = "";
			ultraExplorerBarItem3.Key = "ITEM_ACTION_SR_SETTINGS";
			appearance5.Image = Properties.Resources.sr_settings;
			resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
			resources.ApplyResources(appearance5, "appearance5");
			appearance5.ForceApplyResources = "FontData|";
			ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance5;
			resources.ApplyResources(ultraExplorerBarItem3, "ultraExplorerBarItem3");
			ultraExplorerBarItem3.ForceApplyResources = "";
			ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
				ultraExplorerBarItem1,
				ultraExplorerBarItem2,
				ultraExplorerBarItem3});
			ultraExplorerBarGroup2.ItemSettings.MaxLines = 2;
			ultraExplorerBarGroup2.Key = "KEY_ACTIONS";
			appearance48.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance48.FontData, "appearance48.FontData");
			resources.ApplyResources(appearance48, "appearance48");
			appearance48.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup2.Settings.UseMnemonics = Infragistics.Win.DefaultableBoolean.True;
			ultraExplorerBarGroup2.Settings.AppearancesSmall.Appearance = appearance48;
			appearance49.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance49.FontData, "appearance49.FontData");
			resources.ApplyResources(appearance49, "appearance49");
			appearance49.ForceApplyResources = "FontData|";
			ultraExplorerBarGroup2.Settings.AppearancesSmall.ItemAreaAppearance = appearance49;
			ultraExplorerBarGroup2.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraExplorerBarGroup2, "ultraExplorerBarGroup2");
			ultraExplorerBarGroup2.ForceApplyResources = "";
			this.explActions.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
				ultraExplorerBarGroup2});
			appearance50.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance50.FontData, "appearance50.FontData");
			resources.ApplyResources(appearance50, "appearance50");
			appearance50.ForceApplyResources = "FontData|";
			this.explActions.GroupSettings.AppearancesSmall.Appearance = appearance50;
			appearance51.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance51.FontData, "appearance51.FontData");
			resources.ApplyResources(appearance51, "appearance51");
			appearance51.ForceApplyResources = "FontData|";
			this.explActions.GroupSettings.AppearancesSmall.ItemAreaAppearance = appearance51;
			this.explActions.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
			this.explActions.GroupSpacing = 0;
			appearance52.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance52.FontData, "appearance52.FontData");
			resources.ApplyResources(appearance52, "appearance52");
			appearance52.ForceApplyResources = "FontData|";
			this.explActions.ItemSettings.AppearancesSmall.Appearance = appearance52;
			this.explActions.ItemSettings.MaxLines = 2;
			this.explActions.Margins.Bottom = 5;
			this.explActions.Margins.Left = 5;
			this.explActions.Margins.Right = 5;
			this.explActions.Margins.Top = 5;
			this.explActions.Name = "explActions";
			this.explActions.ShowDefaultContextMenu = false;
			this.explActions.StyleLibraryName = "NEWSTYLESET";
			this.explActions.StyleSetName = "ULTRAEXPBAR_SRGROUPITEMS";
			this.explActions.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
			this.explActions.ActiveItemChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveItemChangedEventHandler(this.ExplActions_ActiveItemChanged);
			this.explActions.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ExplActions_ItemClick);
			// 
			// pnlRecognitionEngineStatus
			// 
			resources.ApplyResources(this.pnlRecognitionEngineStatus, "pnlRecognitionEngineStatus");
			this.pnlRecognitionEngineStatus.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlRecognitionEngineStatus.Controls.Add(this.pnlRecognitionGrid);
			this.pnlRecognitionEngineStatus.Controls.Add(this.pnlSRProgress);
			this.pnlRecognitionEngineStatus.Name = "pnlRecognitionEngineStatus";
			// 
			// pnlRecognitionGrid
			// 
			resources.ApplyResources(this.pnlRecognitionGrid, "pnlRecognitionGrid");
			this.pnlRecognitionGrid.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlRecognitionGrid.Controls.Add(this.tabRecognition);
			this.pnlRecognitionGrid.Controls.Add(this.pnlExplorerBars);
			this.pnlRecognitionGrid.Controls.Add(this.pnlSrInformation);
			this.pnlRecognitionGrid.Name = "pnlRecognitionGrid";
			// 
			// tabRecognition
			// 
			resources.ApplyResources(this.tabRecognition, "tabRecognition");
			this.tabRecognition.Controls.Add(this.tabSharedPage);
			this.tabRecognition.Controls.Add(this.tpActiveView);
			this.tabRecognition.Controls.Add(this.tpFinishedView);
			this.tabRecognition.Controls.Add(this.tpRejectedView);
			this.tabRecognition.Controls.Add(this.tpAdaptationView);
			this.tabRecognition.ImageSize = new System.Drawing.Size(18, 18);
			this.tabRecognition.InterTabSpacing = new Infragistics.Win.DefaultableInteger(5);
			this.tabRecognition.Name = "tabRecognition";
			this.tabRecognition.SharedControls.AddRange(new System.Windows.Forms.Control[] {
				this.grbAdpatationFolderIsNotAccessible,
				this.griRecognition});
			this.tabRecognition.SharedControlsPage = this.tabSharedPage;
			this.tabRecognition.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(1);
			this.tabRecognition.StyleLibraryName = "NEWSTYLESET";
			this.tabRecognition.StyleSetName = "ULTRATABCONTROL";
			this.tabRecognition.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowAutoSize;
			ultraTab1.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab1.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance2.Image = Properties.Resources.recognition_pending;
			resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
			resources.ApplyResources(appearance2, "appearance2");
			appearance2.ForceApplyResources = "FontData|";
			ultraTab1.Appearance = appearance2;
			ultraTab1.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab1.Key = "ITEM_TAB_ACTIVE";
			ultraTab1.TabPage = this.tpActiveView;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			ultraTab2.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab2.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance3.Image = Properties.Resources.recognition_finished;
			resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
			resources.ApplyResources(appearance3, "appearance3");
			appearance3.ForceApplyResources = "FontData|";
			ultraTab2.Appearance = appearance3;
			ultraTab2.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab2.Key = "ITEM_TAB_FINISHED";
			ultraTab2.TabPage = this.tpFinishedView;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			appearance4.Image = Properties.Resources.recognition_rejected;
			resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
			resources.ApplyResources(appearance4, "appearance4");
			appearance4.ForceApplyResources = "FontData|";
			ultraTab3.Appearance = appearance4;
			ultraTab3.Key = "ITEM_TAB_REJECTED";
			ultraTab3.TabPage = this.tpRejectedView;
			resources.ApplyResources(ultraTab3, "ultraTab3");
			ultraTab3.ForceApplyResources = "";
			ultraTab4.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
			ultraTab4.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
			appearance1.Image = Properties.Resources.adapt_pending;
			resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
			resources.ApplyResources(appearance1, "appearance1");
			appearance1.ForceApplyResources = "FontData|";
			ultraTab4.Appearance = appearance1;
			ultraTab4.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
			ultraTab4.Key = "ITEM_TAB_ADAPTATION";
			ultraTab4.TabPage = this.tpAdaptationView;
			resources.ApplyResources(ultraTab4, "ultraTab4");
			ultraTab4.ForceApplyResources = "";
			this.tabRecognition.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
				ultraTab1,
				ultraTab2,
				ultraTab3,
				ultraTab4});
			this.tabRecognition.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
			// 
			// tabSharedPage
			// 
			this.tabSharedPage.Controls.Add(this.grbAdpatationFolderIsNotAccessible);
			this.tabSharedPage.Controls.Add(this.griRecognition);
			this.tabSharedPage.Controls.Add(this.grbRejectInfo);
			resources.ApplyResources(this.tabSharedPage, "tabSharedPage");
			this.tabSharedPage.Name = "tabSharedPage";
			// 
			// grbRejectInfo
			// 
			resources.ApplyResources(this.grbRejectInfo, "grbRejectInfo");
			this.grbRejectInfo.Controls.Add(this.lblRejectionReason);
			this.grbRejectInfo.Controls.Add(this.lblRejectedDictationPath);
			this.grbRejectInfo.MinimumSize = new System.Drawing.Size(292, 71);
			this.grbRejectInfo.Name = "grbRejectInfo";
			this.grbRejectInfo.StyleLibraryName = "NEWSTYLESET";
			this.grbRejectInfo.StyleSetName = "ULTRAGRPBOX";
			this.grbRejectInfo.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// lblRejectionReason
			// 
			resources.ApplyResources(this.lblRejectionReason, "lblRejectionReason");
			appearance17.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
			resources.ApplyResources(appearance17, "appearance17");
			appearance17.ForceApplyResources = "FontData|";
			this.lblRejectionReason.Appearance = appearance17;
			this.lblRejectionReason.Name = "lblRejectionReason";
			this.lblRejectionReason.StyleLibraryName = "NEWSTYLESET";
			this.lblRejectionReason.StyleSetName = "ULTRALABEL";
			// 
			// lblRejectedDictationPath
			// 
			resources.ApplyResources(this.lblRejectedDictationPath, "lblRejectedDictationPath");
			appearance19.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			resources.ApplyResources(appearance19.FontData, "appearance19.FontData");
			resources.ApplyResources(appearance19, "appearance19");
			appearance19.ForceApplyResources = "FontData|";
			this.lblRejectedDictationPath.Appearance = appearance19;
			this.lblRejectedDictationPath.Name = "lblRejectedDictationPath";
			this.lblRejectedDictationPath.StyleLibraryName = "NEWSTYLESET";
			this.lblRejectedDictationPath.StyleSetName = "ULTRALABEL";
			// 
			// pnlSRProgress
			// 
			resources.ApplyResources(this.pnlSRProgress, "pnlSRProgress");
			this.pnlSRProgress.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.pnlSRProgress.Controls.Add(this.picProgress);
			this.pnlSRProgress.Controls.Add(this.lblRecognitionEngineStatus);
			this.pnlSRProgress.Name = "pnlSRProgress";
			// 
			// picProgress
			// 
			resources.ApplyResources(this.picProgress, "picProgress");
			this.picProgress.Name = "picProgress";
			this.picProgress.TabStop = false;
			// 
			// lblRecognitionEngineStatus
			// 
			resources.ApplyResources(this.lblRecognitionEngineStatus, "lblRecognitionEngineStatus");
			this.lblRecognitionEngineStatus.Name = "lblRecognitionEngineStatus";
			// 
			// RecognitionQueuePanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(222, 238, 251);
			this.Controls.Add(this.pnlRecognitionEngineStatus);
			this.Name = "RecognitionQueuePanel";
			this.tpActiveView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbAdpatationFolderIsNotAccessible)).EndInit();
			this.grbAdpatationFolderIsNotAccessible.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.griRecognition)).EndInit();
			this.pnlSrInformation.ResumeLayout(false);
			this.pnlSrInformation.PerformLayout();
			this.pnlExplorerBars.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbTasks)).EndInit();
			this.grbTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.explRecognition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grbActions)).EndInit();
			this.grbActions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.explActions)).EndInit();
			this.pnlRecognitionEngineStatus.ResumeLayout(false);
			this.pnlRecognitionGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabRecognition)).EndInit();
			this.tabRecognition.ResumeLayout(false);
			this.tabSharedPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grbRejectInfo)).EndInit();
			this.grbRejectInfo.ResumeLayout(false);
			this.pnlSRProgress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picProgress)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Null until OnParentChanged has run with a parent form.
        /// </summary>
        public AdaptationFolderMonitor AdaptationFolderMonitor
        {
            get 
            {
                return this._adaptFolderMonitor;
            }
        }

		#region --- IsSrAvailableAndEnabled -------------------------------------
		/// <summary>
		/// Determines whether SR is avilable and enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if SR is available and enabled; otherwise, <c>false</c>.
		/// </value>
		public bool IsSrAvailableAndEnabled
		{
			private get
			{
				return this._isSrAvailableAndEnabled;
			}
			// The getter is private, so the value is write-only from outside. Every set, even one
			// with an unchanged value, reruns UpdateStartStopQueueItem.
			set
			{
				this._isSrAvailableAndEnabled = value;
				UpdateStartStopQueueItem();
			}
		}
		#endregion
		#region --- QueueManager ------------------------------------------------
		/// <summary>
		/// Gets or sets the queue manager.
		/// </summary>
		/// <value>
		/// The queue manager.
		/// </value>
		public QueueManager QueueManager
		{
			// Read only inside the panel. Setting it builds the views, which also binds the Active
			// view, and then subscribes to the manager's events.
			private get
			{
				return this._queueManager;
			}
			set
			{
				_queueManager = value;

				// InitializeViews runs before the subscriptions, so the grid is already bound when
				// the first queue event refreshes the items.
				InitializeViews();

				// Connect the queue manager item state changes to the queue items update
				_queueManager.QueueContentChanged += delegate
				{
					// Each content change recomputes the action items; for example, the first
					// queued row enables Start when SR is available.
					UpdateStartStopQueueItem();
				};

				//Connect to recognition queue state change event
				_queueManager.QueueStateChange += QueueManager_QueueStateChange;

				// The QueueStopping handler returns the user's stop choice to the manager. The
				// ProfileRestoreFailed handler shows a message box.
				_queueManager.QueueStopping += this._queueManager_QueueStopping;
				_queueManager.ProfileRestoreFailed += this._queueManager_ProfileRestoreFailed;
			}
		}
		#endregion

        #region --- DisplayedAdvancedMessageBox ---------------------------------
		/// <summary>
		/// Contains the form that displays currently advanced message box ath this point.
		/// Return null if there is no advanced message box being displayed.
		/// </summary>
		public FrmTaskDialog DisplayedAdvancedMessageBox
		{
			// Non-null only while the stop dialog of _queueManager_QueueStopping is open.
			get { return this._displayedAdvancedMessageBox; }
		}
        #endregion

        #region --- StartAdaptationFolderMonitoring -----------------------------
        /// <summary>
		/// Start the monitoring of the Adaptation folder.
		/// </summary>
		public void StartAdaptationFolderMonitoring()
		{
			// If the monitor does not exist yet, only the request is recorded. OnParentChanged
			// replays it after creating or fetching the monitor.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(StartAdaptationFolderMonitoring));

			if (this._adaptFolderMonitor != null)
			{
				this._adaptFolderMonitor.Start();
			}
			else
			{
				this._startAdaptFolderMonitorAtCreation = true;
			}
		}
		#endregion
		#region --- _queueManager_QueueStopping ---------------------------------
        /// <summary>
        /// Holds the stop dialog only while it is shown and is reset to null on every return path.
        /// </summary>
        private FrmTaskDialog _displayedAdvancedMessageBox = null;
        
        /// <summary>
		/// Handles the QueueStopping event of the _queueManager control.
		/// </summary>
		/// <returns>The stop type chosen by the user.</returns>
		private Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.OfflineRecognitionQueueStopType _queueManager_QueueStopping()
		{
			// Shows a three-button task dialog modally over this panel and maps the result. Abort
			// returns Now, Yes returns WhenFinished, and No, cancel or any other result returns
			// Ask. The abort button is preselected.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(_queueManager_QueueStopping));

		    // The using variable and the field refer to the same dialog. The using disposes it,
		    // and each exit path clears the field.
		    using (var displayedAdvancedMessageBox = _displayedAdvancedMessageBox = new FrmTaskDialog())
		    {
		        _displayedAdvancedMessageBox.Title = Strings.TEXT_STOP_OFFLINE_RECOGNITION;
		        _displayedAdvancedMessageBox.Message = Strings.TEXT_STOP_OFFLINE_RECOGNITION_DESCRIPTION;
		        _displayedAdvancedMessageBox.Icon = SystemIcons.Question;
		        _displayedAdvancedMessageBox.SetButtonOptions(0, Strings.TEXT_ABORT_CURRENT_RECOGNITION,
		            Strings.TEXT_ABORT_CURRENT_RECOGNITION_DESCRIPTION, (int)DialogResult.Abort, null);
		        _displayedAdvancedMessageBox.SetButtonOptions(1, Strings.TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED,
		            Strings.TEXT_WAIT_UNTIL_CURRENT_RECOGNITION_IS_FINISHED_DESCRIPTION, (int)DialogResult.Yes, null);
		        _displayedAdvancedMessageBox.SetButtonOptions(2, Strings.TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION,
		            Strings.TEXT_DO_NOT_TURN_OFF_OFFLINE_RECOGNITION_DESCRIPTION, (int)DialogResult.No, null);

		        _displayedAdvancedMessageBox.SelectButton(0);
		        _displayedAdvancedMessageBox.IsCancelable = true;

		        DialogResult displayResult = (DialogResult) _displayedAdvancedMessageBox.ShowDialog(this);

		        switch (displayResult)
		        {
		            case DialogResult.Abort:
		                _displayedAdvancedMessageBox = null;
		                return OfflineRecognitionQueueStopType.Now;
		            case DialogResult.Yes:
		                _displayedAdvancedMessageBox = null;
		                return OfflineRecognitionQueueStopType.WhenFinished;
		        }

		    }
		    _displayedAdvancedMessageBox = null;
			return Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.OfflineRecognitionQueueStopType.Ask;
		}
		#endregion
		#region Register events for Adaptation manager --------------------------
		/// <summary>
		/// Register events for Adaptation manager
		/// </summary>
		private void RegisterAdaptationManagerEvents()
		{
			// Removes and then adds the handler, so calling this on every parent change leaves at
			// most one subscription from this panel.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RegisterAdaptationManagerEvents));
            try
            {
                this._adaptationManager.AdaptationFolderContentChanged -= this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
            }
            catch
            {
                // Silently ignore.
            }
            this._adaptationManager.AdaptationFolderContentChanged += this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
		}
		#endregion
		#region --- RegisterAdaptationMonitorEvents -----------------------------
		/// <summary>
		/// Enables the configuration form adaptation monitor state changed notifications
		/// </summary>
		private void RegisterAdaptationMonitorEvents()
		{
			// Same remove-then-add pattern for both monitor events, so a monitor fetched again on
			// a later parent change never receives this panel's handlers twice.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(RegisterAdaptationMonitorEvents));

			try
			{
				this._adaptFolderMonitor.AdaptationFolderContentChanged -= this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
			}
			catch
			{
				// Silently ignore.
			}

			try
			{
				this._adaptFolderMonitor.AdaptationFolderNotAvailable -= this.AdaptationFolderMonitor_AdaptationFolderNotAvailable;
			}
			catch
			{
				// Silently ignore.
			}

			this._adaptFolderMonitor.AdaptationFolderContentChanged += this.AdaptationFolderMonitor_AdaptationFolderContentChanged;
			this._adaptFolderMonitor.AdaptationFolderNotAvailable += this.AdaptationFolderMonitor_AdaptationFolderNotAvailable;
		}
		#endregion

        #region --- Profile restore failed
		/// <summary>
		/// Handles the ProfileRestoreFailed event of the _queueManager control.
		/// </summary>
		/// <param name="result">The result.</param>
		private void _queueManager_ProfileRestoreFailed(ProfileRestoreException result)
		{
			// A fatal error shows a modal error box and disposes it. Any other failure shows a
			// modeless warning owned by the host form. In both cases the checkbox text is null and
			// the exception's localized message is the body.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(_queueManager_ProfileRestoreFailed));

			FrmMessageWithDisableChk frmMessage = new FrmMessageWithDisableChk();
			frmMessage.CheckBoxText = null;
			frmMessage.Message = result.LocalizedMessage;
			if (result.IsFatalError)
			{
				frmMessage.Title = SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE;
				frmMessage.Icon = SystemIcons.Error;
                frmMessage.ShowDialog(this.FindForm());
                frmMessage.Dispose();
			}
			else
			{
				frmMessage.Title = CommonStrings.WARNING;
				frmMessage.Icon = SystemIcons.Warning;
				frmMessage.Show(this.FindForm());
			}
		}
		#endregion
		#region --- Recognition queue state changed handler
		/// <summary>
		/// Recognition queue state changed handler
		/// </summary>
		/// <param name="queueState"></param>
		private void QueueManager_QueueStateChange(OfflineRecognitionQueueState queueState)
		{
			// Recolours the information strip for each state: yellow with black text while
			// processing, green when finished successfully, and salmon with white text for
			// aborting, aborted and every error state. States not listed leave the strip
			// unchanged. Every state ends by refreshing the action items.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(QueueManager_QueueStateChange));

			switch (queueState)
			{
				case OfflineRecognitionQueueState.Processing:
					this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_IS_IN_PROGESS;
					this.lblSrInformation.Appearance.ForeColor = Color.Black;
					this.lblSrInformation.Appearance.BackColor = Color.FromArgb(255, 255, 128);
					this.lblSrInformationFiller.Appearance.BackColor = Color.FromArgb(255, 255, 128);
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.FinishedSuccessfully:
					// The two counts fill the placeholders in order; for example, 5 finished and 1
					// rejected items in the current run pass 5 and then 1.
					this.lblSrInformation.Text = String.Format(Strings.OFFLINE_RECOGNITION_QUEUE_FINISHED,
						(int)this.QueueManager.NumOfFinishedItemsInCurrentProcess,
						(int)this.QueueManager.NumOfRejectedItemsInCurrentProcess);
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.LimeGreen;
					this.lblSrInformationFiller.Appearance.BackColor = Color.LimeGreen;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.FinishedWithError:
					this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_FINISHED_WITH_ERROR;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.Aborted:
					this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_ABORTED;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					// Focus the parent form - if available.
					Form parentForm = this.FindForm();
					// Aborted is the only state that also focuses the host form.
					if (parentForm != null)
					{
						parentForm.Focus();
					}
					break;
				case OfflineRecognitionQueueState.Aborting:
					this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_ABORTING;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.FinishedWithErrorDragonCrashed:
					this.lblSrInformation.Text = Strings.OFFLINE_RECOGNITION_QUEUE_DRAGON_CRASHED;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.FinishedWithErrorDragonCannotOpenUser:
					this.lblSrInformation.Text = Recognition.Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
				case OfflineRecognitionQueueState.FinishedWithErrorDragonInUse:
					this.lblSrInformation.Text = Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_QUEUE_DRAGON_IN_USE;
					this.lblSrInformation.Appearance.ForeColor = Color.White;
					this.lblSrInformation.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor = Color.Salmon;
					this.lblSrInformationFiller.Appearance.BackColor2 = Color.Transparent;
					break;
			}

			UpdateStartStopQueueItem();
		}
		#endregion
		#region --- AdaptationFolderMonitor_AdaptationFolderNotAvailable --------
		/// <summary>
		/// Marks the adaptation folder as not accessible.
		/// </summary>
		/// <param name="obj"></param>
		private void AdaptationFolderMonitor_AdaptationFolderNotAvailable(string obj)
		{
			// May be raised from the monitor's thread. UpdateFolderPathAccessible marshals itself
			// to the UI thread, so setting the flag first is enough.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(AdaptationFolderMonitor_AdaptationFolderNotAvailable), "{0}", obj);

			this._isFolderPathAccessible = false;
			UpdateFolderPathAccessible();
		}
		#endregion

		#region --- UpdateFolderPathAccessible ----------------------------------
		/// <summary>
		/// Shows either the grid or the folder not accessible information.
		/// </summary>
		private void UpdateFolderPathAccessible()
		{
			// In the adaptation view it formats the not-accessible text with the current folder
			// path and shows either the grid or the box. In every other view the grid is shown and
			// the box is hidden, whatever the flag says.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(UpdateFolderPathAccessible));
			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(UpdateFolderPathAccessible));
				return;
			}

			if (this.m_actView == RecognitionView.Adaptation)
			{
				// The raw format string is read from the panel's own resources by the label's
				// resource key, and the folder path fills its first placeholder.
				var resources = new ComponentResourceManager(typeof (RecognitionQueuePanel));
				this.lblAdpatationFolderIsNotAccessible.Text = string.Format(resources.GetString("lblAdpatationFolderIsNotAccessible.Text"), this._adaptationManager.AdaptationFolderPath);
				this.griRecognition.Visible = this._isFolderPathAccessible;
				this.grbAdpatationFolderIsNotAccessible.Visible = !this._isFolderPathAccessible;
			}
			else
			{
				this.griRecognition.Visible = true;
				this.grbAdpatationFolderIsNotAccessible.Visible = false;
			}
		}
		#endregion
		#region --- AdaptationFolderMonitor_AdaptationFolderContentChanged ------
		/// <summary>
		/// Refreshes the adaptation table with the current adaptation folder content.
		/// </summary>
		/// <param name="adaptInfos"></param>
		private void AdaptationFolderMonitor_AdaptationFolderContentChanged(AdaptationInformation[] adaptInfos)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(AdaptationFolderMonitor_AdaptationFolderContentChanged));

			// Switching to a different thread, to avoid thread exceptions when the parent form is trying to update this view and the UI thread is not the UI thread.
			if (this.InvokeRequired)
			{
                try
                {
                    this.Invoke(new TemplatedVoidDelegate<AdaptationInformation[]>(AdaptationFolderMonitor_AdaptationFolderContentChanged), new object[] { adaptInfos });
                }
                catch (Exception)
                {
                    // Silently ignore - the debugging was causing problems if someone had stayed paused in this code for a while when
                    // the connection to the application failed.
                }
                return;
			}

			// Any content event marks the folder accessible again, before the table is rebuilt.
			this._isFolderPathAccessible = true;
			UpdateFolderPathAccessible();

			// The table is cleared and then gets one row per info, with file name and mode as an
			// integer. AcceptChanges commits the rows as Unchanged. An empty array leaves the
			// adaptation view empty.
			this._adaptationDataTable.Clear();
			foreach (var adaptInfo in adaptInfos)
			{
				this._adaptationDataTable.AddAdaptationQueueRow(adaptInfo.FileName, (int)adaptInfo.AdaptationMode);
			}
			this._adaptationDataTable.AcceptChanges();
		}
		#endregion
		#region --- OnParentChanged ---------------------------------------------
		/// <summary>
		/// OnParentChanged event handler.
		/// </summary>
		/// <param name="e">Contains the event parameters.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			// Runs on each parent change. Once the control is on a form, it creates a monitor
			// bound to that form if the factory holds none, or reuses the factory's instance
			// otherwise. It then re-registers the handlers and replays a deferred start.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnParentChanged));

			base.OnParentChanged(e);

			if (this.ParentForm != null)
			{
				if (!ObjectFactory.ContainsInstance<AdaptationFolderMonitor>())
				{
					this._adaptFolderMonitor = new AdaptationFolderMonitor(this.ParentForm);
				}
				else
				{
					this._adaptFolderMonitor = ObjectFactory.GetInstance<AdaptationFolderMonitor>(true);
				}

				this.RegisterAdaptationManagerEvents();
				this.RegisterAdaptationMonitorEvents();

				if (this._startAdaptFolderMonitorAtCreation)
				{
					this.StartAdaptationFolderMonitoring();
				}
			}
		}
		#endregion
		#region OnGridBeforeRowsDeleted
		/// <summary>
		/// Handles the Delete key pressing.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The BeforeRowsDeletedEventArgs instance containing the event data.</param>
		private void OnGridBeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			// Grid deletions, such as the Delete key, are routed through DeleteSelectedRows, which
			// removes deletable rows through the queue manager. Cancelling stops the grid from
			// deleting rows from the DataView itself.
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(OnGridBeforeRowsDeleted));

			DeleteSelectedRows(this.griRecognition, true);
			e.Cancel = true;
		}
		#endregion

		#region ExplActions_ActiveItemChanged
		/// <summary>
		/// Focuses the grid when the active action item changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExplActions_ActiveItemChanged(object sender, ItemEventArgs e)
		{
			Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ExplActions_ActiveItemChanged));

			if (e.Item != null)
			{
				this.griRecognition.Focus();
			}
		}
        #endregion
        #region --- ExplActions_ItemClick ---------------------------------------
		/// <summary>
		/// Handles explorer to react to item click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExplActions_ItemClick(object sender, ItemEventArgs e)
		{
			// For start/stop, a running queue is stopped only while StopType is Ask; otherwise the
			// click does nothing. _queueManager is used without a check, which relies on
			// UpdateStartStopQueueItem disabling this item when there is no manager.
			Trace.LogEnter(nameof(RecognitionQueuePanel), "HandleExplActionsClick");

			String itemKey = e.Item.Key;

			// Start/Stop
			if (itemKey == RecognitionPanelItems.ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION.Key)
			{
				// If the queue is running
				if (this._queueManager.IsQueueRunning)
				{
					// Check if immediate stop is requested
					if (this._queueManager.StopType == Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.OfflineRecognitionQueueStopType.Ask)
					{
						this._queueManager.Stop();
					}
				}
				else
				{
				    try
				    {
				        // The engine is pinged before Start. Any exception from either call shows
				        // the restart error box instead of propagating out of the click.
				        this._queueManager.PingDragon();
				        this._queueManager.Start();
				    }
				    catch
				    {
				        this.ShowDragonCrashedError();
				    }
				}
                
            }

            // Start adaptation of selected dictation
            else if (itemKey == RecognitionPanelItems.ITEM_ACTION_START_ADAPTATION.Key)
            {
                // Opens the adaptation form with the parent form and the folder monitor, which may
                // still be null if no parent form has been seen.
                AdaptationUIHelper.ShowAdaptationForm(this.ParentForm, this._adaptFolderMonitor);
            }

			// SR settings
			else if (itemKey == RecognitionPanelItems.ITEM_ACTION_SR_SETTINGS.Key)
			{
				OnShowSRSettings();
			}
		}

        private void ShowDragonCrashedError()
        {
            // Modal error box, owned by the host form, with the localized restart message and the
            // generic error title.
            Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(ShowDragonCrashedError));

			MessageBox.Show(this.FindForm(), Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Strings.DRAGON_CALL_RESTART_SE, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
		#endregion
		#region --- GroupBoxExpandleCollapseChange ------------------------------
        private void tabRecognition_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // Subscribed in the constructor. It maps each tab key to its view, and an unknown key
            // changes nothing.
            Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(tabRecognition_SelectedTabChanged));

            if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ACTIVE.Key)
            {
                SwitchGridView(RecognitionView.Active);
            }
            else
            {
                if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_FINISHED.Key)
                {
                    SwitchGridView(RecognitionView.Finished);
                }
                else
                {
                    if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_REJECTED.Key)
                    {
                        SwitchGridView(RecognitionView.Rejected);
                    }
                    else
                    {
                        if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ADAPTATION.Key)
                        {
                            SwitchGridView(RecognitionView.Adaptation);
                        }
                    }
                }
            }
        }

        private void TabRecognition_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
        {
            Trace.LogEnter(nameof(RecognitionQueuePanel), nameof(TabRecognition_ActiveTabChanged));

            if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_ACTIVE.Key)
            {
                SwitchGridView(RecognitionView.Active);
            }
            else
            {
                if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_FINISHED.Key)
                {
                    SwitchGridView(RecognitionView.Finished);
                }
                else
                {
                    if (e.Tab.Key == RecognitionPanelItems.ITEM_TAB_REJECTED.Key)
                    {
                        SwitchGridView(RecognitionView.Rejected);
                    }
                }
            }
        }

        #endregion
		#endregion
		#endregion
	}
}
