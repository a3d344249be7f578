namespace SOLLATRA.Util.Tracing
{
    /// <summary>
    /// Writes trace lines for one component. Block starts and ends nest: an indent block indents
    /// the lines between its start and end, a single-line block puts its start and end on one line.
    /// </summary>
    public interface ITracer
    {
        /// <summary>
        /// Writes a line at the current indent.
        /// </summary>
        void Trace(string format, params object[] args);

        /// <summary>
        /// Writes a line, then indents the lines that follow.
        /// </summary>
        void TraceIndentBlockStart(string format, params object[] args);

        /// <summary>
        /// Undoes one indent, then writes a line.
        /// </summary>
        void TraceIndentBlockEnd(string format, params object[] args);

        /// <summary>
        /// Starts a line that TraceSingleLineBlockEnd completes.
        /// </summary>
        void TraceSingleLineBlockStart(string format, params object[] args);

        /// <summary>
        /// Completes the line that TraceSingleLineBlockStart began.
        /// </summary>
        void TraceSingleLineBlockEnd(string format, params object[] args);
    }
}
