using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Base of the engineering packets (SDPT_GEO2ENG, SDPT_MODEN3), whose layouts stand below in
    /// this file, the one place they are set. Both start with the type byte and the tag's serial
    /// number and end with the checksum byte (SOLLATRAChecksum of all bytes before it); values
    /// are big-endian.
    /// </summary>
    public abstract class EngPacket : Packet, IEngPacket
    {
        protected EngPacket(string hexData, PacketConstructor ctor, PacketVersion version) : base(hexData, ctor, version) { }

        /// <summary>
        /// An engineering layout: TYPE8, SN16, the body's fields, XSUM8, CHECKSUMVALID; valid for
        /// DSSLIB and SEALIB.
        /// </summary>
        protected static GeneralPacketConstructor Layout(params PacketFieldTypes[] body)
        {
            PacketFieldTypes[] layout = new[] { PacketFieldTypes.TYPE8, PacketFieldTypes.SN16 }
                .Concat(body)
                .Concat(new[] { PacketFieldTypes.XSUM8, PacketFieldTypes.CHECKSUMVALID })
                .ToArray();
            return GeneralPacketConstructor.Create(layout)
                .AddVersion(PacketVersion.DSSLIB)
                .AddVersion(PacketVersion.SEALIB);
        }

        /// <summary>
        /// A copy of this packet with a field ARGOS_SIGSTR holding sigStr, placed after the
        /// packet's own fields (before an error field, which stays last).
        /// </summary>
        public Packet AddEngInfo(int sigStr)
        {
            EngPacket copy = (EngPacket)MemberwiseClone();
            copy.fields = new List<PacketField>(fields);

            int at = copy.fields.FindIndex(f => f is ErrorStringField);
            if (at < 0)
                at = copy.fields.Count;

            PacketField sigField = new DoubleField("ARGOS_SIGSTR", "\"argos signal strength (dB)\"", at, 1D, FieldWidth.I16);
            sigField.Value = (double)sigStr;
            copy.fields.Insert(at, sigField);
            return copy;
        }

        /// <summary>The Argos transmission number (0 when it was not read).</summary>
        public int ArgosTxSN
        {
            get { return Convert.ToInt32(fields.FirstOrDefault(f => f.Name.StartsWith("ARGOS_TXSN"))?.Value); }
        }

        /// <summary>The tag's serial number (0 when it was not read).</summary>
        public int TagSN
        {
            get { return Convert.ToInt32(FieldValue("SN16")); }
        }

        /// <summary>Whether the checksum byte matched; false when it was not read.</summary>
        public bool IsChecksumOK
        {
            get { return Convert.ToBoolean(FieldValue("CHECKSUMVALID")); }
        }

        /// <summary>The signal strength AddEngInfo added; 0 before.</summary>
        public int ArgosSigStr
        {
            get { return Convert.ToInt32(FieldValue("ARGOS_SIGSTR")); }
        }

        private object FieldValue(string name)
        {
            return fields.FirstOrDefault(f => f.Name == name)?.Value;
        }
    }

    /// <summary>
    /// Engineering packet with the light-geolocation figures, type 0x10, 19 bytes:
    /// TYPE8 (0x10), SN16, ARGOS_TXSN16, NOON_UTC32 (seconds since 1970-01-01 UTC),
    /// DAYLENGTH16 (2 s a count), VSOL16 (1 mV), VCAP16 (1 mV), TEMP16 (signed, 0.01 deg C),
    /// SSTAT8, XSUM8 (checksum of bytes 0-17), then CHECKSUMVALID (no bytes).
    /// </summary>
    public class Geo2EngPacket : EngPacket
    {
        /// <summary>
        /// Reads hex-encoded string data into a Geo2EngPacket.
        /// </summary>
        public Geo2EngPacket(string hexData, PacketVersion version) : base(hexData, ctor, version) { }

        protected static GeneralPacketConstructor ctor = Layout(
                    PacketFieldTypes.ARGOS_TXSN16, PacketFieldTypes.NOON_UTC32, PacketFieldTypes.DAYLENGTH16,
                    PacketFieldTypes.VSOL16, PacketFieldTypes.VCAP16, PacketFieldTypes.TEMP16,
                    PacketFieldTypes.SSTAT8);
    }

    /// <summary>
    /// Engineering packet with the mission figures, type 0x11, 21 bytes:
    /// TYPE8 (0x11), SN16, ARGOS_TXSN32, MES32 (mission elapsed seconds), ARGOS_DDC16 (days),
    /// VSOL_AVG8 (16 mV), VCAP_AVG8 (16 mV), TEMP_AVG16 (signed, 0.01 deg C),
    /// DEPTH_MAX16 (signed, 0.1 m), DSTAT8, XSUM8 (checksum of bytes 0-19), then CHECKSUMVALID
    /// (no bytes).
    /// </summary>
    public class ModEn3Packet : EngPacket
    {
        /// <summary>
        /// Reads hex-encoded string data into a ModEn3Packet.
        /// </summary>
        public ModEn3Packet(string hexData, PacketVersion version) : base(hexData, ctor, version) { }

        protected static GeneralPacketConstructor ctor = Layout(
                    PacketFieldTypes.ARGOS_TXSN32, PacketFieldTypes.MES32, PacketFieldTypes.ARGOS_DDC16,
                    PacketFieldTypes.VSOL_AVG8, PacketFieldTypes.VCAP_AVG8, PacketFieldTypes.TEMP_AVG16,
                    PacketFieldTypes.DEPTH_MAX16, PacketFieldTypes.DSTAT8);
    }
}
