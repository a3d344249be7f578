/*
 * Main window of a tray-resident app that, in the first running instance only, loads the saved
 * Argos account into the shared ArgosConnector and updates selected platforms and then processes
 * archives every hour. Closing the window hides it, unless shutdown is chosen from the tray or the
 * menu. The account is saved on username change, power mode change, session end and final close,
 * with the password encrypted for the current Windows user. Once construction finishes, leftover
 * recovery state from an interrupted update is cleared and the reverted platform is reported in a
 * tray balloon.
 */
using SOLLATRA.AppStructure;
using SOLLATRA.SeaTag;
using SOLLATRA.SeaTag.Argos;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using Timer = System.Windows.Forms.Timer;

namespace SeaWatch
{
    public partial class MainWindow
    {
        /// <summary>
        /// Read by the Closing handler: Minimize cancels the close and hides the window, while
        /// Close lets the window really close.
        /// </summary>
        private enum CloseTypes
        {
            Minimize,
            Close
        }

        /// <summary>
        /// Starts as Minimize; only the shutdown handler switches it to Close.
        /// </summary>
        private CloseTypes _closeAction;
        private TrayIcon _icon;
        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of its creating thread, so
        /// the Tick handler can touch UI controls.
        /// </summary>
        private Timer UpdateTimer;

        public MainWindowContext Context { get; set; }

        public MainWindow()
        {
            var app = Application.Current as InstanceAwareApplication;
            // A second instance shuts the app down and returns before InitializeComponent, so none
            // of the setup below runs for it.
            if (app.IsFirstInstance == false)
            {
                app.Shutdown();
                return;
            }

            InitializeComponent();

            UpdateTimer = new Timer();
            // One hour is 3,600,000 ms, which fits in an int; the first tick comes a full hour
            // after start, not at once.
            UpdateTimer.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;
            UpdateTimer.Tick += UpdateTimer_Tick;
            UpdateTimer.Start();

            _closeAction = CloseTypes.Minimize;
            this.Closing += MainWindow_Closing;
            this.Closed += MainWindow_Closed;

            _icon = new TrayIcon();
            _icon.AddContextMenuItem("Shutdown SeaWatch", Icon_Shutdown_Clicked);
            _icon.AddContextMenuItem("Show SeaWatch Config", Icon_Show_Clicked);

            ConnectorUI.UsernameChanged += ConnectorUI_UsernameChanged;
            // The stored value is a Base64 DPAPI blob, decrypted here; a value that fails to
            // decrypt is used as it stands.
            ArgosConnector.Instance.Password = UnprotectPassword(Properties.Settings.Default.Password);
            ArgosConnector.Instance.Username = Properties.Settings.Default.Username;

            ConnectorUI.DataContext = ArgosConnector.Instance;
            // Called only after both credentials are loaded and the connector is bound as
            // DataContext, so it runs against the filled-in instance.
            ConnectorUI.UpdatePassword();

            // Progress<T> captures the UI synchronization context when it is built here, so
            // ProgressChanged is raised on the UI thread.
            var updateProgressIndicator = new Progress<string>();
            updateProgressIndicator.ProgressChanged += UpdateProgressIndicator_ProgressChanged;
            ManagerUI.UpdateTracker = updateProgressIndicator;
            ManagerUI.model.DoRecovery = Properties.Settings.Default.RecoveryMode;
            ManagerUI.Settings = Properties.Settings.Default;

            Context = new MainWindowContext();
            this.DataContext = Context;

            Microsoft.Win32.SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
            Microsoft.Win32.SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);

            // Queued on the dispatcher so the recovery cleanup runs after the constructor returns.
            Dispatcher.BeginInvoke(new Action(() => {
                //exit recovery mode if necessary
                if (Properties.Settings.Default.RecoveryMode)
                {
                    if (Directory.Exists(SeaWatchArchive.updateTempDir))
                    {
                        var existingFiles = Directory.GetFiles(SeaWatchArchive.updateTempDir);
                        if (existingFiles.Length > 0)
                        {
                            // The first leftover file is named after its platform, so a file named
                            // 12345.dat gives "Platform 12345 reverted".
                            var platformNumber = Path.GetFileNameWithoutExtension(existingFiles[0]);
                            _icon.UpdateNotification(string.Format("Unexpected shutdown. Platform {0} reverted", platformNumber));
                        }
                        // Deleted recursively whether or not it held files.
                        Directory.Delete(SeaWatchArchive.updateTempDir, true);
                    }
                    // The flag is cleared and saved so the cleanup runs once.
                    Properties.Settings.Default.RecoveryMode = false;
                    Properties.Settings.Default.Save();
                }
            }));                
        }

