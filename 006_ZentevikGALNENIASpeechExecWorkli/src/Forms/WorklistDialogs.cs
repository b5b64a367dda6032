using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// One line of the system information: an item and its result.
    /// </summary>
    public class LogItem
    {
        /// <summary>The item tested (e.g. a delivery plug-in).</summary>
        public string ItemName { get; set; }

        /// <summary>The result.</summary>
        public string Result { get; set; }
    }

    /// <summary>
    /// The system information: one line per log item.
    /// </summary>
    public class FrmSummary : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, Name = "lstItems" };

        /// <summary>An empty summary.</summary>
        public FrmSummary()
        {
            Name = "FrmSummary";
            ClientSize = new Size(420, 260);
            Controls.Add(_list);
        }

        /// <summary>Adds a line.</summary>
        public void AddLogItem(LogItem item)
        {
            _list.Items.Add(item.ItemName + ": " + item.Result);
        }
    }

    /// <summary>
    /// The about box: product name and picture, and the texts of the connected devices and the site
    /// licence.
    /// </summary>
    public class FrmAboutBoxBase : Form
    {
        private readonly Label _lblInfo = new Label { Dock = DockStyle.Fill, Name = "lblInfo" };
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Left, Width = 64, Name = "picture" };
        private string _siteLicenseInfo = string.Empty;

        /// <summary>An about box.</summary>
        public FrmAboutBoxBase()
        {
            Name = "FrmAboutBoxBase";
            ClientSize = new Size(420, 200);
            Controls.Add(_lblInfo);
            Controls.Add(_picture);
            Shown += (s, e) => _lblInfo.Text = string.Join("\n", GALNENIAProdName, DPMInfo, SpeechMikeInfo, SpeechAirInfo, _siteLicenseInfo).Trim('\n');
        }

        /// <summary>The product name.</summary>
        public string GALNENIAProdName { get; set; }

        /// <summary>The pocket memo text.</summary>
        public string DPMInfo { get; set; }

        /// <summary>The SpeechMike text.</summary>
        public string SpeechMikeInfo { get; set; }

        /// <summary>The SpeechAir text.</summary>
        public string SpeechAirInfo { get; set; }

        /// <summary>The picture.</summary>
        public Image Picture { get => _picture.Image; set => _picture.Image = value; }

        /// <summary>The site licence and its offline days.</summary>
        public void SetSiteLicenseInfo(string siteLicenseInfo, string remainingOfflineDays)
        {
            _siteLicenseInfo = (siteLicenseInfo + " " + remainingOfflineDays).Trim();
        }
    }

    /// <summary>
    /// The wizard that splits one dictation into two: the user picks the position (seconds into
    /// the recording); the two parts are written beside the dictation as name_1 and name_2.
    /// </summary>
    public class FrmDictSplitWiz : Form
    {
        private readonly NumericUpDown _position = new NumericUpDown { Name = "numSplitPosition", Dock = DockStyle.Top };
        private readonly long _lengthMs;

        /// <summary>The wizard for the dictation file.</summary>
        public FrmDictSplitWiz(string dictationFilePath)
        {
            Name = "FrmDictSplitWiz";
            DictationFilePath = dictationFilePath;
            Text = System.IO.Path.GetFileName(dictationFilePath);
            ClientSize = new Size(420, 120);
            _lengthMs = DssAudio.DssFile.Open(dictationFilePath).LengthMs;
            _position.Minimum = 1;
            _position.Maximum = System.Math.Max(1, _lengthMs / 1000 - 1);
            _position.Value = System.Math.Max(1, _lengthMs / 2000);
            var ok = new Button { Name = "btnSplit", Text = "Split", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => { Split(); DialogResult = DialogResult.OK; };
            Controls.Add(_position);
            Controls.Add(new Label { Text = "Split position (seconds):", Dock = DockStyle.Top });
            Controls.Add(ok);
        }

        /// <summary>The dictation to split.</summary>
        public string DictationFilePath { get; private set; }

        /// <summary>The split position in seconds.</summary>
        public decimal SplitPositionSeconds { get => _position.Value; set => _position.Value = value; }

        /// <summary>The two parts written (null before the split).</summary>
        public string[] SplitFilePaths { get; private set; }

        /// <summary>Splits the dictation at the chosen position.</summary>
        public void Split()
        {
            Trace.LogEnter(nameof(FrmDictSplitWiz), nameof(Split), "{0}", SplitPositionSeconds);
            string folder = System.IO.Path.GetDirectoryName(DictationFilePath);
            string name = System.IO.Path.GetFileNameWithoutExtension(DictationFilePath);
            string extension = System.IO.Path.GetExtension(DictationFilePath);
            var parts = new[] { System.IO.Path.Combine(folder, name + "_1" + extension), System.IO.Path.Combine(folder, name + "_2" + extension) };
            DssAudio.DssFile.Open(DictationFilePath).Split((long)(SplitPositionSeconds * 1000), parts[0], parts[1]);
            SplitFilePaths = parts;
        }
    }
}
