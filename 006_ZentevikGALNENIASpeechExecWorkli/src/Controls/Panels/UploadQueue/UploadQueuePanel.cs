/*
 * Shows the upload queue as two grids bound to one queue data set: a top grid whose binding source
 * is filtered to the item at the head of the queue, and a lower grid filtered to every other item,
 * both sorted by priority descending and then by queued time ascending. Initialize must be called
 * with the data set before use; it builds both grid layouts, subscribes to the uploader
 * singleton's restart, count and error events, which the Disposed handler removes again, and then
 * applies the current count. As an IProgressCallback the panel writes progress values, status text
 * and conflict details into unbound cells of the top grid's first row. Methods that the uploader
 * can call re-invoke themselves on the UI thread. After each change the top grid's height is
 * recomputed from that row's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue
{
    /// <summary>
    /// A <see cref="UserControl"/> that displays the web drive upload queue, showing the item currently being uploaded above the remaining queued items.
    /// </summary>
    public partial class UploadQueuePanel : UserControl, IProgressCallback
    {
        #region Constants
        /// <summary>
        /// Keys of the unbound columns that InitializeGridFirstElementLayout adds to the top grid's
        /// band; every later lookup of the first row's cells uses these same keys, so they must
        /// stay in step.
        /// </summary>
        private const string ColIdUploadPercentage = "ColIdUploadPercentage";
        private const string ColIdAdditionalInformation = "ColIdAdditionalInformation";
        private const string ColIdResolveButton = "ColIdResolveButton";

        /// <summary>
        /// Pixel width of the State cells; the lower grid pins its State column to this plus 2,
        /// i.e. 102, so State is about the same width in both grids.
        /// </summary>
        private const int ColWidthState = 100;
        /// <summary>
        /// Width shared by the progress percentage cell and the resolve button cell in the top
        /// grid's row layout; the button also gets ColHeightResolveButton as its height.
        /// </summary>
        private const int ColWidthResolveButton = 120;
        private const int ColHeightResolveButton = 24;

        /// <summary>
        /// Gap in pixels added below the single row when the top grid's height is set from that
        /// row; e.g. a 40 px row gives a 44 px grid, or 54 px while a conflict is shown.
        /// </summary>
        private const int SpaceAfterFirstUploadItem = 4;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor, creates a new <see cref="UploadQueuePanel"/>.
        /// </summary>
        public UploadQueuePanel()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(UploadQueuePanel));

            InitializeComponent();
            // A disposed panel no longer follows the upload queue worker.
            Disposed += (sender, e) =>
            {
                // Removing a delegate that was never added does nothing for a C# event, so this
                // cleanup also holds for a panel on which Initialize was never called.
                WebDriveQueueUploader.I.UploadQueueRestarted -= UploadQueueRestarted;
                WebDriveQueueUploader.I.UploadQueueItemCountChanged -= UploadQueueItemCountChanged;
                WebDriveQueueUploader.I.ErrorOccuredDuringUpload -= ErrorOccuredDuringUpload;
            };
        }
        #endregion

        #region Initialization / Terminating
        /// <summary>
        /// UploadQueue is assigned first because both layout methods read table and column names
        /// through it; the event subscriptions come last, once the grids and binding sources are
        /// ready for the handlers.
        /// </summary>
        public void Initialize(DSUploadQueue queue)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(Initialize));

            UploadQueue = queue;

            InitializeGridFirstElementLayout();
            InitializeGridQueueLayout();

            bindingSourceFirst.DataSource = UploadQueue;
            // Higher priority comes first, and among equal priorities the item queued earlier;
            // e.g. a priority 2 item queued later still precedes a priority 1 item queued before
            // it. The band sort set in the layout methods uses the same order.
            bindingSourceFirst.Sort = $"{UploadQueue.UploadQueue.PriorityColumn.ColumnName} DESC, {UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName} ASC";

            bindingSourceUploadQueue.DataSource = UploadQueue;
            bindingSourceUploadQueue.Sort = $"{UploadQueue.UploadQueue.PriorityColumn.ColumnName} DESC, {UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName} ASC";

            // These events can be raised on a worker thread, which is why their handlers check
            // InvokeRequired; the Disposed handler in the constructor unsubscribes all three.
            WebDriveQueueUploader.I.UploadQueueRestarted += UploadQueueRestarted;
            WebDriveQueueUploader.I.UploadQueueItemCountChanged += UploadQueueItemCountChanged;
            WebDriveQueueUploader.I.ErrorOccuredDuringUpload += ErrorOccuredDuringUpload;

            // Applies the current count right away so the label, grid visibility and filters match
            // the queue before the first count event arrives.
            UploadQueueItemCountChanged(queue.UploadQueue.CountSynchronized);
        }

        /// <summary>
        /// Initializes the layout of the first upload queue grid element.
        /// </summary>
        private void InitializeGridFirstElementLayout()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), "InitializeGridLayout");

            // Disable dashed selection rect border drawing - otherwise the looks of grid display is ugly
            griFirstUploadItem.DrawFilter = new UICommon.InfragisticsControlNoFocusRectDrawFilter();

            griFirstUploadItem.UseAppStyling = true;
            griFirstUploadItem.StyleLibraryName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.NEWSTYLESET;
            griFirstUploadItem.StyleSetName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.ULTRAGRID;

            // Apply application styling for the progress bar
            progressBar.UseAppStyling = true;
            progressBar.StyleLibraryName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.NEWSTYLESET;
            progressBar.StyleSetName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.ULTRAPROGRESSBAR;

            var layout = griFirstUploadItem.DisplayLayout;

            var band = layout.Bands[UploadQueue.UploadQueue.TableName];
            // Clicks select nothing and active-row highlighting is off, so the row acts as a
            // status display rather than a selectable list.
            layout.Override.CellClickAction = CellClickAction.RowSelect;
            layout.Override.ActiveAppearancesEnabled = DefaultableBoolean.False;

            layout.Override.SelectTypeRow = SelectType.None;
            layout.Override.SelectTypeCell = SelectType.None;
            layout.Override.SelectTypeCol = SelectType.None;
            // AutoFixed sizing together with RowSizingAutoMaxLines below lets the row grow with
            // wrapped text up to three lines, which is why the height code reads the row height
            // again after text changes.
            layout.Override.RowSizing = RowSizing.AutoFixed;
            layout.Override.AllowColSizing = AllowColSizing.None;
            layout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            layout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            // Repeats the binding source order in the band; the second argument true makes
            // Priority descending and false keeps QueuedTime ascending.
            band.SortedColumns.Clear();
            band.SortedColumns.Add(band.Columns[UploadQueue.UploadQueue.PriorityColumn.ColumnName], true);
            band.SortedColumns.Add(band.Columns[UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName], false);

            // ColumnLayout places cells by the origin and span values set below instead of side by
            // side, so one record can fill several stacked lines.
            band.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
            band.ColHeadersVisible = false;

            band.Override.RowSizingAutoMaxLines = 3;

            // These columns are only hidden from view; Priority and QueuedTime still take part in
            // the sort above.
            band.Columns[UploadQueue.UploadQueue.DictationIdColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.PriorityColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.WebFolderIdColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.HierarchyColumn.ColumnName].Hidden = true;

            #region Columns / Elements

            // The origins and spans give this grid: Filename covers columns 0–1 rows 0–1, the
            // percentage cell columns 2–3 rows 0–1, State columns 4–5 rows 0–3, the additional
            // information columns 0–3 rows 2–3, and the resolve button column 3 rows 4–5 below
            // that text.
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].CellActivation = Activation.NoEdit;
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].RowLayoutColumnInfo.OriginX = 0;
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].RowLayoutColumnInfo.OriginY = 0;
            // The large preferred width makes Filename ask for far more room than the fixed-size
            // cells beside it, so it takes up the width they leave free.
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].RowLayoutColumnInfo.PreferredCellSize = new Size(2000, 0);
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].RowLayoutColumnInfo.SpanX = 2;
            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].RowLayoutColumnInfo.SpanY = 2;

            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].CellActivation = Activation.NoEdit;
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.OriginX = 4;
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.OriginY = 0;
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.MinimumCellSize = new Size(ColWidthState, 0);
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.PreferredCellSize = new Size(ColWidthState, 0);
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.SpanX = 2;
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].RowLayoutColumnInfo.SpanY = 4;

            // Unbound column for the status text written by SetProgressLabel, SetConflictInfo and
            // ResetAdditionalInformationValue; it is multi-line and top-aligned so a long message
            // wraps and ends with an ellipsis at the line limit.
            var columnAdditionalInformation = band.Columns.Add(ColIdAdditionalInformation);
            columnAdditionalInformation.CellActivation = Activation.NoEdit;
            columnAdditionalInformation.CellMultiLine = DefaultableBoolean.True;
            columnAdditionalInformation.CellAppearance.TextVAlign = VAlign.Top;
            columnAdditionalInformation.CellAppearance.TextTrimming = TextTrimming.EllipsisWordWithLineLimit;
            columnAdditionalInformation.RowLayoutColumnInfo.OriginX = 0;
            columnAdditionalInformation.RowLayoutColumnInfo.OriginY = 2;
            columnAdditionalInformation.RowLayoutColumnInfo.PreferredCellSize = new Size(2000, 0);
            columnAdditionalInformation.RowLayoutColumnInfo.SpanX = 4;
            columnAdditionalInformation.RowLayoutColumnInfo.SpanY = 2;

            // Unbound column drawn by progressBar through progressBarContainer; StepTo shows it
            // and writes the value, while the conflict, clear and restart paths hide it again.
            var columnProgressPercentage = band.Columns.Add(ColIdUploadPercentage);
            columnProgressPercentage.CellActivation = Activation.NoEdit;
            columnProgressPercentage.RowLayoutColumnInfo.OriginX = 2;
            columnProgressPercentage.RowLayoutColumnInfo.OriginY = 0;
            columnProgressPercentage.RowLayoutColumnInfo.MinimumCellSize = new Size(ColWidthResolveButton, 0);
            columnProgressPercentage.RowLayoutColumnInfo.PreferredCellSize = new Size(ColWidthResolveButton, 0);
            columnProgressPercentage.RowLayoutColumnInfo.SpanX = 2;
            columnProgressPercentage.RowLayoutColumnInfo.SpanY = 2;
            columnProgressPercentage.EditorComponent = progressBarContainer;

            // Unbound column that only SetConflictInfo turns into a visible red button;
            // griFirstUploadItem_InitializeRow hides it for each newly bound row.
            var columnResolveButton = band.Columns.Add(ColIdResolveButton);
            columnResolveButton.CellActivation = Activation.NoEdit;
            columnResolveButton.RowLayoutColumnInfo.OriginX = 3;
            columnResolveButton.RowLayoutColumnInfo.OriginY = 4;
            columnResolveButton.RowLayoutColumnInfo.MinimumCellSize = new Size(ColWidthResolveButton, ColHeightResolveButton);
            columnResolveButton.RowLayoutColumnInfo.PreferredCellSize = new Size(ColWidthResolveButton, ColHeightResolveButton);
            columnResolveButton.RowLayoutColumnInfo.SpanX = 1;
            columnResolveButton.RowLayoutColumnInfo.SpanY = 2;
            #endregion

            #region ValueLists
            // Maps the State column's byte values to text and colour: Reserved and QueuedForUpload
            // share the not-uploaded text in blue, UploadStarted is orange italic, Conflicted is
            // red bold.
            var stateValueList = new ValueList();
            stateValueList.ValueListItems.Add((byte)DictationStates.Reserved, WLStrings.UploadItemState_NotUploaded).Appearance.ForeColor = Color.Blue;
            stateValueList.ValueListItems.Add((byte)DictationStates.QueuedForUpload, WLStrings.UploadItemState_NotUploaded).Appearance.ForeColor = Color.Blue;
            var uploadInProgressItem = stateValueList.ValueListItems.Add((byte)DictationStates.UploadStarted, WLStrings.UploadItemState_UploadInProgress);
            uploadInProgressItem.Appearance.ForeColor = Color.Orange;
            uploadInProgressItem.Appearance.FontData.Italic = DefaultableBoolean.True;

            var conflictedItem = stateValueList.ValueListItems.Add((byte)DictationStates.Conflicted, WLStrings.UploadItemState_Conflicted);
            conflictedItem.Appearance.ForeColor = Color.Red;
            conflictedItem.Appearance.FontData.Bold = DefaultableBoolean.True;

            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].ValueList = stateValueList;
            #endregion
        }

        /// <summary>
        /// Initializes the layout of the second upload queue grid element.
        /// </summary>
        private void InitializeGridQueueLayout()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(InitializeGridQueueLayout));

            // Disable dashed selection rect border drawing - otherwise the looks of grid display is ugly
            griUploadQueue.DrawFilter = new UICommon.InfragisticsControlNoFocusRectDrawFilter();

            griUploadQueue.UseAppStyling = true;
            griUploadQueue.StyleLibraryName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.NEWSTYLESET;
            griUploadQueue.StyleSetName = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants.ULTRAGRID;

            var layout = griUploadQueue.DisplayLayout;

            var band = layout.Bands[UploadQueue.UploadQueue.TableName];
            // Same non-selectable display settings as the top grid; this grid also stops scrolling
            // once the last item is visible.
            layout.Override.CellClickAction = CellClickAction.RowSelect;
            layout.Override.ActiveAppearancesEnabled = DefaultableBoolean.False;

            layout.Override.SelectTypeRow = SelectType.None;
            layout.Override.SelectTypeCell = SelectType.None;
            layout.Override.SelectTypeCol = SelectType.None;
            layout.Override.RowSizing = RowSizing.AutoFixed;
            layout.Override.AllowColSizing = AllowColSizing.None;
            layout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            layout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            layout.ScrollBounds = ScrollBounds.ScrollToLastItem;

            band.SortedColumns.Clear();
            band.SortedColumns.Add(band.Columns[UploadQueue.UploadQueue.PriorityColumn.ColumnName], true);
            band.SortedColumns.Add(band.Columns[UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName], false);

            band.ColHeadersVisible = false;

            band.Columns[UploadQueue.UploadQueue.DictationIdColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.PriorityColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.QueuedTimeColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.WebFolderIdColumn.ColumnName].Hidden = true;
            band.Columns[UploadQueue.UploadQueue.HierarchyColumn.ColumnName].Hidden = true;

            band.Columns[UploadQueue.UploadQueue.FilenameColumn.ColumnName].CellActivation = Activation.NoEdit;

            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].CellActivation = Activation.NoEdit;
            // Equal minimum and maximum widths fix State at 102 px, so automatic column fitting
            // gives the remaining width to the other visible column, Filename.
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].MinWidth = ColWidthState + 2;
            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].MaxWidth = ColWidthState + 2;

            #region ValueLists
            // A separate ValueList with the same entries as the top grid's, so both grids show
            // states the same way.
            var stateValueList = new ValueList();
            stateValueList.ValueListItems.Add((byte)DictationStates.Reserved, WLStrings.UploadItemState_NotUploaded).Appearance.ForeColor = Color.Blue;
            stateValueList.ValueListItems.Add((byte)DictationStates.QueuedForUpload, WLStrings.UploadItemState_NotUploaded).Appearance.ForeColor = Color.Blue;
            var uploadInProgressItem = stateValueList.ValueListItems.Add((byte)DictationStates.UploadStarted, WLStrings.UploadItemState_UploadInProgress);
            uploadInProgressItem.Appearance.ForeColor = Color.Orange;
            uploadInProgressItem.Appearance.FontData.Italic = DefaultableBoolean.True;

            var conflictedItem = stateValueList.ValueListItems.Add((byte)DictationStates.Conflicted, WLStrings.UploadItemState_Conflicted);
            conflictedItem.Appearance.ForeColor = Color.Red;
            conflictedItem.Appearance.FontData.Bold = DefaultableBoolean.True;

            band.Columns[UploadQueue.UploadQueue.StateColumn.ColumnName].ValueList = stateValueList;
            #endregion
        }
        #endregion

        #region Properties
        /// <summary>
        /// The data set of the upload queue.
        /// </summary>
        public DSUploadQueue UploadQueue { get; private set; }

        /// <summary>
        /// The unique identifier of the dictation currently processing by the upload queue.
        /// </summary>
        public Guid CurrentlyProcessingDictationId { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the conflict info text to be displayed within the first upload queue grid element.
        /// </summary>
        /// <param name="errorMessage">The conflict info text to be set.</param>
        public void SetConflictInfo(string errorMessage)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(SetConflictInfo), "{0}", errorMessage);

            // Reached from the uploader's error event, possibly off the UI thread: the method
            // re-invokes itself synchronously on the UI thread and returns, so the body below only
            // runs there.
            if (InvokeRequired)
            {
                Invoke(new Action<string>(SetConflictInfo), errorMessage);
                return;
            }

            // Nothing happens while the top grid has no row, e.g. when the queue is empty and its
            // filter matches nothing.
            if (griFirstUploadItem.Rows.Count > 0)
            {
                var firstRow = griFirstUploadItem.Rows[0];

                var resolveButton = firstRow.Cells[ColIdResolveButton];
                // Hidden is a column setting, so this shows the button column for the whole band;
                // the top grid is filtered to a single dictation id.
                resolveButton.Column.Hidden = false;
                resolveButton.Value = WLStrings.UploadQueueResolveConflict;
                resolveButton.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                resolveButton.Appearance.BackColor = Color.Red;
                resolveButton.Appearance.ForeColor = Color.White;
                resolveButton.Appearance.FontData.Bold = DefaultableBoolean.True;
                resolveButton.Appearance.TextHAlign = HAlign.Center;
                resolveButton.Appearance.TextVAlign = VAlign.Middle;
                // ButtonAppearance takes the cell appearance so the button face is also drawn red
                // with white bold centred text.
                resolveButton.ButtonAppearance = resolveButton.Appearance;
                resolveButton.Appearance.Cursor = Cursors.Hand;

                var additionalInformation = firstRow.Cells[ColIdAdditionalInformation];
                additionalInformation.Value = errorMessage;
                additionalInformation.Appearance.ForeColor = Color.Red;

                // The progress cell is hidden while the conflict message and button are shown.
                firstRow.Cells[ColIdUploadPercentage].Column.Hidden = true;

                // The tooltip doubles as a marker: UploadQueuePanel_SizeChanged adds the extra 10
                // px only while ToolTipText is not empty.
                firstRow.ToolTipText = errorMessage;
                // Autosizing first makes the row height include the wrapped message; the grid
                // height is then row height + 4 + 10, e.g. a 48 px row gives 62 px.
                firstRow.PerformAutoSize();

                griFirstUploadItem.Refresh();

                griFirstUploadItem.Height = firstRow.Height + SpaceAfterFirstUploadItem + 10;
            }
        }

        /// <summary>
        /// Clears the conflict info text from the first upload queue grid element.
        /// </summary>
        public void ClearConflictInfo()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(ClearConflictInfo));

            if (InvokeRequired)
            {
                Invoke(new Action(ClearConflictInfo));
                return;
            }

            // Reverses SetConflictInfo: hides progress and button, clears the tooltip so later
            // size changes drop the extra 10 px, and empties the message and its red colour.
            if (griFirstUploadItem.Rows.Count > 0)
            {
                var firstRow = griFirstUploadItem.Rows[0];
                firstRow.Cells[ColIdUploadPercentage].Column.Hidden = true;
                firstRow.Cells[ColIdResolveButton].Column.Hidden = true;
                firstRow.ToolTipText = string.Empty;

                ResetAdditionalInformationValue();

                Refresh();

                // Height without the conflict allowance: row height + 4.
                griFirstUploadItem.Height = firstRow.Height + SpaceAfterFirstUploadItem;
            }
        }

        /// <summary>
        /// Reset the additional information column of the first upload queue grid row.
        /// </summary>
        public void ResetAdditionalInformationValue()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(ResetAdditionalInformationValue));

            if (InvokeRequired)
            {
                Invoke(new Action(ResetAdditionalInformationValue));
                return;
            }

            if (griFirstUploadItem.Rows.Count > 0)
            {
                // ResetForeColor removes the red set by SetConflictInfo before the text is
                // emptied.
                griFirstUploadItem.Rows[0].Cells[ColIdAdditionalInformation].Appearance.ResetForeColor();
                griFirstUploadItem.Rows[0].Cells[ColIdAdditionalInformation].Value = string.Empty;
            }
        }
        #endregion

        #region Implementation of IProgressCallback
        /// <summary>
        /// Cancels the upload of the current item.
        /// </summary>
        public void CancelCurrentUpload()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(CancelCurrentUpload));

            // IsAborting stays true until ResetIsAborting is called; clearing the conflict first
            // means the cancelling text appears in the default colour instead of red.
            IsAborting = true;
            ClearConflictInfo();

            SetProgressLabel(UICommonStrings.TEXT_CANCELING);
        }

        /// <summary>
        /// Resets the IsAborting property to false. Means, the currently running operation won't be canceled.
        /// </summary>
        public void ResetIsAborting()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(ResetIsAborting));

            IsAborting = false;
        }

        /// <summary>
        /// Prepares the progress callback for use
        /// </summary>
        public void Begin()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(Begin));

            // Clears any status text left in the top row from a previous item.
            ResetAdditionalInformationValue();
        }

        /// <summary>
        /// Prepares the progress callback for use, setting the range of the progress bar
        /// </summary>
        /// <param name="minimum">The minimum value of the progress bar</param>
        /// <param name="maximum">The maximum value of the progress bar</param>
        public void Begin(int minimum, int maximum)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(Begin), "{0}, {1}", minimum, maximum);

            ResetAdditionalInformationValue();
        }

        /// <summary>
        /// Sets the range of the step progress bar
        /// </summary>
        /// <param name="minimum">The minimum value of the progress bar</param>
        /// <param name="maximum">The maximum</param>
        public void SetRange(int minimum, int maximum)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(SetRange), "{0}, {1}", minimum, maximum);
        }

        /// <summary>
        /// Sets the progress label text.
        /// </summary>
        /// <param name="progressLabel">The label message to set</param>
        public void SetProgressLabel(string progressLabel)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(SetProgressLabel), "{0}", progressLabel);

            if (InvokeRequired)
            {
                Invoke(new Action<string>(SetProgressLabel), progressLabel);
                return;
            }

            // Only the text changes here; the cell keeps whatever colour it already has.
            if (griFirstUploadItem.Rows.Count > 0)
            {
                griFirstUploadItem.Rows[0].Cells[ColIdAdditionalInformation].Value = progressLabel;
            }
        }

        /// <summary>
        /// Moves a step progress bar to the specified value.
        /// </summary>
        /// <param name="val">The position the progress bar should move to</param>
        public void StepTo(int val)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(StepTo), "{0}", val);

            if (InvokeRequired)
            {
                Invoke(new Action<int>(StepTo), val);
                return;
            }

            // The first step makes the percentage column visible; the value is then drawn by
            // progressBar through progressBarContainer.
            if (griFirstUploadItem.Rows.Count > 0)
            {
                griFirstUploadItem.Rows[0].Cells[ColIdUploadPercentage].Column.Hidden = false;
                griFirstUploadItem.Rows[0].Cells[ColIdUploadPercentage].Value = val;
            }
        }

        /// <summary>
        /// Moves a step progress bar to its maximum position.
        /// </summary>
        public void StepToMax()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(StepToMax));
        }

        /// <summary>
        /// Increments an existing (or step) progress bar by the given value.
        /// </summary>
        /// <param name="val">The value to increment the progress bar by</param>
        public void Increment(int val)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(Increment), "{0}", val);
        }

        public int ProgressValue
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns true if the user selected cancel in the progress dialog.
        /// </summary>
        public bool IsAborting { get; private set; }
        #endregion

        #region IProgressCallback
        /// <summary>
        /// Perform final steps once the process has ended.
        /// </summary>
        public void End()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(End));

            // Clears the status text once the operation ends.
            ResetAdditionalInformationValue();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Occurs when the size of panel changes - auto size grid elements.
        /// </summary>
        private void UploadQueuePanel_SizeChanged(object sender, EventArgs e)
        {
            // The row height can change with the width because the status text wraps, so the grid
            // height is recomputed: row height + 4, plus 10 while a conflict tooltip is set; e.g.
            // a 40 px row with a conflict gives 54 px.
            if (griFirstUploadItem.Rows.Count >= 1)
            {
                var firstRow = griFirstUploadItem.Rows[0];
                var space = (string.IsNullOrEmpty(firstRow.ToolTipText) ? 0 : 10);

                griFirstUploadItem.Height = firstRow.Height + SpaceAfterFirstUploadItem + space;
            }
        }

        /// <summary>
        /// Hides the non-needed columns of the first upload item grid and sets it height.
        /// </summary>
        private void griFirstUploadItem_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // ReInitialize is true when an existing row is initialized again after its values
            // change; returning here keeps the columns that StepTo or SetConflictInfo made visible
            // from being hidden on every value update.
            if (e.ReInitialize)
            {
                return;
            }

            // A newly bound row starts with progress and button hidden and the grid sized to it.
            e.Row.Cells[ColIdUploadPercentage].Column.Hidden = true;
            e.Row.Cells[ColIdResolveButton].Column.Hidden = true;

            griFirstUploadItem.Height = e.Row.Height + SpaceAfterFirstUploadItem;
        }

        private void griFirstUploadItem_ClickCellButton(object sender, CellEventArgs e)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(griFirstUploadItem_ClickCellButton));

            // The resolve cell is the only cell given button style in this panel, so a button
            // click leads to going online.
            FunctionalityHandlers.GoOnline();
        }

        /// <summary>
        /// Occurs when the upload queue has been restarted - update UI.
        /// </summary>
        private void UploadQueueRestarted()
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(UploadQueueRestarted));

            if (InvokeRequired)
            {
                Invoke(new Action(UploadQueueRestarted));
                return;
            }

            // Same reset as ClearConflictInfo, but without the whole-control Refresh.
            if (griFirstUploadItem.Rows.Count > 0)
            {
                var firstRow = griFirstUploadItem.Rows[0];
                firstRow.Cells[ColIdUploadPercentage].Column.Hidden = true;
                firstRow.Cells[ColIdResolveButton].Column.Hidden = true;
                firstRow.ToolTipText = string.Empty;

                ResetAdditionalInformationValue();

                griFirstUploadItem.Height = firstRow.Height + SpaceAfterFirstUploadItem;
            }
        }

        /// <summary>
        /// Handles count changed of the upload queue and shows an explanation message of no item in the quueue. Sets the filter according the to the first queued upload item.
        /// </summary>
        /// <param name="count">The new upload queue count.</param>
        private void UploadQueueItemCountChanged(int count)
        {
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(UploadQueueItemCountChanged), "{0}", count);

            if (InvokeRequired)
            {
                Invoke(new Action<int>(UploadQueueItemCountChanged), count);
                return;
            }

            // BeginUpdate and EndUpdate group the label's dock, padding and text changes into one
            // repaint.
            lblExplanationText.BeginUpdate();
            // Empty queue: the grid panel is hidden and the label fills the panel with wide
            // padding to show the no-items text.
            if (count == 0)
            {
                BackColor = Color.White; // Need at least a solid color as the background of an ultra lable control is not drawn (https://stackoverflow.com/questions/2053954/ultrawingrid-gridlines-background-problem)
                panGrid.Visible = false;
                lblExplanationText.Dock = DockStyle.Fill;
                lblExplanationText.Padding = new Padding(6, 40, 6, 40);
                lblExplanationText.Text = WLStrings.UploadQueueNoItemExplanation;
            }
            else
            {
                // Non-empty queue: the label goes back to a thin strip at the top above the
                // visible grid panel.
                BackColor = Color.Transparent;
                lblExplanationText.Dock = DockStyle.Top;
                lblExplanationText.Padding = new Padding(6, 5, 6, 5);
                lblExplanationText.Text = WLStrings.UploadQueueExplanation;
                panGrid.Visible = true;

                // The head item is read again on every count change, so when it leaves the queue
                // the next item moves into the top grid.
                var currentUploadItem = UploadQueue.UploadQueue.GetFirstQueuedItemInfoSynchronized();

                // The two filters are complements on DictationId: the top grid shows only the head
                // item's row and the lower grid every other row; the id is quoted inside the
                // filter expression.
                bindingSourceFirst.Filter = $"{UploadQueue.UploadQueue.DictationIdColumn.ColumnName} = '{currentUploadItem.DictationId}'";
                bindingSourceUploadQueue.Filter = $"{UploadQueue.UploadQueue.DictationIdColumn.ColumnName} <> '{currentUploadItem.DictationId}'";
            }
            lblExplanationText.EndUpdate();
        }

        /// <summary>
        /// Occurs if an error occurred during upload of an item within the upload queue.
        /// </summary>
        /// <param name="errorMessage"></param>
        private void ErrorOccuredDuringUpload(string errorMessage)
        {
            // SetConflictInfo does its own InvokeRequired check, so this handler needs none.
            Trace.LogEnter(nameof(UploadQueuePanel), nameof(ErrorOccuredDuringUpload), "{0}", errorMessage);

            // Reflect conflict info within UI, but don't push any message box cause we are offline and no user interaction is acceptable.
            SetConflictInfo(errorMessage);
        }
        #endregion
    }
}
