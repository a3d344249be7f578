/*
 * Extends ObservableCollection so that many items can be added with a single Reset notification
 * instead of one Add event per item. It does this by gating OnCollectionChanged on a suspension
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace SOLLATRA.IO.Ports
{
    /// <summary>
    /// observable collection that can add many items while raising a single
    /// reset notification
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class BulkObservableCollection<T>
        : ObservableCollection<T>
    {
        private bool _isObservationSuspended;

        public bool IsObservationSuspended
        {
            get => _isObservationSuspended;
            private set => _isObservationSuspended = value;
        }


        public void SuspendObservation()
        {
            IsObservationSuspended = true;
        }

        public void ResumeObservation()
        {
            IsObservationSuspended = false;
        }

        public BulkObservableCollection()
        {

        }

        public void AddRange(IEnumerable<T> list)
        {
            if (list == null)
                throw new ArgumentNullException();

            SuspendObservation();
            foreach (T item in list)
                Add(item);
            ResumeObservation();
            // Raised only after resuming, because while suspended the override would swallow this
            // Reset too. PropertyChanged events for Count and the indexer are not gated and still
            // fire for each item.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Events suppressed here are not queued; listeners learn of the added items only
            // through the later Reset.
            if (IsObservationSuspended)
                return;
            base.OnCollectionChanged(e);
        }
    }
}
