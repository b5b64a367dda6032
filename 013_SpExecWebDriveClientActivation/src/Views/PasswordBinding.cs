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
        /// <summary>The bound password.</summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
            "Password", typeof(string), typeof(PasswordBinding),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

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
            if (box.Password != (string)e.NewValue)
            {
                box.Password = (string)e.NewValue ?? string.Empty;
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
