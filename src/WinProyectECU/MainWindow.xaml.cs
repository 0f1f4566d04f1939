/*
 * Main application window; its constructor only loads the layout declared in XAML.
 */
namespace WinProyectECU {
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Window {
        
        /// <summary>
        /// MainWindow
        /// </summary>
        public MainWindow() {
            this.InitializeComponent();
        }
    }
}
