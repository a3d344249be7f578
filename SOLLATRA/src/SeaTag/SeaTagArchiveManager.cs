using NLog;
using SOLLATRA.SeaTag.Argos;
using SOLLATRA.SeaTag.Argos.Schema;
using SOLLATRA.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SOLLATRA.SeaTag
{
    /// <summary>
    /// SeaWatch's update cycle: the platforms the Argos account offers and the ones chosen, the
    /// fetch of each chosen platform's passes into its SeaWatchArchive, and the CSVs written from
    /// the archives. Progress and failures are reported as text to UpdateTracker.
    /// </summary>
    public class SeaTagArchiveManager : BindableObject
    {
        /// <summary>
        /// Days of passes asked for. SeaWatchArchive.Update compares incoming passes only with the
        /// newest eleven days of its log, so older passes would be appended again.
        /// </summary>
        private const int DaysFromNow = 10;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private bool _doRecovery;

        public SeaTagArchiveManager()
        {
            AvailablePlatforms = new ObservableCollection<ArgosPlatform>();
        }

        /// <summary>
        /// The platforms the account offers, each with its chosen flag.
        /// </summary>
        public ObservableCollection<ArgosPlatform> AvailablePlatforms { get; private set; }

        public IEnumerable<ArgosPlatform> SelectedPlatforms
        {
            get { return AvailablePlatforms.Where(p => p.IsSelected).ToList(); }
        }

        /// <summary>
        /// Receives the progress and failure texts.
        /// </summary>
        public IProgress<string> UpdateTracker { get; set; }

        /// <summary>
        /// The program's settings; their "RecoveryMode" is true (and saved) while an archive write
        /// is under way, so that a start after a crash knows it.
        /// </summary>
        public ApplicationSettingsBase Settings { get; set; }

        /// <summary>
        /// Set at start-up from Settings.RecoveryMode, while the update folder of the interrupted
        /// write still exists. Setting it true reverts that platform's archive (see
        /// SeaWatchArchive.RevertInterruptedWrite): if the write had already emptied or broken the
        /// zip, it is rebuilt from the previous log the folder holds. An archive the write had not
        /// yet touched still holds the previous log and is left as it is. SeaWatch tells the user.
        /// </summary>
        public bool DoRecovery
        {
            get { return _doRecovery; }
            set
            {
                _doRecovery = value;
                onPropertyChanged("DoRecovery");
                if (value)
                    RevertInterruptedWrite();
            }
        }

        /// <summary>
        /// Empties the offered list (SeaWatch calls it when the username changes).
        /// </summary>
        public void ClearAvailable()
        {
            AvailablePlatforms.Clear();
        }

        /// <summary>
        /// Adds the account's platforms to the offered list; those already listed keep their
        /// choice. A failure is reported to UpdateTracker.
        /// </summary>
        public async Task RefreshAvailableAsync()
        {
            try
            {
                data list = await ArgosConnector.Instance.GetPlatformListAsync();
                foreach (program prog in list.program ?? new program[0])
                {
                    foreach (platform plat in prog.platform ?? new platform[0])
                    {
                        if (!AvailablePlatforms.Any(p => p.PlatformId == plat.platformId))
                            AvailablePlatforms.Add(new ArgosPlatform(plat.platformId, prog.programNumber));
                    }
                }
            }
            catch (Exception ex)
            {
                Report("Platform list failed: {0}", ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Fetches each chosen platform's passes of the last days and merges them into its
        /// archive, reporting "Platform {id}: {new} new passes, {updated} updated passes". A
        /// platform whose fetch fails is reported and its archive is left untouched.
        /// </summary>
        public async Task UpdateSelectedPlatformsAsync()
        {
            foreach (ArgosPlatform plat in SelectedPlatforms)
            {
                try
                {
                    data passes = await ArgosConnector.Instance.GetPlatformPassesAsync(plat.PlatformId, DaysFromNow);
                    platform newData = passes.program.SelectMany(p => p.platform).First(p => p.platformId == plat.PlatformId);

                    // Update cannot merge an empty pass list, and there is nothing to write.
                    Tuple<int, int> counts = Tuple.Create(0, 0);
                    if (newData.satellitePass != null && newData.satellitePass.Length > 0)
                        counts = await Task.Run(() => WriteArchive(plat, newData));

                    Report("Platform {0}: {1} new passes, {2} updated passes", plat.PlatformId, counts.Item1, counts.Item2);
                }
                catch (Exception ex)
                {
                    Report("Platform {0} update failed: {1}", plat.PlatformId, ex.GetBaseException().Message);
                }
            }
        }

        /// <summary>
        /// Writes the Argos, SeaTag and statistics CSVs of each chosen platform's archive.
        /// </summary>
        public async Task ProcessArchives()
        {
            foreach (ArgosPlatform plat in SelectedPlatforms)
            {
                try
                {
                    await Task.Run(() => new SeaWatchArchive(plat.PlatformId).WriteCSVLogs(new SeaWatchArchive.ArchiveProcessOptions()));
                    Report("Platform {0}: CSV logs written", plat.PlatformId);
                }
                catch (Exception ex)
                {
                    Report("Platform {0} processing failed: {1}", plat.PlatformId, ex.GetBaseException().Message);
                }
            }
        }

        /// <summary>
        /// An exception during the write may leave the zip emptied, as a crash would; the previous
        /// log is then put back at once and RecoveryMode cleared. It stays set only if that revert
        /// fails too.
        /// </summary>
        private Tuple<int, int> WriteArchive(ArgosPlatform plat, platform newData)
        {
            var archive = new SeaWatchArchive(plat.PlatformId);
            SetRecoveryMode(true);
            Tuple<int, int> counts;
            try
            {
                counts = archive.Update(newData, plat.ProgramNumber);
            }
            catch
            {
                archive.RevertInterruptedWrite();
                SetRecoveryMode(false);
                throw;
            }
            SetRecoveryMode(false);
            return counts;
        }

        private void SetRecoveryMode(bool value)
        {
            if (Settings == null)
                return;
            Settings["RecoveryMode"] = value;
            Settings.Save();
        }

        /// <summary>
        /// The update folder holds one platform's "{id}.xml" and its .bak (.bak.old, .new) steps;
        /// that platform's archive reverts the write.
        /// </summary>
        private void RevertInterruptedWrite()
        {
            string folder = SeaWatchArchive.updateTempDir;
            if (!Directory.Exists(folder))
                return;
            string[] files = Directory.GetFiles(folder);
            if (files.Length == 0)
                return;

            string name = Path.GetFileName(files[0]);
            int platformId = int.Parse(name.Substring(0, name.IndexOf('.')));
            if (new SeaWatchArchive(platformId).RevertInterruptedWrite())
                logger.Info("Platform {0} reverted", platformId);
        }

        private void Report(string format, params object[] args)
        {
            string text = String.Format(format, args);
            logger.Info(text);
            if (UpdateTracker != null)
                UpdateTracker.Report(text);
        }
    }
}
