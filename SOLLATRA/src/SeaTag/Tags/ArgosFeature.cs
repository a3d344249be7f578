using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using System;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// The tag's Argos transmitter settings: the A... data fields.
    /// </summary>
    public class ArgosFeature : DeviceFeature
    {
        /// <summary>
        /// Ten digits, to the hour. The transmit window has no place for minutes or seconds in this
        /// format.
        /// </summary>
        private const string TransmitWindowFormat = "yyyyMMddHH";

        /// <summary>AID, int.</summary>
        public HardwareProperty ArgosID { get; protected set; }
        /// <summary>ADDC, DataTransmitMode (the data the transmissions carry).</summary>
        public HardwareProperty TransmitMode { get; protected set; }
        /// <summary>ATXREP, TimeSpan (whole seconds).</summary>
        public HardwareProperty RepetitionPeriod { get; protected set; }
        /// <summary>ATXPWD, TimeSpan (whole seconds).</summary>
        public HardwareProperty PseudoRandomDelay { get; protected set; }
        /// <summary>AVTXS, DateTime to the hour (yyyyMMddHH).</summary>
        public HardwareProperty TransmitStart { get; protected set; }
        /// <summary>AVTXE, DateTime to the hour (yyyyMMddHH).</summary>
        public HardwareProperty TransmitEnd { get; protected set; }
        /// <summary>AVTXD, string: minutes on and off as the tag writes them, e.g. "5_5".</summary>
        public HardwareProperty TransmitDutyCycle { get; protected set; }
        /// <summary>ATXNUL, bool: transmit when there is no data.</summary>
        public HardwareProperty TransmitEmpty { get; protected set; }
        /// <summary>ATXNEG, bool: negative corrections.</summary>
        public HardwareProperty NegativeCorrections { get; protected set; }

        public ArgosFeature(SOLLATRADevice parent) : base(parent)
        {
            // The same 2000 ms timeout is given to every field of this feature.
            TimeSpan timeout = TimeSpan.FromMilliseconds(2000);
            // ArgosID takes no converters, so it goes through the access method's defaults.
            ArgosID = new HardwareProperty(parent, "Argos ID",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.AID, timeout), 4);
            TransmitMode = new HardwareProperty(parent, "Data Transmit Mode",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.ADDC, timeout,
                    ReadTransmitMode, WriteTransmitMode), 4);
            RepetitionPeriod = new HardwareProperty(parent, "Repetition Period",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.ATXREP, timeout,
                    SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);
            PseudoRandomDelay = new HardwareProperty(parent, "Pseudo-Random Delay",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.ATXPWD, timeout,
                    SeaTagFieldConverters.timespanReader, SeaTagFieldConverters.timespanWriter), 4);
            TransmitStart = new HardwareProperty(parent, "Transmit Start",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.AVTXS, timeout,
                    SeaTagFieldConverters.DateTimeReader(TransmitWindowFormat),
                    SeaTagFieldConverters.DateTimeWriter(TransmitWindowFormat)), 4);
            TransmitEnd = new HardwareProperty(parent, "Transmit End",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.AVTXE, timeout,
                    SeaTagFieldConverters.DateTimeReader(TransmitWindowFormat),
                    SeaTagFieldConverters.DateTimeWriter(TransmitWindowFormat)), 4);
            // The writer is null, so no converter turns a value into AVTXD text. The text is read
            // as the tag writes it, for example "5_5".
            TransmitDutyCycle = new HardwareProperty(parent, "Transmit Duty Cycle",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.AVTXD, timeout,
                    SeaTagFieldConverters.ReadText, null), 4);
            TransmitEmpty = new HardwareProperty(parent, "Transmit Empty",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.ATXNUL, timeout,
                    SeaTagFieldConverters.ReadFlag, SeaTagFieldConverters.WriteFlag), 4);
            NegativeCorrections = new HardwareProperty(parent, "Negative Corrections",
                new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.ATXNEG, timeout,
                    SeaTagFieldConverters.ReadFlag, SeaTagFieldConverters.WriteFlag), 4);

            // A property must also be listed here to be in properties. The list keeps the
            // declaration order.
            properties.AddRange(new HardwareProperty[] { ArgosID, TransmitMode, RepetitionPeriod,
                PseudoRandomDelay, TransmitStart, TransmitEnd, TransmitDutyCycle, TransmitEmpty,
                NegativeCorrections });
        }

        /// <summary>
        /// The mode is the second item of the command data, so cmd.Data must hold at least two
        /// items. Text that is not an integer gives null instead of throwing.
        /// </summary>
        private static object ReadTransmitMode(SOLLATRACommand cmd)
        {
            int mode;
            if (int.TryParse(cmd.Data[1], out mode)) return new DataTransmitMode(mode);
            return null;
        }

        /// <summary>
        /// Writes the mode as its integer, the same text ReadTransmitMode parses. For example, a
        /// Mode whose value is 3 is sent as "3". obj must be a DataTransmitMode: another type
        /// throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        private static string WriteTransmitMode(object obj)
        {
            return ((int)((DataTransmitMode)obj).Mode).ToString();
        }

        public override string ComponentID
        {
            get { return "Argos"; }
        }

        public override SeaTagFeatureTypes FeatureType
        {
            get { return SeaTagFeatureTypes.Argos; }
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
