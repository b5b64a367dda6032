using System;
using System.Drawing;
using System.Windows.Forms;
using SpExec.Core.UI.Wpf.Windows;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// Kinds of windows that may be open (flags), for actions that must wait while one is.
    /// </summary>
    [Flags]
    public enum OpenFormTypes
    {
        None = 0,
        DpmSourceTrainingInfo = 1,
        FlexNetLicenseWindow = 2
    }

    /// <summary>
    /// The windows of the worklist: its main window, the window dialogs open over, the kinds of
    /// windows open, and the message boxes with the program's title.
    /// </summary>
    public class FormManager
    {
        private static FormManager _instance;

        /// <summary>The manager of the running program.</summary>
        public static FormManager I => _instance ?? (_instance = new FormManager());

        /// <summary>The main window (null before it is made).</summary>
        public WLMainForm WLMain { get; set; }

        /// <summary>The window dialogs open over: the main window.</summary>
        public IWindow TopMostForm => WLMain == null ? null : new FormWindow(WLMain);

        /// <summary>The kinds of windows open now.</summary>
        public OpenFormTypes CurrentlyOpenFormTypes { get; set; }

        /// <summary>A message box over the top window.</summary>
        public static DialogResult MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Trace.LogEnter(nameof(FormManager), nameof(MsgBox), "{0}", text);
            return I.WLMain != null ? MessageBox.Show(I.WLMain, text, caption, buttons, icon) : MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>An error message box with the program's title.</summary>
        public static DialogResult MsgBoxError(string text)
        {
            return MsgBox(text, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// A WinForms window seen as an <see cref="IWindow"/> (the interface the WPF windows of the
    /// product implement), so dialogs of both kinds can open over it.
    /// </summary>
    public class FormWindow : IWindow, IWin32Window
    {
        private readonly Form _form;

        /// <summary>The form as window.</summary>
        public FormWindow(Form form)
        {
            _form = form;
            _form.FormClosed += (s, e) => WindowClosed?.Invoke(this);
        }

        /// <summary>The form.</summary>
        public Form Form => _form;

        /// <inheritdoc />
        public IntPtr Handle => _form.Handle;
        /// <inheritdoc />
        public bool IsVisible => _form.Visible;
        /// <inheritdoc />
        public bool? ShowDialog(IntPtr ownerHandle) => _form.ShowDialog(new OwnerHandle(ownerHandle)) == System.Windows.Forms.DialogResult.OK;
        /// <inheritdoc />
        public bool? ShowDialogWithNoParent() => _form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        /// <inheritdoc />
        public bool? DialogResult
        {
            get => _form.DialogResult == System.Windows.Forms.DialogResult.None ? (bool?)null : _form.DialogResult == System.Windows.Forms.DialogResult.OK;
            set => _form.DialogResult = value == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }
        /// <inheritdoc />
        public object DataContext { get; set; }
        /// <inheritdoc />
        public void Show() => _form.Show();
        /// <inheritdoc />
        public void Hide() => _form.Hide();
        /// <inheritdoc />
        public void Close() => _form.Close();
        /// <inheritdoc />
        public event Action<IWindow> WindowClosed;
        /// <inheritdoc />
        public event Action<IWindow> AfterShowDialogAsync;
        /// <inheritdoc />
        public Cursor FormCursor { get => _form.Cursor; set => _form.Cursor = value; }
        /// <inheritdoc />
        public bool IsInvokeRequired => _form.InvokeRequired;
        /// <inheritdoc />
        public void ActivateForm() => _form.Activate();
        /// <inheritdoc />
        public void RefreshWindow() => _form.Refresh();
        /// <inheritdoc />
        public object Invoke(Delegate method) => _form.Invoke(method);
        /// <inheritdoc />
        public object Invoke(Delegate method, params object[] args) => _form.Invoke(method, args);
        /// <inheritdoc />
        public bool IsDisposed => _form.IsDisposed;
        /// <inheritdoc />
        public bool Disposing => _form.Disposing;
        /// <inheritdoc />
        public Icon IconDrawing => _form.Icon;
    }

    /// <summary>
    /// A window handle as owner of a WinForms dialog.
    /// </summary>
    public class OwnerHandle : IWin32Window
    {
        /// <summary>The owner with the handle.</summary>
        public OwnerHandle(IntPtr handle)
        {
            Handle = handle;
        }

        /// <inheritdoc />
        public IntPtr Handle { get; private set; }
    }

    /// <summary>
    /// Dialogs over an <see cref="IWindow"/>: WinForms forms, the task dialog (its result as number)
    /// and non-modal panels.
    /// </summary>
    public static class WindowOwnerExtensions
    {
        /// <summary>Shows the form modally over the window.</summary>
        public static DialogResult ShowDialog(this Form form, IWindow owner)
        {
            return owner == null ? form.ShowDialog() : form.ShowDialog(new OwnerHandle(owner.Handle));
        }

        /// <summary>Shows the form over the window.</summary>
        public static void Show(this Form form, IWindow owner)
        {
            if (owner == null)
                form.Show();
            else
                form.Show(new OwnerHandle(owner.Handle));
        }

        /// <summary>
        /// Shows the task dialog modally over the window; the number of the chosen option (the
        /// number its action returned, or its dialog result).
        /// </summary>
        public static int ShowDialog(this global::SpeechExec.Core.UI.WinForms.Forms.FrmTaskDialog dialog, IWindow owner)
        {
            dialog.Tag = null;
            DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(new OwnerHandle(owner.Handle));
            return dialog.Tag is int ? (int)dialog.Tag : (int)result;
        }

        /// <summary>
        /// Option <paramref name="index"/> runs the action; the number it returns is the dialog's
        /// result. The option can be disabled.
        /// </summary>
        public static void SetButtonOptions(this global::SpeechExec.Core.UI.WinForms.Forms.FrmTaskDialog dialog, int index, string title, string description, string description2, Func<int> action, bool enabled)
        {
            dialog.SetButtonOptions(index, title, description, description2, (Action<Form>)(f => dialog.Tag = action()));
            EnableOption(dialog, index, enabled);
        }

        /// <summary>Option <paramref name="index"/> closes the dialog with the number; it can be disabled.</summary>
        public static void SetButtonOptions(this global::SpeechExec.Core.UI.WinForms.Forms.FrmTaskDialog dialog, int index, string title, string description, string description2, int dialogResult, Image image, bool enabled)
        {
            // The number is kept in Tag (a dialog result outside the DialogResult members is refused).
            dialog.SetButtonOptions(index, title, description, description2, (Action<Form>)(f => dialog.Tag = dialogResult));
            EnableOption(dialog, index, enabled);
        }

        private static void EnableOption(Form dialog, int index, bool enabled)
        {
            foreach (Control button in dialog.Controls.Find("btnOption" + index, true))
                button.Enabled = enabled;
        }
    }
}