        /// <summary>
        /// Saves the connector's account in the user settings.
        /// </summary>
        private void SaveAccount()
        {
            Properties.Settings.Default.Username = ArgosConnector.Instance.Username;
            Properties.Settings.Default.Password = ProtectPassword(ArgosConnector.Instance.Password);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The account password is saved in the user settings encrypted for the current user.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            // Null entropy with CurrentUser scope means only the same Windows user can decrypt;
            // Base64 turns the blob into a string setting.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// A password saved before it was encrypted is read as it stands, and encrypted at the next save.
        /// </summary>
        private static string UnprotectPassword(string saved)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(saved), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                // Plain text such as "secret" is not valid Base64 (its length is not a multiple of
                // four) and throws FormatException, while valid Base64 that is not a DPAPI blob
                // throws CryptographicException; both return the text unchanged.
                return saved;
            }
        }

        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            SaveAccount();
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            SaveAccount();
        }

        private void ConnectorUI_UsernameChanged(object sender, EventArgs e)
        {
            // Available platforms listed for the previous username are cleared before the new
            // account is saved.
            ManagerUI.ClearAvailable();
            SaveAccount();
        }

        async void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Archives are processed only after the platform update completes, and LastUpdate is
            // set only when both finish without throwing.
            await ManagerUI.UpdateSelectedPlatformsAsync();
            await ManagerUI.ProcessArchives();
            Context.LastUpdate = DateTime.Now;
        }

        void UpdateProgressIndicator_ProgressChanged(object sender, string e)
        {
            StatusRun.Text = e;
            _icon.UpdateNotification(e);
        }        

        void Icon_Shutdown_Clicked(object sender, EventArgs args)
        {
            // Setting Close first makes the Closing handler let the close through, so Closed then
            // saves the account and removes the tray icon.
            _closeAction = CloseTypes.Close;
            this.Close();
        }

        private void Icon_Show_Clicked(object sender, EventArgs e)
        {
            this.Show();
            this.Focus();
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_closeAction == CloseTypes.Minimize)
            {
                //save settings
                Properties.Settings.Default.Save();

                // Cancelling keeps the window alive while hidden, so the timer keeps running and
                // the tray item can show it again.
                e.Cancel = true;
                this.Hide();
            }
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Reached only on a real close, since the Minimize path cancels it.
            SaveAccount();

            _icon.Dispose();
        }

        private void Menu_Shutdown_Click(object sender, RoutedEventArgs e)
        {
            // The timer is stopped first so no update starts while the window shuts down.
            UpdateTimer.Stop();
            this.Icon_Shutdown_Clicked(sender, e);
        }

        private void Menu_Version_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            // Each version is read from the assembly that defines one type from that library.
            Assembly seaWatch = Assembly.GetAssembly(typeof(MainWindow));
            Assembly sollatra = Assembly.GetAssembly(typeof(SeaTagArchiveManager));
            Assembly sollatraUi = Assembly.GetAssembly(typeof(ArgosConnectorUI));

            sb.AppendFormat("SeaWatch Version:         {0}\n", seaWatch.GetName().Version);
            sb.AppendFormat("SOLLATRA Library Version:       {0}\n", sollatra.GetName().Version);
            sb.AppendFormat("SOLLATRA UI Library Version: {0}\n", sollatraUi.GetName().Version);

            MessageBox.Show(sb.ToString());
        }

        private void ManagerUI_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Menu_About_Click(object sender, RoutedEventArgs e)
        {
            About aboutWindow = new About();
            aboutWindow.ShowDialog();
        }
    }
}
