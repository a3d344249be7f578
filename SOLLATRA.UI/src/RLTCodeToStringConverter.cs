/*
 * Turns an RLT trigger code into a readable description for display, and refuses to convert back.
 * A null value, or one that is not a defined code, shows "Bad RLTCode".
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using SOLLATRA.IO.Formats.DollarSign;

namespace SOLLATRA.SeaTag
{
  [ValueConversion(typeof(int), typeof(String))]
  public class RLTCodeToStringConverter : IValueConverter
  {
    /// <summary>
    /// The lookup table is filled once per converter instance. Each defined code needs an entry
    /// here, or Convert throws KeyNotFoundException for that code.
    /// </summary>
    private Dictionary<SOLLATRASeaTagRLTCode, String> convert;
    public RLTCodeToStringConverter()
    {
      convert = new Dictionary<SOLLATRASeaTagRLTCode, String>();
      convert.Add(SOLLATRASeaTagRLTCode.RLT_DARK, "Extended Darkness Trigger");
      convert.Add(SOLLATRASeaTagRLTCode.RLT_DT, "Below Delta-T For Specified Time Trigger");
      convert.Add(SOLLATRASeaTagRLTCode.RLT_MINT, "Minimum Temperature Trigger");
      convert.Add(SOLLATRASeaTagRLTCode.RLT_NONE, "Not Triggered");
      convert.Add(SOLLATRASeaTagRLTCode.RLT_RESET, "Processor Reset/Power Loss Trigger");
      convert.Add(SOLLATRASeaTagRLTCode.RLT_TIME, "Reached Specified Time Trigger");
    }
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value != null)
      {
        // A boxed int outside the defined codes falls through to the fallback text.
        if (Enum.IsDefined(typeof(SOLLATRASeaTagRLTCode), value))
        {
          return convert[(SOLLATRASeaTagRLTCode)value];
        }
      }
      return "Bad RLTCode";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
