using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using SOLLATRA.Legacy.Communication;
using SOLLATRA.Legacy.Communication.Commands;
using SOLLATRA.Legacy.Communication.DataSentences;
using Xunit;

namespace SOLLATRA.Tests.Legacy
{
    public class CommandParserTests
    {
        private readonly List<string> _ok = new List<string>();
        private readonly List<string> _failed = new List<string>();

        private SOLLATRACommandParser NewParser()
        {
            var parser = new SOLLATRACommandParser();
            parser.Success += (s, e) => _ok.Add(e.fullCommand);
            parser.Failure += (s, e) => _failed.Add(e.description);
            return parser;
        }

        [Fact]
        public void SentenceArrivingInPartsIsParsedWhole()
        {
            var parser = NewParser();
            // Characters before the first '$' are dropped without a failure.
            parser.ParsePart("noise$1,2,A");
            // The "\r" ends this part and the "\n" begins the next, yet the suffix is still
            // matched.
            parser.ParsePart("B,12,*345\r");
            parser.ParsePart("\n$B,2,GT\r\n");

            Assert.Equal(new[] { "$1,2,AB,12,*345\r\n", "$B,2,GT\r\n" }, _ok);
            Assert.Empty(_failed);
        }

        [Theory]
        [InlineData("$1,2,ABC\r\n")]        // command longer than two letters
        [InlineData("$1,,AB\r\n")]          // empty field
        [InlineData("$1,|,AB\r\n")]         // empty field split across two parts
        [InlineData("$1,2,AB,1*2\r\n")]     // checksum not after a comma
        [InlineData("$1,2,AB,12,*3a\r\n")]  // checksum not a number
        [InlineData("$1,2,AB,12345678\r\n")] // longer than MaxSentenceLength
        public void MalformedSentenceFails(string parts)
        {
            var parser = NewParser();
            // The last case is 18 characters long, over this limit.
            parser.MaxSentenceLength = 16;
            // A '|' splits a case into parts, so "$1,|,AB" arrives as "$1," and ",AB\r\n".
            foreach (var part in parts.Split('|'))
                parser.ParsePart(part);

            Assert.Empty(_ok);
            Assert.Single(_failed);
        }

        [Fact]
        public void DollarInsideASentenceStartsTheNextOne()
        {
            var parser = NewParser();
            // The first "$1," fails when the second '$' arrives, and the sentence restarts there.
            parser.ParsePart("$1,$1,2,AB\r\n");

            Assert.Single(_failed);
            Assert.Equal(new[] { "$1,2,AB\r\n" }, _ok);
        }

        [Fact]
        public void SentenceRestartedAtADollarCountsItsFieldsFromTheFirst()
        {
            var states = new List<string>();
            var parser = NewParser();
            parser.Failure += (s, e) => states.Add(e.failState.curField + " " + e.failState.FieldType);
            // The '$' fails field 2; after the restart the 'x' fails field 1, not field 3.
            parser.ParsePart("$1,$1x\r\n");

            Assert.Equal(new[] { "2 Integer", "1 Integer" }, states);
        }
    }

    public class PhasedParserTests
    {
        private static T WithPhases<T>(T parser) where T : PhasedParser
        {
            parser.Prefix = "$";
            parser.Suffix = "\r\n";
            parser.Delimiter = ',';
            // Here ID takes 1 to 4 digits, CMD 2 uppercase letters, and OPT up to 3 letters or
            // digits.
            parser.AddPhase(new ParserPhase("ID", 1, 4, true, char.IsDigit));
            parser.AddPhase(new ParserPhase("CMD", 2, 2, true, char.IsUpper));
            parser.AddPhase(new ParserPhase("OPT", 0, 3, false, char.IsLetterOrDigit));
            return parser;
        }

        [Fact]
        public void SentenceSplitsIntoItsFieldsAndTheOptionalOneMayBeLeftOff()
        {
            var parser = WithPhases(new PhasedParser());
            Assert.Equal(new[] { "12", "AB", "x1" }, parser.Parse("$12,AB,x1\r\n"));
            Assert.Equal(new[] { "12", "AB" }, parser.Parse("$12,AB\r\n"));
        }

