using System;
using System.Globalization;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// The unit one scaled count of a TimeSpanField stands for.
    /// </summary>
    public enum TimeSpanUnits
    {
        Seconds,
        Minutes
    }

    /// <summary>
    /// A duration: 2 unsigned bytes times a scale, in the given unit (a raw 21600 at scale 2 in
    /// seconds is 12 hours). The CSV text is TimeSpan's constant form, [d.]hh:mm:ss.
    /// </summary>
    public class TimeSpanField : PacketField
    {
        private readonly double _scale;
        private readonly TimeSpanUnits _units;

        public TimeSpanField(string name, string header, int ordinal, double scale, TimeSpanUnits units)
            : base(name, header, ordinal)
        {
            _scale = scale;
            _units = units;
        }

        public override void ParseValue(string datum)
        {
            Value = TimeSpan.ParseExact(datum, "c", CultureInfo.InvariantCulture);
        }

        public override void ReadValue(HexReader stream)
        {
            double count = stream.ReadUInt16() * _scale;
            Value = _units == TimeSpanUnits.Minutes ? TimeSpan.FromMinutes(count) : TimeSpan.FromSeconds(count);
        }
    }
}
