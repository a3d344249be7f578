using System;
using System.Threading.Tasks;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Structure;
using Xunit;

namespace SOLLATRA.Tests.Protocol
{
    public class CommandTests
    {
        [Fact]
        public void BuiltCommandParsesBackWithValidChecksum()
        {
            // The first number is the source and the second the destination. The text puts the
            // destination first, hence "$1,0".
            var cmd = new SOLLATRACommand(0, 1, "GT", "SN");
            // The checksum follows a '*' after the last field, and the sentence ends in CR LF.
            Assert.StartsWith("$1,0,GT,SN,*", cmd.CommandText);
            Assert.EndsWith("\r\n", cmd.CommandText);

            var parsed = new SOLLATRACommand(cmd.CommandText);
            Assert.True(parsed.IsChecksumValid);
            Assert.True(parsed.Equals(cmd));
        }

        [Fact]
        public void CommandWithoutDataParsesBackWithoutData()
        {
            var cmd = new SOLLATRACommand(15, 3, "ID");
            var parsed = new SOLLATRACommand(cmd.CommandText);
            Assert.Empty(parsed.Data);
            Assert.True(parsed.IsChecksumValid);
            Assert.True(cmd.Equals((SOLLATRACommand)cmd.Clone()));
        }

        [Fact]
        public void ChangedFieldOrForeignChecksumIsInvalid()
        {
            var cmd = new SOLLATRACommand(0, 1, "ST", "SN", "12");
            // Only the data is changed, so the old checksum text stays and no longer fits.
            var tampered = new SOLLATRACommand(cmd.CommandText.Replace(",12,", ",13,"));
            Assert.False(tampered.IsChecksumValid);

            // Without a checksum the parsed sentence computes its own.
            var bare = new SOLLATRACommand("$1,0,OK\r\n");
            Assert.True(bare.IsChecksumValid);
        }

        [Fact]
        public void TextThatIsNoSentenceIsRefused()
        {
            // A sentence must start with '$', and command letters must be upper case.
            Assert.Throws<ArgumentException>(() => new SOLLATRACommand("1,0,OK\r\n"));
            Assert.Throws<ArgumentException>(() => new SOLLATRACommand("$1,0,ok\r\n"));
        }

        [Fact]
        public async Task GateWaitPassesOverOtherCommands()
        {
            var gate = new SOLLATRACommandGate();
            // Both waits are registered before anything arrives. "NO" matches neither and is
            // passed over. "RT" comes after "OK", yet each wait still gets its own command.
            var rt = gate.WaitForAsync(c => c.Command == "RT", TimeSpan.FromSeconds(5));
            var ok = gate.WaitForAsync("OK", TimeSpan.FromSeconds(5));
            gate.Recieve(new SOLLATRACommand(0, 1, "NO"));
            gate.Recieve(new SOLLATRACommand(0, 1, "OK"));
            gate.Recieve(new SOLLATRACommand(0, 1, "RT", "SN", "1234"));
            // The awaited result may be null, so a miss fails the assert instead of throwing.
            Assert.Equal("RT", (await rt)?.Command);
            Assert.Equal("OK", (await ok)?.Command);

            // The old gate: a wait that times out is no success.
            var old = new SOLLATRACommandGateOld();
            old.AddTrigger("OK");
            // Nothing is received, so the 100 ms wait times out.
            Assert.False(old.WaitFor("OK", 100, out _));
        }
    }
}
