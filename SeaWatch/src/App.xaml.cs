/*
 * Application class built on InstanceAwareApplication; its startup handler is empty, so startup
 * adds no work of its own.
 */
using SOLLATRA;
using SOLLATRA.AppStructure;
using System.Windows;

namespace SeaWatch
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : SOLLATRA.AppStructure.InstanceAwareApplication
    {
        void InstanceAwareApplication_Startup(object sender, StartupEventArgs e)
        {

        }
    }
}
