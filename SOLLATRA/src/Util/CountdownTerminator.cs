/*
 * Loop terminator that counts down ticks: Start or Restart reloads the original count, Tick
 * decrements down to zero and stops there, and Trigger forces expiry.
 */
namespace SOLLATRA.Util
{
	public class CountdownTerminator : IWhileTerminator
	{
		private uint _remainingTicks;
		private uint _originalTicks;

		/// <summary>
		/// Only stores the count; until Start runs, Remaining is zero and IsExpired is true.
		/// </summary>
		public CountdownTerminator(uint ticks)
		{
			_originalTicks = ticks;
		}

		public uint Remaining
		{
			get { return _remainingTicks; }
		}

		public bool IsExpired
		{
			get { return _remainingTicks == 0; }
		}

		public void Start()
		{
			_remainingTicks = _originalTicks;
		}

		public void Restart()
		{
			this.Start();
		}

		public void Trigger()
		{
			_remainingTicks = 0;
		}

		public void Tick()
		{
			if(_remainingTicks != 0)
				_remainingTicks--;
		}
	}
}
