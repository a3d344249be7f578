/*
 * Groups four identification values of a tag device (serial number, hardware revision, firmware
 * version and model) as HardwareProperty objects, each bound to one SeaTag data field with a 2000
 * ms timeout. The constructor registers them in the inherited properties list. The async read,
 * write and verify methods walk that list in order and await each property in turn, logging every
 * outcome and setting IsValid to whether all of them succeeded. The model field alone passes
 * through converters that map between the device's numeric code and the TagTypes enum.
 */
using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SOLLATRA.SeaTag.Tags
{
    public class UniversalFeature : DeviceFeature
    {
        #region BackingFields

        private HardwareProperty serialNumber;
        private HardwareProperty hardwareRevision;
        private HardwareProperty firmwareVersion;
        private HardwareProperty model;

        #endregion BackingFields

        #region Constructors

        public UniversalFeature(SOLLATRADevice parent) : base(parent)
        {
            SerialNumber = new HardwareProperty(parent, "Serial Number", new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.SN, TimeSpan.FromMilliseconds(2000)), 4);
            HardwareRevision = new HardwareProperty(parent, "Hardware Revision", new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.REV, TimeSpan.FromMilliseconds(2000)), 4);
            FirmwareVersion = new HardwareProperty(parent, "Firmware Version", new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.FIRMWARE, TimeSpan.FromMilliseconds(2000)), 4);

            // Unlike the other three fields, the model takes read and write converters, so callers
            // see a TagTypes value rather than the device's raw number.
            Model = new HardwareProperty(parent, "Tag Model", new SeaTagDataFieldAccessMethod(parent, SOLLATRASeaTagDataField.MODEL, TimeSpan.FromMilliseconds(2000), this.ModelReadConverter, this.ModelWriteConverter), 4);

            // The order added here is the order ReadAsync, WriteAsync and VerifyAsync visit the
            // properties and log them.
            properties.AddRange(new HardwareProperty[]
            {
                SerialNumber, HardwareRevision, FirmwareVersion, Model
            });
        }

        #endregion Constructors

        #region DeviceFeature Properties

        /// <summary>
        /// Identifies this feature as the universal tag feature among the device's SeaTag feature
        /// types.
        /// </summary>
        public override SeaTagFeatureTypes FeatureType
        {
            get
            {
                return SeaTagFeatureTypes.UniversalTagFeature;
            }
        }

        #endregion DeviceFeature Properties

        #region UniversalFeature Properties

        public HardwareProperty SerialNumber { get => serialNumber; protected set => serialNumber = value; }
        public HardwareProperty HardwareRevision { get => hardwareRevision; protected set => hardwareRevision = value; }
        public HardwareProperty FirmwareVersion { get => firmwareVersion; protected set => firmwareVersion = value; }
        public HardwareProperty Model { get => model; protected set => model = value; }

        #endregion UniversalFeature Properties

        #region HardwareProperty

        /// <summary>
        /// Its fixed "General" id is also what ToString returns.
        /// </summary>
        public override string ComponentID
        {
            get
            {
                return "General";
            }
        }

        #endregion HardwareProperty

        #region DeviceFeature Methods

        public override string ToString()
        {
            return this.ComponentID;
        }

        public override bool Read()
        {
            throw new NotImplementedException();
        }

        public override async Task<bool> ReadAsync()
        {
            devLogger.Info("");
            devLogger.Info("-General Configuration-");
            // all starts true and is only ANDed with each result, so one failure makes the whole
            // call false. The loop still attempts every remaining property, and an empty list
            // yields true.
            bool all = true, r = true;
            foreach (HardwareProperty p in properties)
            {

                r = await p.ReadAsync();
                if (r) devLogger.Info(string.Format("{0} Retrived: {1}", p.ComponentID, p.ValueString));
                else devLogger.Info(string.Format("{0} Retrival Failure", p.ComponentID, p.ValueString));
                all &= r;
            }
            // IsValid records the outcome of the most recent read, write or verify pass.
            IsValid = all;
            return all;
        }

        public override bool Write()
        {
            throw new NotImplementedException();
        }

        public override async Task<bool> WriteAsync()
        {
            bool all = true, r = true;
            devLogger.Info("");
            devLogger.Info("-General Configuration-");
            foreach (HardwareProperty p in properties)
            {
                r = await p.WriteAsync();
                if (r) devLogger.Info("{0} Set: {1}", p.ComponentID, p.ValueString);
                else devLogger.Info("{0} Set Failure.", p.ComponentID);
                all &= r;
            }

            IsValid = all;
            return all;
        }

        public override bool Verify()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true without inspecting any property value.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        public override async Task<bool> VerifyAsync()
        {
            bool all = true, r = true;
            devLogger.Info("");
            devLogger.Info("-General Configuration-");
            foreach (HardwareProperty p in properties)
            {
                r = await p.VerifyAsync();
                if (r) devLogger.Info("{0} Verified: {1}", p.ComponentID, p.ValueString);
                else devLogger.Info("{0} Verification Failure: Got {1} Expected {2}", p.ComponentID, p.ValueString, p.LastVerifyResult.ToString());
                all &= r;
            }
            IsValid = all;
            return all;
        }
        #endregion DeviceFeature Methods

        #region Private Methods

        /// <summary>
        /// Parses the second element of the reply data as an integer. For example, "3" becomes the
        /// TagTypes member with value 3 if one is defined, and otherwise UNKNOWN. A non-numeric
        /// entry also maps to UNKNOWN.
        /// </summary>
        private object ModelReadConverter(SOLLATRACommand cmd)
        {
            int type;

            if (int.TryParse(cmd.Data[1], out type))
            {
                if (Enum.IsDefined(typeof(TagTypes), type))
                {
                    return (TagTypes)type;
                }
                else
                {
                    return TagTypes.UNKNOWN;
                }
            }
            else
            {
                return TagTypes.UNKNOWN;
            }
        }

        /// <summary>
        /// Casts the value to int and returns its decimal text, the reverse of ModelReadConverter's
        /// parsing, so TagTypes value 3 is sent as "3".
        /// </summary>
        private string ModelWriteConverter(object value)
        {
            return ((int)value).ToString();
        }

        #endregion Private Methods
    }
}
