using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Nito.AsyncEx;

using System.Xml;
using System.Xml.Serialization;
using SOLLATRA.SeaTag.Argos.Schema;
using NLog;
using System.IO.Compression;
using SOLLATRA.SeaTag.Packets;

namespace SOLLATRA.SeaTag
{
    /// <summary>
    /// The class which manages the storage of logs to archives and provides
    /// services to convert those later into CSV breakouts
    /// </summary>
    public class SeaWatchArchive
    {
        #region diagnostics

        public static string LogFolder = "Logs" + Path.DirectorySeparatorChar;
        public static string ArchiveFolder = LogFolder + "Archives" + Path.DirectorySeparatorChar;
        public static string ArgosFolder = LogFolder + "ArgosLogs" + Path.DirectorySeparatorChar;
        public static string SeaTagFolder = LogFolder + "SeaTagLogs" + Path.DirectorySeparatorChar;

        #endregion

        #region attributes
        private int platformId;

        /// <summary>
        /// There is one XML entry per platform inside that platform's zip. A backup copy sits
        /// beside it under the same name with .bak added.
        /// </summary>
        private string ArchiveEntryName { get { return String.Format("{0}.xml", platformId); } }

        /// <summary>
        /// Where PowerSafeWriteLog spools the entry (and its .bak, .bak.old, .new steps).
        /// </summary>
        private string UpdateEntryPath { get { return Path.Combine(updateTempDir, ArchiveEntryName); } }

        public string ArgosCSVPath { get { return String.Format(ArgosFolder + @"{0}_argos.csv", platformId); } }
        public string ArchivePath { get { return String.Format(ArchiveFolder + @"{0}.zip", platformId); } }
        public string SeaTagCSVPath { get { return String.Format(SeaTagFolder + @"{0}_seatag_processed.csv", platformId); } }
        #endregion

        #region option classes

        /// <summary>
        /// Container for options for generating Log CSV outputs
        /// </summary>
        public class ArchiveProcessOptions
        {
            public SeaTagOptions TagOptions;
            public StatisticsOptions StatsOptions; 

            public ArchiveProcessOptions()
            {
                TagOptions = new SeaTagOptions();
                StatsOptions = new StatisticsOptions();
            }
        }

        public class StatisticsOptions
        {
            /// <summary>
            /// Statistics are written by default; CullInvalid drops tags that never passed a
            /// checksum.
            /// </summary>
            public bool ComputeStats = true;
            public bool CullInvalid = false;

            public StatisticsOptions() { }
        }

        public class SeaTagOptions
        {
            /// <summary>
            /// If true, eliminates repeats of exact same message within a single SeaTag pass (only). Cross-source dups
            /// are is not stopped.
            /// </summary>
            public bool CullMessageRepeats;
            public PacketVersion Version;

