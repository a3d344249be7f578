using System.IO;
using SOLLATRA.Util;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class HexReaderTests
    {
        [Fact]
        public void ReadsEachWidthBigEndianWithItsSign()
        {
            using (var reader = new HexReader("7F80" + "FFFE" + "FFFE" + "800000" + "800000" + "FFFFFFFF" + "FFFFFFFF"))
            {
                Assert.Equal((byte)0x7F, reader.ReadByte());
                Assert.Equal((sbyte)-128, reader.ReadSByte());
                Assert.Equal((ushort)0xFFFE, reader.ReadUInt16());
                Assert.Equal((short)-2, reader.ReadInt16());
                Assert.Equal(0x800000u, reader.ReadUInt24());
                Assert.Equal(-0x800000, reader.ReadInt24());
                Assert.Equal(0xFFFFFFFFu, reader.ReadUInt32());
                Assert.Equal(-1, reader.ReadInt32());
            }
        }

        [Fact]
        public void ReadPastTheEndThrows()
        {
            using (var reader = new HexReader("0102"))
            {
                Assert.Throws<EndOfStreamException>(() => reader.ReadUInt24());
            }
        }
    }
}
