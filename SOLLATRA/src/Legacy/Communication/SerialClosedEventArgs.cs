using System;

namespace SOLLATRA.Legacy.Communication
{
    /// <summary>
    /// EventArgs for serial port closure events
    /// </summary>
    public class SerialClosedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data; the sender identifies which port closed.
        /// </summary>
        public SerialClosedEventArgs() { }
    }
}
