using System;
using System.Linq;

namespace SOLLATRA.Util
{
	/// <summary>
	/// Loop terminator that terminates after a TimeSpan has expired
	/// </summary>
	public class TimeTerminator : IWhileTerminator
	{
		private TimeSpan _originalSpan;
		/// <summary>
		/// Until Start is called this holds DateTime.MinValue, so a terminator that was never
		/// started is already expired with zero remaining.
		/// </summary>
		private DateTime _termTime;

		/// <summary>
		/// Create an instance of TimeTerminator
		/// </summary>
		/// <param name="span">Length of time to run before terminating</param>
		public TimeTerminator(TimeSpan span)
		{
			_originalSpan = span;
		}
		
		/// <summary>
		/// Gets the amount of time remaining before the terminator is considered expired
		/// </summary>
		public TimeSpan Remaining
		{
			get
			{
				// Negative results are clamped to zero. For example, with a 5 s span started at
				// 10:00:00, the value at 10:00:07 is zero, not -2 s.
				TimeSpan calc = _termTime.Subtract(DateTime.Now);
				if (calc < TimeSpan.Zero)
					return TimeSpan.Zero;
				else
					return calc;
			}
		}

		/// <summary>
		/// Gets a flag determining if the terminator is expired
		/// </summary>
		public bool IsExpired
		{
			get { return DateTime.Now > _termTime; }
		}
	
		/// <summary>
		/// Starts the TimeTerminator running
		/// </summary>
		public void Start()
		{
			_termTime = DateTime.Now.Add(_originalSpan);
		}

		/// <summary>
		/// Resets the time to begin ticking from its initial value
		/// </summary>
		public void Restart()
		{
			Start();
		}
	
		/// <summary>
		/// Instantly causes the terminator to be expired
		/// </summary>
		public void Trigger()
		{
			_termTime = DateTime.MinValue;
		}
	}
}
