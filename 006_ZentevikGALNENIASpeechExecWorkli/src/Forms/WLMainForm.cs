/*
 * Builds the worklist's main window in code: a menu whose items run the functionality handlers, a
 * tree of the cloud drive's local folders beside the dictation grid, and the upload queue panel at
 * the bottom. Every menu click runs its handler and then reloads the folder tree and the shown
 * folder's dictations; any exception is shown as an error message instead. Selecting a tree node
 * hands its folder path to the shared file list controller, which works with the grid the window
 * registered with it. The upload-queue menu item follows the enabled state the functionality
 * controller reports, and the window stops listening when it is disposed.
 */
using System;
using System.Windows.Forms;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.UI;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The main window of the worklist: a menu whose items call the functionality handlers, the
    /// cloud drive's folders beside the list of the selected folder's dictations, and the upload
    /// queue panel of the cloud drive.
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

            var file = new ToolStripMenuItem(WLStrings.MENU_FILE);
            file.DropDownItems.Add(Item(WLStrings.MENU_FILE_SPLIT, FunctionalityHandlers.SplitDictation));
            file.DropDownItems.Add(Item(WLStrings.MENU_FILE_SEARCH, FunctionalityHandlers.showSearchPanel));
            file.DropDownItems.Add(new ToolStripSeparator());
            // Close goes through Item like the other commands, so the refresh that follows it may
            // meet a window that is already disposed; RefreshLists checks for that.
            file.DropDownItems.Add(Item(WLStrings.MENU_FILE_EXIT, Close));
            var webDrive = new ToolStripMenuItem(WLStrings.MENU_WEBDRIVE);
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_REFRESH, FunctionalityHandlers.RefreshWebDriveFolder));
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_RENAME, FunctionalityHandlers.RenameWebDriveDictation));
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_BACKUP, FunctionalityHandlers.BackupWebDriveFolder));
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_ATTACH, FunctionalityHandlers.AttachDocument));
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_DETACH, FunctionalityHandlers.DetachDocument));
            webDrive.DropDownItems.Add(Item(WLStrings.MENU_WEBDRIVE_RECORD, FunctionalityHandlers.OpenInRecorder));
            var device = new ToolStripMenuItem(WLStrings.MENU_POCKET_MEMO);
            device.DropDownItems.Add(Item(WLStrings.MENU_POCKET_MEMO_DOWNLOAD, FunctionalityHandlers.performDPMManualDownload));
            device.DropDownItems.Add(Item(WLStrings.MENU_POCKET_MEMO_SETTINGS, FunctionalityHandlers.showDPMAdvSettings));
            device.DropDownItems.Add(Item(WLStrings.MENU_POCKET_MEMO_DOWNLOAD_SETTINGS, FunctionalityHandlers.showDPMAdvSettingsDownloadSettingsPage));
            device.DropDownItems.Add(Item(WLStrings.MENU_POCKET_MEMO_WIZARD, FunctionalityHandlers.showDPMWizard));
            var help = new ToolStripMenuItem(WLStrings.MENU_HELP);
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_LICENSE_INFO, FunctionalityHandlers.showLicenseInfo));
            // Both smart-key items use the same handler, and only its first argument differs: true
            // for upload, false for download.
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_UPLOAD_SMART_KEY, () => FunctionalityHandlers.TransferLicense(true, false)));
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_DOWNLOAD_SMART_KEY, () => FunctionalityHandlers.TransferLicense(false, false)));
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_CONSENT, FunctionalityHandlers.ShowUpdateConsentAndPrivacyDialog));
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_EULA, FunctionalityHandlers.ShowEULA));
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_SYSTEM_INFO, FunctionalityHandlers.showSystemInfoDialog));
            help.DropDownItems.Add(Item(WLStrings.MENU_HELP_ABOUT, FunctionalityHandlers.showAboutBox));
            var view = new ToolStripMenuItem(WLStrings.MENU_VIEW);
            // The handler reads the panel field when the item is clicked, so it works even though
            // the panel is created further down. The item starts checked because the panel starts
            // visible.
            var uploadQueue = new ToolStripMenuItem(WLStrings.MENU_VIEW_UPLOAD_QUEUE) { Name = "mnuViewUploadQueue", Checked = true, CheckOnClick = true };
            uploadQueue.CheckedChanged += (s, e) => _uploadQueuePanel.Visible = uploadQueue.Checked;
            view.DropDownItems.Add(uploadQueue);
            // The upload queue can be viewed while the cloud drive's state allows it.
            uploadQueue.Enabled = _uploadQueueViewEnabled = FunctionalityController.IsEnabled(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
            // This handler is called for every functionality change, but only the upload-queue
            // entry is acted on. The flag is stored at once on the calling thread. The menu item
            // is changed through BeginInvoke when the call comes from another thread after the
            // window handle exists, and directly otherwise.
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
            // The event belongs to the controller type, not to this window, so without this
            // removal it would keep the disposed window reachable and keep calling into it.
            Disposed += (s, e) => FunctionalityController.Changed -= follow;
            _menu.Items.AddRange(new ToolStripItem[] { file, view, webDrive, device, help });

            // The cloud drive's folders beside the list of the selected folder's dictations.
            var lists = new SplitContainer { Dock = DockStyle.Fill, Name = "splitLists", FixedPanel = FixedPanel.Panel1 };
            // Turning HideSelection off keeps the selected folder highlighted when focus moves to
            // the grid.
            _folderTree = new TreeView { Dock = DockStyle.Fill, Name = "folderTree", HideSelection = false };
            // Each node's Tag holds the folder's local path, set in LoadFolders. Selecting a node,
            // including selection by code there, makes the controller show that folder.
            _folderTree.AfterSelect += (s, e) =>
            {
                FolderTreeController.SelectedTree.SelectedFolderNode = e.Node;
                FileListController.Instance.ShowFolder((string)e.Node.Tag);
            };
            var grid = new WorklistGrid { Dock = DockStyle.Fill, Name = "grdDictations" };
            grid.AfterSelectChange += (s, e) => FileListController.Instance.UpdateSelection();
            // The grid and the active controller are set up before LoadFolders runs at the end of
            // the constructor, since reselecting a node there already asks the controller to show
            // a folder.
            FileListController.Instance.Grid = grid;
            MainGridController.ActiveController = FileListController.Instance;
            lists.Panel1.Controls.Add(_folderTree);
            lists.Panel2.Controls.Add(grid);

            // Docked controls are laid out in reverse order of adding: the menu takes the top, the
            // queue panel the bottom, and the split lists, added first, fill what is left.
            _uploadQueuePanel = new UploadQueuePanel { Dock = DockStyle.Bottom, Height = 160, Name = "uploadQueuePanel" };
            Controls.Add(lists);
            Controls.Add(_uploadQueuePanel);
            Controls.Add(_menu);
            // FixedPanel keeps the tree's 200-pixel width when the window is resized, so only the
            // grid grows or shrinks.
            lists.SplitterDistance = 200;
            MainMenuStrip = _menu;
            LoadFolders();
        }

        private readonly TreeView _folderTree;

        /// <summary>
        /// Lists the cloud drive's folders as its settings give them (by folder type, with their
        /// local paths); the folder selected before stays selected.
        /// </summary>
        private void LoadFolders()
        {
            // Without a registered settings controller, or with no settings loaded, the tree is
            // left as it was rather than cleared.
            var settings = ObjectFactory.ContainsInstance<WebDriveSettingsController>() ? ObjectFactory.GetInstance<WebDriveSettingsController>() : null;
            if (settings?.Settings == null)
                return;
            // The folder to reselect is the one the file list shows, not the tree's old selection.
            string selected = FileListController.Instance.FolderPath;
            _folderTree.Nodes.Clear();
            // Folders are listed type by type in the enum's order. Each entry's key becomes the
            // node text and its value the local path.
            foreach (WebDriveFolderTypes type in Enum.GetValues(typeof(WebDriveFolderTypes)))
            {
                foreach (var folder in settings.GetSELiveFoldersForType(type))
                {
                    TreeNode node = _folderTree.Nodes.Add(folder.Key);
                    node.Tag = folder.Value;
                    // Paths are compared with ordinal, case-sensitive string equality, and if
                    // several folders share the path, the last one stays selected. Setting
                    // SelectedNode raises AfterSelect, which shows that folder again.
                    if (folder.Value == selected)
                        _folderTree.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Lists the folders of the files the menu's commands work on again, and the dictations of
        /// the selected one.
        /// </summary>
        public void RefreshLists()
        {
            // A menu handler such as Close can dispose the window before this refresh runs.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // A caller on another thread queues the call on the window's thread and returns at
                // once, without waiting for the refresh.
                BeginInvoke(new Action(RefreshLists));
                return;
            }
            // When the shown folder is no longer listed, no node is selected, and the check below
            // still refreshes the list by its path.
            LoadFolders();
            // A folder still listed was shown again when it was selected.
            if (_folderTree.SelectedNode == null && FileListController.Instance.FolderPath != null)
                FileListController.Instance.ShowFolder(FileListController.Instance.FolderPath);
        }

        /// <summary>
        /// This field is written by the constructor and by the change handler, which may run on
        /// another thread.
        /// </summary>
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
            // From here on the uploader reports progress to this panel, replacing any callback set
            // before.
            WebDriveQueueUploader.I.ProgressCallback = _uploadQueuePanel;
        }

        /// <summary>Shows the cloud drive's folders again after a change of its settings.</summary>
        public void refreshSELiveFolderGridLabelImage(object folderNode)
        {
            Trace.LogEnter(nameof(WLMainForm), nameof(refreshSELiveFolderGridLabelImage));
            // Every folder is reloaded through RefreshLists, which also moves the call onto the
            // window's thread.
            RefreshLists();
        }

        /// <summary>
        /// Wraps a menu handler so the lists are refreshed after it succeeds. If the handler
        /// throws, the refresh is skipped. Any exception from the handler or the refresh is shown
        /// as an error message instead of leaving the click event.
        /// </summary>
        private ToolStripMenuItem Item(string text, Action handler)
        {
            var item = new ToolStripMenuItem(text);
            item.Click += (s, e) =>
            {
                try
                {
                    handler();
                    RefreshLists();
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorMessage(ex);
                }
            };
            return item;
        }
    }
}
