/*
 * Lets callers await a signal: each WaitOneAsync queues a TaskCompletionSource, SetOne completes
 * the oldest still-pending one and SetAll completes every queued one. A timed wait also starts a
 * background task that fails the wait with TimeoutException after the timeout unless a signal
 * completed it first; locking each source keeps the two completions apart.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace SOLLATRA.Util {
    [Obsolete("Superceeded by AsyncObjectWait", false)]
    public class AsyncWait {
        private Queue<TaskCompletionSource<bool>> _waits;

        public AsyncWait() {
            _waits = new Queue<TaskCompletionSource<bool>>();
        }

        /// <summary>
        /// Holds a thread-pool thread for the whole timeout; TrySetException does nothing if SetOne
        /// or SetAll already completed the task.
        /// </summary>
        private void _timeout(TimeSpan timeout, TaskCompletionSource<bool> tcs) {
            Thread.Sleep(timeout);
            lock (tcs) {
                tcs.TrySetException(new TimeoutException("Wait Timed Out"));
            }
        }

        public void WaitOne() {
            WaitOneAsync().Wait();
        }

        public void WaitOne(TimeSpan timeout) {
            WaitOneAsync(timeout).Wait();
        }

        public Task WaitOneAsync() {
            TaskCompletionSource<bool> wait = new TaskCompletionSource<bool>();
            lock (_waits) {
                _waits.Enqueue(wait);
            }
            return wait.Task;
        }

        public Task WaitOneAsync(TimeSpan timeout) {
            TaskCompletionSource<bool> wait = new TaskCompletionSource<bool>();
            lock (_waits) {
                Task.Run(() => _timeout(timeout, wait));
                _waits.Enqueue(wait);
            }
            return wait.Task;
        }

        public void SetOne() {
            bool done = false;
            lock (_waits) {
                // Sources already failed by a timeout make TrySetResult return false, so the loop
                // dequeues and skips them until one succeeds or the queue is empty.
                while (!done && _waits.Count != 0) {
                    TaskCompletionSource<bool> wait = _waits.Dequeue();
                    lock (wait) {
                        done = wait.TrySetResult(true);
                    }
                }
            }
        }

        public void SetAll() {
            lock (_waits) {
                while (_waits.Count != 0) {
                    TaskCompletionSource<bool> wait = _waits.Dequeue();
                    lock (wait) {
                        wait.TrySetResult(true);
                    }
                }
            }
        }
    }
}
