using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.Hardware
{
    /// <summary>
    /// A SeaTag reached through a com system, with every feature the library knows.
    /// </summary>
    public class DeviceProxy : SOLLATRADevice
    {
        public DeviceProxy(string deviceId, SOLLATRAComSystem comSystem) : base(deviceId, comSystem)
        {
            Components.Add(new UniversalFeature(this));
            Components.Add(new LogFeature(this));
            Components.Add(new AcousticRecorderFeature(this));
            Components.Add(new ArgosFeature(this));
            Components.Add(new AbsoluteMissionTimeFeature(this));
        }
    }
}
