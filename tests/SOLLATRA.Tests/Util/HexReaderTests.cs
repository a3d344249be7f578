using System.IO;
using SOLLATRA.Util;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class HexReaderTests
    {
        [Fact]
        public void ReadPastTheEndThrows()
        {
            using (var reader = new HexReader("0102"))
            {
                // "0102" holds two bytes, but a 24-bit read needs three.
                Assert.Throws<EndOfStreamException>(() => reader.ReadUInt24());
            }
        }
    }
}
