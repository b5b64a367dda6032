using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The main window of the worklist: a menu whose items call the functionality handlers, and
    /// the upload queue panel of the cloud drive.
    /// </summary>
    public class WLMainForm : Form
    {
        private readonly MenuStrip _menu = new MenuStrip();
        private UploadQueuePanel _uploadQueuePanel;

        /// <summary>The main window.</summary>
        public WLMainForm()
        {
            Trace.LogEnter(nameof(WLMainForm), nameof(WLMainForm));
            Name = "WLMainForm";
            Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
            ClientSize = new System.Drawing.Size(760, 480);
            StartPosition = FormStartPosition.CenterScreen;

            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(Item("Split dictation...", FunctionalityHandlers.SplitDictation));
            file.DropDownItems.Add(Item("Search...", FunctionalityHandlers.showSearchPanel));
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(Item("E&xit", Close));
            var device = new ToolStripMenuItem("&Pocket memo");
            device.DropDownItems.Add(Item("Download now", FunctionalityHandlers.performDPMManualDownload));
            device.DropDownItems.Add(Item("Settings...", FunctionalityHandlers.showDPMAdvSettings));
            device.DropDownItems.Add(Item("Download settings...", FunctionalityHandlers.showDPMAdvSettingsDownloadSettingsPage));
            device.DropDownItems.Add(Item("Configuration wizard...", FunctionalityHandlers.showDPMWizard));
            var help = new ToolStripMenuItem("&Help");
            help.DropDownItems.Add(Item("License information...", FunctionalityHandlers.showLicenseInfo));
            help.DropDownItems.Add(Item("Upload smart key license", () => FunctionalityHandlers.TransferLicense(true, false)));
            help.DropDownItems.Add(Item("Download smart key license", () => FunctionalityHandlers.TransferLicense(false, false)));
            help.DropDownItems.Add(Item("Consent and privacy...", FunctionalityHandlers.ShowUpdateConsentAndPrivacyDialog));
            help.DropDownItems.Add(Item("License agreement...", FunctionalityHandlers.ShowEULA));
            help.DropDownItems.Add(Item("System information...", FunctionalityHandlers.showSystemInfoDialog));
            help.DropDownItems.Add(Item("About...", FunctionalityHandlers.showAboutBox));
            var view = new ToolStripMenuItem("&View");
            var uploadQueue = new ToolStripMenuItem("&Upload queue") { Name = "mnuViewUploadQueue", Checked = true, CheckOnClick = true };
            uploadQueue.CheckedChanged += (s, e) => _uploadQueuePanel.Visible = uploadQueue.Checked;
            view.DropDownItems.Add(uploadQueue);
            // The upload queue can be viewed while the cloud drive's state allows it.
            uploadQueue.Enabled = _uploadQueueViewEnabled = FunctionalityController.IsEnabled(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
            Action<FunctionalityID, bool> follow = (id, enabled) =>
            {
                if (id != FunctionalityID.MNU_VIEW_UPLOAD_QUEUE)
                    return;
                _uploadQueueViewEnabled = enabled;
                if (IsHandleCreated && InvokeRequired)
                    BeginInvoke(new Action(() => uploadQueue.Enabled = enabled));
                else
                    uploadQueue.Enabled = enabled;
            };
            FunctionalityController.Changed += follow;
            Disposed += (s, e) => FunctionalityController.Changed -= follow;
            _menu.Items.AddRange(new ToolStripItem[] { file, view, device, help });

            _uploadQueuePanel = new UploadQueuePanel { Dock = DockStyle.Fill, Name = "uploadQueuePanel" };
            Controls.Add(_uploadQueuePanel);
            Controls.Add(_menu);
            MainMenuStrip = _menu;
        }

        private bool _uploadQueueViewEnabled;

        /// <summary>The upload queue can be viewed (the menu item is enabled).</summary>
        public bool UploadQueueViewEnabled => _uploadQueueViewEnabled;

        /// <summary>The upload queue panel.</summary>
        public UploadQueuePanel UploadQueuePanel => _uploadQueuePanel;

        /// <summary>Shows the queue in the upload queue panel.</summary>
        public void InitializeUploadQueue(DSUploadQueue queue)
        {
            Trace.LogEnter(nameof(WLMainForm), nameof(InitializeUploadQueue));
            _uploadQueuePanel.Initialize(queue);
            WebDriveQueueUploader.I.ProgressCallback = _uploadQueuePanel;
        }

        /// <summary>Redraws the cloud drive folder's image in the folder grid after a state change.</summary>
        public void refreshSELiveFolderGridLabelImage(object folderNode)
        {
            Trace.LogEnter(nameof(WLMainForm), nameof(refreshSELiveFolderGridLabelImage));
            Refresh();
        }

        private ToolStripMenuItem Item(string text, Action handler)
        {
            var item = new ToolStripMenuItem(text);
            item.Click += (s, e) =>
            {
                try
                {
                    handler();
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    FormManager.MsgBoxError(ex.Message);
                }
            };
            return item;
        }
    }
}
