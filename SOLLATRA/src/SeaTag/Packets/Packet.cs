using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// A SeaTag packet: its fields in layout order, the TypeField first. A packet whose layout or
    /// data fails keeps the values read before the failure and gets an ErrorStringField at the
    /// end telling why; nothing is thrown at the caller.
    /// </summary>
    public class Packet
    {
        /// <summary>
        /// The fields in layout order; fields[0] is the packet's TypeField.
        /// </summary>
        public List<PacketField> fields = new List<PacketField>();

        /// <summary>
        /// An empty packet of the constructor's layout.
        /// </summary>
        public Packet(PacketConstructor constructor, PacketVersion version)
        {
            EndWithError(CreateStructure(constructor, version));
        }

        /// <summary>
        /// A packet read from the cells of one CSV row (the form CSVString writes), one cell a
        /// field in layout order.
        /// </summary>
        public Packet(string[] csvData, PacketConstructor constructor, PacketVersion version)
        {
            string error = CreateStructure(constructor, version);
            PacketField current = null;
            try
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    current = fields[i];
                    if (i >= csvData.Length)
                        throw new EndOfStreamException();
                    current.ParseValue(csvData[i]);
                }
            }
            catch (Exception e)
            {
                error = error ?? FieldError(current, e);
            }
            EndWithError(error);
        }

        /// <summary>
        /// A packet read from its bytes in hex, the type byte first; bytes past the layout are
        /// ignored.
        /// </summary>
        public Packet(string hexData, PacketConstructor constructor, PacketVersion version)
        {
            string error = CreateStructure(constructor, version);
            PacketField current = null;
            try
            {
                using (HexReader reader = new HexReader(hexData))
                {
                    foreach (PacketField field in fields)
                    {
                        current = field;
                        field.ReadValue(reader);
                    }
                }
            }
            catch (Exception e)
            {
                error = error ?? FieldError(current, e);
            }
            EndWithError(error);
        }

        /// <summary>
        /// The packet's type, from its type field.
        /// </summary>
        public PacketTypes PacketType
        {
            get { return (PacketTypes)fields[0].Value; }
        }

        /// <summary>
        /// The CSV header line of this packet's type: the type's name, then the header of each
        /// field after the type field. Ends with a line break.
        /// </summary>
        public string CSVHeaders
        {
            get { return String.Join(",", new[] { PacketType.ToString() }.Concat(fields.Skip(1).Select(f => f.Header))) + Environment.NewLine; }
        }

        /// <summary>
        /// The CSV row of this packet: each field's value text, the type's name first. Ends with a
        /// line break.
        /// </summary>
        public string CSVString
        {
            get { return String.Join(",", fields.Select(f => f.ValueString)) + Environment.NewLine; }
        }

        /// <summary>
        /// Lays out the fields; on failure keeps a type field and returns the error text.
        /// </summary>
        private string CreateStructure(PacketConstructor constructor, PacketVersion version)
        {
            try
            {
                constructor.CreateStructure(this, version);
                return null;
            }
            catch (Exception e)
            {
                if (fields.Count == 0)
                    fields.Add(new TypeField(0));
                return e.Message;
            }
        }

        private static string FieldError(PacketField field, Exception e)
        {
            if (e is EndOfStreamException)
                return String.Format("data too short: ends before field {0}", field.Name);
            return String.Format("{0}: {1}", field == null ? "data" : "field " + field.Name, e.Message);
        }

        private void EndWithError(string error)
        {
            if (error != null)
                fields.Add(new ErrorStringField(error));
        }
    }
}
