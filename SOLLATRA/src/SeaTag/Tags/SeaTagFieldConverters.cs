using SOLLATRA.IO.Formats.DollarSign;
using System;
using System.Globalization;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// Converters between data-field text and property values. Each reader but timespanReader gives
    /// null for text it can't parse (the access method then keeps the text).
    /// </summary>
    internal static class SeaTagFieldConverters
    {
        /// <summary>
        /// "1" is true, "0" false.
        /// </summary>
        public static object ReadFlag(SOLLATRACommand cmd)
        {
            if (cmd.Data[1] == "1") return true;
            if (cmd.Data[1] == "0") return false;
            return null;
        }

        public static string WriteFlag(object obj)
        {
            return (bool)obj ? "1" : "0";
        }

        /// <summary>
        /// A date and time as digits in the given format (a data field carries no '/', ':' or
        /// space), e.g. yyyyMMddHHmmss gives "20240315143000".
        /// </summary>
        public static Func<SOLLATRACommand, object> DateTimeReader(string format)
        {
            return cmd =>
            {
                DateTime time;
                if (DateTime.TryParseExact(cmd.Data[1], format, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    return time;
                return null;
            };
        }

        public static Func<object, string> DateTimeWriter(string format)
        {
            return obj => ((DateTime)obj).ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An enum member from its number, e.g. "2" is TSTATE_READY.
        /// </summary>
        public static object ReadEnum<T>(SOLLATRACommand cmd) where T : struct
        {
            int value;
            if (int.TryParse(cmd.Data[1], out value)) return (T)Enum.ToObject(typeof(T), value);
            return null;
        }

        public static string WriteEnum(object obj)
        {
            return Convert.ToInt32(obj).ToString();
        }

        /// <summary>
        /// Field value is whole seconds in Data[1], e.g. "90" becomes 00:01:30. Text that won't
        /// parse gives TimeSpan.MinValue rather than null.
        /// </summary>
        public static object timespanReader(SOLLATRACommand cmd) {
            uint seconds;
            if (uint.TryParse(cmd.Data[1], out seconds)) {
                return TimeSpan.FromSeconds(seconds);
            } else return TimeSpan.MinValue;
        }

        /// <summary>
        /// Fractional seconds are truncated by the uint cast, so 90.7 s is sent as "90". Anything
        /// that is not a TimeSpan is sent as "0".
        /// </summary>
        public static string timespanWriter(object obj) {
            if (obj is TimeSpan timespan) {
                return ((uint)timespan.TotalSeconds).ToString();
            } else return "0";
        }

        /// <summary>
        /// The field's text as it is.
        /// </summary>
        public static object ReadText(SOLLATRACommand cmd)
        {
            return cmd.Data[1];
        }
    }
}
