/*
 * Control whose code-behind only loads its XAML and exposes a bindable TargetProperty for the
 * hardware property to show.
 */
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.Hardware;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ReleaseCodeUI.xaml
  /// </summary>
  public partial class ReleaseCodeUI : UserControl
  {
    /// <summary>
    /// It has no default metadata, so it stays null until a parent binds or sets it.
    /// </summary>
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(HardwareProperty), typeof(ReleaseCodeUI));
    public HardwareProperty TargetProperty
    {
      get => (HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }

    public ReleaseCodeUI()
    {
      InitializeComponent();
    }
  }
}
