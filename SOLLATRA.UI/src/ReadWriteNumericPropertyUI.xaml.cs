/*
 * Edits an integer hardware property through a text box and commits the value when focus leaves,
 * after clamping it to MinimumValue..MaximumValue. Text still equal to the property's ValueString
 * is treated as unedited and writes nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.Hardware;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ReadWriteNumericPropertyUI.xaml
  /// </summary>
  public partial class ReadWriteNumericPropertyUI : UserControl
  {
    /// <summary>
    /// The defaults span the whole int range, so clamping does nothing until a bound is set.
    /// </summary>
    public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register(nameof(MinimumValue), typeof(int), typeof(ReadWriteNumericPropertyUI), new PropertyMetadata(Int32.MinValue));
    public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(nameof(MaximumValue), typeof(int), typeof(ReadWriteNumericPropertyUI), new PropertyMetadata(Int32.MaxValue));
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(Hardware.HardwareProperty), typeof(ReadWriteNumericPropertyUI));

    public int MinimumValue
    {
      get => (int)GetValue(MinimumValueProperty);
      set => SetValue(MinimumValueProperty, value);
    }
    public int MaximumValue
    {
      get => (int)GetValue(MaximumValueProperty);
      set => SetValue(MaximumValueProperty, value);
    }
    public HardwareProperty TargetProperty
    {
      get => (HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }
    public ReadWriteNumericPropertyUI()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Takes edited text as an int kept within MinimumValue and MaximumValue; text that is not a
    /// number shows the property's value again.
    /// </summary>
    private void Value_ui_LostFocus(object sender, RoutedEventArgs e)
    {
      // With no target bound, or the text unchanged, nothing is written and the box is left as it
      // is.
      if (TargetProperty == null || Value_ui.Text == TargetProperty.ValueString)
        return;
      int value;
      // With bounds 0 and 100, "150" becomes Max(150,0)=150 and then Min(150,100)=100, and "-5"
      // becomes 0. If MinimumValue exceeds MaximumValue, MaximumValue wins.
      if (int.TryParse(Value_ui.Text, out value))
        TargetProperty.Value = Math.Min(Math.Max(value, MinimumValue), MaximumValue);
      // Re-reads the source so the box shows the stored value, which replaces clamped or
      // unparsable text.
      Value_ui.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
    }
  }
}
