// STAND-IN for the Extended WPF Toolkit's TimeSpanUpDown (the toolkit is not served here), with
// only the members SOLLATRA.UI's ReadWriteTimespanPropertyUI uses: a text box holding a TimeSpan?
// written as [-][d.]hh:mm:ss[.fffffff]. Typed text is taken on Enter, on leaving the box or by
// CommitInput(); it is kept within Minimum and Maximum.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit.Core.Input;

namespace Xceed.Wpf.Toolkit
{
  public class TimeSpanUpDown : TextBox
  {
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(TimeSpan?), typeof(TimeSpanUpDown),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
    public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(TimeSpan?), typeof(TimeSpanUpDown));
    public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(TimeSpan?), typeof(TimeSpanUpDown));

    /// <summary>
    /// Raised after Value changed, from the text or from a binding.
    /// </summary>
    public event RoutedPropertyChangedEventHandler<object> ValueChanged;

    /// <summary>
    /// Raised when committed text is not a time span; Value stays as it was.
    /// </summary>
    public event EventHandler<InputValidationErrorEventArgs> InputValidationError;

    /// <summary>
    /// Raised when committed text was outside Minimum or Maximum and the limit was taken instead.
    /// </summary>
    public event EventHandler ValueClipped;

    public TimeSpan? Value
    {
      get => (TimeSpan?)GetValue(ValueProperty);
      set => SetValue(ValueProperty, value);
    }
    public TimeSpan? Minimum
    {
      get => (TimeSpan?)GetValue(MinimumProperty);
      set => SetValue(MinimumProperty, value);
    }
    public TimeSpan? Maximum
    {
      get => (TimeSpan?)GetValue(MaximumProperty);
      set => SetValue(MaximumProperty, value);
    }

    /// <summary>
    /// Takes the typed text as Value: empty text is no value, text that is not a time span raises
    /// InputValidationError and shows Value again.
    /// </summary>
    public void CommitInput()
    {
      if (String.IsNullOrWhiteSpace(Text))
      {
        Value = null;
        return;
      }
      TimeSpan span;
      if (!TimeSpan.TryParse(Text.Trim(), CultureInfo.InvariantCulture, out span))
      {
        ShowValue();
        InputValidationError?.Invoke(this, new InputValidationErrorEventArgs());
        return;
      }
      bool clipped = false;
      if (Minimum.HasValue && span < Minimum.Value)
      {
        span = Minimum.Value;
        clipped = true;
      }
      if (Maximum.HasValue && span > Maximum.Value)
      {
        span = Maximum.Value;
        clipped = true;
      }
      Value = span;
      // The text still shows what was typed when the limit equals the old Value.
      ShowValue();
      if (clipped)
        ValueClipped?.Invoke(this, EventArgs.Empty);
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
      CommitInput();
      base.OnLostFocus(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Enter)
        CommitInput();
      base.OnKeyDown(e);
    }

    private void ShowValue()
    {
      SetCurrentValue(TextProperty, Value.HasValue ? Value.Value.ToString() : "");
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var upDown = (TimeSpanUpDown)d;
      upDown.ShowValue();
      upDown.ValueChanged?.Invoke(upDown, new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue));
    }
  }
}
