using System;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Mission elapsed time: 4 bytes of seconds since the mission start, as a TimeSpan; CSV text
    /// as TimeSpanField's.
    /// </summary>
    public class TimeElapsedField : TimeSpanField
    {
        public TimeElapsedField(string name, string header, int ordinal)
            : base(name, header, ordinal, 1D, TimeSpanUnits.Seconds)
        {
        }

        public override void ReadValue(HexReader stream)
        {
            Value = TimeSpan.FromSeconds(stream.ReadUInt32());
        }
    }
}
