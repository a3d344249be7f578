using System;
using System.Collections.Concurrent;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Tokenization;
using Xunit;

namespace SOLLATRA.Tests.Protocol
{
    public class TokenizerTests : IDisposable
    {
        /// <summary>
        /// Events may come from the tokenizer's own thread, so they are collected in a
        /// BlockingCollection.
        /// </summary>
        private readonly SOLLATRATokenizer _tokenizer = new SOLLATRATokenizer();
        private readonly BlockingCollection<object> _events = new BlockingCollection<object>();

        public TokenizerTests()
        {
            _tokenizer.Success += (s, a) => _events.Add(new SOLLATRACommand(a));
            _tokenizer.Failure += (s, a) => _events.Add(a);
        }

        public void Dispose()
        {
            _tokenizer.Dispose();
        }

        private object Next()
        {
            object e;
            // The 5 s bound makes a missing event fail the test instead of hanging it.
            Assert.True(_events.TryTake(out e, TimeSpan.FromSeconds(5)), "no tokenizer event");
            return e;
        }

        private SOLLATRACommand NextCommand()
        {
            return Assert.IsType<SOLLATRACommand>(Next());
        }

        [Fact]
        public void SentenceInChunksBecomesOneCommand()
        {
            var sent = new SOLLATRACommand("0", "1", "RT", "SN", "1234");
            string text = sent.CommandText;
            // The cuts at 5 and 12 fall inside fields, so the tokenizer must keep its state across
            // Enqueue calls.
            _tokenizer.Enqueue(text.Substring(0, 5));
            _tokenizer.Enqueue(text.Substring(5, 7));
            _tokenizer.Enqueue(text.Substring(12));

            var got = NextCommand();
            Assert.Equal("1", got.Destination);
            Assert.Equal("0", got.Source);
            Assert.Equal("RT", got.Command);
            Assert.Equal(new[] { "SN", "1234" }, got.Data);
            // The received checksum text equals the sum computed for the sent sentence.
            Assert.Equal(sent.ComputedChecksum, got.Checksum);
            Assert.True(got.IsChecksumValid);
            // Three chunks give exactly one event.
            Assert.Empty(_events);
        }

        [Fact]
        public void SentencesWithAndWithoutChecksumAndData()
        {
            // Three sentences arrive in one chunk: no checksum, data without checksum, and a
            // checksum without data.
            _tokenizer.Enqueue("$1,0,OK\r\n$B,2,ST,MODEL,3\r\n$1,0,NO,*42\r\n");

            var plain = NextCommand();
            Assert.Equal("OK", plain.Command);
            Assert.Empty(plain.Data);
            // With no '*', Checksum stays null.
            Assert.Null(plain.Checksum);

            var data = NextCommand();
            Assert.Equal("B", data.Destination);
            Assert.Equal(new[] { "MODEL", "3" }, data.Data);
            Assert.Null(data.Checksum);

            var sum = NextCommand();
            Assert.Equal("NO", sum.Command);
            Assert.Empty(sum.Data);
            Assert.Equal("42", sum.Checksum);
        }

        [Fact]
        public void BadCharacterFailsSentenceAndDollarStartsNewOne()
        {
            _tokenizer.Enqueue("$1,0,R#T\r\n$1,0,O\r\n$1,0,\r\n$1,0,RT,SN$1,0,OK\r\n");

            var failure = Assert.IsType<TokenizerFailureArgs>(Next());
            Assert.Equal("Command", failure.PhaseID);
            Assert.Equal('#', failure.Character);
            // The characters after the failure up to the next '$' fail one by one; so do commands
            // of fewer than two letters ending the line.
            object e;
            // How many failures come before the next command depends on the leftover characters,
            // so the loop drains them without counting.
            while ((e = Next()) is TokenizerFailureArgs) { }
            // The half sentence "$1,0,RT,SN" is dropped when the next '$' arrives.
            var ok = Assert.IsType<SOLLATRACommand>(e);
            Assert.Equal("OK", ok.Command);
            Assert.Empty(_events);
        }

        [Fact]
        public void DataFieldRefusesSecondPeriodAndInnerMinus()
        {
            // Characters left over after a failure fail in the Start phase until the next '$'.
            _tokenizer.Enqueue("$1,0,RT,1.2.3$1,0,RT,-1.5,2-\r\n$1,0,OK\r\n");
            var phases = new System.Collections.Generic.List<string>();
            object e;
            while ((e = Next()) is TokenizerFailureArgs f)
            {
                // Start-phase failures are skipped because their number depends on the leftover
                // characters.
                if (f.PhaseID != "Start")
                    phases.Add(f.PhaseID);
            }
            Assert.Equal(new[] { "Data_0", "Data_1" }, phases);
            Assert.Equal("OK", Assert.IsType<SOLLATRACommand>(e).Command);
        }
    }
}
