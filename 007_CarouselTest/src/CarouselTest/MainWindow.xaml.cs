using System.Windows;

namespace CarouselTest
{
    /// <summary>
    /// The window of the carousel test program; its DataContext is the MainVM.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates the window.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