        [Theory]
        [InlineData("12,AB\r\n", "No Prefix")]
        [InlineData("$12,AB\n", "No Suffix")]
        [InlineData("$1,A\r\n", "Sentence too short")]
        [InlineData("$12345,AB,xyz\r\n", "Sentence too long")]
        [InlineData("$1,AB,x,y\r\n", "Too many fields")]
        [InlineData("$12345,AB\r\n", "Field too large")]
        [InlineData("$1a,AB\r\n", "Invalid character in field")]
        public void MalformedSentenceIsRejectedWithItsReason(string sentence, string reason)
        {
            var ex = Assert.Throws<ArgumentException>(() => WithPhases(new PhasedParser()).Parse(sentence));
            Assert.Equal(reason, ex.Message);
        }

        [Fact]
        public void RequiredPhaseCannotFollowAnOptionalOne()
        {
            var parser = WithPhases(new PhasedParser());
            // A required phase after the optional OPT is refused; once OPT is removed it is
            // accepted.
            Assert.Throws<ArgumentException>(() => parser.AddPhase(new ParserPhase("X", 1, 1, true, char.IsDigit)));
            parser.RemovePhase("OPT");
            parser.AddPhase(new ParserPhase("X", 1, 1, true, char.IsDigit));
            Assert.Equal(new[] { "12", "AB", "3" }, parser.Parse("$12,AB,3\r\n"));
        }

        [Fact]
        public void IncrementalParserRaisesSuccessForEachSentenceOfItsParts()
        {
            var ok = new List<string>();
            var failed = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));
            parser.Failure += (s, e) => failed.Add(e.FailedSentence);

            // Unlike SOLLATRACommandParser, this parser reports the "X" before the '$' as a failed
            // sentence.
            parser.AddPart("X$12,A");
            parser.AddPart("B,x1\r\n$7,CD\r\n");
            // CMD needs two letters; the whole sentence's check fails it.
            parser.AddPart("$12,A\r\n");

