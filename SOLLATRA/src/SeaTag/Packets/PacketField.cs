using System;
using System.Globalization;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// One field of a packet: reads its value from the packet's bytes (ReadValue) or from its CSV
    /// text (ParseValue), and gives that text back (ValueString). A value never read is null and
    /// shows as an empty cell.
    /// </summary>
    public abstract class PacketField
    {
        protected object _value;

        /// <summary>
        /// Sets the field's name, its CSV header and its position in the layout.
        /// </summary>
        public PacketField(string name, string header, int ordinal)
        {
            Name = name;
            Header = header;
            Ordinal = ordinal;
        }

        /// <summary>The field's short name, e.g. "DEPTH16".</summary>
        public string Name { get; private set; }

        /// <summary>The CSV header text of the field.</summary>
        public string Header { get; private set; }

        /// <summary>The position of the field in its packet's layout.</summary>
        public int Ordinal { get; private set; }

        /// <summary>The decoded value.</summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The value as CSV text, culture-invariant; text values are quoted.
        /// </summary>
        public virtual string ValueString
        {
            get
            {
                string text = _value as string;
                if (text != null)
                    return "\"" + text.Replace("\"", "\"\"") + "\"";
                return Convert.ToString(_value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Sets the value from its CSV text (the form ValueString gives).
        /// </summary>
        public abstract void ParseValue(string datum);

        /// <summary>
        /// Reads the value from the packet's bytes at the reader's position.
        /// </summary>
        public abstract void ReadValue(HexReader stream);
    }
}
