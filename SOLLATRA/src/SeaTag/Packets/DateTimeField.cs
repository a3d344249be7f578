using System;
using System.Globalization;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A UTC date and time: 4 bytes of seconds since 1970-01-01 00:00:00 UTC. The CSV text is
    /// "yyyy-MM-dd HH:mm:ss" (UTC).
    /// </summary>
    public class DateTimeField : PacketField
    {
        /// <summary>The date a raw 0 stands for.</summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private const string Format = "yyyy-MM-dd HH:mm:ss";

        public DateTimeField(string name, string header, int ordinal)
            : base(name, header, ordinal)
        {
        }

        public override void ParseValue(string datum)
        {
            Value = DateTime.ParseExact(datum, Format, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        public override void ReadValue(HexReader stream)
        {
            Value = Epoch.AddSeconds(stream.ReadUInt32());
        }

        public override string ValueString
        {
            get { return _value == null ? "" : ((DateTime)_value).ToString(Format, CultureInfo.InvariantCulture); }
        }
    }
}
