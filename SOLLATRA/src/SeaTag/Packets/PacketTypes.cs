namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// The packet types, valued by the packet's first (type) byte. This is the one place of the
    /// type codes; multi-byte fields after the type byte are big-endian.
    /// </summary>
    public enum PacketTypes : byte
    {
        /// <summary>No packet ("00"), also what a log read without a reply gives.</summary>
        Empty = 0x00,
        SDPT_POSDPT = 0x01,
        SDPT_POSMAG = 0x02,
        SDPT_POSTMP = 0x03,
        /// <summary>Engineering packet, layout in Geo2EngPacket.</summary>
        SDPT_GEO2ENG = 0x10,
        /// <summary>Engineering packet, layout in ModEn3Packet.</summary>
        SDPT_MODEN3 = 0x11,
        /// <summary>Internal header packet; never read from hex.</summary>
        HEADER = 0xFE
    }
}
