using SOLLATRA.SeaTag;
using SOLLATRA.SeaTag.Argos;
using SOLLATRA.SeaTag.Argos.Schema;
using SOLLATRA.Tests.Archive;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xunit;

namespace SOLLATRA.Tests.Argos
{
    /// <summary>
    /// SeaWatch's update cycle as MainWindow runs it (ArgosConnector.Instance with the account,
    /// UpdateSelectedPlatformsAsync then ProcessArchives), against the stand-in Argos service.
    /// </summary>
    [Collection("Argos")]
    public class SeaTagArchiveManagerTests : IDisposable
    {
        // Packet hex: a position-depth packet (type 01, depth) and an engineering packet (type 10)
        // of tag serial number 42.
        private const string Depth1 = "010064";
        private const string Depth2 = "0100C8";
        private const string Eng42 = "10002A00010000000000000000000000000000";

        private readonly ArgosStandIn _service;
        private readonly ArchiveWorkDirectory _work = new ArchiveWorkDirectory();
        private readonly Texts _texts = new Texts();

        /// <summary>
        /// ArgosConnector.Instance is shared, and WrongPassword leaves a wrong password on it, so
        /// each test sets the credentials again.
        /// </summary>
        public SeaTagArchiveManagerTests(ArgosStandIn service)
        {
            _service = service;
            ArgosConnector.Instance.Username = ArgosStandIn.User;
            ArgosConnector.Instance.Password = ArgosStandIn.Pass;
        }

        public void Dispose()
        {
            _work.Dispose();
        }

        [Fact]
        public async Task Update_TwoChosenPlatforms_WritesTheirArchivesAndCsvs()
        {
            // The 30-day-old pass lies outside the days the manager asks for.
            _service.WritePlatform(1001, 77, (1, Depth1), (2, Depth2), (30, Depth1));
            // Program 78 becomes this archive's programNumber.
            _service.WritePlatform(1002, 78, (3, Eng42));
            _service.WritePlatform(1003, 77, (1, Depth1));
            SeaTagArchiveManager manager = await ChooseAsync(1001, 1002);

            await manager.UpdateSelectedPlatformsAsync();
            await manager.ProcessArchives();

            // Only the 1- and 2-day passes are counted; the 30-day pass never reaches the archive.
            Assert.Contains("Platform 1001: 2 new passes, 0 updated passes", _texts);
            Assert.Contains("Platform 1002: 1 new passes, 0 updated passes", _texts);
            Assert.Equal(new[] { Depth1, Depth2 }, RawData(ArchivedLog(1001)));
            Assert.Equal(78, ArchivedLog(1002).program[0].programNumber);
            // 1003 was not selected, so no archive is made for it.
            Assert.False(File.Exists(Path.Combine("Logs", "Archives", "1003.zip")));

            string[] argos = File.ReadAllLines(Path.Combine("Logs", "ArgosLogs", "1001_argos.csv"));
            // A header and one row for each of the two archived collects.
            Assert.Equal(3, argos.Length);
            Assert.StartsWith("1001,SeaTag,77,", argos[1]);
            string seaTag = File.ReadAllText(Path.Combine("Logs", "SeaTagLogs", "1001_seatag_processed.csv"));
            Assert.Contains("Beginning of log", seaTag);
            string[] stats = File.ReadAllLines(Path.Combine("Logs", "SeaTagLogs", "1002_stats.csv"));
            Assert.StartsWith("42,-120,1,", stats[1]);
        }

        [Fact]
        public async Task SecondUpdate_AfterTheServiceGainsAPass_ReportsOneNewPass()
        {
            _service.WritePlatform(2001, 77, (2, Depth1));
            SeaTagArchiveManager manager = await ChooseAsync(2001);
            await manager.UpdateSelectedPlatformsAsync();

            // The rewritten platform keeps the earlier pass, which is found again in the archive
            // and not counted.
            _service.WritePlatform(2001, 77, (2, Depth1), (0.5, Depth2));
            // Cleared so that only the second update's reports remain.
            _texts.Clear();
            await manager.UpdateSelectedPlatformsAsync();

            Assert.Equal(new[] { "Platform 2001: 1 new passes, 0 updated passes" }, _texts);
            Assert.Equal(new[] { Depth1, Depth2 }, RawData(ArchivedLog(2001)));
        }

