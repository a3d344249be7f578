using SOLLATRA.IO.Formats.DollarSign;
using System;
using System.Threading.Tasks;

namespace SOLLATRA.IO.Structure
{
    /// <summary>
    /// A claim on a com system: send commands and await replies. Disposing it ends the claim.
    /// </summary>
    public abstract class SOLLATRAComInterface : IDisposable
    {
        /// <summary>
        /// Whether commands can be sent (the port is open).
        /// </summary>
        public abstract bool IsValid { get; }

        public abstract void Send(SOLLATRACommand cmd);

        public abstract void Send(string data);

        /// <summary>
        /// Awaits the next received command that passes pred; null when none arrives in time.
        /// </summary>
        public abstract Task<SOLLATRACommand> WaitForAsync(Func<SOLLATRACommand, bool> pred, TimeSpan timeout);

        /// <summary>
        /// Awaits the given response, passing over other commands; null when it does not arrive
        /// in time.
        /// </summary>
        public Task<SOLLATRACommand> WaitForAsync(SOLLATRAStandardResponses response, TimeSpan timeout)
        {
            string code = response.ToString();
            return WaitForAsync(cmd => cmd.Command == code, timeout);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
