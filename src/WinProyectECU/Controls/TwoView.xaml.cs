/*
 * Shows the serial terminal, binding it to a new TwoViewModel and keeping a text box scrolled to
 * its newest text.
 */
namespace WinProyectECU.Controls {
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// TwoView
    /// </summary>
    public partial class TwoView : UserControl {
        
        /// <summary>
        /// TwoView
        /// </summary>
        public TwoView() {
            this.InitializeComponent();
            this.DataContext = new ViewModels.TwoViewModel();
        }
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var c = sender as TextBox;
            // Scrolling to the end on each change keeps newly appended text in view.
            c.ScrollToEnd();
        }
    }
}
