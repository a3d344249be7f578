using System.Windows;
using System.Windows.Controls;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ReadWriteDateTimePropertyUI.xaml
  /// </summary>
  public partial class ReadWriteDateTimePropertyUI : UserControl
  {
    /// <summary>
    /// The hardware property this date-time panel edits; it has no default and stays null until the
    /// host or a binding assigns it.
    /// </summary>
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(Hardware.HardwareProperty), typeof(ReadWriteDateTimePropertyUI));
    public Hardware.HardwareProperty TargetProperty
    {
      get => (Hardware.HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }

    public ReadWriteDateTimePropertyUI()
    {
      InitializeComponent();
    }

  }
}
