using System;
using System.IO;
using SOLLATRA.Util.Tracing;
using SOLLATRA.Win32;
using Xunit;

namespace SOLLATRA.Tests.Disk
{
    /// <summary>
    /// Disk on a disk image that each test makes; off Windows its kernel32 calls go to the
    /// stand-in in stubs/kernel32. Disk.DriveTraceManager is static, so these tests stay in one
    /// class (xunit runs a class's tests one after another).
    /// </summary>
    public class DiskTests : IDisposable
    {
        private const int SectorSize = 512;
        private const int PageSize = 65536;
        private readonly string _dir;
        private readonly string _image;

        public DiskTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "sollatra-disk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            _image = Path.Combine(_dir, "usb.img");
            // Four pages; every byte of sector n holds n modulo 256.
            var bytes = new byte[4 * PageSize];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)(i / SectorSize);
            File.WriteAllBytes(_image, bytes);
        }

        public void Dispose()
        {
            // DriveTraceManager is static; resetting it keeps later tests from tracing to a
            // disposed manager.
            SOLLATRA.Win32.Disk.DriveTraceManager = null;
            Directory.Delete(_dir, true);
        }

        private SOLLATRA.Win32.Disk NewDisk(string path)
        {
            // 4 × 65536 / 512 gives 512 sectors.
            return new SOLLATRA.Win32.Disk(new DiskInfo("E:", path, "IMAGE", 4 * PageSize / SectorSize, SectorSize));
        }

        private byte[] ImageBytes(ulong sector, int count)
        {
            var bytes = new byte[count];
            // This reads the image file itself, not through the Disk.
            Array.Copy(File.ReadAllBytes(_image), (int)sector * SectorSize, bytes, 0, count);
            return bytes;
        }

        [Fact]
        public void SectorWrittenThroughAccessSectorIsInTheImageAfterClose()
        {
            var disk = NewDisk(_image);
            Assert.True(disk.TryOpen());
            var sector = disk.AccessSector(3, FileAccess.ReadWrite);
            Assert.Equal(3, sector.ReadByte(0));
            sector.WriteArray(0, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, 0, 4);
            // Close writes the changed page back to the image.
            disk.Close();

            Assert.False(disk.IsOpen);
            // Only four bytes were written, so the fifth still holds 3.
            Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 3 }, ImageBytes(3, 5));
            disk.Dispose();
        }

        [Fact]
        public void StreamSectorWriteIsInTheImageAfterFlushWhileOpen()
        {
            using (var disk = NewDisk(_image))
            {
                Assert.True(disk.TryOpen());
                using (var stream = disk.StreamSector(130, FileAccess.ReadWrite))
                {
                    stream.Write(new byte[] { 7, 7 }, 0, 2);
                }
                // Sector 130 is on page 1, so the open's page 0 was left for it.
                Assert.Equal(new byte[] { 130, 130 }, ImageBytes(130, 2));
                // Flush writes page 1 back to the image.
                Assert.True(disk.Flush());
                Assert.Equal(new byte[] { 7, 7, 130 }, ImageBytes(130, 3));
            }
        }

        [Fact]
        public void ReadOnAnotherPageFlushesTheWrittenPageAndPagesInTheOther()
        {
            using (var disk = NewDisk(_image))
            {
                Assert.True(disk.TryOpen());
                disk.AccessSector(3, FileAccess.ReadWrite).Write(0, (byte)0x55);

                // Sector 300 lies on page 2 (byte 153600).
                var other = disk.AccessSector(300);
                // 300 modulo 256 gives 44 in every byte of sector 300.
                Assert.Equal(300 % 256, other.ReadByte(SectorSize - 1));
                // Paging in page 2 first wrote the changed page 0 back.
                Assert.Equal(0x55, ImageBytes(3, 1)[0]);
                Assert.False(disk.HasError);

                // Back on page 0 the written byte is read from the image again.
                Assert.Equal(0x55, disk.AccessSector(3).ReadByte(0));
            }
        }

        [Fact]
        public void DiskWhoseImageCannotBeOpenedReportsTheErrorUntilItOpens()
        {
            string missing = Path.Combine(_dir, "missing.img");
            using (var disk = NewDisk(missing))
            {
                Assert.False(disk.TryOpen());
                Assert.False(disk.IsOpen);
                Assert.True(disk.HasError);
                Assert.Equal(2, disk.ErrorCode); // ERROR_FILE_NOT_FOUND
                Assert.Null(disk.AccessSector(0));

                File.Copy(_image, missing);
                // Now that the image exists, the disk is closed and opened again.
                disk.Close();
                Assert.True(disk.TryOpen());
                Assert.False(disk.HasError);
                Assert.Equal(3, disk.AccessSector(3).ReadByte(0));
            }
        }

        [Fact]
        public void TraceManagerFileHoldsTheTraceOfAnOpen()
        {
            string traceFile = Path.Combine(_dir, "trace.log");
            var manager = new TraceManager(traceFile);
            SOLLATRA.Win32.Disk.DriveTraceManager = manager;
            using (var disk = NewDisk(_image))
            {
                Assert.True(disk.TryOpen());
            }
            manager.Dispose();

            string[] lines = File.ReadAllLines(traceFile);
            Assert.Equal("Drive E: Opening Disk...", lines[0]);
            Assert.Equal("Drive E:   Creating Handle... Disk Handle Aquired", lines[1]);
            Assert.Equal("Drive E:   Dismounting... Disk Dismount Success", lines[2]);
            Assert.Equal("Drive E:   Locking... Disk Lock Success", lines[3]);
            Assert.Equal("Drive E: Disk Opened", lines[4]);
            // One page, 65536 bytes, is read in on open.
            Assert.Contains("Drive E: BufferFrom Succeded: Read 65536 bytes", lines);
        }
    }
}
