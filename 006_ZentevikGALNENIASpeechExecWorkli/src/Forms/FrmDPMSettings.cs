/*
 * Builds a two-page dialog for a connected recorder. One page shows its model, serial number and
 * firmware. The other edits the download folder and the two download switches, starting from the
 * values the download helper holds. The caller picks which page opens first. Only a click on OK
 * copies the edited values back into the helper, so closing the window any other way leaves the
 * helper unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using DPMDevices;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The advanced settings of the pocket memo: the recorder connected (model, serial number,
    /// firmware) and the download settings (folder, automatic download, delete after download).
    /// </summary>
    public class FrmDPMSettings : Form
    {
        /// <summary>
        /// These are kept as fields so the OK handler can read the edited values back after the
        /// constructor has returned.
        /// </summary>
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabSettings" };
        private readonly TextBox _folder = new TextBox { Name = "txtDownloadFolder", Dock = DockStyle.Top };
        private readonly CheckBox _auto = new CheckBox { Name = "chkAutoDownload", Text = "Download automatically when the recorder is connected", Dock = DockStyle.Top, AutoSize = true };
        private readonly CheckBox _delete = new CheckBox { Name = "chkDeleteAfterDownload", Text = "Delete the recordings from the recorder after the download", Dock = DockStyle.Top, AutoSize = true };

        /// <summary>The settings of the recorder, opened on the page.</summary>
        public FrmDPMSettings(PocketMemo device, DPMAutoDownloadHelper download, DPMAdvancedSettingsPage page)
        {
            Trace.LogEnter(nameof(FrmDPMSettings), nameof(FrmDPMSettings), "{0}", page);
            Name = "FrmDPMSettings";
            Text = "Pocket memo settings";
            ClientSize = new Size(440, 220);

            var general = new TabPage("General") { Name = "pageGeneral" };
            general.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Name = "lblDevice",
                Text = "Model: " + device.Model + "\nSerial number: " + device.Serial + "\nFirmware: " + device.Firmware
            });
            var downloadPage = new TabPage("Download settings") { Name = "pageDownloadSettings" };
            _folder.Text = download.DownloadFolder;
            _auto.Checked = download.AutoDownloadEnabled;
            _delete.Checked = download.DeleteAfterDownload;
            // Controls docked to the top are stacked in reverse order of adding, so the page reads
            // top to bottom as the label, the folder box, the automatic-download box and the
            // delete box.
            downloadPage.Controls.Add(_delete);
            downloadPage.Controls.Add(_auto);
            downloadPage.Controls.Add(_folder);
            downloadPage.Controls.Add(new Label { Text = "Download folder:", Dock = DockStyle.Top });
            _tabs.TabPages.Add(general);
            _tabs.TabPages.Add(downloadPage);
            // Any page value other than DownloadSettings opens the General page.
            _tabs.SelectedTab = page == DPMAdvancedSettingsPage.DownloadSettings ? downloadPage : general;

            var ok = new Button { Name = "btnOk", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The button's DialogResult closes the modal dialog with OK, and this handler writes
            // the three values into the helper on that same click.
            ok.Click += (s, e) =>
            {
                download.DownloadFolder = _folder.Text;
                download.AutoDownloadEnabled = _auto.Checked;
                download.DeleteAfterDownload = _delete.Checked;
            };
            // The tabs are added before the button, so the bottom-docked button is laid out first
            // and the filled tabs take only the space left above it.
            Controls.Add(_tabs);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>The page shown.</summary>
        public string SelectedPageName => _tabs.SelectedTab.Name;
    }
}
