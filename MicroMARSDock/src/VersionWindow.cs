/*
 * Shows the version of the running program and of the SOLLATRA and SOLLATRA.UI assemblies, if they
 * are loaded. All three values are read in the constructor, before the window's content is built.
 * Hyperlinks in the window open in the system's default handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Controls;
using System.Reflection;
using System.Diagnostics;

namespace MicroMARSDock
{
    /// <summary>
    /// Interaction logic for VersionWindow.xaml
    /// </summary>
    public partial class VersionWindow : Window
    {
        public VersionWindow()
        {
            this.ProgramVersion = Assembly.GetExecutingAssembly().GetName().Version;
            // Only assemblies already loaded are searched. If none is named SOLLATRA, LibraryVersion
            // stays null.
            Assembly sollatra = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name == "SOLLATRA");

            if (sollatra != null)
            {
                this.LibraryVersion = sollatra.GetName().Version;
            }
            


            // Same lookup as for SOLLATRA; if the UI library is not loaded, UILibraryVersion stays
            // null.
            Assembly sollatraUi = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name == "SOLLATRA.UI");
            if (sollatraUi != null)
            {
                this.UILibraryVersion = sollatraUi.GetName().Version;
            }
            // Runs last, so all three version properties are set before the window's content is
            // created.
            this.InitializeComponent();
        }

        public Version ProgramVersion { get; private set; }
        public Version LibraryVersion { get; private set; }
        public Version UILibraryVersion { get; private set; }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link's absolute URI to the shell, and marking the event handled stops the
            // window from navigating to it itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
