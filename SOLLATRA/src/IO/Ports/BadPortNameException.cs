/*
 * Thrown for a rejected port name; the default message is "Bad Port Name".
 */
using System;
namespace SOLLATRA.IO.Ports
{
    public class BadPortNameException : Exception
    {
        public BadPortNameException() : base("Bad Port Name") { }
        public BadPortNameException(String Message) : base(Message) { }
    }
}
