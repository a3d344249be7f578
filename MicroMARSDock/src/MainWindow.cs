using System;
using System.Windows;

namespace MicroMARSDock
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the buttons that set the DockContext's jobs going,
    /// and the panels of the tag's features.
    /// </summary>
    public partial class MainWindow : Window
    {
        private DockContext _context;

        public MainWindow()
        {
            App app = (App)Application.Current;
            // The configuration and raw coms windows are created before any button reaches them.
            app.MainWindowInitialize();
            this._context = app.CoreContext;
            this.DataContext = this._context;
            this.InitializeComponent();
        }

        private void ConfigureComs_Click(object sender, RoutedEventArgs e)
        {
            this._context.ConfigureComs();
        }

        private void RawComs_Click(object sender, RoutedEventArgs e)
        {
            this._context.LaunchRawComs();
        }

        /// <summary>
        /// Reads every feature of the tag, then lists a panel for each; the panels of an earlier
        /// read are replaced, not repeated. Write sends what the panels hold, so it waits for a
        /// read that filled them.
        /// </summary>
        private async void Read_Click(object sender, RoutedEventArgs e)
        {
            bool read = await this._context.Tag.ReadAsync();
            this._context.UpdateFeatures(this);
            this.WriteButton.IsEnabled = read;
        }

        /// <summary>
        /// Writes every feature's values, as edited in the panels, to the tag.
        /// </summary>
        private async void Write_Click(object sender, RoutedEventArgs e)
        {
            await this._context.Tag.WriteAsync();
        }

        private async void Verify_Click(object sender, RoutedEventArgs e)
        {
            await this._context.Verify();
        }

        private void Version_Click(object sender, RoutedEventArgs e)
        {
            VersionWindow w = new VersionWindow();
            w.Owner = this;
            w.ShowDialog();
        }

        /// <summary>
        /// The configuration and raw coms windows only hide when closed, so the program ends with
        /// this window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Application.Current.Shutdown();
        }
    }
}
