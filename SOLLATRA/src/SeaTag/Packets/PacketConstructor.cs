namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Lays out the fields of a packet for a version.
    /// </summary>
    public abstract class PacketConstructor
    {
        /// <summary>
        /// Adds the packet's fields, in order, to p.fields. Throws when the packet has no layout
        /// for the version; the packet records that as its error.
        /// </summary>
        public abstract void CreateStructure(Packet p, PacketVersion version);
    }
}
