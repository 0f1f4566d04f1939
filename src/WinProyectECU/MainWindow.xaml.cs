namespace WinProyectECU {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// MainWindow
        /// </summary>
        public MainWindow() {
            // InitializeComponent builds the content from the XAML, including the TwoView control,
            // so it has to run before that content is used.
            this.InitializeComponent();
        }
    }
}
