using System;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Takes no bytes of its own: true when the last byte read so far (the packet's checksum
    /// byte, which the layout reads just before this field) is the SOLLATRAChecksum of the bytes
    /// before it.
    /// </summary>
    public class ChecksumValidField : PacketField
    {
        public ChecksumValidField(int ordinal)
            : base("CHECKSUMVALID", "\"checksum valid\"", ordinal)
        {
            _value = false;
        }

        public override void ParseValue(string datum)
        {
            Value = bool.Parse(datum);
        }

        public override void ReadValue(HexReader stream)
        {
            System.IO.Stream data = stream.BaseStream;
            int length = (int)data.Position;
            byte[] packet = new byte[length];

            data.Position = 0;
            data.Read(packet, 0, length);

            Value = SOLLATRAChecksum.CheckData(packet);
        }
    }
}
