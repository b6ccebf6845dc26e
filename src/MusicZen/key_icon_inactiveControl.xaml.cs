/*
 * A WPF user control whose constructor only loads its XAML-defined content.
 */
namespace MusicZen {
    
    
    /// <summary>
    /// key_icon_inactiveControl
    /// </summary>
    public partial class key_icon_inactiveControl : System.Windows.Controls.UserControl {
        
        public key_icon_inactiveControl() {
            // Loads the markup; named elements from the XAML are null before this call.
            InitializeComponent();
        }
    }
}
