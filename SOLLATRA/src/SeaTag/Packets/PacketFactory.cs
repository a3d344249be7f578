using System;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Picks the packet class by the type byte and reads the packet from hex.
    /// </summary>
    public static class PacketFactory
    {
        private static readonly GeneralPacketConstructor emptyCtor = GeneralPacketConstructor.Create(
                    PacketFieldTypes.TYPE8)
                .AddVersion(PacketVersion.DSSLIB)
                .AddVersion(PacketVersion.SEALIB);

        /// <summary>
        /// Reads the packet at the start of hexData, version UNKNOWN.
        /// </summary>
        public static Packet ParsePacket(string hexData)
        {
            return ParsePacket(hexData, PacketVersion.UNKNOWN, 0);
        }

        /// <summary>
        /// Reads the packet that starts n bytes into hexData. "00" gives an Empty packet; no data,
        /// text that is not hex and an unknown type give a packet whose ErrorStringField says so.
        /// </summary>
        public static Packet ParsePacket(string hexData, PacketVersion version, int n)
        {
            if (hexData == null || hexData.Length < 2 * n + 2)
                return new Packet(hexData, new FailedConstructor("no packet data"), version);

            string hex = hexData.Substring(2 * n);
            PacketTypes type;
            try
            {
                type = (PacketTypes)HexConverter.GetBytes(hex.Substring(0, 2))[0];
            }
            catch (FormatException e)
            {
                return new Packet(hex, new FailedConstructor("not a packet: " + e.Message), version);
            }

            switch (type)
            {
                case PacketTypes.Empty: return new Packet(hex, emptyCtor, version);
                case PacketTypes.SDPT_POSDPT: return new PosDptPacket(hex, version);
                case PacketTypes.SDPT_POSMAG: return new PosMagPacket(hex, version);
                case PacketTypes.SDPT_POSTMP: return new PosTempPacket(hex, version);
                case PacketTypes.SDPT_GEO2ENG: return new Geo2EngPacket(hex, version);
                case PacketTypes.SDPT_MODEN3: return new ModEn3Packet(hex, version);
                default:
                    return new Packet(hex, new FailedConstructor(String.Format("unknown packet type 0x{0:X2}: {1}", (byte)type, hex)), version);
            }
        }

        /// <summary>
        /// Fails with the given text, which the packet records after the type field it keeps.
        /// </summary>
        private class FailedConstructor : PacketConstructor
        {
            private readonly string _error;

            public FailedConstructor(string error)
            {
                _error = error;
            }

            public override void CreateStructure(Packet p, PacketVersion version)
            {
                throw new NotSupportedException(_error);
            }
        }
    }
}
