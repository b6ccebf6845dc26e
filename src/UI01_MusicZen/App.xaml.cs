using System.Windows;
using MusicZen;

namespace UI01_MusicZen
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
