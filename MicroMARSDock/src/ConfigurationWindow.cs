using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows;
using SOLLATRA.IO.Ports;

namespace SOLLATRA.UI
{
    /// <summary>
    /// Interaction logic for ConfigurationWindow.xaml: the MainPort settings of SOLLATRA.config,
    /// applied to the com system's port and saved. Closing only hides the window; Destroy closes
    /// it for good.
    /// </summary>
    public partial class ConfigurationWindow : Window
    {
        private bool _destroyed = false;

        public ConfigurationWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The com system's port, configured by SOLLATRA.config's MainPort entry.
        /// </summary>
        private SOLLATRAComPort Port
        {
            get { return ((MicroMARSDock.App)Application.Current).CoreContext.ComSystem.Chain.Port; }
        }

        /// <summary>
        /// Each time the window is shown it offers the system's ports and shows the port's current
        /// settings. The port name stays free text, for ports the system does not list.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.PortName_ui.ItemsSource = SerialPort.GetPortNames();
                this.PortName_ui.Text = this.Port.Name == null ? "" : this.Port.Name.Name;
                this.BaudRate_ui.Text = this.Port.BaudRate.ToString();
                this.Result_ui.Text = this.Port.IsOpen ? "Open" : "Closed";
            }
        }

        /// <summary>
        /// Apply stores the name and baud rate under MainPort in SOLLATRA.config and reopens the
        /// port; the result of that opening is shown.
        /// </summary>
        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            int baudRate;
            if (!int.TryParse(this.BaudRate_ui.Text, out baudRate))
            {
                this.Result_ui.Text = "Baud rate is not a number.";
                return;
            }
            try
            {
                this.Result_ui.Text = this.Port.Apply(new ComPortName(this.PortName_ui.Text), baudRate).ToString();
            }
            catch (BadPortNameException ex)
            {
                this.Result_ui.Text = ex.Message;
            }
        }

        /// <summary>
        /// Closes the window for good (App.OnExit).
        /// </summary>
        public void Destroy()
        {
            // Shutdown closes every window before App.OnExit calls this, and OnClosed marks the
            // window destroyed; a closed window is not closed again.
            if (!this._destroyed)
            {
                this._destroyed = true;
                this.Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Until destroyed, closing hides the window, so ConfigureComs shows the same one again;
            // when the program shuts down the window closes regardless.
            if (!this._destroyed)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            this._destroyed = true;
            base.OnClosed(e);
        }
    }
}
