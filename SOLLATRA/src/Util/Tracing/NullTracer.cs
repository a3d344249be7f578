namespace SOLLATRA.Util.Tracing
{
    /// <summary>
    /// A tracer that writes nothing.
    /// </summary>
    public class NullTracer : ITracer
    {
        /// <summary>
        /// Every method ignores its arguments, so a malformed format string never throws here.
        /// </summary>
        public void Trace(string format, params object[] args) { }

        public void TraceIndentBlockStart(string format, params object[] args) { }

        public void TraceIndentBlockEnd(string format, params object[] args) { }

        public void TraceSingleLineBlockStart(string format, params object[] args) { }

        public void TraceSingleLineBlockEnd(string format, params object[] args) { }
    }
}
