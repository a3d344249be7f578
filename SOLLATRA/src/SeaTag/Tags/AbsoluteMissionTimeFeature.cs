using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using System;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// The tag's mission in absolute time: its clock, state and mission end, and the release
    /// triggers (RLT_...) with the code of the one that fired.
    /// </summary>
    public class AbsoluteMissionTimeFeature : DeviceFeature
    {
        /// <summary>
        /// Fourteen digits to the second, with no separators. Clock and MissionEnd both read and
        /// write through it, so changing it changes what is exchanged with the tag for both fields.
        /// </summary>
        private const string TimeFormat = "yyyyMMddHHmmss";

        /// <summary>CLOCK, DateTime (yyyyMMddHHmmss).</summary>
        public HardwareProperty Clock { get; protected set; }
        /// <summary>TSTATE, SOLLATRASeaTagTState.</summary>
        public HardwareProperty TagState { get; protected set; }
        /// <summary>MES, DateTime (yyyyMMddHHmmss): when the mission ends.</summary>
        public HardwareProperty MissionEnd { get; protected set; }
        /// <summary>RLT_ENABLE, bool.</summary>
        public HardwareProperty ReleaseEnabled { get; protected set; }
        /// <summary>RLT_CODE, SOLLATRASeaTagRLTCode.</summary>
        public HardwareProperty ReleaseCode { get; protected set; }
        /// <summary>RLT_MINT_TEMP, int.</summary>
        public HardwareProperty ReleaseMinTemperature { get; protected set; }
        /// <summary>RLT_DT_TEMP, int.</summary>
        public HardwareProperty ReleaseDeltaTTemperature { get; protected set; }
        /// <summary>RLT_DT_TIME, TimeSpan (whole seconds).</summary>
        public HardwareProperty ReleaseDeltaTTime { get; protected set; }
        /// <summary>RLT_DARK_TIME, TimeSpan (whole seconds).</summary>
        public HardwareProperty ReleaseDarkTime { get; protected set; }

        public AbsoluteMissionTimeFeature(SOLLATRADevice parent) : base(parent)
        {
            // One 2000 ms timeout is given to every field of this feature, so changing it affects
            // all nine.
            TimeSpan timeout = TimeSpan.FromMilliseconds(2000);
            Clock = new HardwareProperty(parent, "Clock",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.CLOCK, timeout,
                    SeaTagFieldConverters.DateTimeReader(TimeFormat), SeaTagFieldConverters.DateTimeWriter(TimeFormat)), 4);
            TagState = new HardwareProperty(parent, "Tag State",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.TSTATE, timeout,
                    SeaTagFieldConverters.ReadEnum<SOLLATRASeaTagTState>, SeaTagFieldConverters.WriteEnum), 4);
            MissionEnd = new HardwareProperty(parent, "Mission End",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.MES, timeout,
                    SeaTagFieldConverters.DateTimeReader(TimeFormat), SeaTagFieldConverters.DateTimeWriter(TimeFormat)), 4);
            ReleaseEnabled = new HardwareProperty(parent, "Release Enabled",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_ENABLE, timeout,
                    SeaTagFieldConverters.ReadFlag, SeaTagFieldConverters.WriteFlag), 4);
            ReleaseCode = new HardwareProperty(parent, "Release Code",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_CODE, timeout,
                    SeaTagFieldConverters.ReadEnum<SOLLATRASeaTagRLTCode>, SeaTagFieldConverters.WriteEnum), 4);
            // The two temperature fields are the only ones here given no reader or writer. Their
            // values go through the access method's defaults rather than a converter.
            ReleaseMinTemperature = new HardwareProperty(parent, "Release Minimum Temperature",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_MINT_TEMP, timeout), 4);
            ReleaseDeltaTTemperature = new HardwareProperty(parent, "Release Delta-T Temperature",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_DT_TEMP, timeout), 4);
            // Both RLT time fields share the TimeSpan converters with the Argos feature's period
            // fields.
            ReleaseDeltaTTime = new HardwareProperty(parent, "Release Delta-T Time",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_DT_TIME, timeout,
                    SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);
            ReleaseDarkTime = new HardwareProperty(parent, "Release Darkness Time",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.RLT_DARK_TIME, timeout,
                    SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);

            // A property must also be listed here to be in properties. The list keeps the order in
            // which the properties are declared.
            properties.AddRange(new HardwareProperty[] { Clock, TagState, MissionEnd, ReleaseEnabled,
                ReleaseCode, ReleaseMinTemperature, ReleaseDeltaTTemperature, ReleaseDeltaTTime,
                ReleaseDarkTime });
        }

        public override string ComponentID
        {
            get { return "Mission Time"; }
        }

        public override SeaTagFeatureTypes FeatureType
        {
            get { return SeaTagFeatureTypes.AbsoluteMissionTime; }
        }

        /// <summary>
        /// Gives ComponentID, so changing that text changes both.
        /// </summary>
        public override string ToString()
        {
            return ComponentID;
        }

        public override bool Read()
        {
            throw new NotImplementedException();
        }

        public override bool Write()
        {
            throw new NotImplementedException();
        }

        public override bool Verify()
        {
            throw new NotImplementedException();
        }

        public override bool Validate()
        {
            return true;
        }
    }
}