        [Fact]
        public async Task WrongPassword_FailsWithTheServiceMessage_AndWritesNothing()
        {
            _service.WritePlatform(3001, 77, (1, Depth1));
            ArgosConnector.Instance.Password = "wrong";
            var refused = new SeaTagArchiveManager() { UpdateTracker = _texts };
            await refused.RefreshAvailableAsync();
            Assert.Empty(refused.AvailablePlatforms);
            // The service's own error text is passed on through UpdateTracker.
            Assert.Equal(new[] { "Platform list failed: Authentication failed: unknown username or wrong password" }, _texts);

            // The right password is needed to choose the platform; the wrong one is then put back
            // for the update.
            ArgosConnector.Instance.Password = ArgosStandIn.Pass;
            SeaTagArchiveManager manager = await ChooseAsync(3001);
            ArgosConnector.Instance.Password = "wrong";
            _texts.Clear();
            await manager.UpdateSelectedPlatformsAsync();

            Assert.Equal(new[] { "Platform 3001 update failed: Authentication failed: unknown username or wrong password" }, _texts);
            // A refused update creates not even the Logs folder in the work directory.
            Assert.False(Directory.Exists("Logs"));
        }

        [Fact]
        public async Task RecoveryMode_IsSetDuringTheArchiveWrite_AndClearedAfter()
        {
            _service.WritePlatform(4001, 77, (1, Depth1));
            SeaTagArchiveManager manager = await ChooseAsync(4001);
            var settings = new RecordingSettings(() => HoldsLog(4001));
            manager.Settings = settings;

            await manager.UpdateSelectedPlatformsAsync();

            // The first Save sets RecoveryMode while the zip holds no log; the second clears it
            // once the log is back.
            Assert.Equal(new[] { (true, false), (false, true) }, settings.Saves);
        }

        [Fact]
        public async Task AWriteThatThrows_PutsThePreviousLogBack_AndClearsRecoveryMode()
        {
            _service.WritePlatform(4002, 77, (1, Depth1));
            SeaTagArchiveManager manager = await ChooseAsync(4002);
            await manager.UpdateSelectedPlatformsAsync();
            string previousLog = EntryText(4002);
            // The log is replaced with text that cannot be read, so the next Update throws inside
            // the write.
            using (ZipArchive zip = ZipFile.Open(Path.Combine("Logs", "Archives", "4002.zip"), ZipArchiveMode.Update))
            {
                zip.GetEntry("4002.xml").Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("4002.xml").Open()))
                    writer.Write("unreadable");
            }
            Directory.CreateDirectory(SeaWatchArchive.updateTempDir);
            // The previous log is placed as the .bak in the update folder.
            File.WriteAllText(Path.Combine(SeaWatchArchive.updateTempDir, "4002.xml.bak"), previousLog);
            var settings = new RecordingSettings(() => HoldsLog(4002));
            manager.Settings = settings;
            _texts.Clear();

            await manager.UpdateSelectedPlatformsAsync();

