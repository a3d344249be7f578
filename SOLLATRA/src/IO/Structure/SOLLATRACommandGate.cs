/*
 * Hands received commands to asynchronous waiters. In SOLLATRACommandGate, Recieve pushes each
 * command through one subject, and each WaitForAsync call subscribes its own filtered,
 * single-item, timed view of it. So only commands received after the wait starts count, and one
 * command can satisfy several waiters. SOLLATRACommandGateOld instead keeps one wait object per
 * registered trigger string; Recieve routes a command by its Command text, and WaitFor blocks the
 * caller on that object.
 */
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace SOLLATRA.IO.Structure
{
	public class SOLLATRACommandGate
	{
		private Subject<SOLLATRACommand> _subject;

		public SOLLATRACommandGate()
		{
			_subject = new Subject<SOLLATRACommand>();
		}

		public Task<SOLLATRACommand> WaitForAsync(string response, TimeSpan timeout)
		{
			// Commands other than the requested response are passed over; null when it does not
			// arrive within the timeout.
			return WaitForAsync(c => c.Command == response, timeout);
		}

		/// <summary>
		/// Takes the first command that the predicate accepts within the timeout; null when none
		/// arrives in time.
		/// </summary>
		public async Task<SOLLATRACommand> WaitForAsync(Func<SOLLATRACommand, bool> pred, TimeSpan timeout)
		{
			// Timeout throws TimeoutException, and a sequence that ends without an item makes the
			// await throw InvalidOperationException.
			try
			{
				// The subscription starts at this await, so commands received earlier are missed;
				// Synchronize serializes Recieve calls from several threads, and awaiting yields
				// the single item that Take(1) lets through.
				return (await _subject.Synchronize().Where(pred).Take(1).Timeout(timeout));
			}
			catch (TimeoutException)
			{ }
			catch (InvalidOperationException)
			{ }

			return null;
		}

		public void Recieve(SOLLATRACommand cmd)
		{
			_subject.OnNext(cmd);
		}
	}

	[Obsolete("")]
	public class SOLLATRACommandGateOld
	{
		private IDictionary<string, AsyncObjectWaitEx<SOLLATRACommand>> _triggers;

		public SOLLATRACommandGateOld()
		{
			_triggers = new Dictionary<string, AsyncObjectWaitEx<SOLLATRACommand>>();
		}

		public void AddTrigger(string trigger)
		{
			if (_triggers.ContainsKey(trigger))
				throw new InvalidOperationException("Duplicate Trigger");

			_triggers.Add(trigger, new AsyncObjectWaitEx<SOLLATRACommand>(cmd => cmd.Command == trigger));
		}

		public void AddTriggers(IEnumerable<string> triggers)
		{
			foreach (string trigger in triggers)
				this.AddTrigger(trigger);
		}

		public void RemoveTrigger(string trigger)
		{
			_triggers.Remove(trigger);
		}

		public bool WaitFor(string trigger, out SOLLATRACommand Out)
		{
			Out = null;

			// Blocks the calling thread for up to 60000 ms, which is one minute.
			var task = WaitForAsync(trigger, 60000);

			try
			{
				task.Wait();
				Out = task.Result;
				// A wait that times out gives null.
				return Out != null;
			}
			catch (AggregateException ex)
			{
				if (ex.InnerException.GetType() == typeof(TimeoutException))
					return false;
			}

			return false;
		}

		public bool WaitFor(string trigger, int Timeout, out SOLLATRACommand Out)
		{
			Out = null;

			var task = WaitForAsync(trigger, Timeout);

			try
			{
				Out = task.Result;
				return Out != null;
			}
			catch (AggregateException ex)
			{
				if (ex.InnerException.GetType() == typeof(TimeoutException))
					return false;
			}

			return false;
		}

		public async Task<SOLLATRACommand> WaitForAsync(string trigger, int timeout)
		{
			// An unregistered trigger makes the indexer throw KeyNotFoundException, which WaitFor
			// turns into false.
			return await _triggers[trigger].WaitOneAsync(TimeSpan.FromMilliseconds(timeout));
		}

		public void Recieve(SOLLATRACommand Got)
		{
			// Commands without a registered trigger are dropped.
			if (_triggers.ContainsKey(Got.Command))
				_triggers[Got.Command].TrySetOne(Got);
		}
	}
}
