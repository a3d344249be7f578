using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;

namespace SOLLATRA.AppStructure
{
	/// <summary>
	/// An application that runs once per InstanceAwareness scope. The first start holds a named
	/// mutex and listens on a named pipe; a later start finds the mutex taken, hands its arguments
	/// to the first through IPriorApplicationInstance and reports IsFirstInstance false, so that it
	/// can shut down. The first instance then raises StartupNextInstance.
	/// </summary>
	public class InstanceAwareApplication : Application
	{
		private Mutex _instanceMutex;
		private ServiceHost _priorInstanceHost;

		/// <summary>
		/// Raised in the first instance, on its dispatcher, each time a later instance starts.
		/// </summary>
		public event StartupNextInstanceEventHandler StartupNextInstance;

		/// <summary>
		/// True when no other instance of this application ran in the same scope at start-up.
		/// Set before the StartupUri window is created.
		/// </summary>
		public bool IsFirstInstance { get; private set; }

		/// <summary>
		/// Scope in which only one instance runs: the whole machine (Host) or the user's session.
		/// Takes effect when set before the application starts, e.g. in XAML.
		/// </summary>
		public ApplicationInstanceAwareness InstanceAwareness { get; set; } = ApplicationInstanceAwareness.UserSession;

		protected override void OnStartup(StartupEventArgs e)
		{
			string id = Assembly.GetEntryAssembly().GetName().Name;
			string scope = InstanceAwareness == ApplicationInstanceAwareness.Host
				? "Host"
				: "Session" + Process.GetCurrentProcess().SessionId;
			// Global\ names one mutex for the machine, Local\ one per session.
			string mutexName = (InstanceAwareness == ApplicationInstanceAwareness.Host ? "Global\\" : "Local\\") + id + "_" + scope;
			Uri address = new Uri(String.Format("net.pipe://localhost/{0}/{1}", id, scope));

			bool createdNew;
			_instanceMutex = new Mutex(true, mutexName, out createdNew);
			IsFirstInstance = createdNew;

			if (IsFirstInstance)
			{
				_priorInstanceHost = new ServiceHost(new PriorApplicationInstance(this), address);
				_priorInstanceHost.AddServiceEndpoint(typeof(IPriorApplicationInstance), new NetNamedPipeBinding(NetNamedPipeSecurityMode.None), "");
				_priorInstanceHost.Open();
			}
			else
			{
				_instanceMutex.Dispose();
				_instanceMutex = null;
				_signalPriorInstance(address, e.Args);
			}

			base.OnStartup(e);
		}

		protected override void OnExit(ExitEventArgs e)
		{
			if (_priorInstanceHost != null)
			{
				if (_priorInstanceHost.State == CommunicationState.Faulted)
					_priorInstanceHost.Abort();
				else
					_priorInstanceHost.Close();
				_priorInstanceHost = null;
			}
			if (_instanceMutex != null)
			{
				_instanceMutex.ReleaseMutex();
				_instanceMutex.Dispose();
				_instanceMutex = null;
			}
			base.OnExit(e);
		}

		/// <summary>
		/// Raises StartupNextInstance, then brings the main window to the front unless a handler
		/// cleared BringToForeground.
		/// </summary>
		protected virtual void OnStartupNextInstance(StartupNextInstanceEventArgs e)
		{
			if (StartupNextInstance != null)
				StartupNextInstance(this, e);

			if (e.BringToForeground && MainWindow != null)
			{
				MainWindow.Show();
				if (MainWindow.WindowState == WindowState.Minimized)
					MainWindow.WindowState = WindowState.Normal;
				MainWindow.Activate();
			}
		}

		private static void _signalPriorInstance(Uri address, string[] args)
		{
			var factory = new ChannelFactory<IPriorApplicationInstance>(new NetNamedPipeBinding(NetNamedPipeSecurityMode.None), new EndpointAddress(address));
			try
			{
				factory.CreateChannel().SignalStartupNextInstance(args);
				factory.Close();
			}
			catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
			{
				// The first instance is still opening or already closing its endpoint, or its pipe
				// is not visible from this session; the arguments of this start are then dropped.
				factory.Abort();
			}
		}

		/// <summary>
		/// The first instance's endpoint: hands each call over to the application's dispatcher.
		/// </summary>
		[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
		internal sealed class PriorApplicationInstance : IPriorApplicationInstance
		{
			private readonly InstanceAwareApplication _app;

			public PriorApplicationInstance(InstanceAwareApplication app)
			{
				_app = app;
			}

			public void SignalStartupNextInstance(string[] args)
			{
				_app.Dispatcher.BeginInvoke(new Action(() => _app.OnStartupNextInstance(new StartupNextInstanceEventArgs(args))));
			}
		}
	}
}
