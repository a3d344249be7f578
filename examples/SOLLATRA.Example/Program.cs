using SOLLATRA.Hardware;
using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag;
using SOLLATRA.SeaTag.Argos;
using SOLLATRA.SeaTag.Packets;
using SOLLATRA.SeaTag.Tags;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SOLLATRA.Example
{
    /// <summary>
    /// Runs the library's two main jobs from the command line:
    ///   tag &lt;log.csv&gt;                       reads the tag on SOLLATRA.config's MainPort, prints
    ///                                      its properties and saves its log as CSV
    ///   argos &lt;user&gt; &lt;password&gt; [platform ...] updates the chosen platforms of the Argos
    ///                                      account (all when none is named) and writes their CSVs
    /// </summary>
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "tag")
                return await Tag(args[1]);
            if (args.Length >= 3 && args[0] == "argos")
                return await Argos(args[1], args[2], args.Skip(3).Select(int.Parse).ToArray());

            Console.Error.WriteLine("usage: SOLLATRA.Example.exe tag <log.csv>");
            Console.Error.WriteLine("       SOLLATRA.Example.exe argos <username> <password> [platform ...]");
            return 2;
        }

        /// <summary>
        /// Joins the com system and the tag as MicroMARSDock's DockContext does, reads every
        /// feature, then downloads the log as LogFeatureUI does.
        /// </summary>
        private static async Task<int> Tag(string csvPath)
        {
            SOLLATRAConfiguration.Load("SOLLATRA.config");
            var comSystem = new SOLLATRAComSystem("MainPort");
            var tag = new DeviceProxy("0", comSystem);
            try
            {
                if (!tag.IsComsValid)
                {
                    Console.Error.WriteLine("The MainPort of SOLLATRA.config did not open.");
                    return 1;
                }

                bool read = await tag.ReadAsync();
                foreach (DeviceFeature feature in tag.Components)
                {
                    Console.WriteLine("{0}{1}", feature.ComponentID, feature.IsValid ? "" : " (read failed)");
                    foreach (var member in feature.GetType().GetProperties().Where(p => p.PropertyType == typeof(HardwareProperty)))
                    {
                        var property = (HardwareProperty)member.GetValue(feature);
                        Console.WriteLine("  {0}: {1}", property.Name, property.ValueString);
                    }
                }

                var log = (LogFeature)tag.FindFeature(SeaTagFeatureTypes.LogTagFeature);
                int rows = 0;
                using (StreamWriter writer = File.CreateText(csvPath))
                using (await tag.BeginComsSection())
                {
                    if (await log.StartLogRead())
                    {
                        for (int i = 0; i < 100; ++i)
                        {
                            Packet packet = PacketFactory.ParsePacket(await log.GetNextPacket());
                            if (packet.PacketType != PacketTypes.Empty)
                            {
                                writer.Write(packet.CSVString);
                                rows++;
                            }
                        }
                    }
                }
                Console.WriteLine("Log: {0} packets written to {1}", rows, csvPath);
                return read ? 0 : 1;
            }
            finally
            {
                comSystem.Dispose();
                tag.Dispose();
            }
        }

        /// <summary>
        /// SeaWatch's hourly cycle without its window: the account's platforms, the update of the
        /// chosen ones into their archives, then their CSVs (under Logs/ in the current folder).
        /// </summary>
        private static async Task<int> Argos(string username, string password, int[] platforms)
        {
            ArgosConnector.Instance.Username = username;
            ArgosConnector.Instance.Password = password;

            var manager = new SeaTagArchiveManager() { UpdateTracker = new ConsoleProgress() };
            await manager.RefreshAvailableAsync();
            if (manager.AvailablePlatforms.Count == 0)
                return 1;

            foreach (ArgosPlatform platform in manager.AvailablePlatforms)
            {
                platform.IsSelected = platforms.Length == 0 || platforms.Contains(platform.PlatformId);
                Console.WriteLine("Platform {0} (program {1}){2}", platform.PlatformId, platform.ProgramNumber,
                    platform.IsSelected ? ": chosen" : "");
            }

            await manager.UpdateSelectedPlatformsAsync();
            await manager.ProcessArchives();
            return 0;
        }

        /// <summary>
        /// Prints each progress text as it is reported.
        /// </summary>
        private class ConsoleProgress : IProgress<string>
        {
            public void Report(string value)
            {
                Console.WriteLine(value);
            }
        }
    }
}
