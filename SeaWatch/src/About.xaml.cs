using System.Reflection;
using System.Windows;

namespace SeaWatch
{
    /// <summary>
    /// Interaction logic for About.xaml: the program's name and version.
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            VersionText.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
