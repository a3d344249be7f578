using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO.Ports;
using System.ComponentModel;

namespace SOLLATRA.Legacy.Communication
{
    /// <summary>
    /// Serial data event handler delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SerialDataHandler(SerialPortEx sender, SerialDataEventArgs e);
    /// <summary>
    /// Serial port closed event handler delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SerialClosedHandler(SerialPortEx sender, SerialClosedEventArgs e);
    /// <summary>
    /// Serial port
    /// </summary>
    [Obsolete("Use SOLLATRA.Core.SOLLATRAComPort")]
    public class SerialPortEx : IDisposable,INotifyPropertyChanged
    {
        /// <summary>
        /// Serial data tx-event
        /// </summary>
        public event SerialDataHandler DataTx;
        /// <summary>
        /// Serial data rx-event
        /// </summary>
        public event SerialDataHandler DataRx;
        /// <summary>
        /// Serial port closed event
        /// </summary>
        public event SerialClosedHandler Closed;
        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Event-raising method for DataTx
        /// </summary>
        /// <param name="buf">transmitted buffer</param>
        protected void OnDataTx(byte[] buf){ if (!TxEnabled) return; if (DataTx != null) DataTx(this, new SerialDataEventArgs(buf)); }
        /// <summary>
        /// Event-raising method for DataRx
        /// </summary>
        /// <param name="buf">received buffer</param>
        protected void OnDataRx(byte[] buf){ if (!RxEnabled) return; if (DataRx != null) DataRx(this, new SerialDataEventArgs(buf)); }
        /// <summary>
        /// Event-raising method for Closed
        /// </summary>
        protected void OnClosed() { if (Closed != null) Closed(this, new SerialClosedEventArgs()); }
        /// <summary>
        /// Event-raising method for PropertyChanged
        /// </summary>
        /// <param name="Property">name of changed property</param>
        protected void OnPropertyChanged(string Property) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(Property)); }
        /// <summary>
        /// Internal rx-event handler for forwarding to public facing function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _internal_data_rx(object sender, SerialDataReceivedEventArgs e)
        {
            // Drains exactly the bytes counted at entry; bytes arriving during the loop wait for
            // the next DataReceived event.
            SerialPort port = (SerialPort)sender;
            int bytes = port.BytesToRead;
            byte[] buf = new byte[bytes];
            for (int i = 0; i < bytes; i++)
            {
                buf[i] = (byte)port.ReadByte();
            }
            // The port has already been read at this point, so with RxEnabled false the received
            // bytes are discarded, not kept for later.
            OnDataRx(buf);
        }
        /// <summary>
        /// Serial port wrapper class
        /// </summary>
        private SerialPort _port;
        /// <summary>
        /// Indicator if receive operation is enabled
        /// </summary>
        private bool _rxEnabled;
        /// <summary>
        /// Indicator if transmit operation is enabled
        /// </summary>
        private bool _txEnabled;
        /// <summary>
        /// Port name object
        /// </summary>
        private PortName _name;
        /// <summary>
        /// Clone of Port name
        /// </summary>
        public PortName Name { get { return (PortName)_name.Clone(); } private set { _name = (PortName)value.Clone(); OnPropertyChanged("Name"); } }
        /// <summary>
        /// Is port open
        /// </summary>
        public bool IsOpen { get { return _port.IsOpen; } }
        /// <summary>
        /// Can port be opened
        /// </summary>
        public bool CanOpen
        {
            // Probes by really opening and closing the port, so reading this property briefly
            // takes the device and can toggle DTR and RTS.
            get
            {
                // An open port reports false here, so Open on an already open port does nothing
                // but still raises IsOpen.
                if (IsOpen) return false;
                try { _port.Open(); }
                catch (Exception) { return false; }
                _port.Close();
                return true;
            }
        }
        /// <summary>
        /// List of available port names
        /// </summary>
        public static List<PortName> AvailablePorts
        {
            get
            {
                List<PortName> names = new List<PortName>();
                //Get port names from registry
                List<string> names_registry = SerialPort.GetPortNames().ToList();
                // Sorts by the number after the first three characters, e.g. COM10 after COM9; a
                // name whose rest is not a number makes Int32.Parse throw.
                names_registry.Sort(delegate(string a, string b)
                {
                    //Sorting by port number
                    int na = Int32.Parse(a.Remove(0,3));
                    int nb = Int32.Parse(b.Remove(0,3));
                    if (na < nb)
                        return -1;
                    else if (na > nb)
                        return 1;
                    else
                        return 0;
                });
                // After the reverse the highest numbers come first, so when a name like COM1 is a
                // substring of COM12 the longer name is tested and matched first.
                names_registry.Reverse();
                //Get port names from management objects
                string queryString = "SELECT Name FROM Win32_PnPEntity WHERE ClassGUID = "
                                    + "'{4D36E978-E325-11CE-BFC1-08002BE10318}'";
                string queryString2 = "SELECT Name FROM Win32_PnPEntity WHERE ClassGUID="
                                        + "'{13b66731-2122-4dac-831e-c60e713ff306}'";
                // The searchers are swapped relative to the query names: objs is filled with the
                // second query's class first, then the first.
                using var searcher = new System.Management.ManagementObjectSearcher(queryString2);
                using var searcher2 = new System.Management.ManagementObjectSearcher(queryString);
                using var found2 = searcher2.Get();
                using var found = searcher.Get();
                List<System.Management.ManagementObject> objs = new List<System.Management.ManagementObject>();
                foreach (var queryObj in found2)
                {
                    System.Management.ManagementObject obj = (System.Management.ManagementObject)queryObj;
                    objs.Add(obj);
                }
                foreach (var queryObj in found)
                {
                    System.Management.ManagementObject obj = (System.Management.ManagementObject)queryObj;
                    objs.Add(obj);
                }
                //Bugfix for cards with multiled COM's on one adress.
                //If there are multiled COM's in query the only first will be catched.
                //This fix will check each entity for accordance with all COM's from registry
                foreach (System.Management.ManagementObject obj in objs)
                {
                    string com_name = "";
                    foreach (string str in names_registry)
                    {
                        // Counts "COM" occurrences from index 1 on, so a "COM" at the very start
                        // of the name is not counted.
                        string obj_name = obj["Name"].ToString();
                        int indexCount = 0;
                        int fromIndex = 0;
                        while ((fromIndex = obj_name.IndexOf("COM", fromIndex + 1)) != -1)
                        {
                            indexCount++;
                        }
                        // With a single COM in the name any containment counts as a match, e.g.
                        // "USB Serial (COM12)" contains COM12.
                        if (indexCount == 1)
                        {
                            if (obj_name.Contains(str))
                            {
                                names.Add(new PortName(str, obj_name));
                                com_name = str;
                                break;
                            }
                        }
                        if (indexCount > 1)
                        {
                            // With several COMs only the six characters from the first "COM" are
                            // compared, e.g. "COM12)" from "COM12) COM13".
                            string sub_obj_name = obj_name.Substring(obj_name.IndexOf("COM"));
                            string sub_com_name = "";
                            try
                            {
                                sub_com_name = sub_obj_name.Substring(0, 6);
                            }
                            catch(ArgumentException)
                            {
                                // Fewer than six characters after the first "COM" ends the search
                                // for this entity, leaving it without a name.
                                break;
                            }
                            if (sub_com_name.Contains(str))
                            {
                                names.Add(new PortName(str, obj_name));
                                com_name = str;
                                break;
                            }
                            
                        }
                    }

                    // Each registry name is consumed by the first entity that matched it, so one
                    // registry name is paired with at most one entity.
                    if (com_name != "")
                    {
                        //If found remove first occurance from registry names
                        names_registry.Remove(com_name);
                    }
                }
                objs.ForEach(o => o.Dispose());
                //Insert NullPort Suitable for grouping (ComboBox)
                names.Insert(0, PortName.NullPort);
                //Sort alphabetically
                names.Sort();
                //Return
                return names;
            }
        }
        /// <summary>
        /// Get or set the baudrate of the serial interface
        /// </summary>
        public int Baudrate { get { return _port.BaudRate; } set { _port.BaudRate = value; OnPropertyChanged("Baudrate"); } }
        /// <summary>
        /// Get or set the readtimeout of the serial port
        /// </summary>
        public int ReadTimeout { get { return _port.ReadTimeout; } set { _port.ReadTimeout = value; OnPropertyChanged("ReadTimeout"); } }
        /// <summary>
        /// Get or set the writetimeout of the serial port
        /// </summary>
        public int WriteTimeout { get { return _port.WriteTimeout; } set { _port.WriteTimeout = value; OnPropertyChanged("WriteTimeout"); } }
        /// <summary>
        /// Indicator if receive operation is enabled
        /// </summary>
        public bool RxEnabled { get { return _rxEnabled; } set { _rxEnabled = value; OnPropertyChanged("RxEnabled"); } }
        /// <summary>
        /// Indicator if transmit operation is enabled
        /// </summary>
        public bool TxEnabled { get { return _txEnabled; } set { _txEnabled = value; OnPropertyChanged("TxEnabled"); } }
        /// <summary>
        /// Opens the port if possible
        /// </summary>
        public void Open() { if(CanOpen) _port.Open();  OnPropertyChanged("IsOpen");}
        /// <summary>
        /// Closes the port if possible
        /// </summary>
        public void Close() { if (!IsOpen) return; _port.Close();OnClosed();OnPropertyChanged("IsOpen");}
        /// <summary>
        /// Close port in async manner
        /// </summary>
        public async Task CloseAsync() { Close(); await Task.Delay(1000); }
        /// <summary>
        /// Writes data to the port is possible
        /// </summary>
        /// <param name="Data">Data to write</param>
        public void Write(string Data)
        {
            // Writes while closed or with TxEnabled false are dropped silently, with no DataTx
            // event.
            if (!IsOpen)return;
            if (!TxEnabled) return;
            // A write that times out is dropped too, with no DataTx event.
            try { _port.Write(Data); }
            catch (TimeoutException) { return; }
            // DataTx reports the text re-encoded with the port's encoding, not bytes read back
            // from the device.
            OnDataTx(_port.Encoding.GetBytes(Data));
        }
        /// <summary>
        /// Reassigns port to another name
        /// </summary>
        /// <param name="Name">New name</param>
        public void Reassign(PortName Name)
        {
            // Closing first raises Closed and IsOpen; the port is left closed after the rename and
            // is not reopened.
            if (IsOpen)Close();
            this.Name = Name;
            _port.PortName = Name.SimpleName;
        }
        /// <summary>
        /// Same as Reassign, but waits out the close delay of CloseAsync before renaming.
        /// </summary>
        public async Task ReassignAsync(PortName Name) { if (IsOpen) await CloseAsync(); this.Name = Name; _port.PortName = _name.SimpleName; }
        /// <summary>
        /// Port constructor for no port (NullPort), until Reassign names one
        /// </summary>
        public SerialPortEx() : this(PortName.NullPort) { }
        /// <summary>
        /// Port constructor requiring port number
        /// </summary>
        /// <param name="Name">Name of the serial port e.g. COM2</param>
        public SerialPortEx(PortName Name) 
        {
            // Name is set first because the port is created from the stored copy's SimpleName.
            this.Name = Name;
            _port = new SerialPort(_name.SimpleName);//Default parameters
            _port.DataReceived += new SerialDataReceivedEventHandler(_internal_data_rx);
            // Timeouts are in milliseconds; 100 ms keeps a stalled write short.
            WriteTimeout = 100;
            ReadTimeout = 100;
            RxEnabled = true;
            TxEnabled = true;
            // DTR and RTS are asserted whenever the port is opened, which some devices need before
            // they send data.
            _port.DtrEnable = true;
            _port.RtsEnable = true;
        }
        /// <summary>
        /// Port constructor requiring port number and baudrate
        /// </summary>
        /// <param name="Name">Name of the serial port e.g. COM2</param>
        /// <param name="Baudrate"></param>
        public SerialPortEx(PortName Name,int Baudrate) : this(Name){this.Baudrate = Baudrate; }
        /// <summary>
        /// Number of buffered bytes needed before DataReceived fires and the rx handler runs.
        /// </summary>
        public int RxByteThreshold { get { return _port.ReceivedBytesThreshold; } set { _port.ReceivedBytesThreshold = value; OnPropertyChanged("RxByteThreshold"); } }
        /// <summary>
        /// Disposes the underlying port without raising Closed or PropertyChanged.
        /// </summary>
        public void Dispose() { _port.Dispose(); }
    }
}
