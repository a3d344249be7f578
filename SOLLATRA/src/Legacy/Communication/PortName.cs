using System;
using System.Linq;

namespace SOLLATRA.Legacy.Communication
{
    [Obsolete("Use SOLLATRA.Core.ComPortName")]
    public class PortName : ICloneable, IComparable<PortName>, IEquatable<PortName>
    {
        /// <summary>
        /// Gets a placeholder port that represents no port
        /// </summary>
        public static PortName NullPort { get { return new PortName("NULL", "No Port", Int32.MinValue); } }

        string friendlyName;

        /// <summary>
        /// Gets user friendly name for this serial port
        /// </summary>
        public string FriendlyName { get => friendlyName; private set => friendlyName = value; }

        string simpleName;
        /// <summary>
        /// gets name for the port as specified by the operating system
        /// </summary>
        public string SimpleName { get => simpleName; private set => simpleName = value; }

        int portId;
        /// <summary>
        /// Gets the number of the port
        /// </summary>
        public int PortID { get => portId; private set => portId = value; }

        private PortName() : this("", "", Int32.MinValue)
        { }

        private PortName(string SimpleName, string FriendlyName, int PortID)
        {
            this.FriendlyName = FriendlyName;
            this.SimpleName = SimpleName;
            this.PortID = PortID;
        }

        /// <summary>
        /// Create a port name object from a Friendly Name or a system name
        /// This need to contain COM###
        /// </summary>
        /// <param name="SimpleName"></param>
        public PortName(string SimpleName)
        {
            // A null name throws NullReferenceException here. "COM" alone is rejected before any
            // parsing.
            if (SimpleName.Length <= 3)
                throw new IO.Ports.BadPortNameException("Port identifier too short");
            if (!SimpleName.Contains("COM"))
                throw new IO.Ports.BadPortNameException("Port identifier must contain \"COM\"");

            // The port identifier is "COM" and the digits after it, so a friendly name such as
            // "USB Serial Port (COM12)" gives "COM12" and 12.
            int start = SimpleName.IndexOf("COM");
            string substring = new string(SimpleName.Skip(start + 3).TakeWhile(char.IsDigit).ToArray());
            int iResult;
            if (Int32.TryParse(substring, out iResult) == false)
                throw new IO.Ports.BadPortNameException("Port identifier is invalid.");

            this.SimpleName = SimpleName.Substring(start, 3 + substring.Length);
            this.FriendlyName = SimpleName;
            this.PortID = iResult;
        }

        /// <summary>
        /// Create a port name object from a system name with a separate friendly name
        /// </summary>
        /// <param name="SimpleName"></param>
        /// <param name="FriendlyName"></param>
        public PortName(string SimpleName, string FriendlyName) : this(SimpleName)
        {
            // The one-argument constructor has already validated the name and set the friendly
            // name to it, so this only replaces that copy.
            this.FriendlyName = FriendlyName;
        }

        #region IClonable Members

        public object Clone()
        {
            // The private constructor skips parsing, so NullPort, whose "NULL" name would fail
            // validation, can still be cloned.
            return new PortName(this.SimpleName, this.FriendlyName, this.PortID);
        }

        #endregion

        #region IComparable<PortName> Members

        public int CompareTo(PortName other)
        {
            return PortID.CompareTo(other.PortID);
        }

        #endregion

        #region IEquatable<PortName> Members

        public bool Equals(PortName other)
        {
            // Only the port number counts, so two ports with different names but the same number
            // are equal. A null argument throws.
            return PortID == other.PortID;
        }

        #endregion
    }

}
