using System;

namespace SOLLATRA.Util
{
    /// <summary>
    /// A BindableObject that owns resources; subclasses release theirs in
    /// DisposeManagedResources, which runs once.
    /// </summary>
    public abstract class BindableDisposableObject : BindableObject, IDisposable
    {
        private bool _isDisposed;

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        protected virtual void DisposeManagedResources()
        {
        }

        public void Dispose()
        {
            if (_isDisposed)
                return;
            DisposeManagedResources();
            _isDisposed = true;
            GC.SuppressFinalize(this);
        }
    }
}
