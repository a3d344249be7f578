using System;
using System.Linq;

namespace SOLLATRA.Util
{
    /// <summary>
    /// Encapsulates a "Ping" type.
    /// </summary>
    public class Ping : ICloneable
    {
        private uint _toa;

        /// <summary>
        /// Gets or sets the TOA attribute.
        /// </summary>
        public uint TOA
        {
            get => _toa;
            set => _toa = value;
        }

        /// <summary>
        /// Returns the distance in meters from the source of the ping as defined by the distance
        /// in time multiplied by the speed of sound - the speed times the time = distance.
        /// </summary>
        /// <param name="soundSpeed">in m/s</param>
        /// <param name="txDelay">in μs</param>
        /// <param name="procDelay">in μs</param>
        public Double ToMeters(Double soundSpeed, Int32 txDelay, Int32 procDelay)
        {
            // TOA is in microseconds, and subtracting the whole seconds keeps only the part within
            // the current second. The uint remainder becomes long when the int delays are
            // subtracted, so a result below zero stays negative instead of wrapping. Example: TOA
            // 3,012,500 leaves 12,500; minus delays of 2,000 and 500 gives 10,000 µs, which at
            // 1500 m/s is 15 m.
            Double timeDiff = (TOA - WholeSeconds * 1000000u) - txDelay - procDelay;
            return soundSpeed * (timeDiff) * 0.000001;
        }

        private uint _signalStrength;

        /// <summary>
        /// Gets or sets the SignalStrength attribute.
        /// </summary>
        public uint SignalStrength
        {
            get => _signalStrength;
            set => _signalStrength = value;
        }

        private bool _isValid;

        /// <summary>
        /// Gets or sets whether this Ping object is valid.
        /// </summary>
        public bool IsValid
        {
            get => _isValid;
            protected set => _isValid = value;
        }

        /// <summary>
        /// Initializes an instance of a "Ping" type.
        /// </summary>
        public Ping()
        {
            // A default Ping is marked invalid; only the public two-argument constructor always
            // yields a valid one.
            IsValid = false;
            TOA = 0;
            SignalStrength = 0;
        }

        /// <summary>
        /// Initializes an instance of a "Ping" type using the specified time of arrival, signal strength and its validity.
        /// </summary>
        protected Ping(uint TOA, uint SignalStrength, bool valid)
        {
            IsValid = valid;
            this.TOA = TOA;
            this.SignalStrength = SignalStrength;
        }

        /// <summary>
        /// Initializes an instance of a "Ping" type using the specified time of arrival and signal strength.
        /// </summary>
        public Ping(uint TOA, uint SignalStrength)
        {
            IsValid = true;
            this.TOA = TOA;
            this.SignalStrength = SignalStrength;
        }

        /// <summary>
        /// Clones the Ping object.
        /// </summary>
        public Object Clone()
        {
            // Uses the protected constructor so IsValid is carried over; the public two-argument
            // constructor would always set it true.
            return new Ping(TOA, SignalStrength, IsValid);
        }

        /// <summary>
        /// Gets the whole portion of the TOA in seconds.
        /// </summary>
        public uint WholeSeconds
        {
            get { return TOA / 1000000u; }
        }

        /// <summary>
        /// Returns the TOA within the sync period, less the given offset.
        /// </summary>
        public uint Runtime(uint SyncPeriod, uint Offset)
        {
            // A SyncPeriod of zero throws DivideByZeroException. Example: TOA 2,750,000,
            // SyncPeriod 1,000,000 and Offset 250,000 give 500,000.
            return TOA % SyncPeriod - Offset;
        }

        /// <summary>
        /// Returns a string that represents the Ping object.
        /// </summary>
        public override string ToString()
        {
            return String.Format("<{0},{1}>", TOA, SignalStrength);
        }
    }
}
