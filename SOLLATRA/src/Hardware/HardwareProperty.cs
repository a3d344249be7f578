using SOLLATRA.IO.Structure;
using SOLLATRA.Util;
using System;
using System.Threading.Tasks;

namespace SOLLATRA.Hardware
{
    /// <summary>
    /// One value of a device, read, written and verified through its access method. An exchange
    /// that gets no answer is tried again, up to the number of attempts given at construction.
    /// </summary>
    public class HardwareProperty : BindableObject, IDeviceComponent
    {
        private readonly IDevicePropertyAccessMethod _access;
        private readonly int _attempts;
        private object _value;
        private bool _isValid;
        private string _lastVerifyResult = "";

        /// <param name="parent">The device the value belongs to.</param>
        /// <param name="name">The name shown for the value.</param>
        /// <param name="access">How the value is read and written.</param>
        /// <param name="attempts">How often a read, write or verify is tried before it fails.</param>
        public HardwareProperty(SOLLATRADevice parent, string name, IDevicePropertyAccessMethod access, int attempts)
        {
            Parent = parent;
            Name = name;
            _access = access;
            _attempts = Math.Max(1, attempts);
        }

        public SOLLATRADevice Parent { get; private set; }

        public string Name { get; private set; }

        public string ComponentID
        {
            get { return Name; }
        }

        /// <summary>
        /// The value held for the device: what the last read or verify got, or what is to be written.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                Invalidate();
            }
        }

        public string ValueString
        {
            get { return _value == null ? "" : _value.ToString(); }
        }

        /// <summary>
        /// Whether Value is known to match the device (after a successful read, write or verify).
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            private set
            {
                _isValid = value;
                onPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// The value that the last verify expected; Value then holds what the device answered.
        /// </summary>
        public string LastVerifyResult
        {
            get { return _lastVerifyResult; }
            private set
            {
                _lastVerifyResult = value;
                onPropertyChanged("LastVerifyResult");
            }
        }

        /// <summary>
        /// Marks Value as changed here and no longer known to match the device, e.g. after a part
        /// of it was edited in place.
        /// </summary>
        public void Invalidate()
        {
            onPropertyChanged("Value");
            onPropertyChanged("ValueString");
            IsValid = false;
        }

        private void SetFromDevice(object value)
        {
            _value = value;
            onPropertyChanged("Value");
            onPropertyChanged("ValueString");
        }

        private async Task<object> ReadDeviceAsync()
        {
            for (int i = 0; i < _attempts; i++)
            {
                object read = await _access.ReadAsync();
                if (read != null) return read;
            }
            return null;
        }

        public async Task<bool> ReadAsync()
        {
            object read = await ReadDeviceAsync();
            if (read != null) SetFromDevice(read);
            IsValid = read != null;
            return IsValid;
        }

        /// <summary>
        /// Writes Value; a property without a value fails without sending.
        /// </summary>
        public async Task<bool> WriteAsync()
        {
            bool written = false;
            for (int i = 0; _value != null && !written && i < _attempts; i++)
            {
                written = await _access.WriteAsync(_value);
            }
            IsValid = written;
            return written;
        }

        /// <summary>
        /// Reads the device's value and compares it with Value. Afterwards Value holds what the
        /// device answered and LastVerifyResult what was expected.
        /// </summary>
        public async Task<bool> VerifyAsync()
        {
            object expected = _value;
            object read = await ReadDeviceAsync();
            LastVerifyResult = expected == null ? "" : expected.ToString();
            if (read != null) SetFromDevice(read);
            IsValid = read != null && expected != null && read.GetType() == expected.GetType() && expected.Equals(read);
            return IsValid;
        }

        public bool Read()
        {
            throw new NotImplementedException();
        }

        public bool Write()
        {
            throw new NotImplementedException();
        }

        public bool Verify()
        {
            throw new NotImplementedException();
        }

        public void SetInterface(SOLLATRAComInterface coms)
        {
            _access.SetInterface(coms);
        }
    }
}
