using System;
using System.Linq;
using SOLLATRA.SeaTag.Packets;
using Xunit;

namespace SOLLATRA.Tests.Packets
{
    public class PacketTests
    {
        /// <summary>
        /// CSVString and CSVHeaders end every row with Environment.NewLine, so expected rows are
        /// built with it rather than a fixed "\n".
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        // Depth 1234.5 m.
        internal const string Depth = "013039";
        // Serial 1234, Argos no. 7, noon 2020-01-01 12:00:00 UTC, day 21600*2 s, 3.3 V, 2.5 V,
        // -1.5 deg C, status 5, checksum 0x80.
        internal const string Geo1234 = "1004D200075E0C89C054600CE409C4FF6A0580";
        // Geo1234 with one changed bit in the body: serial 1235, and the checksum no longer fits.
        internal const string Geo1235BadSum = "1004D300075E0C89C054600CE409C4FF6A0580";
        // Serial 1234, Argos no. 258, 90061 s elapsed, 30 days, 200*16 mV, 150*16 mV, 12.34 deg C,
        // 400 m, status 1, checksum 0xE6.
        internal const string Mod1234 = "1104D20000010200015FCD001EC89604D20FA001E6";

        [Fact]
        public void LogPacketDecodesToItsCsvRow()
        {
            Packet p = PacketFactory.ParsePacket(Depth);

            Assert.IsType<PosDptPacket>(p);
            Assert.Equal("SDPT_POSDPT,\"depth daily avg. (m)\"" + NL, p.CSVHeaders);
            Assert.Equal("SDPT_POSDPT,1234.5" + NL, p.CSVString);
        }

        [Theory]
        [InlineData("00", PacketTypes.Empty, typeof(Packet))]
        [InlineData("020001", PacketTypes.SDPT_POSMAG, typeof(PosMagPacket))]
        [InlineData("03FF6A", PacketTypes.SDPT_POSTMP, typeof(PosTempPacket))]
        [InlineData(Geo1234, PacketTypes.SDPT_GEO2ENG, typeof(Geo2EngPacket))]
        [InlineData(Mod1234, PacketTypes.SDPT_MODEN3, typeof(ModEn3Packet))]
        public void TypeBytePicksThePacketClass(string hex, PacketTypes type, Type cls)
        {
            Packet p = PacketFactory.ParsePacket(hex, PacketVersion.DSSLIB, 0);

            Assert.Equal(type, p.PacketType);
            Assert.Equal(cls, p.GetType());
            // Decoding faults are recorded as a trailing ErrorStringField rather than thrown, so
            // its absence means every field of the layout was read.
            Assert.DoesNotContain(p.fields, f => f is ErrorStringField);
        }

        [Fact]
        public void EngineeringLayoutsDecodeBigEndianWithScaleAndChecksum()
        {
            var geo = (Geo2EngPacket)PacketFactory.ParsePacket(Geo1234);
            Assert.Equal("SDPT_GEO2ENG,\"tag serial number\",\"argos transmission number\",\"noon date and time\",\"day length\","
                + "\"solar panel voltage (V)\",\"capacitor voltage (V)\",\"temperature (deg C)\",\"tag status bitfield (SAM)\","
                + "\"checksum\",\"checksum valid\"" + NL, geo.CSVHeaders);
            // A day length of 21600*2 = 43200 s prints as 12:00:00. Checksum 0x80 prints in
            // decimal as 128.
            Assert.Equal("SDPT_GEO2ENG,1234,7,2020-01-01 12:00:00,12:00:00,3.3,2.5,-1.5,5,128,True" + NL, geo.CSVString);
            Assert.Equal(1234, geo.TagSN);
            Assert.Equal(7, geo.ArgosTxSN);
            Assert.True(geo.IsChecksumOK);

            var mod = (ModEn3Packet)PacketFactory.ParsePacket(Mod1234);
            // 90061 s is 1 d 1 h 1 min 1 s, so it prints as "1.01:01:01". 200*16 mV = 3.2 V and
            // 150*16 mV = 2.4 V. Checksum 0xE6 prints as 230.
            Assert.Equal("SDPT_MODEN3,1234,258,1.01:01:01,30,3.2,2.4,12.34,400,1,230,True" + NL, mod.CSVString);
            Assert.Equal(258, mod.ArgosTxSN);

            // A bad checksum does not stop decoding: the fields are still read, and TagSN takes
            // the changed value.
            var bad = (IEngPacket)PacketFactory.ParsePacket(Geo1235BadSum);
            Assert.False(bad.IsChecksumOK);
            Assert.Equal(1235, bad.TagSN);
        }

        [Theory]
        [InlineData(FieldWidth.U8, "FF", 1D, 255D)]
        [InlineData(FieldWidth.U16, "FFFE", 1D, 65534D)]
        [InlineData(FieldWidth.U24, "FFFFFF", 0.000001D, 16.777215D)]
        [InlineData(FieldWidth.U32, "FFFFFFFF", 1D, 4294967295D)]
        [InlineData(FieldWidth.I8, "80", 1D, -128D)]
        [InlineData(FieldWidth.I16, "FF6A", 0.01D, -1.5D)]
        [InlineData(FieldWidth.I24, "FFFA24", 0.001D, -1.5D)]
        [InlineData(FieldWidth.I32, "80000000", 1D, -2147483648D)]
        public void DoubleFieldReadsItsWidthSignAndScale(FieldWidth width, string hex, double scale, double expected)
        {
            var field = new DoubleField("X", "\"x\"", 0, scale, width);
            // One spare byte follows the field, so the position check shows the field reads
            // exactly its width and no further.
            using (var reader = new SOLLATRA.Util.HexReader(hex + "00"))
            {
                field.ReadValue(reader);
                // The reader's position counts the bytes consumed: two hex digits per byte.
                Assert.Equal(hex.Length / 2, reader.BaseStream.Position);
            }
            // Compared to 9 decimals because scaled values carry floating-point error. For
            // example, U24 FFFFFF is 16777215, and times 0.000001 that gives 16.777215.
            Assert.Equal(expected, (double)field.Value, 9);
        }

