/*
 * Edits a duration hardware property with an Xceed TimeSpan control whose limits come from
 * MaxValue and MinValue. Each value change is committed at once. If the control's validation fails
 * or it clips a value, a message box names the property to tell the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ReadWriteTimespanPropertyUI.xaml
  /// </summary>
  public partial class ReadWriteTimespanPropertyUI : UserControl
  {
    /// <summary>
    /// The defaults cover the full TimeSpan range, so no limit applies until a binding sets one.
    /// </summary>
    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(nameof(MaxValue), typeof(TimeSpan), typeof(ReadWriteTimespanPropertyUI), new PropertyMetadata(TimeSpan.MaxValue));
    public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(nameof(MinValue), typeof(TimeSpan), typeof(ReadWriteTimespanPropertyUI), new PropertyMetadata(TimeSpan.MinValue));
    /// <summary>
    /// Registers a change callback that WPF runs whenever the bound property object is replaced.
    /// </summary>
    public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(Hardware.HardwareProperty), typeof(ReadWriteTimespanPropertyUI), new PropertyMetadata(null, TargetPropertyUpdated));
    private static void TargetPropertyUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }
    public TimeSpan MaxValue
    {
      get => (TimeSpan)GetValue(MaxValueProperty);
      set => SetValue(MaxValueProperty, value);
    }
    public TimeSpan MinValue
    {
      get => (TimeSpan)GetValue(MinValueProperty);
      set => SetValue(MinValueProperty, value);
    }
    public Hardware.HardwareProperty TargetProperty
    {
      get => (Hardware.HardwareProperty)GetValue(TargetPropertyProperty);
      set => SetValue(TargetPropertyProperty, value);
    }
    public ReadWriteTimespanPropertyUI()
    {
      InitializeComponent();
    }
    private void TimeSpan_ui_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // Makes the control commit its pending input on every value change.
      TimeSpan_ui.CommitInput();
    }

    private void TimeSpan_ui_InputValidationError(object sender, Xceed.Wpf.Toolkit.Core.Input.InputValidationErrorEventArgs e)
    {
      // Runs when typed text fails the control's validation. The message tells the user the
      // property kept its previous value.
      MessageBox.Show($"{TargetProperty.Name} was invalid and was not changed", "WARNING");
    }

    private void TimeSpan_ui_ValueClipped(object sender, EventArgs e)
    {
      MessageBox.Show($"The value for {TargetProperty.Name} was not valid, and may have been clipped.", "Warning!");
    }
  }
}
