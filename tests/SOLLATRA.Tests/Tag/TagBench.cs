using SOLLATRA.Hardware;
using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag.Tags;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SOLLATRA.Tests.Tag
{
    /// <summary>
    /// The stand-in tag (stubs/SeaTagStandIn) with a field table and a log, SOLLATRA.config's
    /// MainPort pointed at its pty, and the com system and tag joined as MicroMARSDock's
    /// DockContext joins them.
    /// </summary>
    internal sealed class TagBench : IDisposable
    {
        /// <summary>
        /// Each bench has its own GUID-named temp folder for the tag's files and the edited config.
        /// </summary>
        private readonly string _dir;
        private readonly Process _standIn;

        public SOLLATRAComSystem ComSystem { get; }
        public DeviceProxy Tag { get; }

        /// <summary>
        /// A field table holding every field the features read.
        /// </summary>
        public static Dictionary<string, string> Fields()
        {
            // Values are the text the tag's field file holds, written as "KEY=value" lines.
            return new Dictionary<string, string>
            {
                ["SN"] = "1234", ["REV"] = "B2", ["FIRMWARE"] = "V1.20", ["MODEL"] = "2",
                ["LOGTOTAL"] = "4096", ["LOGSIZE"] = "3", ["DPSIZE"] = "3",
                ["MMEM"] = "4", ["SAMPLE_FRQ"] = "48000", ["DUTY_ON"] = "90", ["DUTY_OFF"] = "600",
                ["AE_THOLD"] = "120", ["RECMODE"] = "2", ["SEGMENT_SIZE"] = "300",
                ["AID"] = "123456", ["ADDC"] = "6", ["ATXREP"] = "60", ["ATXPWD"] = "5",
                ["AVTXS"] = "2024031500", ["AVTXE"] = "2024061500", ["AVTXD"] = "5_5",
                ["ATXNUL"] = "0", ["ATXNEG"] = "1",
                ["CLOCK"] = "20240315143000", ["TSTATE"] = "2", ["MES"] = "20240915000000",
                ["RLT_ENABLE"] = "1", ["RLT_CODE"] = "0", ["RLT_MINT_TEMP"] = "4", ["RLT_DT_TEMP"] = "-2",
                ["RLT_DT_TIME"] = "3600", ["RLT_DARK_TIME"] = "86400",
            };
        }

        public TagBench(IDictionary<string, string> fields, params string[] log)
        {
            _dir = Path.Combine(Path.GetTempPath(), "sollatra-tag-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            string fieldFile = Path.Combine(_dir, "fields.txt"), logFile = Path.Combine(_dir, "log.txt");
            File.WriteAllLines(fieldFile, fields.Select(f => f.Key + "=" + f.Value));
            File.WriteAllLines(logFile, log);

            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                // The program runs under mono. Paths are quoted so spaces in the temp or base
                // folder survive.
                _standIn = Process.Start(new ProcessStartInfo("mono",
                    $"\"{Path.Combine(baseDir, "SeaTagStandIn.exe")}\" \"{fieldFile}\" \"{logFile}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                });
                // The first output line is the pty path; this blocks until the process prints it.
                string pty = _standIn.StandardOutput.ReadLine();
                // The rest of the output is drained so the child never blocks on a full pipe.
                Task.Run(() => _standIn.StandardOutput.ReadToEnd());

                XDocument config = XDocument.Load(Path.Combine(baseDir, "SOLLATRA.config"));
                // Single throws unless the config holds exactly one MainPort entry.
                config.Descendants("add").Single(e => (string)e.Attribute("PortUsage") == "MainPort")
                    .SetAttributeValue("PortName", pty);
                string configFile = Path.Combine(_dir, "SOLLATRA.config");
                // The edited copy is saved in the temp folder, leaving the config in the base
                // folder unchanged.
                config.Save(configFile);

                // The configuration is global and must be loaded before the com system looks up
                // "MainPort".
                SOLLATRAConfiguration.Load(configFile);
                ComSystem = new SOLLATRAComSystem("MainPort");
                Tag = new DeviceProxy("0", ComSystem);
            }
            catch
            {
                // A throwing constructor gets no Dispose from using, so cleanup runs here. Dispose
                // therefore copes with Tag, ComSystem or the process still being null.
                Dispose();
                throw;
            }
        }

        public T Feature<T>(SeaTagFeatureTypes type) where T : DeviceFeature
        {
            return (T)Tag.FindFeature(type);
        }

        /// <summary>
        /// Runs one feature call within a coms section, as the panels do.
        /// </summary>
        public async Task<bool> InSession(Func<Task<bool>> call)
        {
            // The coms section is disposed even when the call throws.
            using (await Tag.BeginComsSection())
            {
                return await call();
            }
        }

        public void Dispose()
        {
            // Tag and com system are closed before the process, so the pty goes away last.
            Tag?.Dispose();
            ComSystem?.Dispose();
            if (_standIn != null)
            {
                // Input is closed first so the process can end by itself; after 5 s it is killed.
                _standIn.StandardInput.Close();
                if (!_standIn.WaitForExit(5000))
                    _standIn.Kill();
                _standIn.Dispose();
            }
            Directory.Delete(_dir, true);
        }
    }
}
