/*
 * Event data carrying a port's new and old ComPortName; both are set once in the constructor and
 * are read-only outside it.
 */
using System;
namespace SOLLATRA.IO.Ports
{
    public class ComPortChangedEventArgs : EventArgs
    {
        private ComPortName _newName;
        private ComPortName _oldName;

        public ComPortName NewName { get { return _newName; } private set { _newName = value; } }
        public ComPortName OldName { get { return _oldName; } private set { _oldName = value; } }

        public ComPortChangedEventArgs(ComPortName newName, ComPortName oldName)
        {
            NewName = newName;
            OldName = oldName;
        }
    }
}
