/*
 * Sets up the dock's shared state and its two tool windows. At startup, App builds one
 * DockContext. DockContext loads SOLLATRA.config, opens a com system on "MainPort" and creates the
 * device proxy "0" on that com system. App creates the configuration and raw-coms windows only
 * when MainWindowInitialize is called. LaunchRawComs, ConfigureComs and OnExit read those windows
 * from App, so that call has to come first. UpdateFeatures builds one UI panel for each of the
 * tag's components.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using SOLLATRA;
using SOLLATRA.Hardware;
using SOLLATRA.IO.Structure;
using SOLLATRA.UI;
using SOLLATRA.SeaTag;
using SOLLATRA.SeaTag.Tags;

namespace MicroMARSDock
{
    public partial class App : Application
    {
        /// <summary>
        /// Set by the first MainWindowInitialize call, so later calls keep the existing windows
        /// instead of creating new ones.
        /// </summary>
        private bool _isInitialized = false;

        public void MainWindowInitialize()
        {
            if (!this._isInitialized)
            {
                this.ConfigWindow = new ConfigurationWindow();
                this.RawComsWindow = new DockRawComs();
                this._isInitialized = true;
            }
        }

        public DockContext CoreContext { get; private set; }
        public ConfigurationWindow ConfigWindow { get; private set; }
        public DockRawComs RawComsWindow { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // CoreContext is created before base.OnStartup, so it already exists when the Startup
            // handlers and the main window run.
            this.CoreContext = new DockContext();
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The configuration window is torn down first, while the com system and tag it may use
            // are still open; the context is disposed after it.
            this.ConfigWindow.Destroy();
            this.CoreContext.Dispose();
            base.OnExit(e);
        }
    }

    public class DockContext : IDisposable, INotifyPropertyChanged
    {
        public ObservableCollection<FeatureUIConnector> Features { get; private set; }
        public SOLLATRAComSystem ComSystem { get; protected set; }
        protected Task TagPinger;
        public DeviceProxy Tag { get; set; }

        public void LaunchRawComs()
        {
            // This is the one window App made in MainWindowInitialize, so repeated calls focus or
            // re-show it rather than opening a second copy.
            DockRawComs w = (System.Windows.Application.Current as App).RawComsWindow;
            if (w.Visibility == System.Windows.Visibility.Visible)
            {
                w.Focus();
            }
            else
            {
                w.Show();
            }
        }

        public void ConfigureComs()
        {
            ConfigurationWindow cfg = (System.Windows.Application.Current as App).ConfigWindow;
            if (cfg.Visibility == System.Windows.Visibility.Visible)
            {
                cfg.Focus();
            }
            else
            {
                cfg.Show();
            }
        }

        public async Task Verify()
        {
            // Any failure from VerifyAsync reaches the caller through the returned task.
            await this.Tag.VerifyAsync(); 
        }

        public DockContext()
        {
            // SOLLATRA.config is loaded before the com system and tag proxy are constructed.
            SOLLATRA.SOLLATRAConfiguration.Load("SOLLATRA.config");
            ComSystem = new SOLLATRAComSystem("MainPort");
            // The proxy talks through the same ComSystem instance, and Dispose releases both.
            Tag = new DeviceProxy("0", ComSystem);
            Features = new ObservableCollection<FeatureUIConnector>();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ComSystem.Dispose();
                this.Tag.Dispose();
            }
        }

        public void UpdateFeatures(Window owner)
        {
            // The panels of an earlier call are replaced, not repeated.
            this.Features.Clear();
            foreach (IDeviceComponent tf in this.Tag.Components)
            {
                // A component that is not a DeviceFeature makes this cast throw
                // InvalidCastException, and the remaining components are not added.
                DeviceFeature f = (DeviceFeature)tf;
                this.Features.Add(
                    new FeatureUIConnector(DeviceFeatureUIFactory.GetUI(f), f)
                 );
            }

            // Every entry in Features takes the owner's InputScope.
            foreach (FeatureUIConnector con in this.Features)
            {
                // The owner must not be null, because its InputScope is read for every panel.
                con.Control.InputScope = owner.InputScope;
            }
        }

        /// <summary>
        /// Keeps each generated panel together with the feature it shows, so a bound list can
        /// display the control and still reach the feature.
        /// </summary>
        public class FeatureUIConnector
        {
            public System.Windows.Controls.UserControl Control { get; protected set; }
            public DeviceFeature Feature { get; private set; }

            public FeatureUIConnector(System.Windows.Controls.UserControl control, DeviceFeature feature)
            {
                this.Control = control;
                this.Feature = feature;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void onPropertyChanged(string property)
        {
            // The event is raised only when at least one handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
