/*
 * Holds one SeaTag data transmission mode as a flags enum value and exposes each bit as a bool
 * property that UI bindings can read and toggle. Every setter changes only the shared _mode field
 * and then raises change notifications through BindableObject's onPropertyChanged. Setting Mode
 * replaces the whole value, while each flag property sets or clears one bit and leaves the others
 * as they were. Equality, hashing and text output all come from the current _mode value.
 */
using System;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.Util;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// Helper class to track SeaTag's Data transmission mode and emit useful notifications as flags are toggled.  The Model object
    /// emits useful notifications that map well to MVM bindings.
    /// </summary>
    public class DataTransmitMode : BindableObject
    {
        /// <summary>
        /// The only state in the class; every property getter reads it and every setter writes it.
        /// </summary>
        SOLLATRASeaTagDataTransmissionFlags _mode;

        /// <summary>
        /// Creates a new version of the mode tracker
        /// </summary>
        /// <param name="mode">The SeaTag Data Transmission Mode we will track</param>
        public DataTransmitMode(int mode)
        {
            // The int is cast without any check, so any value is stored as is, including bits that
            // no flag property reads; a mode of 0 makes every flag property read false.
            _mode = (SOLLATRASeaTagDataTransmissionFlags)mode;
        }

        /// <summary>
        /// Direct data mode (Intended for presetting the transmission mode)
        /// </summary>
        public SOLLATRASeaTagDataTransmissionFlags Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
                // Raised on every set, even when the new value equals the old one. The empty name
                // tells bindings that Mode and every flag property changed.
                onPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// The getter is true only when every bit of DATA_TX_ARCHIVAL is set in _mode. The setter
        /// ORs the constant in or ANDs its complement out, so the other bits stay unchanged: with
        /// only DATA_TX_DAILY set, assigning true gives DATA_TX_DAILY | DATA_TX_ARCHIVAL.
        /// </summary>
        public bool TransmitArchival
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL;

                // Every flag setter reports the change under "Mode" and under its own property
                // name. It does so even when the bit was already in the requested state.
                onPropertyChanged("Mode");
                // Only "Mode" and this property's name are raised, so a binding on another flag
                // property gets no event from this setter.
                onPropertyChanged("TransmitArchival");
            }
        }

        /// <summary>
        /// Same get, set and notify pattern as TransmitArchival, applied to DATA_TX_DAILY.
        /// </summary>
        public bool TransmitDaily
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_DAILY);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_DAILY;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_DAILY;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitDaily");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_SENSORS.
        /// </summary>
        public bool TransmitSensors
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitSensors");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_HIST_DEPTH.
        /// </summary>
        public bool TransmitDepthHistogram
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_DEPTH);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_DEPTH;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_DEPTH;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitDepthHistogram");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_HIST_ACTIV.
        /// </summary>
        public bool TransmitAccelHistogram
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_ACTIV);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_ACTIV;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HIST_ACTIV;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitAccelHistogram");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_ARCHIVAL_ACQTX; the name raised below must match this
        /// property's spelling, or bindings on it will not refresh.
        /// </summary>
        public bool TransmitArchivalDuringAquisition
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL_ACQTX);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL_ACQTX;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_ARCHIVAL_ACQTX;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitArchivalDuringAquisition");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_RT_POSDPT_ONLY.
        /// </summary>
        public bool TransmitRealTimePositionDepthOnly
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_RT_POSDPT_ONLY);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_RT_POSDPT_ONLY;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_RT_POSDPT_ONLY;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitRealTimePositionDepthOnly");
            }
        }

        /// <summary>
        /// Same pattern, applied to DATA_TX_HRA_GSTAT.
        /// </summary>
        public bool TransmitHighResolutionGForceStats
        {
            get
            {
                return _mode.HasFlag(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HRA_GSTAT);
            }
            set
            {
                if (value)
                    _mode |= SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HRA_GSTAT;
                else
                    _mode &= ~SOLLATRASeaTagDataTransmissionFlags.DATA_TX_HRA_GSTAT;

                onPropertyChanged("Mode");
                onPropertyChanged("TransmitHighResolutionGForceStats");
            }
        }

        /// <summary>
        /// Two trackers are equal when their _mode values are equal. Null and any object that is
        /// not a DataTransmitMode, including one of a derived type, give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var nObj = obj as DataTransmitMode;

            if (nObj != null)
                return nObj._mode == _mode;
            else
                return false;
        }

        /// <summary>
        /// Uses the raw enum value as the hash, so two instances that Equals reports as equal get
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)_mode;
        }

        /// <summary>
        /// Returns the enum's own text form of the current mode, so the output follows the flags
        /// set at the time of the call.
        /// </summary>
        public override string ToString()
        {
            return _mode.ToString();
        }
    }
}
