/*
 * Converts a stored millisecond count to a TimeSpan for display, and an edited TimeSpan back to
 * whole milliseconds.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLLATRA.SeaTag
{
  [ValueConversion(typeof(object), typeof(TimeSpan))]
  public class ObjectToTimeSpanConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      //the stored value is a number of milliseconds
      if (value is int milliseconds)
      {
        return TimeSpan.FromMilliseconds(milliseconds);
      }
      // Input that is not an int, including null or a boxed long, yields TimeSpan.MinValue.
      return TimeSpan.MinValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is TimeSpan span)
      {
        // The cast drops the fraction, so 1.9 ms is stored as 1.
        return (int)span.TotalMilliseconds;
      }
      return 0;
    }
  }
}
