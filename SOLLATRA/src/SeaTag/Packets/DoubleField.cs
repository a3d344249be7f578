using System;
using System.Globalization;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A big-endian integer of the given width and sign, times a scale: a raw 12345 at scale 0.1
    /// reads as 1234.5.
    /// </summary>
    public class DoubleField : PacketField
    {
        private readonly double _scale;
        private readonly FieldWidth _width;

        /// <summary>
        /// Sets name, header and ordinal, the scale one count stands for and the raw width.
        /// </summary>
        public DoubleField(string name, string header, int ordinal, double scale, FieldWidth width)
            : base(name, header, ordinal)
        {
            _scale = scale;
            _width = width;
        }

        /// <summary>
        /// Takes the scaled value as written by ValueString.
        /// </summary>
        public override void ParseValue(string datum)
        {
            Value = double.Parse(datum, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public override void ReadValue(HexReader stream)
        {
            double raw;
            switch (_width)
            {
                case FieldWidth.U8: raw = stream.ReadByte(); break;
                case FieldWidth.U16: raw = stream.ReadUInt16(); break;
                case FieldWidth.U24: raw = stream.ReadUInt24(); break;
                case FieldWidth.U32: raw = stream.ReadUInt32(); break;
                case FieldWidth.I8: raw = stream.ReadSByte(); break;
                case FieldWidth.I16: raw = stream.ReadInt16(); break;
                case FieldWidth.I24: raw = stream.ReadInt24(); break;
                default: raw = stream.ReadInt32(); break;
            }
            Value = raw * _scale;
        }

        /// <summary>
        /// Fifteen significant digits, so 12345 * 0.1 shows as 1234.5.
        /// </summary>
        public override string ValueString
        {
            get { return _value == null ? "" : Convert.ToDouble(_value).ToString("G15", CultureInfo.InvariantCulture); }
        }
    }
}
