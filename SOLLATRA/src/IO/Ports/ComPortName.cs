using System;

namespace SOLLATRA.IO.Ports
{
    /// <summary>
    /// The name the operating system gives a serial port, e.g. COM3 on Windows or /dev/ttyUSB0 and
    /// /dev/pts/4 on Linux.
    /// </summary>
    public class ComPortName : IEquatable<ComPortName>
    {
        private string _name;

        /// <summary>
        /// Gets the port's operating system name.
        /// </summary>
        public string Name { get { return _name; } private set { _name = value; } }

        /// <summary>
        /// Create a port name from the operating system's name for the port.
        /// </summary>
        /// <param name="name">e.g. COM3 or /dev/pts/4</param>
        public ComPortName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new BadPortNameException("Port identifier is empty.");
            Name = name.Trim();
        }

        public bool Equals(ComPortName other)
        {
            return other != null && Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ComPortName);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
