using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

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

        /// <summary>Makes the search panel.</summary>
        public static void InitializeSearchPanel()
        {
            Trace.LogEnter(nameof(DictSearchHelper), nameof(InitializeSearchPanel));
            var panel = new Form { Name = "FrmSearch", Text = "Search", ClientSize = new System.Drawing.Size(300, 80) };
            panel.Controls.Add(new TextBox { Name = "txtSearch", Dock = DockStyle.Top });
            panel.FormClosed += (s, e) => SearchPanel = null;
            SearchPanel = panel;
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
    }

    /// <summary>
    /// The licence agreement window.
    /// </summary>
    public class EulaController
    {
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
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Name = "txtEula" });
                form.ShowDialog(new OwnerHandle(ownerHandle));
            }
        }
    }
}
