using System.Linq;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Error string is a special field that can only be created by a
    /// Packet and never directly by a PacketField. It contains the error in question
    /// and will always be written to the end of the packet's record.
    /// </summary>
    public class ErrorStringField : PacketField
    {
        /// <summary>
        /// Sets the error string value.
        /// </summary>
        /// <param name="errorText">The error information.</param>
        public ErrorStringField(string errorText) : base("ERROR", "Error Information", 1)
        {
            // Stored as given with no checks; ParseValue and ReadValue leave it untouched, so this
            // constructor is the only place the error text gets its value, and later input cannot
            // overwrite it.
            _value = errorText;

        } // end constructor

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="datum">The string to parse.</param>
        public override void ParseValue(string datum)
        {
            // can't do that

        } // end ParseValue

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        public override void ReadValue(HexReader stream)
        {
            // I really can't do that

        } // end ReadValue

    } // end class
}