            public SeaTagOptions() { }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Creating an empty zip here lets Update and WriteCSVLogs assume the file exists. The
        /// Archives folder is created if missing.
        /// </summary>
        public SeaWatchArchive (int platformNumber)
        {
            platformId = platformNumber;
            Directory.CreateDirectory(ArchiveFolder);

            // Generate Archive if necessary
            if (!File.Exists(ArchivePath))
            {
                ZipArchive archive = ZipFile.Open(ArchivePath, ZipArchiveMode.Create);
                archive.Dispose();
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Write out the CSV logs for the given id
        /// </summary>
        /// <param name="options"></param>
        public void WriteCSVLogs(ArchiveProcessOptions options)
        {
            Directory.CreateDirectory(ArgosFolder);
            Directory.CreateDirectory(SeaTagFolder);
            XmlSerializer dataSerializer = new XmlSerializer(typeof(data));

            // The constructor always creates the archive file, so normally this is false only if
            // the file was removed afterwards.
            if (File.Exists(ArchivePath))
            {
                // load the relevant files from the archive if it exists
                using (ZipArchive zip = ZipFile.OpenRead(ArchivePath))
                {
                    ZipArchiveEntry dataEntry = zip.GetEntry(ArchiveEntryName);

                    // if nothing in archive, skip
                    if (dataEntry == null)
                        return;

                    // load the output XMLs
                    data logData;

                    using (XmlReader dReader = XmlReader.Create(dataEntry.Open()))
                    {
                        logData = (data)dataSerializer.Deserialize(dReader);
                    }

                    WriteArgosCSV(logData);
                    WriteSeaTagCSV(logData, options.TagOptions);

                    if (options.StatsOptions.ComputeStats)
                    {
                        WriteSeaTagStats(logData, options.StatsOptions);
                    }
                }
            }
        }

        private void WriteArgosCSV(data logData)
        {
            string headerString = "\"Platform ID No.\",\"Platform\",\"Prg No.\",\"Latitude\",\"Longitude\",\"Heading\",\"Speed\",\"Loc. quality\",\"Loc. date\",\"Altitude\",\"Pass\",\"Sat.\",\"Frequency\",\"Msg Date\",\"Comp.\",\"Msg\",\"> - 120 DB\",\"Best level\",\"Delta freq.\",\"Long. 1\",\"Lat. sol. 1\",\"Long. 2\",\"Lat. sol. 2\",\"Loc. idx\",\"Nopc\",\"Error radius\",\"Semi-major axis\",\"Semi-minor axis\",\"Ellipse orientation\",\"GDOP\",\"Alarm\",\"Format name\",\"SENSOR #01\",\"SENSOR #02\",\"SENSOR #03\",\"SENSOR #04\",\"SENSOR #05\",\"SENSOR #06\",\"SENSOR #07\",\"SENSOR #08\",\"SENSOR #09\",\"SENSOR #10\",\"SENSOR #11\",\"SENSOR #12\",\"SENSOR #13\",\"SENSOR #14\",\"SENSOR #15\",\"SENSOR #16\",\"SENSOR #17\",\"SENSOR #18\",\"SENSOR #19\",\"SENSOR #20\",\"SENSOR #21\",\"SENSOR #22\",\"SENSOR #23\",\"SENSOR #24\",\"SENSOR #25\",\"SENSOR #26\",\"SENSOR #27\",\"SENSOR #28\",\"SENSOR #29\",\"SENSOR #30\",\"SENSOR #31\"";

            using (StreamWriter mainSw = new StreamWriter(new FileStream(ArgosCSVPath, FileMode.Create)))
            {
                mainSw.WriteLine(headerString);

                // Only the first program and the first platform of the log are read; the archive
                // holds one platform per entry.
                foreach (satellitePass satPass in logData.program[0].platform[0].satellitePass)
                {
                    // This should be a morally wrong way to check this, but the data does not guarantee the presence of the messages
                    // element
                    if (satPass.message != null)
                    {
                        foreach (message msg in satPass.message)
                        {
                            foreach (collect col in msg.collect)
                            {
                                // transmitter ID
                                mainSw.Write("{0},{1},{2},", logData.program[0].platform[0].platformId,
                                                          logData.program[0].platform[0].platformModel,
                                                          logData.program[0].programNumber);

                                if (satPass.location != null)
                                {
                                    mainSw.Write("{0},{1},{2},{3},{4},{5},{6},",
                                                                          satPass.location.latitude,
                                                                          satPass.location.longitude,
                                                                          satPass.location.gpsHeading,
                                                                          satPass.location.gpsSpeed,
                                                                          satPass.location.locationClass,
                                                                          satPass.location.locationDate,
                                                                          satPass.location.altitude);
                                }
                                else
                                {
                                    mainSw.Write(",,,,,,,");
                                }

                                // satellite pass
                                mainSw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},",
                                                                            "Unkown",
                                                                            satPass.satellite,
                                                                            satPass.frequency,
                                                                            msg.bestDate,
                                                                            msg.compression,
                                                                            satPass.message.Length,
                                                                            satPass.message120,
                                                                            satPass.bestLevel,
                                                                            "Unkown"
                                                                            );

                                if (satPass.location != null)
                                {
                                    // Eleven cells as in the branch below: no GDOP in the schema.
                                    mainSw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},",
                                                                                satPass.location.longitude,
                                                                                "Unused",
                                                                                satPass.location.diagnostic.latitude2,
                                                                                "Unused",
                                                                                satPass.location.diagnostic.index,
                                                                                satPass.location.diagnostic.nopc,
                                                                                satPass.location.diagnostic.errorRadius,
                                                                                satPass.location.diagnostic.semiMajor,
                                                                                satPass.location.diagnostic.semiMinor,
                                                                                satPass.location.diagnostic.orientation,
                                                                                "Unused"
                                                                            );
                                }
                                else
                                {
                                    mainSw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused",
                                                                                "Unused"
                                                                            );
                                }

                                mainSw.Write("{0},{1},",
                                                                            col.alarm,
                                                                            msg.format);


                                // rawData is written two characters per loop step, so an odd
                                // length reads past the end and throws.
                                for (int c = 0; c < col.rawData.Length; c += 2)
                                {
                                    mainSw.Write("{0}{1},",
                                                                            col.rawData[c],
                                                                            col.rawData[c + 1]);
                                }

                                // Rows end with a bare "\n" instead of WriteLine's platform line
                                // ending, and each row also ends in a trailing comma.
                                mainSw.Write("\n");
                            }
                        }
                    }
                }
                mainSw.Flush();
            }
        }

        private void WriteSeaTagStats(data logData, StatisticsOptions options)
        {
            List<_statsDatum> packets = new List<_statsDatum>();

            foreach (var satPass in logData.program[0].platform[0].satellitePass)
            {
                if (satPass.message != null)
                {
                    foreach (var msg in satPass.message)
                    {
                        foreach (var col in msg.collect)
                        {
                            // Parse the packet from the given data
                            Packet p = PacketFactory.ParsePacket(col.rawData, PacketVersion.DSSLIB, 0);

                            if (p.PacketType == PacketTypes.SDPT_GEO2ENG ||
                                p.PacketType == PacketTypes.SDPT_MODEN3)
                            {
                                _statsDatum dat = new _statsDatum();
                                dat.sourceCollect = col;
                                dat.sourceMessage = msg;
                                dat.sourcePass = satPass;
                                dat.targetPacket = p;

                                packets.Add(dat);
                            }
                        }
                    }
                }
            }

            // Repack them in a per-id basis
            Dictionary<int, _tagDatum> packData = new Dictionary<int, _tagDatum>();

            foreach (var pack in packets)
            {
                // The cast holds because only GEO2ENG and MODEN3 packets are kept above.
                var engPacket = (IEngPacket)pack.targetPacket;

                // Add record for this tag if need be
                if (!packData.ContainsKey(engPacket.TagSN))
                {
                    packData.Add(engPacket.TagSN, new _tagDatum());
                }

                // The signal levels are summed here; the average is taken when the row is written,
                // by dividing by msgCount.
                packData[engPacket.TagSN].avgSigStr += pack.sourceCollect.level;
                packData[engPacket.TagSN].msgCount++;
                packData[engPacket.TagSN].validCount += engPacket.IsChecksumOK ? 1 : 0;
            }


            // Write out the per-id information
            using (StreamWriter statSW = new StreamWriter(new FileStream(SeaTagFolder + String.Format("{0}_stats.csv", logData.program[0].platform[0].platformId), FileMode.Create)))
            {
                statSW.WriteLine("TagID,Avg Signal Strength,Message Count,Valid Message Count,Percent Valid");
                foreach (var id in packData.Keys)
                {
                    // With CullInvalid set, tags with no valid checksum are left out. msgCount is
                    // at least 1 for every tag that gets a row, so the division cannot be by zero.
                    // Example: 3 valid of 4 gives 75.000.
                    if (packData[id].validCount == 0 && options.CullInvalid)
                    {
                        continue;
                    }

                    statSW.WriteLine("{0},{1},{2},{3},{4:f3}", 
                        id, 
                        packData[id].avgSigStr/packData[id].msgCount,
                        packData[id].msgCount,
                        packData[id].validCount,
                        (((double)packData[id].validCount) / ((double)packData[id].msgCount)) * 100.0  // percent as float
                    );
                }
            }
        }

        private void WriteSeaTagCSV(data logData, SeaTagOptions options)
        {



            Dictionary<PacketTypes, List<Packet>> packets = new Dictionary<PacketTypes, List<Packet>>();


            System.IO.StreamWriter sw;
            HashSet<string> knownPackets = new HashSet<string>();

            foreach (var satPass in logData.program[0].platform[0].satellitePass)
            {
                if (satPass.message != null)
                {
                    foreach (var msg in satPass.message)
                    {
                        foreach (var col in msg.collect)
                        {
                            if (options.CullMessageRepeats)
                            {
                                // HashSet.Add returns false for raw text already seen, so repeats
                                // are dropped across the whole platform log and not just within
                                // one pass.
                                if (knownPackets.Add(col.rawData))
                                {
                                    // Attempt to grab the data bytes
                                    var data = PacketFactory.ParsePacket(col.rawData, options.Version, 0);

                                    // Add to it if we have already grabbed a packet of this type before
                                    if (!packets.ContainsKey(data.PacketType))
                                    {
                                        packets.Add(data.PacketType, new List<Packet>());
                                    }
                                    packets[data.PacketType].Add(data);
                                }

                            }
                            else
                            {
                                // Attempt to grab the data bytes
                                var data = PacketFactory.ParsePacket(col.rawData, options.Version, 0);

                                // Add to it if we have already grabbed a packet of this type before
                                if (!packets.ContainsKey(data.PacketType))
                                {
                                    packets.Add(data.PacketType, new List<Packet>());
                                }
                                packets[data.PacketType].Add(data);
                            }
                        }
                    }
                }
            }
            // Output the current list...

            using (sw = new System.IO.StreamWriter(new System.IO.FileStream(SeaTagCSVPath, System.IO.FileMode.Create)))
            {
                // Write a generic header to the start to identify this format/system...
                sw.WriteLine("Example Marine Instruments LLC SeaTag Log File");
                sw.WriteLine("Log from SeaLib version: 3.0.0.0");
                sw.WriteLine("Beginning of log");

                // output a header for each packet type
                foreach (var type in packets.Keys)
                {
                    // One header is written per packet type, taken from the first packet of that
                    // type. Headers come first and then all rows grouped by type, both in the
                    // dictionary's key order.
                    sw.Write(packets[type][0].CSVHeaders);
                }

                // Now we need to output the CSVString!
                foreach (var type in packets.Keys)
                {
                    foreach (var data in packets[type])
                    {
                        sw.Write(data.CSVString);
                    }
                }

                sw.Flush();
            }
        }

        /// <summary>
        /// Update the specified platform from the Argos parse export.
        /// </summary>
        /// <param name="newData">Data serialized from incoming list of Argos outputs</param>
        /// <returns>Tuple containing (new pass count, updated pass count)</returns>
        public Tuple<int, int> Update(platform newData, int progId)
        {
            // Open serializer to load data from list
            XmlSerializer dataSerializer = new XmlSerializer(typeof(data));

            XmlWriter dataWriter;

            // Initialize from the new data stream
            
            if (File.Exists(ArchivePath))
            {
                // load the relevant files from the archive if it exists
                ZipArchive zip = ZipFile.Open(ArchivePath, ZipArchiveMode.Read);
                ZipArchiveEntry logEntry = zip.GetEntry(ArchiveEntryName);

                // if nothing in archive, create a new log
                if (logEntry == null)
                {
                    data logData;
                    return _updateCreateNew(newData, progId, dataSerializer, ref zip, out dataWriter, out logEntry, out logData);
                }

                // Quantity of added/modified entries
                int modCount = 0;

                // load the output XMLs
                data logDat;
                

                using (zip)
                using (XmlReader dataReader = XmlReader.Create(logEntry.Open()))
                {
                    logDat = (data)dataSerializer.Deserialize(dataReader);
                }

                // Only the newest eleven days of logged passes are compared, measured back from
                // the latest pass start, so an incoming pass older than that window is never
                // matched and is appended as new. Example: if the latest logged pass starts on day
                // 40, only passes starting on day 29 or later are candidates.
                var lastLoggedPass = logDat.program[0].platform[0].satellitePass.Select(pass => pass.GetMinMsgDate()).Max();

                var comparisonData = logDat.program[0].platform[0].satellitePass.Where(pass => pass.GetMinMsgDate().AddDays(11) >= lastLoggedPass).ToList();

                List<satellitePass> adds = new List<satellitePass>();
                // Loop through new data until we run out or we find a pass  time or content collision
                for (int i = 0; i < newData.satellitePass.Length; i++)
                {
                    // default to no match (null reference)
                    satellitePass contentMatch = null;

                    // Attempt to produce a similar list for the new data for comparison

                    var newPassMessages = new List<Tuple<DateTime, string>>();         // stores date, content
                    var newPass = newData.satellitePass[i];

                    if (newPass.message != null)
                    {

                        foreach (var msg in newData.satellitePass[i].message)
                        {
                            foreach (var col in msg.collect)
                            {
                                newPassMessages.Add(Tuple.Create(col.date, col.rawData));
                            }
                        }
                    }

                    // Is there a pass in the log which has all the new pass' messages, and none beyond?
                    contentMatch = FindContentMatch(comparisonData, contentMatch, newPassMessages);

                    int j = 0;
                    // if not pass content check, we add it to the queue if it is not updated
                    if (contentMatch != null)
                    {
                        // Update it and the log archives if it is a newer copy of one we have seen
                        if (contentMatch.nbMessage < newPass.nbMessage)
                        {
                            modCount++;
                            // IndexOf finds the slot by reference, which works because
                            // comparisonData holds the same pass objects as the archive array.
                            j = logDat.program[0].platform[0].satellitePass.ToList().IndexOf(contentMatch);
                            logDat.program[0].platform[0].satellitePass[j] = newPass;
                        }
                    }
                    else
                    {
                        // we have a pass which does not exist in the log, let's update that thing!
                        adds.Add(newData.satellitePass[i]);
                    }
                }

                // Append the queued new entries and update the archive contents

                logDat.program[0].platform[0].satellitePass = logDat.program[0].platform[0].satellitePass.Concat(adds.ToArray()).ToArray();

                // Write out new version, recover if it fails
                PowerSafeWriteLog(logDat);
                return Tuple.Create(adds.Count, modCount);
            }

            // (-1, -1) means no archive file existed, so nothing was merged.
            return Tuple.Create(-1, -1);
        }

        /// <summary>
        /// Undoes a write that stopped after it had emptied or broken the zip. PowerSafeWriteLog
        /// empties the zip only once the entry's .bak in the update folder is the previous log, so
        /// the zip is rebuilt with that file as both the entry and its .bak. A zip that still
        /// holds a readable log, or an update folder without that .bak, is left as it is. Returns
        /// whether the zip was rebuilt.
        /// </summary>
        public bool RevertInterruptedWrite()
        {
            string previous = UpdateEntryPath + ".bak";
            if (!File.Exists(previous) || HoldsReadableLog())
                return false;

            File.Delete(ArchivePath);
            using (ZipArchive zip = ZipFile.Open(ArchivePath, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(previous, ArchiveEntryName);
                zip.CreateEntryFromFile(previous, ArchiveEntryName + ".bak");
            }
            return true;
        }
        #endregion

        #region Private methods

        // temp storage location for updating logs
        public static string updateTempDir { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SeaWatch", "updateDir"); } }

        /// <summary>
        /// Works in a scratch folder. The current entry becomes .bak and the previous .bak is first
        /// renamed to .bak.old. The new XML is written as .new and only then renamed into place, so
        /// after each step one complete copy exists on disk. The zip is rebuilt afterwards with
        /// just the entry and its .bak.
        /// </summary>
        private bool PowerSafeWriteLog(data logData)
        {
            // Remove any directories matching the expected name
            if (Directory.Exists(updateTempDir))
                Directory.Delete(updateTempDir, true);

            // Extract the archive to a directory
            ZipArchive updateZip = ZipFile.Open(ArchivePath, ZipArchiveMode.Update);
            updateZip.ExtractToDirectory(updateTempDir);
            updateZip.Dispose();

            // rotate out the archive location
            File.Move(UpdateEntryPath + ".bak", UpdateEntryPath + ".bak.old");
            File.Move(UpdateEntryPath, UpdateEntryPath + ".bak");

            // Write the new file to the directory
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            XmlSerializer serializer = new XmlSerializer(typeof(data));
            using (FileStream wrStream = new FileStream(UpdateEntryPath + ".new", FileMode.Create))
            {
                using (XmlWriter wr = XmlWriter.Create(wrStream, settings))
                {
                    serializer.Serialize(wr, logData);
                    wr.Flush();
                    wr.Close();
                }
            }

            // move the newly written file to the correct name
            File.Move(UpdateEntryPath + ".new", UpdateEntryPath);

            // remove the old backup
            File.Delete(UpdateEntryPath + ".bak.old");

            // remove the old zip file
            // setup a new one from the directory
            // delete the temporary folder
            updateZip = ZipFile.Open(ArchivePath, ZipArchiveMode.Update);
            // Every entry is removed, including any entry that is neither the log nor its backup,
            // before the two files are added back.
            while (updateZip.Entries.Count != 0)
            {
                updateZip.Entries.First().Delete();
            }
            updateZip.Dispose();
            
            // The archive is reopened so that the entries are added to an archive that has already
            // been saved empty.
            updateZip = ZipFile.Open(ArchivePath, ZipArchiveMode.Update);
            updateZip.CreateEntryFromFile(UpdateEntryPath, ArchiveEntryName);
            updateZip.CreateEntryFromFile(UpdateEntryPath + ".bak", ArchiveEntryName + ".bak");
            updateZip.Dispose();

            Directory.Delete(updateTempDir, true);

            return true;
        }

        private bool HoldsReadableLog()
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(ArchivePath))
                {
                    ZipArchiveEntry entry = zip.GetEntry(ArchiveEntryName);
                    if (entry == null)
                        return false;
                    using (XmlReader reader = XmlReader.Create(entry.Open()))
                    {
                        return new XmlSerializer(typeof(data)).Deserialize(reader) != null;
                    }
                }
            }
            catch (Exception ex) when (ex is InvalidDataException || ex is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Check if any passes match the content of the new pass
        /// </summary>
        /// <returns></returns>
        private static satellitePass FindContentMatch(List<satellitePass> loggedPasses, satellitePass ContentMatch, List<Tuple<DateTime, string>> newPassMessages)
        {
            foreach (var pass in loggedPasses)
            {
                // Convert to a common form we can compare
                var passMessages = new List<Tuple<DateTime, string>>();         // stores date, content

                if (pass.message != null)
                {
                    foreach (var msg in pass.message)
                    {
                        if (msg != null)
                            foreach (var col in msg.collect)
                            {
                                passMessages.Add(Tuple.Create(col.date, col.rawData));
                            }
                    }
                }

                int messageMatchCount = 0;

                foreach (var col in passMessages)
                {
                    // Tuple equality compares both items by value, so a message counts only when
                    // its date and raw text are both equal.
                    if (newPassMessages.Contains(col))
                    {
                        messageMatchCount++;
                    }

                }

                // Call a full match and break if we have seen all of the
                // messages of the passed in list; a pass without messages matches only a new pass without any
                if (messageMatchCount == passMessages.Count && (passMessages.Count != 0 || newPassMessages.Count == 0))
                {
                    ContentMatch = pass;
                    break;
                }
            }

            return ContentMatch;
        }

        /// <summary>
        /// Handles an archive that has no entry for this platform. It replaces the read-only
        /// archive with an update-mode one through the ref parameter, then writes the same document
        /// to both the entry and its .bak so later rotations find a backup to move. Every incoming
        /// pass is reported as new.
        /// </summary>
        private Tuple<int, int> _updateCreateNew(platform newData, int progId, XmlSerializer dataSerializer, ref ZipArchive zip, out XmlWriter dataWriter, out ZipArchiveEntry logEntry, out data logData)
        {
            zip.Dispose();
            zip = ZipFile.Open(ArchivePath, ZipArchiveMode.Update);

            logEntry = zip.CreateEntry(ArchiveEntryName);
            ZipArchiveEntry logBackupEntry = zip.CreateEntry(ArchiveEntryName + ".bak");

            logData = new data()
            {
                program = new program[] { new program() {
                    programNumber = progId,
                    programNumberSpecified = true,
                    platform = new platform[] { newData }
                }
                },
                                version = "1.0"
            };

            dataWriter = XmlWriter.Create(logEntry.Open());
            dataSerializer.Serialize(dataWriter, logData);
            dataWriter.Dispose();

            dataWriter = XmlWriter.Create(logBackupEntry.Open());
            dataSerializer.Serialize(dataWriter, logData);
            dataWriter.Dispose();

            zip.Dispose();

            // The returned new count is the incoming pass count even when some passes have no
            // messages.
            return Tuple.Create(newData.satellitePass.Length, 0);
        }
        #endregion

        #region private classes

        private class _tagDatum
        {
            public double avgSigStr = 0.0;
            public int msgCount = 0;
            public int validCount = 0;
        }


        /// <summary>
        /// Equality is decided by the raw message text alone, ignoring date and level.
        /// </summary>
        private class _collectComparer : IEqualityComparer<collect>
        {
            public bool Equals(collect x, collect y)
            {
                return x.rawData == y.rawData;
            }

            public int GetHashCode(collect obj)
            {
                return obj == null || obj.rawData == null ? 0 : obj.rawData.GetHashCode();
            }
        }

        private class _messageComparer : IEqualityComparer<message>
        {
            public bool Equals(message x, message y)
            {
                foreach(var col in y.collect)
                {
                    if (!x.collect.Contains(col)) { return false; }
                }
                return true;
            }

            /// <summary>
            /// A constant hash sends every message to the same bucket, so Equals decides all
            /// comparisons. Equals checks only that x contains every collect of y.
            /// </summary>
            public int GetHashCode(message obj)
            {
                return 0;
            }
        }

        // Helper struct to simplify some values associated with location-independent statistic gathering
        private struct _statsDatum
        {
            public Packet targetPacket;
            public collect sourceCollect;
            public message sourceMessage;
            public satellitePass sourcePass;
        }

        #endregion
    }
}
