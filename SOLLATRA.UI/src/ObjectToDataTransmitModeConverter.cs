/*
 * ConvertBack always throws NotSupportedException, so any binding using this converter can only
 * move values from source to target.
 */
using SOLLATRA.SeaTag.Tags;
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLLATRA.SeaTag
{
  [ValueConversion(typeof(object), typeof(DataTransmitMode))]
  public partial class ObjectToDataTransmitModeConverter : IValueConverter
  {
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
