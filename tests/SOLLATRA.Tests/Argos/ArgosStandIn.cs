using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using Xunit;

namespace SOLLATRA.Tests.Argos
{
    /// <summary>
    /// Runs the stand-in Argos service (stubs/ArgosService) for the collection, with account
    /// "seawatch"/"secret", on the port of the endpoint configured in this assembly's app.config,
    /// over a folder of per-platform Argos XML documents that the tests write.
    /// </summary>
    public sealed class ArgosStandIn : IDisposable
    {
        public const string User = "seawatch";
        public const string Pass = "secret";

        private readonly Process _process;
        private readonly DateTime _now = DateTime.UtcNow;

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "argos-standin-" + Guid.NewGuid().ToString("N"));

        public ArgosStandIn()
        {
            Directory.CreateDirectory(Folder);
            var client = (ClientSection)System.Configuration.ConfigurationManager.GetSection("system.serviceModel/client");
            int port = client.Endpoints[0].Address.Port;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArgosService.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            string args = string.Format("{0} {1} {2} \"{3}\" {4}", mono ? "\"" + exe + "\"" : "", User, Pass, Folder, port).Trim();
            _process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            if (_process.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("The stand-in did not start: " + _process.StandardError.ReadToEnd());
        }

        /// <summary>
        /// Writes the platform's document: one pass for each (days back from now, raw data), with
        /// one message collected once. Days are counted from the start of the stand-in, so a pass
        /// written again keeps its dates.
        /// </summary>
        public void WritePlatform(int platformId, int programNumber, params (double daysBack, string rawData)[] pass)
        {
            string passes = string.Concat(pass.Select(p =>
            {
                string date = _now.AddDays(-p.daysBack).ToString("yyyy-MM-ddTHH:mm:ssZ");
                return "<satellitePass><satellite>NP</satellite><nbMessage>1</nbMessage><message120>1</message120>" +
                       "<bestLevel>-120</bestLevel><frequency>401650000</frequency>" +
                       $"<message><bestDate>{date}</bestDate><compression>1</compression><format>SEATAG</format>" +
                       $"<collect><alarm>0</alarm><date>{date}</date><level>-120</level><rawData>{p.rawData}</rawData></collect></message></satellitePass>";
            }));
            File.WriteAllText(Path.Combine(Folder, platformId + ".xml"),
                $"<?xml version=\"1.0\"?><data version=\"1.0\"><program><programNumber>{programNumber}</programNumber>" +
                $"<platform><platformId>{platformId}</platformId><platformModel>SeaTag</platformModel>{passes}</platform></program></data>");
        }

        public void Dispose()
        {
            _process.StandardInput.Close();
            if (!_process.WaitForExit(5000))
                _process.Kill();
            _process.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// The Argos tests change the current directory and XDG_CONFIG_HOME (ArchiveWorkDirectory), so
    /// they run alone, after the parallel collections.
    /// </summary>
    [CollectionDefinition("Argos", DisableParallelization = true)]
    public class ArgosCollection : ICollectionFixture<ArgosStandIn> { }
}