        [Fact]
        public void CsvRowParsesBackIntoTheSameFields()
        {
            var layout = GeneralPacketConstructor.Create(PacketFieldTypes.TYPE8, PacketFieldTypes.NOON_UTC32,
                PacketFieldTypes.DAYLENGTH16, PacketFieldTypes.HST_DUR16, PacketFieldTypes.MES32, PacketFieldTypes.TEMP16,
                PacketFieldTypes.SSTAT8, PacketFieldTypes.BLANK8, PacketFieldTypes.XSUM8, PacketFieldTypes.CHECKSUMVALID);
            // The first cell names the type from the TYPE8 byte, whatever layout is passed in.
            var read = new Packet("105E0C89C05460007800015FCDFF6A05076E", layout, PacketVersion.UNKNOWN);
            string row = read.CSVString;
            // BLANK8 prints 0 and XSUM8 prints its checksum in decimal.
            Assert.Equal("SDPT_GEO2ENG,2020-01-01 12:00:00,12:00:00,02:00:00,1.01:01:01,-1.5,5,0,110,True" + NL, row);

            // TrimEnd drops the newline so the last cell parses. Cell 0 holds the type name, just
            // as in the CSV row.
            var parsed = new Packet(row.TrimEnd().Split(','), layout, PacketVersion.UNKNOWN);
            Assert.Equal(row, parsed.CSVString);
        }

        [Fact]
        public void BadDataIsRecordedAsTheLastFieldNotThrown()
        {
            // Too short: what was read stays, the error names the first missing field.
            Packet shortPacket = PacketFactory.ParsePacket("1004D2");
            Assert.IsType<Geo2EngPacket>(shortPacket);
            // Fields that were not reached print empty, but the checksum cell prints 0 and its
            // validity False. The error is one extra cell, and the headers gain a matching column.
            Assert.Equal("SDPT_GEO2ENG,1234,,,,,,,0,,False,\"data too short: ends before field ARGOS_TXSN16\"" + NL, shortPacket.CSVString);
            Assert.EndsWith(",Error Information" + NL, shortPacket.CSVHeaders);
            Assert.False(((IEngPacket)shortPacket).IsChecksumOK);

            // Unknown type: its bytes are kept in the error text.
            Packet unknown = PacketFactory.ParsePacket("42AB", PacketVersion.DSSLIB, 0);
            // An unknown type byte is still kept as PacketType. Having no enum name, it prints as
            // the number 0x42 = 66.
            Assert.Equal((PacketTypes)0x42, unknown.PacketType);
            Assert.Equal("66,\"unknown packet type 0x42: 42AB\"" + NL, unknown.CSVString);

            // No data and text that is not hex.
            Assert.Equal("Empty,\"no packet data\"" + NL, PacketFactory.ParsePacket("").CSVString);
            // Text that is not hex gives an Empty packet with an error cell; no exception is
            // thrown.
            Assert.StartsWith("Empty,\"not a packet: ", PacketFactory.ParsePacket("ZZ01").CSVString);

            // A CSV row with fewer cells than the layout.
            Assert.Equal("SDPT_POSDPT,,\"data too short: ends before field DEPTH_AVG16\"" + NL,
                new PosDptPacket(new[] { "SDPT_POSDPT" }, PacketVersion.DSSLIB).CSVString);
        }

        [Fact]
        public void LayoutAppliesToItsVersionsAndUnknown()
        {
            var sealibOnly = GeneralPacketConstructor.Create(PacketFieldTypes.TYPE8, PacketFieldTypes.BYTE)
                .AddVersion(PacketVersion.SEALIB);

            // A layout added for SEALIB also serves packets of UNKNOWN version.
            Assert.Equal("SDPT_POSDPT,9" + NL, new Packet("0109", sealibOnly, PacketVersion.SEALIB).CSVString);
            Assert.Equal("SDPT_POSDPT,9" + NL, new Packet("0109", sealibOnly, PacketVersion.UNKNOWN).CSVString);
            // For any other version nothing is decoded: the row holds only the type and the error.
            Assert.Equal("SDPT_POSDPT,\"no DSSLIB layout for this packet\"" + NL,
                new Packet("0109", sealibOnly, PacketVersion.DSSLIB).CSVString);
        }

        [Fact]
        public void AddEngInfoCopiesThePacketWithTheSignalStrength()
        {
            var geo = (IEngPacket)PacketFactory.ParsePacket(Geo1234);
            // AddEngInfo returns a copy, so the original keeps signal strength 0. The copy appends
            // the value after "checksum valid".
            var withSig = (IEngPacket)geo.AddEngInfo(-118);

            Assert.Equal(-118, withSig.ArgosSigStr);
            Assert.Equal(0, geo.ArgosSigStr);
            Assert.EndsWith(",128,True,-118" + NL, ((Packet)withSig).CSVString);
            Assert.EndsWith(",\"argos signal strength (dB)\"" + NL, ((Packet)withSig).CSVHeaders);
            Assert.Equal(1234, withSig.TagSN);
        }
    }
}
