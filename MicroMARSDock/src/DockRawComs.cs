using System;
using System.ComponentModel;
using System.Windows;
using SOLLATRA.IO.Ports;

namespace MicroMARSDock
{
    /// <summary>
    /// Interaction logic for DockRawComs.xaml: the text the com system's port sends (TX) and
    /// receives (RX), and a line typed here sent to the port. Closing only hides the window, so
    /// the traffic keeps being recorded.
    /// </summary>
    public partial class DockRawComs : Window
    {
        private SOLLATRAComPort _port;

        public DockRawComs()
        {
            this.InitializeComponent();
            this._port = ((App)Application.Current).CoreContext.ComSystem.Chain.Port;
            this._port.DataTransferred += this.Port_DataTransferred;
        }

        /// <summary>
        /// RX is raised on the port's reading thread, so the text is handed to the window's
        /// thread. BeginInvoke, not Invoke: closing the port (ConfigurationWindow's Apply, on this
        /// thread) waits for the reading thread to end.
        /// </summary>
        private void Port_DataTransferred(object sender, ComPortDataEventArgs e)
        {
            string line = e.EventType + ": " + e.Text.TrimEnd('\r', '\n') + Environment.NewLine;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Traffic_ui.AppendText(line);
                this.Traffic_ui.ScrollToEnd();
            }));
        }

        /// <summary>
        /// Sends the typed line, ended with CR LF as SOLLATRACommand ends a sentence.
        /// </summary>
        private void Send_Click(object sender, RoutedEventArgs e)
        {
            this._port.Write(this.Line_ui.Text + "\r\n");
            this.Line_ui.Clear();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // LaunchRawComs shows the same window again; when the program shuts down the window
            // closes regardless.
            e.Cancel = true;
            this.Hide();
            base.OnClosing(e);
        }
    }
}
