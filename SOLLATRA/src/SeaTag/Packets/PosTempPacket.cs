namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Packet object for position-temperature packets.
    /// </summary>
    public class PosTempPacket : Packet
    {
        /// <summary>
        /// Constructor for PosTempPackets. Initializes internal systems for packet handling.
        /// </summary>
        /// <param name="version">Sets the version of this packet.</param>
        public PosTempPacket(PacketVersion version) : base(ctor, version)
        {
            // Only this empty constructor stamps the type; the CSV and hex constructors take field
            // 0 from the input data. The shared static ctor puts the TYPE8 field before TEMP16 and
            // registers DSSLIB and SEALIB, so index 0 is always the type field for every
            // PosTempPacket.
            fields[0].Value = PacketTypes.SDPT_POSTMP;
        } // end constructor

        /// <summary>
        /// Reads raw data into a PosTempPacket.
        /// </summary>
        /// <param name="csvData">The raw data to split into fields for this packet.</param>
        /// <param name="version">Sets the version of this packet.</param>
        public PosTempPacket(string[] csvData, PacketVersion version) : base(csvData, ctor, version) { /* no constructor code */ }

        /// <summary>
        /// Reads hex-encoded string data into a PosTempPacket.
        /// </summary>
        /// <param name="hexData">The hex-encoded data to split into fields for this packet.</param>
        /// <param name="version">Sets the version of this packet.</param>
        public PosTempPacket(string hexData, PacketVersion version) : base(hexData, ctor, version) { /* no constructor code */ }

        // wee, one line constructor functions!
        protected static GeneralPacketConstructor ctor = GeneralPacketConstructor.Create(
                    PacketFieldTypes.TYPE8, PacketFieldTypes.TEMP16)
                .AddVersion(PacketVersion.DSSLIB)
                .AddVersion(PacketVersion.SEALIB);

    } // end packet
}
