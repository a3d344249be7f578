/*
 * Represents a one-byte packet field named BLANK whose content is ignored: reading consumes one
 * byte, and parsing text always stores zero.
 */
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    public class BlankField : PacketField
    {
        public BlankField(int ordinal)
            : base("BLANK", "unused byte", ordinal)
        {
            _value = 0;
        }

        public override void ParseValue(string datum)
        {
            Value = 0;
        }

        public override void ReadValue(HexReader stream)
        {
            stream.ReadByte();
        }
    }
}