            Assert.StartsWith("Platform 4002 update failed: ", Assert.Single(_texts));
            // RecoveryMode is still cleared when the write throws.
            Assert.Equal(new[] { true, false }, settings.Saves.Select(save => save.Item1));
            Assert.Equal(previousLog, EntryText(4002));
        }

        [Fact]
        public async Task DoRecovery_RebuildsAnArchiveTheWriteHadEmptied_FromTheUpdateFolder()
        {
            _service.WritePlatform(5001, 77, (1, Depth1));
            SeaTagArchiveManager manager = await ChooseAsync(5001);
            await manager.UpdateSelectedPlatformsAsync();
            string archivePath = Path.Combine("Logs", "Archives", "5001.zip");
            string previousLog = EntryText(5001);

            // A crash in the write's last step: the update folder holds the new log and the
            // previous one (.bak); the zip has been emptied.
            string folder = SeaWatchArchive.updateTempDir;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "5001.xml"), "<data version=\"1.0\" />");
            // The XML comment makes the .bak's text differ from the zip's, so the test can tell
            // which file was restored.
            string bakLog = previousLog + "<!-- .bak -->";
            File.WriteAllText(Path.Combine(folder, "5001.xml.bak"), bakLog);

            // An archive that still holds its log is left as it is.
            new SeaTagArchiveManager() { UpdateTracker = _texts, DoRecovery = true };
            Assert.Equal(previousLog, EntryText(5001));

            using (ZipArchive zip = ZipFile.Open(archivePath, ZipArchiveMode.Update))
            {
                // Entries is read again on each pass because a deletion changes it; deleting
                // inside a foreach would fail.
                while (zip.Entries.Count != 0)
                    zip.Entries.First().Delete();
            }
            new SeaTagArchiveManager() { UpdateTracker = _texts, DoRecovery = true };
            // The zip is rebuilt from the .bak, not from the new log beside it.
            Assert.Equal(bakLog, EntryText(5001));
        }

        private async Task<SeaTagArchiveManager> ChooseAsync(params int[] platformIds)
        {
            var manager = new SeaTagArchiveManager() { UpdateTracker = _texts };
            await manager.RefreshAvailableAsync();
            foreach (ArgosPlatform platform in manager.AvailablePlatforms)
                platform.IsSelected = platformIds.Contains(platform.PlatformId);
            // This fails if any requested id is missing from the service's list.
            Assert.Equal(platformIds.Length, manager.SelectedPlatforms.Count());
            return manager;
        }

        private static string EntryText(int platformId)
        {
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine("Logs", "Archives", platformId + ".zip")))
            using (var reader = new StreamReader(zip.GetEntry(platformId + ".xml").Open()))
            {
                return reader.ReadToEnd();
            }
        }

        private static data ArchivedLog(int platformId)
        {
            return (data)new XmlSerializer(typeof(data)).Deserialize(new StringReader(EntryText(platformId)));
        }

        /// <summary>
        /// Each call opens the zip read-only and disposes it, so the probe holds nothing open
        /// across the write.
        /// </summary>
        private static bool HoldsLog(int platformId)
        {
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine("Logs", "Archives", platformId + ".zip")))
            {
                return zip.GetEntry(platformId + ".xml") != null;
            }
        }

        private static IEnumerable<string> RawData(data log)
        {
            return log.program[0].platform[0].satellitePass.SelectMany(p => p.message).SelectMany(m => m.collect).Select(c => c.rawData);
        }

        /// <summary>
        /// Reports are added at the moment they are made, in order; Progress&lt;T&gt; would post
        /// them to a synchronization context instead.
        /// </summary>
        private sealed class Texts : List<string>, IProgress<string>
        {
            public void Report(string value)
            {
                Add(value);
            }
        }

        /// <summary>
        /// SeaWatch's settings hold RecoveryMode; each Save records it with the archive's state.
        /// </summary>
        private sealed class RecordingSettings : ApplicationSettingsBase
        {
            private readonly Func<bool> _archiveHoldsLog;

            public RecordingSettings(Func<bool> archiveHoldsLog)
            {
                _archiveHoldsLog = archiveHoldsLog;
            }

            public List<(bool, bool)> Saves { get; } = new List<(bool, bool)>();

            /// <summary>
            /// DefaultSettingValue gives False before any set, so the getter's cast has a bool to
            /// cast.
            /// </summary>
            [UserScopedSetting, DefaultSettingValue("False")]
            public bool RecoveryMode
            {
                get { return (bool)this["RecoveryMode"]; }
                set { this["RecoveryMode"] = value; }
            }

            /// <summary>
            /// This records the values and persists nothing, so no user config file is written.
            /// </summary>
            public override void Save()
            {
                Saves.Add((RecoveryMode, _archiveHoldsLog()));
            }
        }
    }
}
