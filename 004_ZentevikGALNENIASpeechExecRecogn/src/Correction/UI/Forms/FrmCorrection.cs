/*
 * Hosts the correction editor in a window that turns view-model events into dialogs, playback
 * steps and outward events, and records how the session ended. The constructor hooks the view
 * model's finish, cancel, toolbar, playback and out-of-range events to handlers here, then calls
 * the view model's Initialize with the control. On finish, CorrectionVM_FormFinish settles the
 * export mode and path, sometimes through dialogs, and takes copies of the editor's RTF and plain
 * text. FormClose then hides the form rather than closing it, so the owner can still read
 * FinishReason, RTF, PlainText, ExportOption and ExportPath. Any other close goes through the view
 * model's PerformCancel, which can stop it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Styling;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

using SpeechExec.Core.UI.Help;
using SpeechExec.Core.UI.WinForms.Forms;
using SpeechExec.Core.UI.WinForms.Styling;

using SpExec.Core.UI.Resources;

using SpExec.Recorder.Types.Audio;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms
{
    public partial class FrmCorrection : FrmSpecialRestorable
    {
        #region --- Members ---
        /// <summary>
        /// Set from the view model's finish event and switched to Cancel when the finish dialog is
        /// cancelled, so the owner sees the final outcome.
        /// </summary>
        private FormFinishReason _finishReason;
        /// <summary>
        /// Default makes the finish step ask through the finish dialog, whose choice then replaces
        /// this value; SaveAsRTF and SaveAsDOC build a target file path; answering No in the
        /// overwrite dialog turns it into SaveAsDoNotExport.
        /// </summary>
        private SRFinishExportMode _exportOption;
        /// <summary>
        /// With a save mode preset, this holds the directory the file name is combined with; the
        /// finish step then replaces it with the full target file path, either the combined path or
        /// the file picked in the save dialog.
        /// </summary>
        private string _exportPath;
        /// <summary>
        /// Assigned only on the Finish path, after any export dialogs; otherwise it keeps its
        /// earlier value, which is null on a new form.
        /// </summary>
        private string _RTFText;
        private string _plainText;
        /// <summary>
        /// Also raised after the finish dialog is cancelled, so support comes back while editing
        /// continues.
        /// </summary>
        public event EventHandler EnableSpeechMikeSupport;
        public event EventHandler DisableSpeechMikeSupport;
        /// <summary>
        /// Forwarded from the view model's PreviewCancel unless the session is read-only, letting
        /// the owner set Cancel on the same arguments.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler PreviewCancelDialog;
        /// <summary>
        /// Only set from the finish dialog's do-not-show-again choice.
        /// </summary>
        private bool _doNotShowExportOptionAgain = false;
        /// <summary>
        /// Non-null only while the out-of-range dialog is open modally, so the handled event can
        /// close it and a repeat out-of-range event does not open a second one.
        /// </summary>
        private FrmSpeechMikeOutOfRange _frmSpMikeOutOfRange = null;
        #endregion
        #region --- Properties ---

        /// <summary>
        /// Write-only; the value goes straight to the control.
        /// </summary>
        public bool UseRibbon
        {
            set
            {
                _correctionControl.UseRibbon = value;
            }
        }

        /// <summary>
        /// FormClose stores the absolute cursor position here before hiding, so the owner can read
        /// where the user stopped.
        /// </summary>
        public int CorrectionPosition
        {
            get
            {
                return this.CorrectionControl.CorrectionPosition;
            }
            set
            {
                this.CorrectionControl.CorrectionPosition = value;
            }
        }

        public CorrectionControl CorrectionControl
        {
            get
            {
                return _correctionControl;
            }
        }

        public CorrectionViewModel CorrectionViewModel
        {
            get
            {
                return _correctionViewModel;
            }
        }

        public FormFinishReason FinishReason
        {
            get { return _finishReason; }
            private set
            {
                _finishReason = value;
            }
        }

        /// <summary>
        /// Kept on the view model; when true, CorrectionVM_PreviewCancel does not raise
        /// PreviewCancelDialog.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _correctionViewModel.IsReadOnly; }
            set { _correctionViewModel.IsReadOnly = value; }
        }

        public string RTF
        {
            get { return this._RTFText; }
        }

        public string PlainText
        {
            get { return this._plainText; }
        }

        public SRFinishExportMode ExportOption
        {
            get { return _exportOption; }
            set { _exportOption = value; }
        }

        public bool DoNotShowExportOptionAgain
        {
            get { return _doNotShowExportOptionAgain; }
        }

        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }

        #endregion
        #region --- Constructors/Destructors ---

        public FrmCorrection() :
            this(true)
        {
            Trace.LogEnter("FrmCorrection", "FrmCorrection");
        }

        /// <summary>
        /// With attachEvent false, no view-model events are hooked and neither Initialize nor help
        /// is set up, so only the layout and the refresh on maximize remain.
        /// </summary>
        public FrmCorrection(bool attachEvent)
        {
            Trace.LogEnter("FrmCorrection", "FrmCorrection", "{0}", attachEvent);

            InitializeComponent();

            // Runs after InitializeComponent, so its style names and larger minimum size replace
            // the designer values.
            customControlInitialize();

            if (attachEvent)
            {
                _correctionViewModel.FormFinish += new FormFinished(CorrectionVM_FormFinish);
                _correctionViewModel.PreviewCancel += new CancelEventHandler(CorrectionVM_PreviewCancel);
                _correctionViewModel.CorrectionRTFToolClicked += new RTFToolClicked(CorrectionVM_RTFToolClicked);

                _correctionViewModel.PlaybackPrepareRequest += new TemplatedVoidDelegate<AudioState>(CorrectionVM_PlaybackPrepareRequest);

                _correctionViewModel.SMAOutOfRange += new EventHandler(_correctionViewModel_SMAOutOfRange);
                _correctionViewModel.SMAOutOfRangeHandled += new EventHandler(_correctionViewModel_SMAOutOfRangeHandled);

                // Called after the handlers above are attached, so any of those events raised
                // during initialization already reach this form.
                CorrectionViewModel.Initialize(this.CorrectionControl);
                this.HelpWrapperObject = new HelpWrapper(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage(),
                    "SpeechExecRecognizer.chm");
                this.HelpID = 2;

                _correctionViewModel.EnableSpeechMikeSupport += (sender, args) => OnEnableSpeechMikeSupport();
                _correctionViewModel.DisableSpeechMikeSupport += (sender, args) => OnDisableSpeechMikeSupport();
            }

            // Only a change into the maximized state refreshes the control; other resizes rely on
            // the anchored layout.
            SizeChanged += (s, e) =>
                {
                    if( WindowState == FormWindowState.Maximized)
                    {
                        _correctionControl.RefreshTernControl();
                    }
                };
        }

        #endregion

        #region General Methods

        private void customControlInitialize()
        {
            Trace.LogEnter("FrmCorrection", "customControlInitialize");
            // initialize the style manager's properties for the Element               
            this._statusBar.StyleLibraryName = StyleConstants.NEWSTYLESET;
            this._statusBar.StyleSetName = RecognitionUIStyleConstants.CORRED_ULTRASTATUSBAR;
            // Raises the designer's minimum of 695 by 400 to 785 by 510.
            this.MinimumSize = new Size(785, 510);
        }

        /// <summary>
        /// Closing the modal out-of-range form makes its ShowDialog in the out-of-range handler
        /// return, which then clears the field and disposes the form; errors are swallowed.
        /// </summary>
        private void _correctionViewModel_SMAOutOfRangeHandled(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmCorrection", "_correctionViewModel_SMAOutOfRangeHandled");
            try
            {
                if (_frmSpMikeOutOfRange != null)
                {
                    _frmSpMikeOutOfRange.Close();
                    _frmSpMikeOutOfRange = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks in ShowDialog until the dialog closes, by the user or by the handled event; the
        /// null check ignores out-of-range events that arrive while it is open.
        /// </summary>
        private void _correctionViewModel_SMAOutOfRange(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmCorrection", "_correctionViewModel_SMAOutOfRange");
            try
            {
                if (_frmSpMikeOutOfRange == null)
                {
                    using (FrmSpeechMikeOutOfRange frmOutOfRange = new FrmSpeechMikeOutOfRange())
                    {
                        _frmSpMikeOutOfRange = frmOutOfRange;
                        frmOutOfRange.TopMost = true;
                        frmOutOfRange.ShowDialog(this);
                        // Cleared before disposal, so a handled event arriving later finds nothing
                        // to close.
                        _frmSpMikeOutOfRange = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves to the UI thread, then runs the requested transport action while a modal progress
        /// window is shown, so the user cannot use the editor meanwhile.
        /// </summary>
        private void CorrectionVM_PlaybackPrepareRequest(AudioState state)
        {
            Trace.LogEnter("FrmCorrection", "CorrectionVM_PlaybackPrepareRequest", "{0}", state);
            if (this.InvokeRequired)
            {
                Invoke(new TemplatedVoidDelegate<AudioState>(CorrectionVM_PlaybackPrepareRequest), state);
                return;
            }

            _correctionControl.SetStatusbarText(SRUIStrings.CORRECTION_PROCESS_DOCUMENT);

            FrmInitSREngine frmProgress = new FrmInitSREngine();

            frmProgress.Text = SRUIStrings.CORRECTION_PROCESS_DOCUMENT;
            frmProgress.LabelText = SRUIStrings.CORRECTION_PROCESS_DOCUMENT;

            // The action starts from the progress window's SecondPaint event, after the window is
            // shown; DoEvents lets pending messages run before a possibly long call.
            frmProgress.SecondPaint += (sender, e) =>
                {
                    try
                    {
                        System.Windows.Forms.Application.DoEvents();
                        switch (state)
                        {
                            case AudioState.Playing:
                                _correctionViewModel.Play();
                                break;
                            case AudioState.Rewinding:
                                _correctionViewModel.FastRewind();
                                break;
                            case AudioState.FastForwarding:
                                _correctionViewModel.FastForward();
                                break;
                            // Paused still shows and closes the progress window without starting
                            // anything.
                            case AudioState.Paused:
                        // Do nothing
                                break;
                        }
                    }
                    catch
                    {
                        // Any failure shows an error box; the progress window is closed in either
                        // case because Close comes after the catch.
                        MessageBox.Show(SRUIStrings.ERROR_PROCESS_DOCUMENT, SRUIStrings.CORRECTION_PROCESS_DOCUMENT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    frmProgress.Close();
                };

            // Returns once the paint handler closes the window; explicit disposal is needed
            // because a form shown with ShowDialog is not disposed when it closes.
            frmProgress.ShowDialog(this);
            frmProgress.Dispose();
        }
        #endregion

        #region --- Changed Events ---

        /// <summary>
        /// Lets the owner toggle support through the same path the view model uses.
        /// </summary>
        internal void EnableSMSupport()
        {
            Trace.LogEnter("FrmCorrection", "EnableSMSupport");
            OnEnableSpeechMikeSupport();
        }
        internal void DisableSMSupport()
        {
            Trace.LogEnter("FrmCorrection", "DisableSMSupport");
            OnDisableSpeechMikeSupport();
        }

        /// <summary>
        /// Listeners are told first and the action timer starts after; disabling goes the other
        /// way, stopping the timer before listeners are told.
        /// </summary>
        private void OnEnableSpeechMikeSupport()
        {
            Trace.LogEnter("FrmCorrection", "OnEnableSpeechMikeSupport");

            if (EnableSpeechMikeSupport != null)
            {
                EnableSpeechMikeSupport(this, null);
            }
            // The play manager instance may be absent and is only touched when present.
            if (PlayManager.I != null)
            {
                PlayManager.I.InitializeActionTimer();
            }
        }

        private void OnDisableSpeechMikeSupport()
        {
            Trace.LogEnter("FrmCorrection", "OnDisableSpeechMikeSupport");
            if (PlayManager.I != null)
            {
                PlayManager.I.DeinitializeActionTimer();
            }
            if (DisableSpeechMikeSupport != null)
            {
                DisableSpeechMikeSupport(this, null);
            }
        }

        public void CorrectionVM_RTFToolClicked(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("FrmCorrection", "CorrectionVM_RTFToolClicked", "{0}", value);
            _correctionControl.CorrectionVM_RTFToolClicked(item, value);
        }


        /// <summary>
        /// Reasons other than Finish skip the export steps and the text copies and go straight to
        /// FormClose.
        /// </summary>
        private void CorrectionVM_FormFinish(FormFinishReason reason)
        {
            Trace.LogEnter("FrmCorrection", "CorrectionVM_FormFinish");
            FinishReason = reason;
            if (FinishReason == FormFinishReason.Finish)
            {
                // Default asks through the finish dialog, with its path seeded from the document
                // path; cancelling turns the reason into Cancel, re-enables SpeechMike support and
                // returns without hiding, so editing goes on.
                if (_exportOption == SRFinishExportMode.Default)
                {
                    var viewmodel = new CorrectionFinishDialogViewModel();
                    using (FrmCorrectionDictFinish dialog = new FrmCorrectionDictFinish(viewmodel))
                    {
                        viewmodel.ExportPath = _correctionControl.DocumentFilePath;
                        dialog.ShowInTaskbar = false;
                        if (DialogResult.Cancel == dialog.ShowDialog(this))
                        {
                            _finishReason = FormFinishReason.Cancel;
                            OnEnableSpeechMikeSupport();
                            return;
                        }
                        else
                        {
                            // Accepted choices replace the mode, the do-not-show flag and the
                            // path.
                            _exportOption = viewmodel.SelectedExportOption.ID;
                            _doNotShowExportOptionAgain = viewmodel.DoNotShowAgain;
                            _exportPath = viewmodel.ExportPath;
                        }
                    }
                }
                else if (_exportOption == SRFinishExportMode.SaveAsRTF ||
                         _exportOption == SRFinishExportMode.SaveAsDOC)
                {
                    // Both calls together drop up to two extensions and add the new one: document
                    // D:\work\memo.rtf gives memo.doc for SaveAsDOC, and memo.dss.rtf also gives
                    // memo.doc; with export path E:\out the target becomes E:\out\memo.doc.
                    string fileLocation = Path.ChangeExtension(
                        Path.ChangeExtension(
                        _correctionControl.DocumentFilePath, null),
                        (_exportOption == SRFinishExportMode.SaveAsDOC ? ".doc" : ".rtf"));

                    var exportFilePath = Path.Combine(_exportPath, Path.GetFileName(fileLocation));
                    // An existing target brings up a three-button task dialog that cannot be
                    // dismissed without a choice, with overwrite preselected.
                    if (DirectoryHelper.CommonFastFileExists(exportFilePath))
                    {
                        bool exportPathChanged = false;
                        using (FrmTaskDialog taskDlg = new FrmTaskDialog())
                        {
                            taskDlg.Title = _exportOption == SRFinishExportMode.SaveAsDOC ? SRUIStrings.TEXT_SAVE_AS_A_DOC_FILE : SRUIStrings.TEXT_SAVE_AS_AN_RTF_FILE;
                            taskDlg.Message = string.Format(SRUIStrings.MESSAGE_EXPORT_FILE_ALREADY_EXISTS, exportFilePath);
                            taskDlg.Icon = SystemIcons.Question;
                            taskDlg.SetButtonOptions(0, SRUIStrings.TEXT_OVERWRITE_FILE, SRUIStrings.TEXT_OVERWRITE_FILE_DESCRIPTION, FluentUISegoeMDL2TaskDialogIcon.FileOverwrite);
                            // Opens a save dialog in the export directory; on OK it stores the
                            // chosen full file path, marks the change and closes the task dialog
                            // with Yes; if dismissed, the task dialog stays open.
                            taskDlg.SetButtonOptions(1, SRUIStrings.TEXT_CHANGE_EXPORT_PATH, SRUIStrings.TEXT_CHANGE_EXPORT_PATH_DESCRIPTION,
                                (d) =>
                                {
                                    SaveFileDialog dlg = new SaveFileDialog();
                                    dlg.Filter = (_exportOption == SRFinishExportMode.SaveAsDOC ? "*.doc|*.doc" : "*.rtf|*.rtf");
                                    dlg.OverwritePrompt = true;
                                    dlg.InitialDirectory = _exportPath;
                                    dlg.FileName = Path.GetFileName(exportFilePath); ;
                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        _exportPath = dlg.FileName;
                                        exportPathChanged = true;
                                        d.DialogResult = DialogResult.Yes;
                                        d.Close();
                                    }
                                    dlg.Dispose();
                                });
                            taskDlg.SetButtonOptions(2, SRUIStrings.TEXT_DO_NOT_EXPORT, SRUIStrings.TEXT_DO_NOT_EXPORT_DESCRIPTION, FluentUISegoeMDL2TaskDialogIcon.Cancel);

                            taskDlg.SelectButton(0);
                            taskDlg.IsCancelable = false;

                            var dlgRes = taskDlg.ShowDialog(this);
                            // Yes keeps the combined path unless the save dialog already gave one;
                            // No switches the mode to SaveAsDoNotExport; other results leave mode
                            // and path as they were.
                            switch (dlgRes)
                            {
                                case DialogResult.Yes:
                                    if (!exportPathChanged)
                                    {
                                        _exportPath = exportFilePath;
                                    }
                                    break;
                                case DialogResult.No:
                                    _exportOption = SRFinishExportMode.SaveAsDoNotExport;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // No file there yet, so the combined path is used directly.
                        _exportPath = exportFilePath;
                    }
                }
                // Copies are taken only on Finish, after all export questions, and before the form
                // hides.
                this._RTFText = this._correctionControl.RTFText;
                this._plainText = this._correctionControl.Text;
            }
            // Reached for Finish and every other reason, except a cancelled finish dialog.
            FormClose();
        }

        /// <summary>
        /// Only file names go into the title: C:\a\rec.dss and C:\a\rec.rtf pass rec.dss and
        /// rec.rtf to the format string.
        /// </summary>
        public void SetFormTitle(string audioFilePath, string documentFilePath)
        {
            Trace.LogEnter("FrmCorrection", "SetFormTitle", "{0}, {1}", audioFilePath,documentFilePath);
            string audioFile = Path.GetFileName(audioFilePath);
            string documentFile = Path.GetFileName(documentFilePath);
            this.Text = String.Format(SRUIStrings.TEXT_SPEECHEXEC_CORRECTION_FILENAMES, audioFile, documentFile);
        }

        /// <summary>
        /// PerformCancel's result decides whether the close is stopped; the view model is closed
        /// only when the close goes on, and errors from that are swallowed.
        /// </summary>
        private void FrmCorrection_FormClosing(object sender, FormClosingEventArgs e)
        {
            Trace.LogEnter("FrmCorrection", "FrmCorrection_FormClosing");
            bool chCancel = _correctionViewModel.PerformCancel();
            e.Cancel = chCancel;
            try
            {
                if (!chCancel)
                {
                    _correctionViewModel.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Answering WM_QUERYENDSESSION with 1 lets the session end and 0 refuses it; on consent
        /// Dragon is stopped and the form closed.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case Win32Protocol.WM_QUERYENDSESSION:
                    Trace.LogDebug("FrmRecognition.WndProc({0})", m.Msg);
                    if (CanProceedShutdown())
                    {
                        m.Result = new IntPtr(1);
                        DragonWrapper.KillDragon(0, false);
                        this.Close();
                    }
                    else
                    {
                        m.Result = IntPtr.Zero;
                    }
                    return;
                // A double-click on the caption would toggle maximize; swallowing it keeps a
                // maximized, non-sizable window maximized.
                case Win32Protocol.WM_NCLBUTTONDBLCLK:
                    //In case the form is not sizable, and maximized, we have to ignore double click.
                    if (!_sizeable && this.WindowState == FormWindowState.Maximized)
                    {
                        return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        #region --- Form Operations ---
        /// <summary>
        /// Returns true only when the user confirms with OK, after shutting down the view model;
        /// Cancel returns false.
        /// </summary>
        private bool CanProceedShutdown()
        {
            Trace.LogEnter("FrmCorrection", "CanProceedShutdown");
            bool result = false;
            if (!result)
            {
                if (MessageBox.Show(Strings.MESSAGE_CONFIRM_SYSTEM_SHUTDOWN,
                    Strings.MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    CorrectionViewModel.Shutdown();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Moves to the UI thread, detaches the closing handler so a later close skips
        /// PerformCancel, saves the cursor position and hides instead of closing, so the results
        /// stay readable.
        /// </summary>
        private void FormClose()
        {
            Trace.LogEnter("FrmCorrection", "FormClose");
            if (this.InvokeRequired)
            {
                Invoke(new VoidDelegate(FormClose));
                return;
            }
            try
            {
                this.FormClosing -= this.FrmCorrection_FormClosing;
            }
            catch
            {
            }
            CorrectionControl.CorrectionPosition = CorrectionControl.GetAbsoluteCursorPosition();
            Hide();
        }

        /// <summary>
        /// Read-only sessions never raise PreviewCancelDialog, so Cancel keeps whatever the view
        /// model set.
        /// </summary>
        private void CorrectionVM_PreviewCancel(object sender, CancelEventArgs e)
        {
            Trace.LogEnter("FrmCorrection", "CorrectionVM_PreviewCancel");
            if (IsReadOnly)
                return;
            if (PreviewCancelDialog != null)
            {
                PreviewCancelDialog(this, e);
            }
        }

        /// <summary>
        /// Focus goes into the editor only once the window is visible.
        /// </summary>
        private void FrmCorrection_Shown(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmCorrection", "FrmCorrection_Shown");
            CorrectionControl.SetFocus();
        }

        public string GetStatusbarText()
        {
            Trace.LogEnter("FrmCorrection", "GetStatusbarText");
            return _statusBar.Text;
        }

        /// <summary>
        /// Marshals to the UI thread because callers may be on other threads.
        /// </summary>
        public void SetStatusbarText(string text)
        {
            Trace.LogEnter("FrmCorrection", "SetStatusbarText", "{0}", text);
            if (this.InvokeRequired)
            {
                Invoke(new TemplatedVoidDelegate<string>(SetStatusbarText), text);
                return;
            }
            _statusBar.Text = text;
        }

        public override void SetSizable(bool sizeable)
        {
            Trace.LogEnter("FrmCorrection", "SetSizable", "{0}", sizeable);
            // The size grip is shown only when the form is sizable; the base class applies the
            // rest.
            this._statusBar.SizeGripVisible = sizeable ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
            base.SetSizable(sizeable);
        }
        #endregion

    }
}
