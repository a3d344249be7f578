/*
 * Control whose code-behind only loads its XAML and publishes one bindable TargetProperty holding
 * a hardware property.
 */
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.Hardware;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for TagStateUI.xaml
  /// </summary>
  public partial class TagStateUI : UserControl
  {
    /// <summary>
    /// It is registered without a default, so the value is null until a parent binds or assigns it.
    /// </summary>
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(HardwareProperty), typeof(TagStateUI));
    public HardwareProperty TargetProperty
    {
      get => (HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }

    public TagStateUI()
    {
      InitializeComponent();
    }
  }
}
