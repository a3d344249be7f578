using System.Linq;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A 1-byte field that contains all zeros as its initial value.
    /// </summary>
    public class ByteField : PacketField
    {
        /// <summary>
        /// Default Constructor. Initializes name, header string, and ordinal.
        /// Value starts at 0.
        /// </summary>
        /// <param name="name">The name of this field.</param>
        /// <param name="header">The textual header for this field.</param>
        /// <param name="ordinal">The ordinal of this field.</param>
        public ByteField(string name, string header, int ordinal)
            : base(name, header, ordinal)
        {
            // The initial value is the int 0 rather than a byte; anything reading the value before
            // a parse or read sees that boxed int.
            _value = 0;

        } // end constructor

        /// <summary>
        /// Writes the byte value directly into the Packet object.
        /// </summary>
        /// <param name="datum">The text to get data from.</param>
        public override void ParseValue(string datum)
        {
            // byte.Parse throws on empty text, non-digits or anything outside 0 to 255, so one bad
            // CSV cell fails this field.
            Value = byte.Parse(datum);

        } // end ParseValue

        /// <summary>
        /// Reads 1 byte directly into this field. Must be aligned
        /// to byte boundaries.
        /// </summary>
        /// <param name="stream">The data stream to read from.</param>
        public override void ReadValue(HexReader stream)
        {
            // Consumes exactly one byte from the stream, so every field read after this one
            // depends on its position.
            Value = stream.ReadByte();

        } //end ReadValue

    } //end class
}
