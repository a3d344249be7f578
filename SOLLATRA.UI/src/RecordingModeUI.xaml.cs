/*
 * Control whose code-behind only loads its XAML and exposes a bindable TargetProperty holding the
 * hardware property it shows.
 */
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.Hardware;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for RecordingModeUI.xaml
  /// </summary>
  public partial class RecordingModeUI : UserControl
  {
    /// <summary>
    /// As a dependency property it can be bound by a parent, and it stays null until set.
    /// </summary>
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(HardwareProperty), typeof(RecordingModeUI));
    public HardwareProperty TargetProperty
    {
      get => (HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }

    public RecordingModeUI()
    {
      InitializeComponent();
    }
  }
}
