/*
 * Exposes a tag's acoustic recording settings as seven hardware properties, each bound to one
 * SeaTag data field and added to the inherited property list. Recording mode is turned to and from
 * its numeric text by the two private converters, while the duty times and segment size use the
 * shared timespan converters. Validate and WriteAsync both branch on the current mode to choose
 * which properties matter. FormatDevice asks the user to confirm, sends an erase command inside a
 * communications section, waits for an OK or NO reply, and shows the outcome in a dialog.
 */
using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace SOLLATRA.SeaTag.Tags {
    public class AcousticRecorderFeature : DeviceFeature {
        private HardwareProperty memoryModules;
        private HardwareProperty sampleFrequency;
        private HardwareProperty dutyOn;
        private HardwareProperty dutyOff;
        private HardwareProperty acousticEventThreshold;
        private HardwareProperty recordingMode;
        private HardwareProperty segmentSize;
        /// <summary>
        /// Parses the second data element of a reply as an unsigned number and casts it to
        /// RecordingMode. Text that is not an unsigned integer gives null, which Validate counts as
        /// no mode. The cast does not check that the number names a mode, so an unnamed value
        /// passes Validate and takes WriteAsync's default branch.
        /// </summary>
        private object recordingModeReader(SOLLATRACommand cmd) {
            uint value;
            if (uint.TryParse(cmd.Data[1], out value)) {
                return (RecordingMode)value;
            } else return null;
        }

        /// <summary>
        /// Writes a mode as its underlying number, so a mode whose value is 2 becomes "2"; any
        /// other object, null included, becomes an empty string.
        /// </summary>
        private string recordingModeWriter(object obj) {
            if (obj is RecordingMode mode) {
                return ((uint)mode).ToString();
            } else return "";
        }

        /// <summary>
        /// The property list is filled once, in the constructor, so assigning a new property
        /// through one of these setters afterwards leaves the old object in that list.
        /// </summary>
        public HardwareProperty MemoryModules { get => memoryModules; protected set => memoryModules = value; }
        public HardwareProperty SampleFrequency { get => sampleFrequency; protected set => sampleFrequency = value; }
        public HardwareProperty DutyOn { get => dutyOn; protected set => dutyOn = value; }
        public HardwareProperty DutyOff { get => dutyOff; protected set => dutyOff = value; }
        public HardwareProperty AcousticEventThreshold { get => acousticEventThreshold; protected set => acousticEventThreshold = value; }
        public HardwareProperty RecordingMode { get => recordingMode; protected set => recordingMode = value; }
        public HardwareProperty SegmentSize { get => segmentSize; protected set => segmentSize = value; }

        public AcousticRecorderFeature(SOLLATRADevice parent) : base(parent) {
            // FormatDevice casts this property's value to int to size its timeout.
            MemoryModules = new HardwareProperty(parent, "Memory Modules",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.MMEM,
                    TimeSpan.FromMilliseconds(2500), null, null), 4);
            SampleFrequency = new HardwareProperty(parent, "Sample Frequency",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.SAMPLE_FRQ,
                TimeSpan.FromMilliseconds(2500), null, null), 4);
            DutyOn = new HardwareProperty(parent, "Duty Cycle On Timespan",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.DUTY_ON,
                TimeSpan.FromMilliseconds(2500), SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);
            DutyOff = new HardwareProperty(parent, "Duty Cycle Off Timespan",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.DUTY_OFF,
                TimeSpan.FromMilliseconds(2500), SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);
            AcousticEventThreshold = new HardwareProperty(parent, "Acoustic Event Threshold",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.AE_THOLD,
                TimeSpan.FromMilliseconds(2500), null, null), 4);
            RecordingMode = new HardwareProperty(parent, "Recording Mode",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RECMODE,
                TimeSpan.FromMilliseconds(2500), recordingModeReader, recordingModeWriter), 4);
            SegmentSize = new HardwareProperty(parent, "Segment Size",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.SEGMENT_SIZE,
                TimeSpan.FromMilliseconds(2500), SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);

            // WriteAsync's default branch writes this whole list in this order.
            properties.AddRange(new HardwareProperty[] { MemoryModules, SampleFrequency,
                DutyOn, DutyOff, AcousticEventThreshold, RecordingMode, SegmentSize});
        }
        public override string ComponentID {
            get {
                return "Acoustic Recording";
            }
        }

        public override string ToString() {
            return ComponentID;
        }
        public override bool Read() {
            throw new System.NotImplementedException();
        }
        public override bool Write() {
            throw new System.NotImplementedException();
        }
        public override bool Verify() {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Checks that the fields the current mode depends on have values. Off, and any mode not
        /// listed, always pass; no mode at all fails.
        /// </summary>
        public override bool Validate() {
            // A null value, or one that is not a boxed RecordingMode, gives null here, and valid
            // then starts false.
            RecordingMode? mode = RecordingMode.Value as RecordingMode?;
            bool valid = mode != null;
            switch (mode) {
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.Off:
                    valid &= true;
                    break;
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.On:
                    if (SegmentSize.Value == null) {
                        valid &= false;
                    } else {
                        valid &= true;
                    }
                    break;
                // Duty cycle needs segment size and both the on and off times.
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.DutyCycle:
                    if (SegmentSize.Value == null) {
                        valid &= false;
                    } else if (DutyOn.Value == null) {
                        valid &= false;
                    } else if (DutyOff.Value == null) {
                        valid &= false;
                    } else {
                        valid &= true;
                    }
                    break;
                // Only segment size is required for this mode; the threshold is not checked.
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.AcousticEvent:
                    if (SegmentSize.Value == null) {
                        valid &= false;
                    } else {
                        valid &= true;
                    }
                    break;
            }
            return valid;
        }
        public async override Task<bool> WriteAsync() {
            // Recording mode is always first, so it is sent before the fields its mode uses.
            List<HardwareProperty> toWrite = new List<HardwareProperty>();
            toWrite.Add(RecordingMode);
            switch (RecordingMode.Value as RecordingMode?) {
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.Off:
                    break;
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.On:
                    toWrite.AddRange(new HardwareProperty[] { SampleFrequency, SegmentSize });
                    break;
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.DutyCycle:
                    toWrite.AddRange(new HardwareProperty[] { SampleFrequency, DutyOn, DutyOff, SegmentSize });
                    break;
                case SOLLATRA.IO.Formats.DollarSign.RecordingMode.AcousticEvent:
                    toWrite.AddRange(new HardwareProperty[] { SampleFrequency, AcousticEventThreshold, SegmentSize });
                    break;
                // A mode value with no named case, or none, writes every property, so nothing is left out.
                default:
                    toWrite.AddRange(properties);
                    break;
            }
            // Writes are awaited one at a time. A failure is logged and does not stop later
            // writes, and all stays true only if every write succeeds.
            bool r, all = true;
            devLogger.Info("");
            devLogger.Info($"-{ComponentID}-");
            foreach (HardwareProperty prop in toWrite) {
                r = await prop.WriteAsync();
                if (r) {
                    devLogger.Info($"{prop.ComponentID} Set: {prop.ValueString}");
                } else {
                    devLogger.Info($"{prop.ComponentID} Set Failure");
                }
                all &= r;
            }
            // One failed write among four, for example, sets IsValid to false even though the
            // other three were sent.
            IsValid = all;
            return all;
        }
        public async Task FormatDevice() {
            devLogger.Info("Formatting Recorder...");
            // Nothing is sent to the device unless the user answers Yes.
            MessageBoxResult result = MessageBox.Show("Warning! This will delete all the data on the device. Are you sure you want to continue?", "FORMAT WARNING", MessageBoxButton.YesNo);
            SOLLATRACommand reply;
            if (result == MessageBoxResult.Yes) {
                // The send and the wait share one comms section, and the section is disposed
                // before any result dialog is shown.
                using (var com = await Parent.BeginComsSection()) {
                    com.Send(new SOLLATRACommand(Parent.SystemID, Parent.DeviceID, "AD", new string[] { "E" }));
                    // The wait is 60 seconds per memory module, so 4 modules wait 240 seconds;
                    // Value must hold a boxed int for this cast.
                    TimeSpan timeout = TimeSpan.FromSeconds(((int)MemoryModules.Value) * 60);
                    // Only an OK or NO command ends the wait early; a null reply is treated as a
                    // timeout below.
                    reply = await com.WaitForAsync(cmd => (cmd.Command == "OK" || cmd.Command == "NO"), timeout);
                }
                if (reply == null) {
                    devLogger.Info("Format Timed Out");
                    MessageBox.Show("Format Failure: No Response.");
                } else if (reply.Command == "OK") {
                    devLogger.Info("Format Complete");
                    MessageBox.Show("Format Success");
                } else  {
                    devLogger.Info("Format Failed");
                    MessageBox.Show("Format Failure: Unknown Error");
                }
            } else {
                devLogger.Info("Format Canceled");
            }
        }
        /// <summary>
        /// Identifies this feature's type within the feature type set.
        /// </summary>
        public override SeaTagFeatureTypes FeatureType {
            get { return SeaTagFeatureTypes.AcousticRecorderFeature; }
        }
    }
}
