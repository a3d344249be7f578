namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A Packet type that contains a large header. This packet type is to be used internally only.
    /// </summary>
    public class HeaderPacket : Packet
    {
        /// <summary>
        /// A PacketConstructor for Header packets in all versions.
        /// Does not specify any lengthy or tricky packet gathering requirements.
        /// </summary>
        protected class HeaderPacketConstructor : PacketConstructor
        {
            // empty constructor
            public HeaderPacketConstructor() { }

            /// <summary>
            /// The HeaderPacketConstructor does not recognize versions and does not
            /// specify any special construction handling necessary.
            /// </summary>
            /// <param name="p">The packet to populate with field parsers.</param>
            /// <param name="version">Ignored.</param>
            public override void CreateStructure(Packet p, PacketVersion version)
            {
                // Order matters: the packet constructors assign by index, so the type must stay at
                // position 0 and the header text at position 1.
                p.fields.Add(new TypeField(0));
                // Starts empty; the HeaderPacket constructors overwrite it through fields[1]
                // afterwards.
                p.fields.Add(new HeaderField(""));
            }
        }


        /// <summary>
        /// Basic constructor.
        /// </summary>
        public HeaderPacket() : base(new HeaderPacketConstructor(), PacketVersion.UNKNOWN)
        {
            // mostly the constructor takes care of Everything basic in this packet,
            // so we only need to tweak our fields a little to get this
            // packet to do what we want.
            fields[0].Value = PacketTypes.HEADER;
            // Set again explicitly so the empty-header packet does not depend on the value
            // CreateStructure put there.
            fields[1].Value = "";
        }

        /// <summary>
        /// Constructor with a user defined data-set.
        /// </summary>
        /// <param name="header">The data to put in the header of this packet. This data can
        /// more or less be whatever you want.</param>
        public HeaderPacket(string header) : base(new HeaderPacketConstructor(), PacketVersion.UNKNOWN)
        {
            fields[0].Value = PacketTypes.HEADER;
            // The header text is stored as given; a null argument is passed straight through to
            // the field.
            fields[1].Value = header;
        }
    }
}
