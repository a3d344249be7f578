using System.Linq;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A field for a Header Packet. Stores a string.
    /// </summary>
    public class HeaderField : PacketField
    {
        /// <summary>
        /// Sets the header value.
        /// </summary>
        /// <param name="header">The header information.</param>
        public HeaderField(string header) : base("HEADER", "Packet Header", 1)
        {
            // Set only here or through Value, since ParseValue and ReadValue ignore input and a
            // HeaderField consumes nothing from a hex stream.
            _value = header;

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
