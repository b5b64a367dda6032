using System.Windows;
using System.Windows.Controls;

namespace SpExec.WebDrive.Client.Activation.Views
{
    /// <summary>
    /// Lets a password box bind its password to a view model property (PasswordBox.Password is no
    /// dependency property).
    /// </summary>
    public static class PasswordBinding
    {
        // A default no bound value equals, so the first bound value (also null or "") attaches the box.
        private static readonly string Unset = new string('\0', 1);

        /// <summary>The bound password.</summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
            "Password", typeof(string), typeof(PasswordBinding),
            new FrameworkPropertyMetadata(Unset, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        /// <summary>Gets the bound password.</summary>
        public static string GetPassword(DependencyObject box) { return (string)box.GetValue(PasswordProperty); }

        /// <summary>Sets the bound password.</summary>
        public static void SetPassword(DependencyObject box, string value) { box.SetValue(PasswordProperty, value); }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;
            if (box == null)
            {
                return;
            }
            box.PasswordChanged -= OnBoxPasswordChanged;
            string password = (string)e.NewValue ?? string.Empty;
            if (box.Password != password)
            {
                box.Password = password;
            }
            box.PasswordChanged += OnBoxPasswordChanged;
        }

        private static void OnBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            SetPassword(box, box.Password);
        }
    }
}
