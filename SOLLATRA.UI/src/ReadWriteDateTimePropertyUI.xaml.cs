using System;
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

    /// <summary>
    /// Takes edited text as a DateTime, read as the property shows it (ValueString, the current
    /// culture); text that is not a date shows the property's value again.
    /// </summary>
    private void Value_ui_LostFocus(object sender, RoutedEventArgs e)
    {
      if (TargetProperty == null || Value_ui.Text == TargetProperty.ValueString)
        return;
      DateTime value;
      if (DateTime.TryParse(Value_ui.Text, out value))
        TargetProperty.Value = value;
      Value_ui.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
    }

  }
}
