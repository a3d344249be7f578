namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Packet object for position-magnetic packets.
    /// </summary>
    public class PosMagPacket : Packet
    {
        /// <summary>
        /// Constructor for PosMagPackets. Initializes internal systems for packet handling.
        /// </summary>
        /// <param name="ver">Sets the version of this packet.</param>
        public PosMagPacket(PacketVersion ver) : base(ctor, ver)
        {
            // Only this empty constructor stamps the type; the CSV and hex constructors rely on
            // the parsed data to fill field 0. The shared static ctor lists the TYPE8 field first
            // and registers the DSSLIB and SEALIB versions, so fields[0] is that type field.
            fields[0].Value = PacketTypes.SDPT_POSMAG;
        } // end constructor

        /// <summary>
        /// Reads raw data into a PosMagPacket.
        /// </summary>
        /// <param name="data">The raw data to split into fields for this packet.</param>
        /// <param name="ver">Sets the version of this packet.</param>
        public PosMagPacket(string[] data, PacketVersion ver) : base(data, ctor, ver) {  /* no constructor code */ }

        /// <summary>
        /// Reads hex-encoded string data into a PosMagPacket.
        /// </summary>
        /// <param name="hexData">The hex-encoded data to split into fields for this packet.</param>
        /// <param name="ver">Sets the version of this packet.</param>
        public PosMagPacket(string hexData, PacketVersion ver) : base(hexData, ctor, ver) { /* no constructor code */ }

        // wee, one line constructor functions!
        protected static GeneralPacketConstructor ctor = GeneralPacketConstructor.Create(
                    PacketFieldTypes.TYPE8, PacketFieldTypes.MAG_MAVG16)
                .AddVersion(PacketVersion.DSSLIB)
                .AddVersion(PacketVersion.SEALIB);
        

    } // end packet
}
