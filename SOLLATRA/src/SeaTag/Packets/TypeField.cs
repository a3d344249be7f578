using System;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// The packet's first byte: its PacketTypes code. The CSV text is the type's name.
    /// </summary>
    public class TypeField : PacketField
    {
        public TypeField(int ordinal)
            : base("TYPE8", "\"packet type\"", ordinal)
        {
            _value = PacketTypes.Empty;
        }

        /// <summary>
        /// Takes a type name ("SDPT_POSDPT") or its number.
        /// </summary>
        public override void ParseValue(string datum)
        {
            Value = (PacketTypes)Enum.Parse(typeof(PacketTypes), datum);
        }

        public override void ReadValue(HexReader stream)
        {
            Value = (PacketTypes)stream.ReadByte();
        }
    }
}
