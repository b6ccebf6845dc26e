/*
 * A WPF user control whose code-behind only loads the layout declared in its paired XAML.
 */
using System.Xml.XPath;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace MusicZen
{
    public partial class checkforUpdate_arrowControl : UserControl
    {
        public checkforUpdate_arrowControl()
        {
            // Builds the control from its XAML, so elements declared there exist only after this
            // call.
            InitializeComponent();
        }
    }
}
