using System;
using System.Globalization;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// Mission elapsed time: 4 bytes of seconds since the mission start, as a TimeSpan. The CSV
    /// text is TimeSpan's constant form, [d.]hh:mm:ss.
    /// </summary>
    public class TimeElapsedField : PacketField
    {
        public TimeElapsedField(string name, string header, int ordinal)
            : base(name, header, ordinal)
        {
        }

        public override void ParseValue(string datum)
        {
            Value = TimeSpan.ParseExact(datum, "c", CultureInfo.InvariantCulture);
        }

        public override void ReadValue(HexReader stream)
        {
            Value = TimeSpan.FromSeconds(stream.ReadUInt32());
        }

        public override string ValueString
        {
            get { return _value == null ? "" : ((TimeSpan)_value).ToString("c", CultureInfo.InvariantCulture); }
        }
    }
}
