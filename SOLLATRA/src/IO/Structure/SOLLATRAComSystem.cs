using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.Util;
using System;

namespace SOLLATRA.IO.Structure {
    /// <summary>
    /// A SOLLATRA unit divided into a chain and an interface.
    /// </summary>
    public class SOLLATRAComSystem : BindableDisposableObject {
        private SOLLATRAComChain _chain;
        private AsyncLock _available;
        private IDisposable _currentLock;
        private object _lockLock = new object();
        /// <summary>
        /// Identifier of this system.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Whether this system can be claimed.
        /// </summary>
        public bool IsReady {
            // False from the moment a claim succeeds until the interface it returned is disposed,
            // so at most one holder is reported at a time.
            get { lock (_lockLock) { return _currentLock == null; } }
        }
        /// <summary>
        /// The chain under this system.
        /// </summary>
        public SOLLATRAComChain Chain {
            get {
                return _chain;
            }
        }

        /// <summary>
        /// Create a com system.
        /// </summary>
        /// <param name="portUsage">The port name and (or) protocol name.</param>
        public SOLLATRAComSystem(string portUsage) {
            _chain = new SOLLATRAComChain(portUsage);
            _available = new AsyncLock();
        }
        /// <summary>
        /// Create a com system.
        /// </summary>
        public SOLLATRAComSystem() {
            _chain = new SOLLATRAComChain();
            _available = new AsyncLock();
        }
        /// <summary>
        /// Claim this com system for outside use.
        /// </summary>
        /// <returns>A com interface for the system.</returns>
        public async Task<SOLLATRAComInterface> AquireInterface(CancellationToken ct) {
            // Waits until the previous holder disposes its interface; if ct cancels first the wait
            // throws and nothing is claimed.
            _currentLock = await _available.LockAsync(ct);
            onPropertyChanged("IsReady");
            return new SOLLATRAComSystemInterface(this);
        }

        protected override void DisposeManagedResources() {
            _chain.Dispose();
            onPropertyChanged("IsReady");
            base.DisposeManagedResources();
        }
        /// <summary>
        /// Holds the system's lock for its whole life, so it must be disposed to let the next
        /// waiting claim through.
        /// </summary>
        private class SOLLATRAComSystemInterface : SOLLATRAComInterface {
            private SOLLATRAComSystem _system;
            private bool _disposed;
            public int SystemID {
                get {
                    return _system.ID;
                }
            }
            public override bool IsValid {
                get {
                    return _system.Chain.Port.IsOpen;
                }
            }
            public SOLLATRAComSystemInterface(SOLLATRAComSystem system) {
                _system = system;
            }

            public override void Send(SOLLATRACommand cmd) {
                Send(cmd.CommandText);
            }
            /// <summary>
            /// When the port is closed the text is dropped with no error, so callers cannot tell a
            /// skipped write from a sent one.
            /// </summary>
            public override void Send(string data) {
                if (_system._chain.Port.IsOpen) {
                    _system._chain.Port.Write(data);
                }
            }
            public override Task<SOLLATRACommand> WaitForAsync(Func<SOLLATRACommand, bool> pred,
                                                          TimeSpan timeout) {
                // The gate ends the wait on the tokenizer's thread; the caller goes on from the
                // thread pool, so its code never holds up that thread, which must stay free to
                // tokenize the next reply (a caller blocking there on a later reply would only see
                // its wait time out).
                return _system._chain.Gate.WaitForAsync(pred, timeout)
                    .ContinueWith(t => t, TaskScheduler.Default).Unwrap();
            }

            protected override void Dispose(bool disposing) {
                if (disposing && !_disposed) {
                    // Once only: a second call would release the next holder's claim.
                    _disposed = true;
                    // Clearing the field makes IsReady true again; it is cleared before the
                    // AsyncLock is released, since that wakes the next waiting claim, which sets it.
                    lock (_system._lockLock) {
                        IDisposable held = _system._currentLock;
                        _system._currentLock = null;
                        held.Dispose();
                    }
                    _system.onPropertyChanged("IsReady");
                }
                base.Dispose(disposing);
            }
        }
    }
}
