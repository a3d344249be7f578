using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using SOLLATRA.SeaTag;
using SOLLATRA.SeaTag.Argos.Schema;
using static SOLLATRA.Tests.Packets.PacketTests;
using Xunit;

namespace SOLLATRA.Tests.Archive
{
    /// <summary>
    /// The archive paths are relative (Logs/...) and the update folder lies under
    /// ApplicationData, so these tests run alone, each in a fresh current directory, with
    /// XDG_CONFIG_HOME (Mono's ApplicationData) pointed inside it.
    /// </summary>
    [CollectionDefinition("Archive", DisableParallelization = true)]
    public class ArchiveCollection { }

    /// <summary>
    /// A fresh current directory with XDG_CONFIG_HOME pointed inside it, so SeaWatchArchive's
    /// Logs folders and update folder lie in it; Dispose restores both and deletes it. Only for
    /// collections that run alone (DisableParallelization): both settings are the process's.
    /// </summary>
    public sealed class ArchiveWorkDirectory : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these read the directory and
        /// variable before the constructor changes them.
        /// </summary>
        private readonly string _oldDirectory = Environment.CurrentDirectory;
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own
        /// folder.
        /// </summary>
        private readonly string _work = Path.Combine(Path.GetTempPath(), "pkt-archive-" + Guid.NewGuid().ToString("N"));

        public ArchiveWorkDirectory()
        {
            // The folder must exist before it becomes the current directory; setting a missing one
            // throws.
            Directory.CreateDirectory(_work);
            Environment.CurrentDirectory = _work;
            // This puts the update folder (updateTempDir) under the work folder, so Dispose
            // deletes it as well.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_work, "config"));
        }

