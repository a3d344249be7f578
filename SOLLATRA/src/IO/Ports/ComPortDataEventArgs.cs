/*
 * Event data for bytes from a port: an event type plus the raw bytes, with Text decoding them as
 * ASCII on each read.
 */
using System;
namespace SOLLATRA.IO.Ports
{
    public class ComPortDataEventArgs : EventArgs
    {
        private ComPortDataEventType _type;
        private Byte[] _data; 

        public ComPortDataEventType EventType { get { return _type; } private set { _type = value; } }
        public Byte[] Binary { get { return _data; } private set { _data = value; } }
        public String Text
        {
            get
            {
                // ASCII decoding turns each byte above 0x7F into '?', so Binary is the exact form.
                return System.Text.Encoding.ASCII.GetString(Binary, 0, Binary.Length);
            }
        }

        public ComPortDataEventArgs(ComPortDataEventType type, Byte[] data)
        {
            // The array is kept as passed, not copied.
            Binary = data;
            EventType = type;
        }
    }
}
