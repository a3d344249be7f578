namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A one-byte field without a meaning of its own (PacketFieldTypes.BYTE).
    /// </summary>
    public class SimpleByteField : ByteField
    {
        public SimpleByteField(int ordinal)
            : base("BYTE", "\"byte\"", ordinal)
        {
        }
    }
}
