/*
 * Reads and writes one SeaTag data field on a device over a shared communication interface,
 * sending a request and then awaiting a standard response within a timeout. The constructor stores
 * the parent device, the field, the timeout and optional converters. SetInterface must be called
 * before ReadAsync, WriteAsync or IsComsValid, since each of them dereferences the interface
 * field. Failed reads and writes are logged and reported as null or false rather than thrown.
 */
using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Structure;
using NLog;
using System;
using System.Threading.Tasks;

namespace SOLLATRA.SeaTag.Tags
{
    public class SeaTagDataFieldAccessMethod : IDevicePropertyAccessMethod, IDSSComClient
    {
        private Logger _logger;

        /// <summary>
        /// Receives the whole response command rather than only its value; a null result falls back
        /// to the raw response string.
        /// </summary>
        protected Func<SOLLATRACommand, object> readConverter;
        /// <summary>
        /// Produces the text placed in the set command; when absent, the value's own ToString is
        /// sent instead.
        /// </summary>
        protected Func<object, string> writeConverter;

        protected SOLLATRAComInterface _coms;
        private SOLLATRASeaTagDataField _dataField;
        private TimeSpan _timeout;

        public SOLLATRASeaTagDataField DataField
        {
            get { return _dataField; }
            protected set { _dataField = value; }
        }

        public SeaTagDataFieldAccessMethod(SOLLATRADevice parent, SOLLATRASeaTagDataField dataField, TimeSpan timeout, Func<SOLLATRACommand, object> readConverter = null, Func<object, string> writeConverter = null)
        {
            // The logger name combines the device ID and the field, so each accessor logs under
            // its own name.
            _logger = LogManager.GetLogger(string.Format("SeaTagDataFieldAccessMethod[{0}.{1}]", parent.DeviceID, dataField.ToString()));
            _logger.Debug("Created Accessor for {0}.{1}", parent.DeviceID, dataField.ToString());

            this.writeConverter = writeConverter;
            this.readConverter = readConverter;

            DataField = dataField;
            Timeout = timeout;
            Parent = parent;
        }

        #region Async Methods
        public async Task<object> ReadAsync()
        {
            if (_coms.IsValid)
            {
                _coms.Send(SeaTagCommands.GetDataField(SystemID, DeviceID, DataField));
                // A null result means no RT response arrived within Timeout, which is reported as
                // a timeout below.
                var resp = await _coms.WaitForAsync(SOLLATRAStandardResponses.RT, Timeout);

                if (resp != null)
                {
                    _logger.Debug("Read Success: {0}", resp.Data[1]);
                    if (readConverter == null)
                    {
                        int v = 0;
                        // With no converter, numeric text becomes a boxed int, so "42" returns 42
                        // while "4.2" or "on" returns the string unchanged.
                        if (int.TryParse(resp.Data[1], out v))
                        {
                            return v;
                        }
                        return resp.Data[1];
                    }
                    // The converter can inspect every data item of the response, not just the
                    // second one used elsewhere.
                    var obj = readConverter(resp);
                    if (obj != null) return obj;
                    return resp.Data[1];
                }

                _logger.Debug("Read Failure: Timeout");
                return null;
            }

            _logger.Debug("Read Failure: Invalid Coms");
            return null;
        }

        public async Task<bool> WriteAsync(object value)
        {
            if (_coms.IsValid)
            {
                if (writeConverter == null)
                {
                    _coms.Send(SeaTagCommands.SetDataField(SystemID, DeviceID, DataField, value.ToString()));
                }
                else
                {
                    _coms.Send(SeaTagCommands.SetDataField(SystemID, DeviceID, DataField, writeConverter(value)));
                }

                // Success only requires that an OK response arrives within Timeout; its content is
                // not checked.
                var resp = await _coms.WaitForAsync(SOLLATRAStandardResponses.OK, Timeout);

                if (resp != null)
                {
                    _logger.Debug("Write Success");
                    return true;
                }

                _logger.Debug("Write Failure: No Response");
                return false;
            }

            _logger.Debug("Write Falure: Invalid Coms");
            return false;
        }
        #endregion

        #region Sync Methods
        public object Read()
        {
            throw new NotImplementedException();
        }

        public bool Write(object value)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IDSSComClient
        public bool IsComsValid { get { return _coms.IsValid; } }

        public void SetInterface(SOLLATRAComInterface coms)
        {
            _coms = coms;
        }
        #endregion

        #region IDevicePropertyAccessMethod
        private SOLLATRADevice _parent;

        public SOLLATRADevice Parent { get { return _parent; } protected set { _parent = value; } }
        public TimeSpan Timeout { get { return _timeout; } set { _timeout = value; } }
        /// <summary>
        /// Both IDs are read from Parent on every access and used to address each command sent.
        /// </summary>
        public string DeviceID { get { return Parent.DeviceID; } }
        public string SystemID { get { return Parent.SystemID; } }
        #endregion
    }
}
