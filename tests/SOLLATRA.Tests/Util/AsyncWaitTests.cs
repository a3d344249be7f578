using System;
using System.Threading.Tasks;
using SOLLATRA.Util;
using Xunit;

namespace SOLLATRA.Tests.Util
{
    public class AsyncWaitTests
    {
        [Fact]
        public void SetOneReleasesTheEarliestWaiterAndSetAllTheRest()
        {
            var wait = new AsyncWait();
            Task first = wait.WaitOneAsync();
            Task second = wait.WaitOneAsync();
            Task third = wait.WaitOneAsync();

            wait.SetOne();
            Assert.True(first.IsCompleted);
            Assert.False(second.IsCompleted);

            wait.SetAll();
            Assert.True(second.IsCompleted && third.IsCompleted);
        }

        [Fact]
        public async Task TimedOutWaiterFailsAndSetOneGoesOnToTheNext()
        {
            var wait = new AsyncWait();
            Task timed = wait.WaitOneAsync(TimeSpan.FromMilliseconds(50));
            Task next = wait.WaitOneAsync();

            await Assert.ThrowsAsync<TimeoutException>(() => timed);
            wait.SetOne();
            Assert.True(next.IsCompleted);

            var ex = Assert.Throws<AggregateException>(() => wait.WaitOne(TimeSpan.FromMilliseconds(50)));
            Assert.IsType<TimeoutException>(ex.InnerException);
        }
    }
}
