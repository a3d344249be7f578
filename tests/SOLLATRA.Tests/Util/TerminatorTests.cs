using System;
using System.Diagnostics;
using System.Threading;
using SOLLATRA.Util;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class TerminatorTests
    {
        [Fact]
        public void CountdownTerminatorEndsALoopAfterItsTicks()
        {
            var terminator = new CountdownTerminator(3);
            int rounds = 0;
            terminator.Start();
            while (!terminator.IsExpired)
            {
                rounds++;
                terminator.Tick();
            }
            // Expiry is checked before each tick, so a count of 3 gives exactly 3 rounds.
            Assert.Equal(3, rounds);

            // A tick at zero does not wrap around.
            terminator.Tick();
            Assert.Equal(0u, terminator.Remaining);

            terminator.Restart();
            // Restart resets the count to its starting value as well as the expired state.
            Assert.Equal(3u, terminator.Remaining);
            terminator.Trigger();
            // Trigger expires the terminator even while ticks remain.
            Assert.True(terminator.IsExpired);
        }

        [Fact]
        public void TimeTerminatorEndsALoopAfterItsSpan()
        {
            var terminator = new TimeTerminator(TimeSpan.FromMilliseconds(200));
            // Not started yet: already expired.
            Assert.True(terminator.IsExpired);

            var watch = Stopwatch.StartNew();
            terminator.Start();
            Assert.True(terminator.Remaining > TimeSpan.Zero);
            while (!terminator.IsExpired)
                Thread.Sleep(10);
            // 150 rather than 200 leaves slack for clock and sleep granularity.
            Assert.True(watch.ElapsedMilliseconds >= 150);
            // Remaining stops at zero after expiry instead of going negative.
            Assert.Equal(TimeSpan.Zero, terminator.Remaining);

            terminator.Restart();
            Assert.False(terminator.IsExpired);
            terminator.Trigger();
            Assert.True(terminator.IsExpired);
        }
    }
}
