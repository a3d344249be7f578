using SOLLATRA.Util;
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace SOLLATRA.IO.Ports
{
    /// <summary>
    /// A serial port configured by usage from SOLLATRA.config's ComPortConfig section. Received
    /// bytes are read on the port's own thread (SerialPort.DataReceived is not raised everywhere)
    /// and reported with sent text through DataTransferred.
    /// </summary>
    public class SOLLATRAComPort : BindableDisposableObject
    {
        private readonly object _sync = new object();
        private SerialPort _port;
        private Thread _reader;
        private volatile bool _reading;
        private ComPortName _name;
        private int _baudRate = 9600;

        /// <summary>
        /// Raised for every text sent (TX) and every chunk received (RX). RX is raised on the
        /// port's reading thread.
        /// </summary>
        public event EventHandler<ComPortDataEventArgs> DataTransferred;
        /// <summary>
        /// Raised when an open port closes.
        /// </summary>
        public event EventHandler<ComPortClosedEventArgs> Closed;
        /// <summary>
        /// Raised when Apply gives the port another name.
        /// </summary>
        public event EventHandler<ComPortChangedEventArgs> Changed;

        /// <summary>
        /// The key of this port's entry in SOLLATRA.config, or null for a port that has none.
        /// </summary>
        public string PortUsage { get; private set; }

        /// <summary>
        /// The port's operating system name, or null until one is configured.
        /// </summary>
        public ComPortName Name { get { return _name; } }

        public int BaudRate { get { return _baudRate; } }

        public bool IsOpen
        {
            get { lock (_sync) { return _port != null && _port.IsOpen; } }
        }

        /// <summary>
        /// A port with no configuration entry; Apply names and opens it.
        /// </summary>
        public SOLLATRAComPort()
        {
        }

        /// <summary>
        /// A port named by the ComPortConfig entry whose PortUsage is portUsage.
        /// </summary>
        public SOLLATRAComPort(string portUsage)
        {
            PortUsage = portUsage;
            ComPortConfigElement cfg = FindConfig(portUsage);
            if (cfg != null)
            {
                if (!string.IsNullOrWhiteSpace(cfg.PortName))
                    _name = new ComPortName(cfg.PortName);
                _baudRate = cfg.BaudRate;
            }
        }

        private static ComPortConfigElement FindConfig(string portUsage)
        {
            var section = SOLLATRAConfiguration.Current?.GetSection(SOLLATRAConfiguration.ComPortConfigSectionName) as ComPortConfigSection;
            return section?.Ports[portUsage];
        }

        /// <summary>
        /// Opens the port under its current name and baud rate and starts reading.
        /// </summary>
        public TryOpenResult TryOpen()
        {
            lock (_sync)
            {
                if (IsDisposed) return TryOpenResult.InvalidState;
                if (_port != null && _port.IsOpen) return TryOpenResult.AlreadyOpen;
                if (_name == null) return TryOpenResult.InvalidConfig;

                SerialPort port = null;
                try
                {
                    // Built inside the try: a baud rate <= 0 throws from the constructor.
                    port = new SerialPort(_name.Name, _baudRate)
                    {
                        Encoding = Encoding.ASCII,
                        ReadTimeout = 100,
                        WriteTimeout = 500,
                        DtrEnable = true,
                        RtsEnable = true
                    };
                    port.Open();
                }
                catch (UnauthorizedAccessException)
                {
                    port?.Dispose();
                    return TryOpenResult.OpenElsewhere;
                }
                catch (Exception e) when (e is IOException || e is ArgumentException)
                {
                    port?.Dispose();
                    return TryOpenResult.InvalidConfig;
                }
                _port = port;
                _reading = true;
                _reader = new Thread(() => ReadLoop(port)) { IsBackground = true, Name = "SOLLATRAComPort " + _name };
                _reader.Start();
            }
            onPropertyChanged("IsOpen");
            return TryOpenResult.Success;
        }

        private void ReadLoop(SerialPort port)
        {
            byte[] buffer = new byte[512];
            while (_reading)
            {
                int n;
                try
                {
                    n = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    n = 0;
                }
                if (n == 0)
                {
                    // The line is gone (unplugged, hung up, or closed under the read).
                    if (_reading) ThreadPool.QueueUserWorkItem(_ => { if (_port == port) Close(); });
                    return;
                }
                byte[] data = new byte[n];
                Array.Copy(buffer, data, n);
                DataTransferred?.Invoke(this, new ComPortDataEventArgs(ComPortDataEventType.RX, data));
            }
        }

        /// <summary>
        /// Sends text when the port is open; an unopened port, or a line that takes nothing within
        /// the write timeout, drops it.
        /// </summary>
        public void Write(string data)
        {
            lock (_sync)
            {
                if (_port == null || !_port.IsOpen) return;
                try
                {
                    _port.Write(data);
                }
                catch (TimeoutException)
                {
                    // The line takes nothing (e.g. the other end hung up): the text is dropped.
                    return;
                }
            }
            DataTransferred?.Invoke(this, new ComPortDataEventArgs(ComPortDataEventType.TX, Encoding.ASCII.GetBytes(data)));
        }

        /// <summary>
        /// Stops reading and closes the port.
        /// </summary>
        public void Close()
        {
            SerialPort port;
            Thread reader;
            lock (_sync)
            {
                port = _port;
                reader = _reader;
                _port = null;
                _reader = null;
                _reading = false;
            }
            if (port == null) return;
            if (reader != null && reader != Thread.CurrentThread) reader.Join();
            port.Close();
            port.Dispose();
            Closed?.Invoke(this, new ComPortClosedEventArgs());
            onPropertyChanged("IsOpen");
        }

        /// <summary>
        /// Gives the port another name and baud rate, stores both under the port's usage in
        /// SOLLATRA.config, and reopens it.
        /// </summary>
        public TryOpenResult Apply(ComPortName name, int baudRate)
        {
            Close();
            ComPortName old = _name;
            _name = name;
            _baudRate = baudRate;

            if (PortUsage != null)
            {
                ComPortConfigElement cfg = FindConfig(PortUsage);
                if (cfg == null)
                {
                    var section = (ComPortConfigSection)SOLLATRAConfiguration.Current.GetSection(SOLLATRAConfiguration.ComPortConfigSectionName);
                    cfg = new ComPortConfigElement { PortUsage = PortUsage };
                    section.Ports.Add(cfg);
                }
                cfg.PortName = name.Name;
                cfg.BaudRate = baudRate;
                SOLLATRAConfiguration.Current.Save();
            }

            onPropertyChanged("Name");
            onPropertyChanged("BaudRate");
            if (!name.Equals(old))
                Changed?.Invoke(this, new ComPortChangedEventArgs(name, old));
            return TryOpen();
        }

        protected override void DisposeManagedResources()
        {
            Close();
            base.DisposeManagedResources();
        }
    }
}
