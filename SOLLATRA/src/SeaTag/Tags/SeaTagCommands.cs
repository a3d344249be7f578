using SOLLATRA.IO.Formats.DollarSign;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// Data-field sentences. A read, $dst,src,GT,FIELD, is answered $src,dst,RT,FIELD,value; a
    /// write, $dst,src,ST,FIELD,value, is answered $src,dst,OK,FIELD. A value holds only letters,
    /// digits, '_', a leading '-' and one '.'.
    /// </summary>
    public static class SeaTagCommands
    {
        public static SOLLATRACommand GetDataField(string systemId, string deviceId, SOLLATRASeaTagDataField field)
        {
            return new SOLLATRACommand(systemId, deviceId, SOLLATRAStandardRequests.GT.ToString(), field.ToString());
        }

        public static SOLLATRACommand SetDataField(string systemId, string deviceId, SOLLATRASeaTagDataField field, string value)
        {
            return new SOLLATRACommand(systemId, deviceId, SOLLATRAStandardRequests.ST.ToString(), field.ToString(), value);
        }
    }
}
