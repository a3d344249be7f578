// STAND-IN for the Extended WPF Toolkit's input validation event data (the toolkit is not served
// here); see TimeSpanUpDown.cs.
using System;

namespace Xceed.Wpf.Toolkit.Core.Input
{
  /// <summary>
  /// Raised when typed text is unusable.
  /// </summary>
  public class InputValidationErrorEventArgs : EventArgs
  {
  }
}
