using SOLLATRA.SeaTag.Tags;
using System;
using System.Globalization;

namespace SOLLATRA.SeaTag
{
  public partial class ObjectToDataTransmitModeConverter
  {
    /// <summary>
    /// A DataTransmitMode is handed on as it is, so flags set on it change the property's own
    /// value; a number (or the number's text) gives a new mode of those flags. Anything else gives
    /// null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is DataTransmitMode mode)
        return mode;
      if (value is int flags)
        return new DataTransmitMode(flags);
      if (value is string text && int.TryParse(text, out flags))
        return new DataTransmitMode(flags);
      return null;
    }
  }
}
