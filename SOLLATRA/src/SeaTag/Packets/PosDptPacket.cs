namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Packet object for position-depth packets.
    /// </summary>
    public class PosDptPacket : Packet
    {
        /// <summary>
        /// Constructor for PosDptPackets. Initializes internal systems for packet handling.
        /// </summary>
        /// <param name="version">Sets the version of this packet.</param>
        public PosDptPacket(PacketVersion version) : base(ctor, version)
        {
            // Only this empty constructor stamps the type; the CSV and hex constructors take field
            // 0 from the input data. The static ctor is shared by every PosDptPacket, lays out
            // TYPE8 then DEPTH_AVG16, and registers DSSLIB and SEALIB, which makes fields[0] the
            // type field.
            fields[0].Value = PacketTypes.SDPT_POSDPT;
        } // end constructor

        /// <summary>
        /// Reads raw data into a PosDptPacket.
        /// </summary>
        /// <param name="csvData">The raw data to split into fields for this packet.</param>
        /// <param name="version">Sets the version of this packet.</param>
        public PosDptPacket(string[] csvData, PacketVersion version) : base(csvData, ctor, version) { /* no constructor code */ }

        /// <summary>
        /// Reads hex-encoded string data into a PosDptPacket.
        /// </summary>
        /// <param name="hexData">The hex-encoded data to split into fields for this packet.</param>
        /// <param name="version">Sets the version of this packet.</param>
        public PosDptPacket(string hexData, PacketVersion version) : base(hexData, ctor, version) { /* no constructor code */ }

        // wee, one line constructor functions!
        protected static GeneralPacketConstructor ctor = GeneralPacketConstructor.Create(
                    PacketFieldTypes.TYPE8, PacketFieldTypes.DEPTH_AVG16)
                .AddVersion(PacketVersion.DSSLIB)
                .AddVersion(PacketVersion.SEALIB);

    } // end packet
}