        public void Dispose()
        {
            // This is restored first, so the folder being deleted is no longer the process's
            // current directory.
            Environment.CurrentDirectory = _oldDirectory;
            // If the variable was unset, _oldConfigHome is null and this removes it again.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Directory.Delete(_work, true);
        }
    }

    [Collection("Archive")]
    public class SeaWatchArchiveTests : IDisposable
    {
        private const int Id = 123;
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 0, 0, 0);

        /// <summary>
        /// This is built before the constructor runs, so the Logs folders below are made inside the
        /// fresh directory.
        /// </summary>
        private readonly ArchiveWorkDirectory _work = new ArchiveWorkDirectory();

        public SeaWatchArchiveTests()
        {
            // As SeaTagArchiveManager creates them before it opens an archive.
            Directory.CreateDirectory(SeaWatchArchive.ArchiveFolder);
            Directory.CreateDirectory(SeaWatchArchive.ArgosFolder);
            Directory.CreateDirectory(SeaWatchArchive.SeaTagFolder);
        }

        public void Dispose()
        {
            _work.Dispose();
        }

        [Fact]
        public void UpdateCreatesThenMergesPasses()
        {
            // Update returns (new passes, updated passes); its second argument becomes the program
            // number.
            var archive = new SeaWatchArchive(Id);
            var first = Pass("NK", Col(Geo1234, -120, 0), Col(Depth, -118, 1));
            var second = Pass("NP", Col(Geo1234, -115, 100));

            Assert.Equal(Tuple.Create(2, 0), archive.Update(Platform(first, second), 5));
            Assert.Equal(new[] { "123.xml", "123.xml.bak" }, Entries().Keys.OrderBy(k => k));
            Assert.Equal(2, Entries()["123.xml.bak"].program[0].platform[0].satellitePass.Length);

            // The first pass again, the second with one more message, and a new pass.
            var repeated = Pass("NK", Col(Geo1234, -120, 0), Col(Depth, -118, 1));
            var grown = Pass("NP", Col(Geo1234, -115, 100), Col(Mod1234, -117, 101));
            var added = Pass("MA", Col(Depth, -119, 300));

            // The repeated NK pass counts as neither, the grown NP pass as updated and MA as new:
            // (1, 1).
            Assert.Equal(Tuple.Create(1, 1), archive.Update(Platform(repeated, grown, added), 5));
            var log = Entries();
            var passes = log["123.xml"].program[0].platform[0].satellitePass;
            Assert.Equal(new[] { "NK", "NP", "MA" }, passes.Select(p => p.satellite));
            Assert.Equal(new[] { 2, 2, 1 }, passes.Select(p => p.nbMessage));
            Assert.Equal(5, log["123.xml"].program[0].programNumber);
            // The backup holds the log before this update.
            Assert.Equal(new[] { 2, 1 }, log["123.xml.bak"].program[0].platform[0].satellitePass.Select(p => p.nbMessage));
            // A successful update leaves no update folder behind.
            Assert.False(Directory.Exists(SeaWatchArchive.updateTempDir));
        }

        [Fact]
        public void PassWithoutMessagesIsKeptBesideNewPasses()
        {
            var archive = new SeaWatchArchive(Id);
            // This pass is built directly because Pass would call Max on no collects, which
            // throws.
            archive.Update(Platform(new satellitePass { satellite = "NK" }), 5);

            Assert.Equal(Tuple.Create(2, 0), archive.Update(Platform(Pass("NP", Col(Geo1234, -115, 100)), Pass("MA", Col(Depth, -119, 300))), 5));
            Assert.Equal(new[] { "NK", "NP", "MA" }, Entries()["123.xml"].program[0].platform[0].satellitePass.Select(p => p.satellite));
        }

        [Fact]
        public void UpdateOfAnUnreadableLogThrowsItsErrorAndReleasesTheZip()
        {
            var archive = new SeaWatchArchive(Id);
            // The truncated XML makes the archive's log unreadable before Update reads it.
            using (ZipArchive zip = ZipFile.Open(archive.ArchivePath, ZipArchiveMode.Update))
            using (var writer = new StreamWriter(zip.CreateEntry("123.xml").Open()))
                writer.Write("<data><program>");

            // XmlSerializer wraps a parse error in InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => archive.Update(Platform(Pass("NP", Col(Geo1234, -115, 100))), 5));
            // FileShare.None throws if Update still held the zip open, so this open proves it was
            // released.
            using (new FileStream(archive.ArchivePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void WriteCsvLogsWritesArgosSeaTagAndStats()
        {
            var archive = new SeaWatchArchive(Id);
            var located = Pass("NK", Col(Geo1234, -120, 0), Col(Geo1234, -110, 1), Col(Depth, -118, 2));
            located.location = new location
            {
                locationDate = T0, latitude = 43.5, longitude = -70.25, locationClass = "2",
                diagnostic = new diagnostic { latitude2 = 43.6, index = 1, nopc = 3, errorRadius = 250, semiMajor = 400, semiMinor = 100, orientation = 45 }
            };
            var plain = Pass("NP", Col(Geo1235BadSum, -125, 100), Col(Mod1234, -115, 101));
            archive.Update(Platform(located, plain), 5);

            archive.WriteCSVLogs(new SeaWatchArchive.ArchiveProcessOptions());

            // Argos CSV: one row a collect, each cell under its header, one sensor cell a byte.
            string[] argos = File.ReadAllLines(archive.ArgosCSVPath);
            // A header plus 3 + 2 collects gives 6 lines.
            Assert.Equal(6, argos.Length);
            // The Alarm column is found by its header, so the checks do not depend on its
            // position.
            int alarm = Array.IndexOf(argos[0].Split(','), "\"Alarm\"");
            foreach (string row in argos.Skip(1))
            {
                string[] cells = row.Split(',');
                Assert.Equal(new[] { "123", "SeaTag", "5" }, cells.Take(3));
                Assert.Equal(new[] { "A", "SEATAG" }, cells.Skip(alarm).Take(2));
            }
            Assert.Equal(new[] { "10", "04", "D2" }, argos[1].Split(',').Skip(alarm + 2).Take(3));

            // SeaTag CSV: one header a type, then the rows grouped by type.
            string[] seaTag = File.ReadAllLines(archive.SeaTagCSVPath);
            Assert.Equal("Beginning of log", seaTag[2]);
            // Three header lines, then 3 GEO2ENG rows (both Geo1234 collects and Geo1235BadSum), 1
            // POSDPT and 1 MODEN3: 11 lines in all.
            Assert.Equal(new[] { "SDPT_GEO2ENG", "SDPT_POSDPT", "SDPT_MODEN3", "SDPT_GEO2ENG", "SDPT_GEO2ENG", "SDPT_GEO2ENG", "SDPT_POSDPT", "SDPT_MODEN3" },
                seaTag.Skip(3).Select(l => l.Split(',')[0]));
            Assert.StartsWith("SDPT_GEO2ENG,\"tag serial number\"", seaTag[3]);
            Assert.Equal("SDPT_POSDPT,1234.5", seaTag[9]);
            // seaTag[8] is the Geo1235BadSum row, the last of the GEO2ENG rows.
            Assert.EndsWith(",False", seaTag[8]);

            // Stats: signal average, message and valid counts per tag.
            string stats = Path.Combine(SeaWatchArchive.SeaTagFolder, "123_stats.csv");
            // Tag 1234 has Geo1234 at -120 and -110 and Mod1234 at -115, giving an average of -115
            // over 3 messages. The Depth collect is not counted under any tag.
            Assert.Equal(new[] { "TagID,Avg Signal Strength,Message Count,Valid Message Count,Percent Valid", "1234,-115,3,3,100.000", "1235,-125,1,0,0.000" },
                File.ReadAllLines(stats));

            var culled = new SeaWatchArchive.ArchiveProcessOptions();
            culled.TagOptions.CullMessageRepeats = true;
            culled.StatsOptions.CullInvalid = true;
            archive.WriteCSVLogs(culled);

            // The Geo1234 collect repeated at minute 1 is dropped, taking the SeaTag CSV from 11
            // lines to 10.
            Assert.Equal(10, File.ReadAllLines(archive.SeaTagCSVPath).Length);
            // CullInvalid drops tag 1235, which has no valid message. Tag 1234 still counts both
            // repeats.
            Assert.Equal(new[] { "TagID,Avg Signal Strength,Message Count,Valid Message Count,Percent Valid", "1234,-115,3,3,100.000" },
                File.ReadAllLines(stats));
        }

        private static collect Col(string raw, int level, int minute)
        {
            return new collect { alarm = "A", date = T0.AddMinutes(minute), level = level, rawData = raw };
        }

        private static satellitePass Pass(string satellite, params collect[] collects)
        {
            // nbMessage and bestLevel follow from the collects, and each collect gets a message of
            // its own.
            return new satellitePass
            {
                satellite = satellite,
                nbMessage = collects.Length,
                bestLevel = collects.Max(c => c.level),
                frequency = 401.65,
                message = collects.Select(c => new message { bestDate = c.date, compression = 1, format = "SEATAG", collect = new[] { c } }).ToArray()
            };
        }

        private static platform Platform(params satellitePass[] passes)
        {
            return new platform { platformId = Id, platformModel = "SeaTag", satellitePass = passes };
        }

        /// <summary>
        /// Both the log and its .bak deserialize as data, keyed by entry name.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, data> Entries()
        {
            var serializer = new XmlSerializer(typeof(data));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(SeaWatchArchive.ArchiveFolder, "123.zip")))
            {
                // ToDictionary runs at once, so every entry is read before the zip is disposed.
                return zip.Entries.ToDictionary(e => e.FullName, e =>
                {
                    using (Stream s = e.Open())
                        return (data)serializer.Deserialize(s);
                });
            }
        }
    }
}
