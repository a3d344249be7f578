/*
 * Provides timing helpers: an inclusive UTC time-window test, timed takes from a Nito
 * AsyncCollection, and a one-slot handoff in which a producer's TrySetOne passes a value to a
 * consumer awaiting WaitOneAsync. The handoff accepts a value only while some caller is waiting
 * and the predicate approves it, and a waiter that times out gets default(TriggerType).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;

namespace SOLLATRA.Util {
    public static class DateTimeExtensions {
        /// <summary>
        /// True when this time lies within span on either side of reference, ends included, with
        /// both compared in UTC; e.g. reference 12:00 and span 5 minutes accepts 11:55 through
        /// 12:05.
        /// </summary>
        public static bool Within(this DateTime @this, DateTime reference, TimeSpan span) {
            DateTime start = reference.ToUniversalTime().Subtract(span);
            DateTime end = reference.ToUniversalTime().Add(span);
            return start <= @this.ToUniversalTime() && end >= @this.ToUniversalTime();
        }
    }

    public static class AsyncCollectionExtensions {
        public static async Task<T> TakeAsync<T>(this AsyncCollection<T> collection, TimeSpan timeout) {
            using (CancellationTokenSource cts = new CancellationTokenSource()) {
                // The token cancels once timeout elapses, so an empty collection makes the await
                // throw OperationCanceledException.
                cts.CancelAfter(timeout);
                return await collection.TakeAsync(cts.Token);
            }
        }

        /// <summary>
        /// Takes an item within the timeout, or gives default(T) when none arrives in time.
        /// </summary>
        public static async Task<T> TryTakeAsync<T>(this AsyncCollection<T> collection, TimeSpan timeout) {
            try {
                return await collection.TakeAsync(timeout);
            } catch (OperationCanceledException) {
                return default(T);
            }
        }
    }

    public class AsyncObjectWaitEx<TriggerType> {
        /// <summary>
        /// Count of WaitOneAsync calls in progress, changed only through Interlocked so TrySetOne
        /// can read it from other threads.
        /// </summary>
        private long _waiting;
        private AsyncCollection<TriggerType> _items;
        private Predicate<TriggerType> _shouldTrigger;

        public AsyncObjectWaitEx(Predicate<TriggerType> shouldTrigger) {
            _shouldTrigger = shouldTrigger;
            // Capacity 1: at most one value waits to be taken, so a second TrySetOne before a take
            // returns false.
            _items = new AsyncCollection<TriggerType>(new ConcurrentQueue<TriggerType>(), 1);
        }

        public async Task<TriggerType> WaitOneAsync(TimeSpan timeout) {
            Interlocked.Increment(ref _waiting);
            try {
                return await _items.TryTakeAsync(timeout);
            } finally {
                Interlocked.Decrement(ref _waiting);
            }
        }

        public bool TrySetOne(TriggerType trigger) {
            // Nothing is added unless a WaitOneAsync call is in progress.
            if (Interlocked.Read(ref _waiting) == 0) return false;
            if (!_shouldTrigger(trigger)) return false;
            // A cancelled token makes the add give up at once when the collection is full.
            try {
                _items.Add(trigger, new CancellationToken(true));
                return true;
            } catch (OperationCanceledException) {
                return false;
            }
        }
    }

    public class DisposedEventArgs : EventArgs {
    }
}