            Assert.Equal(new[] { "12|AB|x1", "7|CD" }, ok);
            Assert.Equal(new[] { "X", "$12,A\r\n" }, failed);
        }

        [Theory]
        [InlineData("#")]
        [InlineData("<E>")]
        public void IncrementalParserEndsTheSentenceOnItsLastSuffixCharacter(string suffix)
        {
            var ok = new List<string>();
            var failed = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            parser.Suffix = suffix;
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));
            parser.Failure += (s, e) => failed.Add(e.FailedSentence);

            parser.AddPart("$12,AB" + suffix + "$7,CD" + suffix);

            Assert.Equal(new[] { "12|AB", "7|CD" }, ok);
            Assert.Empty(failed);
        }

        [Fact]
        public void IncrementalParserReadsTheCharacterThatBreaksTheSuffixAsFieldData()
        {
            var ok = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            parser.Suffix = "Z#";
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));

            // The first 'Z' starts the suffix and the second breaks it, so the first 'Z' is data;
            // "Z#" then ends the sentence, giving "AZ".
            parser.AddPart("$12,AZZ#");

            Assert.Equal(new[] { "12|AZ" }, ok);
        }

        [Theory]
        [InlineData("$a")]         // the first character after the prefix is not a digit
        [InlineData("$1,A,")]      // CMD one letter short
        [InlineData("$12345")]     // ID one digit too long
        [InlineData("$12,AB,x-")]  // '-' fits neither optional phase
        public void IncrementalParserFailsOnTheCharacterThatBreaksAPhase(string part)
        {
            var failed = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            // MORE is a second optional phase, 1 to 2 digits long.
            parser.AddPhase(new ParserPhase("MORE", 1, 2, false, char.IsDigit));
            parser.Failure += (s, e) => failed.Add(e.FailedSentence);

            parser.AddPart(part);

            Assert.Equal(new[] { part }, failed);
        }

        [Fact]
        public void IncrementalParserPassesOnASuccessSubscribersExceptionAndGoesOn()
        {
            var ok = new List<string>();
            var failed = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            parser.Success += (s, e) => { ok.Add(String.Join("|", e.Data)); if (ok.Count == 1) throw new InvalidOperationException(); };
            parser.Failure += (s, e) => failed.Add(e.FailedSentence);

            // The subscriber's exception leaves AddPart, yet the next part is still parsed.
            Assert.Throws<InvalidOperationException>(() => parser.AddPart("$12,AB\r\n"));
            parser.AddPart("$7,CD\r\n");

            Assert.Equal(new[] { "12|AB", "7|CD" }, ok);
            Assert.Empty(failed);
        }

        [Fact]
        public void IncrementalParserPassesOnAFailureSubscribersExceptionAndGoesOn()
        {
            var ok = new List<string>();
            var failed = new List<string>();
            var parser = WithPhases(new PhasedIncrementalParser());
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));
            parser.Failure += (s, e) => { failed.Add(e.FailedSentence); if (failed.Count == 1) throw new InvalidOperationException(); };

            // The '1' breaks CMD, which takes only uppercase letters.
            Assert.Throws<InvalidOperationException>(() => parser.AddPart("$1,A1"));
            parser.AddPart("$7,CD\r\n");

            Assert.Equal(new[] { "7|CD" }, ok);
            Assert.Equal(new[] { "$1,A1" }, failed);
        }
    }

    public class StaticParserTests
    {
        private static T WithLimits<T>(T parser) where T : StaticParser
        {
            parser.Prefix = "$";
            parser.Suffix = "\r\n";
            parser.Delimiter = ',';
            // Here sentences are 5 to 16 characters long, with 2 to 3 fields of 1 to 4 characters
            // each.
            parser.SetLengthRange(5, 16);
            parser.SetFieldCountRange(2, 3);
            parser.SetFieldLengthRange(1, 4);
            return parser;
        }

        [Fact]
        public void IncrementalParserRaisesSuccessForEachSentenceOfItsParts()
        {
            var ok = new List<string>();
            var failed = new List<string>();
            var parser = WithLimits(new IncrementalParser());
            parser.FailOnPrefixStart = true;
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));
            parser.Failure += (s, e) => failed.Add(e.FailedSentence);

            parser.AddPart("$12,A");
            parser.AddPart("B\r\nX$1,2,3\r\n");
            // One field only: reported as a failure, and the next sentence still parses; a '\r'
            // that the '\n' of the suffix does not follow is data.
            parser.AddPart("$1\r\n$1\rXY,AB\r\n");
            // After a '$' inside data, a later error with no '$' behind it starts no sentence.
            parser.AddPart("$1$3,4\r\nX");
            parser.AddPart("5,6\r\n");

            Assert.Equal(new[] { "12|AB", "1|2|3", "1\rXY|AB", "3|4" }, ok);
            // Characters outside any sentence, such as the "X" in the second part, fail with an
            // empty FailedSentence.
            Assert.Equal(new[] { "", "$1\r\n", "$1", "", "" }, failed);
        }

        [Fact]
        public void IncrementalParserTakesAPartAddedWhileParsingAfterThePartInHand()
        {
            var ok = new List<string>();
            var parser = WithLimits(new IncrementalParser());
            parser.Success += (s, e) =>
            {
                ok.Add(String.Join("|", e.Data));
                if (ok.Count == 1)
                    parser.AddPart("4\r\n");
            };

            parser.AddPart("$1,2\r\n$3,");

            Assert.Equal(new[] { "1|2", "3|4" }, ok);
        }

        [Fact]
        public void IncrementalParserGoesOnAfterASuccessSubscriberThrows()
        {
            var ok = new List<string>();
            var parser = WithLimits(new IncrementalParser());
            parser.Success += (s, e) =>
            {
                ok.Add(String.Join("|", e.Data));
                if (ok.Count == 1)
                    throw new InvalidOperationException();
            };

            // The exception leaves AddPart, and the next part still parses.
            Assert.Throws<InvalidOperationException>(() => parser.AddPart("$1,2\r\n"));
            parser.AddPart("$3,4\r\n");

            Assert.Equal(new[] { "1|2", "3|4" }, ok);
        }

        [Fact]
        public void IncrementalParserEndsTheSentenceOnAOneCharacterSuffix()
        {
            var ok = new List<string>();
            var parser = WithLimits(new IncrementalParser());
            parser.Suffix = "#";
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));

            parser.AddPart("$12,AB#$1,2#");

            Assert.Equal(new[] { "12|AB", "1|2" }, ok);
        }

        [Theory]
        [InlineData("$1234,AB\r\n")]  // first field at the longest length
        [InlineData("$1\rX,AB\r\n")]  // a broken suffix leaves its characters in the field
        public void IncrementalParserCountsFieldLengthsAsStaticParserDoes(string sentence)
        {
            var ok = new List<string>();
            var parser = WithLimits(new IncrementalParser());
            parser.Success += (s, e) => ok.Add(String.Join("|", e.Data));

            parser.AddPart(sentence);

            // StaticParser.Parse gives the expected fields: "1234" at the 4-character limit, and
            // "1\rX" with the '\r' kept.
            Assert.Equal(new[] { String.Join("|", WithLimits(new StaticParser()).Parse(sentence)) }, ok);
        }

        [Theory]
        [InlineData("$\r\n")]                // shorter than the length range
        [InlineData("$1234,1234,1234\r\n")]  // longer than the length range
        [InlineData("#12,AB\r\n")]           // wrong prefix
        [InlineData("$12,AB\n\n")]           // wrong suffix
        [InlineData("$12345\r\n")]           // too few fields
        [InlineData("$1,2,3,4\r\n")]         // too many fields
        [InlineData("$1,,2\r\n")]            // empty field
        [InlineData("$12345,2\r\n")]         // field too long
        public void TryParseRejectsSentenceOutsideTheLimits(string sentence)
        {
            IList<string> data;
            Assert.False(WithLimits(new StaticParser()).TryParse(sentence, out data));
            // A refused sentence leaves data null.
            Assert.Null(data);
        }
    }

    public class PortNameTests
    {
        [Fact]
        public void FriendlyNameGivesThePortItNames()
        {
            var port = new PortName("USB Serial Port (COM12)");
            // The number is read from "COM12" inside the parentheses.
            Assert.Equal(12, port.PortID);
            Assert.Equal("COM12", port.SimpleName);
        }
    }

    public class SerialPortExTests
    {
        /// <summary>
        /// These libc calls make the pty, so this test runs only where libc can be loaded.
        /// </summary>
        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int close(int fd);

        [Fact]
        public void PortWithoutANameOpensNothing()
        {
            using (var port = new SerialPortEx())
            {
                // With no name, Open returns without throwing and leaves the port closed.
                port.Open();
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void WriteThatTimesOutRaisesNoDataTx()
        {
            // Nobody reads the pty's master end, so a long write fills it and times out. A port
            // name reads COMn, so a link of that name in the working folder leads to the pty.
            int master = posix_openpt(0x102); // O_RDWR | O_NOCTTY
            // POSIX requires grantpt and unlockpt before the pty's slave end can be opened.
            grantpt(master);
            unlockpt(master);
            // The process id gives each run its own link name in the working folder.
            string link = "COM" + System.Diagnostics.Process.GetCurrentProcess().Id;
            // ptsname returns a static buffer, so the string is copied out at once.
            symlink(Marshal.PtrToStringAnsi(ptsname(master)), link);
            try
            {
                using (var port = new SerialPortEx(new PortName(link)))
                {
                    bool sent = false;
                    port.DataTx += (s, e) => sent = true;
                    port.Open();
                    Assert.True(port.IsOpen);
                    // 200000 characters are more than the unread pty takes, so the write times
                    // out.
                    port.Write(new string('x', 200000));
                    Assert.False(sent);
                }
            }
            finally
            {
                // This removes the link, not the pty it points to; the master is closed even if
                // the test fails.
                File.Delete(link);
                close(master);
            }
        }
    }
}
