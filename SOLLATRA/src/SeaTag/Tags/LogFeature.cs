/*
 * Exposes a SeaTag device's packet log as three hardware properties: the maximum packet count, the
 * used packet count and the packet size. Each property is read from a data field through the
 * parent device. The two async methods share the inherited coms channel and the parent's system
 * and device IDs to send "AD" commands and await replies. StartLogRead sends LR and then LS with
 * argument 0, and GetNextPacket sends LN and returns one packet's text.
 */
using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Structure;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SOLLATRA.SeaTag.Tags
{
    public class LogFeature : DeviceFeature
    {
        public HardwareProperty LogMaxPackets { get; protected set; }
        public HardwareProperty LogUsedPackets { get; protected set; }
        public HardwareProperty LogPacketSize { get; protected set; }
        public LogFeature(SOLLATRADevice parent) : base(parent)
        {
            // Each property reads one SeaTag data field through the parent device, with a 2000 ms
            // timeout.
            LogMaxPackets = new HardwareProperty(parent, "Log Packets Max", new SeaTagDataFieldAccessMethod(parent, SOLLATRA.IO.Formats.DollarSign.SOLLATRASeaTagDataField.LOGTOTAL, TimeSpan.FromMilliseconds(2000), null, null), 4);
            LogUsedPackets = new HardwareProperty(parent, "Log Packets Used", new SeaTagDataFieldAccessMethod(parent, SOLLATRA.IO.Formats.DollarSign.SOLLATRASeaTagDataField.LOGSIZE, TimeSpan.FromMilliseconds(2000), null, null), 4);
            LogPacketSize = new HardwareProperty(parent, "Log Packet Size", new SeaTagDataFieldAccessMethod(parent, SOLLATRA.IO.Formats.DollarSign.SOLLATRASeaTagDataField.DPSIZE, TimeSpan.FromMilliseconds(2000), null, null), 4);
            // Registration order is Max, Size, Used, which differs from the declaration order;
            // code that enumerates properties sees this order.
            properties.AddRange(new HardwareProperty[] { LogMaxPackets, LogPacketSize, LogUsedPackets});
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

        public async Task<bool> StartLogRead()
        {
            // rtnVal starts true and is ANDed with each wait result, so one timeout makes the call
            // return false. The LS command is still sent after a failed LR wait.
            bool rtnVal = true;
            SOLLATRACommand rsp = null;
            coms.Send(new SOLLATRACommand(Parent.SystemID, Parent.DeviceID, "AD", "LR"));
            rsp = await coms.WaitForAsync(SOLLATRAStandardResponses.OK, TimeSpan.FromMilliseconds(1000));
            rtnVal &= rsp != null;
            coms.Send(new SOLLATRACommand(Parent.SystemID, Parent.DeviceID, "AD", "LS","0"));
            rsp = await coms.WaitForAsync(SOLLATRAStandardResponses.OK, TimeSpan.FromMilliseconds(1000));
            rtnVal &= rsp != null;
            return rtnVal;
        }

        public async Task<string> GetNextPacket()
        {
            // Returned unchanged when no RT reply arrives within the 5000 ms wait.
            string rtnStr = "00";
            SOLLATRACommand rsp = null;
            coms.Send(new SOLLATRACommand(Parent.SystemID, Parent.DeviceID, "AD", "LN"));
            rsp = await coms.WaitForAsync(SOLLATRAStandardResponses.RT, TimeSpan.FromMilliseconds(5000));
            if(rsp != null)
            {
                // Takes the second data field of the RT reply as the packet text.
                rtnStr = rsp.Data[1];
            }
            return rtnStr;
        }

        public override bool Validate()
        {
            // Accepts without checking any property values.
            return true;
        }

        public override string ComponentID
        {
            get
            {
                return "Packet Log";
            }
        }

        public override SeaTagFeatureTypes FeatureType
        {
            get
            {
                return SeaTagFeatureTypes.LogTagFeature;
            }
        }
    }
}
