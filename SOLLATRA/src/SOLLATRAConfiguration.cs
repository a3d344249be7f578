using SOLLATRA.IO.Ports;
using System;
using System.Configuration;
using System.Windows;

namespace SOLLATRA
{
    public class SOLLATRAConfiguration
    {
        public const string ComPortConfigSectionName = "ComPortConfig";

        private static System.Configuration.Configuration m_configFile;
        public static System.Configuration.Configuration Current { get { return SOLLATRAConfiguration.m_configFile; } private set { SOLLATRAConfiguration.m_configFile = value; } }

        static SOLLATRAConfiguration()
        {
            var path = System.IO.Path.Combine(System.Environment.CurrentDirectory, "SOLLATRA.config");

            if (!System.IO.File.Exists(path))
            {   //Create new configuration file
                ShowConfigurationError();
                Load(path);

                SOLLATRAConfiguration.Current.Sections.Add(ComPortConfigSectionName, new ComPortConfigSection());
                SOLLATRAConfiguration.Current.Save();
            }
            else
            {   //Configuration file exists
                Load(path);
            }
            
        }

        /// <summary>
        /// Kept out of the static constructor so that the constructor runs where WPF is missing
        /// (Mono) as long as the file exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowConfigurationError()
        {
            System.Windows.MessageBox.Show("Configuration Error! Program may not work as expected.");
        }

        /// <summary>
        /// Makes the configuration file at path (relative to the current directory) the current one.
        /// </summary>
        public static void Load(string path)
        {
            System.Configuration.ExeConfigurationFileMap cfm = new System.Configuration.ExeConfigurationFileMap();
            cfm.ExeConfigFilename = System.IO.Path.GetFullPath(path);
            SOLLATRAConfiguration.Current = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(cfm, System.Configuration.ConfigurationUserLevel.None);
        }
    }

}
