using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Shows errors to the user.
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>Logs the error and shows its (localized) text.</summary>
        public static void ShowErrorMessage(Exception ex)
        {
            Trace.LogError(ex);
            var localized = ex as SpeechExecLocalizedException;
            FormManager.MsgBoxError(localized != null && !string.IsNullOrEmpty(localized.LocalizedMessage) ? localized.LocalizedMessage : ex.Message);
        }
    }

    /// <summary>
    /// The search panel of the dictation list.
    /// </summary>
    public static class DictSearchHelper
    {
        /// <summary>The open search panel (null when none is open).</summary>
        public static Form SearchPanel { get; private set; }

        /// <summary>Makes the search panel: Find selects the rows of the dictation list whose texts contain the text typed.</summary>
        public static void InitializeSearchPanel()
        {
            Trace.LogEnter(nameof(DictSearchHelper), nameof(InitializeSearchPanel));
            var panel = new Form { Name = "FrmSearch", Text = WLStrings.TEXT_SEARCH, ClientSize = new System.Drawing.Size(300, 60) };
            var text = new TextBox { Name = "txtSearch", Dock = DockStyle.Top };
            var find = new Button { Name = "btnFind", Text = WLStrings.TEXT_FIND, Bounds = new System.Drawing.Rectangle(217, 30, 75, 24) };
            find.Click += (s, e) => SelectRowsContaining(text.Text);
            panel.Controls.Add(find);
            panel.Controls.Add(text);
            panel.AcceptButton = find;
            panel.FormClosed += (s, e) => SearchPanel = null;
            SearchPanel = panel;
        }

        /// <summary>Selects the rows of the dictation list with a cell whose text contains <paramref name="text"/> (case ignored); the number found.</summary>
        public static int SelectRowsContaining(string text)
        {
            Trace.LogEnter(nameof(DictSearchHelper), nameof(SelectRowsContaining), "{0}", text);
            UltraGrid grid = FileListController.Instance.Grid;
            grid.Selected.Rows.Clear();
            int found = 0;
            foreach (UltraGridRow row in grid.Rows)
            {
                if (row.Cells.Cast<UltraGridCell>().Any(c => !c.Column.Hidden && Convert.ToString(c.Value).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0))
                {
                    row.Selected = true;
                    found++;
                }
            }
            return found;
        }
    }

    /// <summary>
    /// The smart-key licence of the program's product type.
    /// </summary>
    public static class EntLicHelper
    {
        /// <summary>The smart-key licence the program can take: by product type.</summary>
        public static DongleLicenseId GetRequestableLicenseId()
        {
            switch (UserSettController.I.CurrentProductType)
            {
                case ProductType.PD: return DongleLicenseId.ProDictate;
                case ProductType.PT: return DongleLicenseId.ProTranscribe;
                case ProductType.ST: return DongleLicenseId.Transcribe;
                default: return DongleLicenseId.None;
            }
        }
    }

    /// <summary>
    /// Names and arguments of the smart-key licence tool.
    /// </summary>
    public static class StringConstants
    {
        /// <summary>The tool's program file.</summary>
        public const string SMARTKEYLICENSETOOL_APP_NAME = "SmartKeyLicenseTool.exe";
        /// <summary>Product argument for Pro Dictate.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PRODICTATE = "ProDictate";
        /// <summary>Product argument for Pro Transcribe.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_PROTRANSCRIBE = "ProTranscribe";
        /// <summary>Product argument for Transcribe.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_PRODUCT_NAME_TRANSCRIBE = "Transcribe";
        /// <summary>Moves the licence to the smart key.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_UPLOAD = "/upload";
        /// <summary>Takes the licence from the smart key.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_DOWNLOAD = "/download";
        /// <summary>Runs the tool without its window.</summary>
        public const string SMARTKEYLICENSETOOL_PARAM_HIDDEN = "/hidden";
    }

    /// <summary>
    /// The role the program runs in.
    /// </summary>
    public static class RoleInfo
    {
        /// <summary>The program is a transcription program.</summary>
        public static bool IsTranscriptionist
        {
            get
            {
                var type = UserSettController.I.CurrentProductType;
                return type == ProductType.PT || type == ProductType.ST;
            }
        }
    }

    /// <summary>
    /// Hands mails to the desktop's mail program (a mailto: link).
    /// </summary>
    public class MailManager
    {
        /// <summary>
        /// Opens a mail to the address; each "{key}" of the template is replaced by its value.
        /// </summary>
        public virtual void SendMailWithTemplate(string to, string subject, string bodyTemplate, Dictionary<string, string> bodyParams)
        {
            Trace.LogEnter(nameof(MailManager), nameof(SendMailWithTemplate), "{0}", to);
            var body = new StringBuilder(bodyTemplate ?? string.Empty);
            foreach (var param in bodyParams)
                body.Replace("{" + param.Key + "}", param.Value);
            Core.ObjectFactory.GetInstance<Core.Threading.ProcessHelper>(true).Start("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject ?? string.Empty) + "&body=" + Uri.EscapeDataString(body.ToString()));
        }

        /// <summary>
        /// The desktop's program that takes the mails (the mailto: links): off Windows the opener
        /// "xdg-open" found on PATH, on Windows the command registered for mailto:; null when there
        /// is none.
        /// </summary>
        public virtual string FindMailProgram()
        {
            Trace.LogEnter(nameof(MailManager), nameof(FindMailProgram));
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                using (var command = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command"))
                    return command?.GetValue(null) as string;
            }
            return (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator)
                .Where(folder => folder.Length > 0).Select(folder => Path.Combine(folder, "xdg-open")).FirstOrDefault(File.Exists);
        }
    }

    /// <summary>
    /// The licence agreement window: shows the agreement document shipped beside the program.
    /// </summary>
    public class EulaController
    {
        /// <summary>The agreement document's file name, beside the program.</summary>
        public const string EulaFileName = "EULA.txt";

        private readonly string _title;

        /// <summary>The agreement window with the title.</summary>
        public EulaController(string title)
        {
            _title = title;
        }

        /// <summary>Shows the licence agreement over the window (read only when accepted before).</summary>
        public virtual void ShowEULAWindow(IntPtr ownerHandle, bool readOnly)
        {
            Trace.LogEnter(nameof(EulaController), nameof(ShowEULAWindow), "{0}", readOnly);
            using (var form = new Form { Name = "FrmEula", Text = _title, ClientSize = new System.Drawing.Size(480, 360) })
            {
                string document = Path.Combine(Path.GetDirectoryName(typeof(EulaController).Assembly.Location), EulaFileName);
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Name = "txtEula", Lines = File.ReadAllLines(document) });
                form.ShowDialog(new OwnerHandle(ownerHandle));
            }
        }
    }
}
