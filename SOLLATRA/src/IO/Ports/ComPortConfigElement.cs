using System.Configuration;

namespace SOLLATRA.IO.Ports
{
    /// <summary>
    /// One port of SOLLATRA.config's ComPortConfig section, e.g.
    /// &lt;add PortUsage="MainPort" PortName="COM3" BaudRate="9600" /&gt;. PortUsage is the key.
    /// </summary>
    public class ComPortConfigElement : ConfigurationElement
    {
        public override bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// What the port is used for, e.g. MainPort.
        /// </summary>
        [ConfigurationProperty("PortUsage", IsKey = true, IsRequired = true)]
        public string PortUsage
        {
            get { return (string)this["PortUsage"]; }
            set { this["PortUsage"] = value; }
        }

        /// <summary>
        /// The port's operating system name.
        /// </summary>
        [ConfigurationProperty("PortName", DefaultValue = "")]
        public string PortName
        {
            get { return (string)this["PortName"]; }
            set { this["PortName"] = value; }
        }

        [ConfigurationProperty("BaudRate", DefaultValue = 9600)]
        public int BaudRate
        {
            get { return (int)this["BaudRate"]; }
            set { this["BaudRate"] = value; }
        }
    }
}
