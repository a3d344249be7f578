/*
 * Carries a private copy of the bytes sent or received on a serial port, and decodes them as ASCII
 * text on request.
 */
using System;
using System.Text;

namespace SOLLATRA.Legacy.Communication
{
    /// <summary>
    /// Serial data event arguments
    /// </summary>
    public class SerialDataEventArgs : EventArgs
    {
        public byte[] buffer { get; private set; }

        public string str
        {
            get
            {
                return System.Text.Encoding.ASCII.GetString(buffer);
            }
        }

        public SerialDataEventArgs(byte[] Buffer)
        {
            // The clone keeps later changes to the caller's array out of the event data.
            buffer = (byte[])Buffer.Clone();
        }
    }
}
