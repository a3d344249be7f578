using System;
using System.Diagnostics;

namespace SOLLATRA.Util.Tracing
{
    /// <summary>
    /// Writes a component's trace lines to a listener, each line as "name: " followed by two
    /// spaces per open indent block. With a null listener nothing is written.
    /// </summary>
    public class DefaultTracer : ITracer
    {
        private readonly string _name;
        private readonly TraceListener _listener;
        private int _indent;
        /// <summary>
        /// True while a single-line block has begun its line and not yet ended it.
        /// </summary>
        private bool _lineOpen;

        public DefaultTracer(string name, TraceListener listener)
        {
            _name = name;
            _listener = listener;
        }

        public void Trace(string format, params object[] args)
        {
            _writeLine(String.Format(format, args));
        }

        public void TraceIndentBlockStart(string format, params object[] args)
        {
            _writeLine(String.Format(format, args));
            _indent++;
        }

        public void TraceIndentBlockEnd(string format, params object[] args)
        {
            if (_indent > 0)
                _indent--;
            _writeLine(String.Format(format, args));
        }

        public void TraceSingleLineBlockStart(string format, params object[] args)
        {
            if (_listener == null)
                return;
            lock (_listener)
            {
                _endOpenLine();
                _listener.Write(_prefix() + String.Format(format, args));
                _lineOpen = true;
            }
        }

        public void TraceSingleLineBlockEnd(string format, params object[] args)
        {
            if (_listener == null)
                return;
            lock (_listener)
            {
                // Lines written inside the block have already ended the started line, so the end
                // then goes on a line of its own.
                if (_lineOpen)
                    _listener.WriteLine(" " + String.Format(format, args));
                else
                    _listener.WriteLine(_prefix() + String.Format(format, args));
                _lineOpen = false;
            }
        }

        private void _writeLine(string text)
        {
            if (_listener == null)
                return;
            lock (_listener)
            {
                _endOpenLine();
                _listener.WriteLine(_prefix() + text);
            }
        }

        private void _endOpenLine()
        {
            if (_lineOpen)
            {
                _listener.WriteLine("");
                _lineOpen = false;
            }
        }

        private string _prefix()
        {
            return _name + ": " + new string(' ', 2 * _indent);
        }
    }
}
