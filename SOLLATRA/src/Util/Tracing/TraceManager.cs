using System;
using System.IO;
using System.Diagnostics;

namespace SOLLATRA.Util.Tracing
{
    /// <summary>
    /// Encapsulates a "TraceManager" type.
    /// </summary>
    public class TraceManager : IDisposable
    {
        private TraceListener _listener;

        private bool _isDisposed;

        /// <summary>
        /// Returns a new instance of the NullTracer
        /// (which does absolutely nothing).
        /// </summary>
        public static ITracer GetNullTracer()
        {
            return new NullTracer();
        }

        public bool IsDisposed
        {
            get => _isDisposed;
            protected set => _isDisposed = value;
        }

        public static ITracer NullTracer
        {
            get { return _nullTracer; }
        }

        private bool _autoFlush;

        public bool AutoFlush
        {
            get => _autoFlush;
            set => _autoFlush = value;
        }

        #region Construction and Destruction

        /// <summary>
        /// Initializes an instance of a "TraceManager" type;
        /// creates an instance of a "TextWriterTraceListener" type for internal use.
        /// </summary>
        /// <param name="traceFile"></param>
        public TraceManager(String traceFile)
        {
            // FileMode.Create truncates any existing trace file. The listener name includes the
            // given path.
            this._listener = new TextWriterTraceListener(new FileStream(traceFile, FileMode.Create), String.Format("TextListener_{0}", traceFile));
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    // Flushes before disposal so buffered trace text reaches the file.
                    _listener.Flush();
                    _listener.Dispose();
                }
                IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TraceManager()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Returns a tracer (see ITracer interface).
        /// </summary>
        /// <param name="componentName"></param>
        public ITracer GetTracer(String componentName)
        {
            // Every tracer shares this single listener, so after Dispose they all hold a disposed
            // listener.
            return new DefaultTracer(componentName, this._listener);
        }

        /// <summary>
        /// One static instance is shared by all managers. It is a DefaultTracer with no listener,
        /// which is a different type from what GetNullTracer returns.
        /// </summary>
        private static DefaultTracer _nullTracer = new DefaultTracer("NULL", null);
    }
}
