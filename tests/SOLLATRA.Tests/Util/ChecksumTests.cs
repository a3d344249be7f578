using System.Text;
using SOLLATRA.Util;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class ChecksumTests
    {
        [Fact]
        public void Crc16IsTheX25CrcWithItsBytesSwapped()
        {
            // CRC-16/X-25 of "123456789" is 0x906E.
            Assert.Equal(0x6E90, CRC16.crc16("123456789"));
            // Only the given length is read.
            Assert.Equal(0x6E90, CRC16.crc16(Encoding.ASCII.GetBytes("123456789XYZ"), 9));
            // Empty input gives zero, because the 0xFFFF start value is inverted again by the
            // final XOR.
            Assert.Equal(0x0000, CRC16.crc16(new byte[0]));
        }

        [Fact]
        public void SollatraChecksumIsTheInvertedByteSumAndChecksTheLastByte()
        {
            // 0x01 + 0x02 = 0x03, and the inverse of 0x03 is 0xFC.
            Assert.Equal(0xFC, SOLLATRAChecksum.Compute(new byte[] { 0x01, 0x02 }));
            // The sum wraps at 256: 0xFF + 0x02 = 0x01.
            Assert.Equal(0xFE, SOLLATRAChecksum.Compute(new byte[] { 0xFF, 0x02 }));

            Assert.True(SOLLATRAChecksum.CheckData(new byte[] { 0x01, 0x02, 0xFC }));
            // Changing a data byte breaks the match with the trailing checksum.
            Assert.False(SOLLATRAChecksum.CheckData(new byte[] { 0x01, 0x03, 0xFC }));
        }
    }
}
