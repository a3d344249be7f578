/*
 * Event data for a port-closed notification; it carries no fields.
 */
using System;
namespace SOLLATRA.IO.Ports
{
    public class ComPortClosedEventArgs : EventArgs
    {
        public ComPortClosedEventArgs()
            : base()
        {
        }
    }
}
