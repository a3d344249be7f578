using System;
using System.IO;
using System.Threading.Tasks;
using SOLLATRA.Util;
using SOLLATRA.Util.RIFF;
using SOLLATRA.Util.Tracing;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class ReleaseTests
    {
        [Fact]
        public async Task TriggerReleasesTheWaitInProgress()
        {
            var wait = new AsyncObjectWaitEx<string>(s => s == "OK");
            var got = wait.WaitOneAsync(TimeSpan.FromSeconds(5));
            // A value the predicate refuses leaves the wait pending.
            Assert.False(wait.TrySetOne("NO"));
            Assert.True(wait.TrySetOne("OK"));
            Assert.Equal("OK", await got);
        }

        [Fact]
        public void DisposedTraceManagerSaysSo()
        {
            string traceFile = Path.GetTempFileName();
            var manager = new TraceManager(traceFile);
            manager.Dispose();
            Assert.True(manager.IsDisposed);
            File.Delete(traceFile);
        }

        [Fact]
        public void FailedChunkWriteReleasesTheTempFile()
        {
            using (var chunk = new RIFF_FileBufferedWaveDataChunk(8))
            {
                chunk.BeginSamples();
                // 2048 bytes of samples are more than the 1024-byte stream below can hold.
                chunk.WriteSamples(new byte[2048]);
                chunk.CommitSamples();
                // A full target stream stops the copy part-way.
                Assert.Throws<NotSupportedException>(() => chunk.Write(new MemoryStream(new byte[1024])));
                // Starting a new sample pass after the failed write checks that the temp file was
                // released.
                chunk.BeginSamples();
            }
        }
    }
}
