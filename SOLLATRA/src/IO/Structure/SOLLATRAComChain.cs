using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Ports;
using System;

namespace SOLLATRA.IO.Structure
{
    /// <summary>
    /// The receive path of a com system: what the port reads goes through the SOLLATRA tokenizer,
    /// and each sentence it completes reaches the gate as a command.
    /// </summary>
    public class SOLLATRAComChain : IDisposable
    {
        private readonly SOLLATRATokenizer _tokenizer;

        /// <summary>
        /// The serial port at the start of the chain.
        /// </summary>
        public SOLLATRAComPort Port { get; private set; }

        /// <summary>
        /// Where received commands are handed to whoever awaits one.
        /// </summary>
        public SOLLATRACommandGate Gate { get; private set; }

        /// <summary>
        /// A chain on the port that SOLLATRA.config configures for portUsage; the port is opened.
        /// </summary>
        public SOLLATRAComChain(string portUsage) : this(new SOLLATRAComPort(portUsage))
        {
            Port.TryOpen();
        }

        /// <summary>
        /// A chain on an unconfigured port, opened once the port is given a name (Port.Apply).
        /// </summary>
        public SOLLATRAComChain() : this(new SOLLATRAComPort())
        {
        }

        private SOLLATRAComChain(SOLLATRAComPort port)
        {
            Port = port;
            Gate = new SOLLATRACommandGate();
            _tokenizer = new SOLLATRATokenizer();
            _tokenizer.Success += (s, args) => Gate.Recieve(new SOLLATRACommand(args));
            Port.DataTransferred += (s, e) =>
            {
                if (e.EventType == ComPortDataEventType.RX)
                    _tokenizer.Enqueue(e.Text);
            };
        }

        public void Dispose()
        {
            Port.Dispose();
            _tokenizer.Dispose();
        }
    }
}
