using SOLLATRA.SeaTag.Tags;
using System;
using System.Globalization;

namespace SOLLATRA.SeaTag
{
  public partial class ObjectToDataTransmitModeConverter
  {
    /// <summary>
    /// A DataTransmitMode is handed on as it is, so flags set on it change the property's own
    /// value. Anything else gives null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value as DataTransmitMode;
    }
  }
}
