// STAND-IN for the Extended WPF Toolkit's input validation event data (the toolkit is not served
// here); see TimeSpanUpDown.cs.
using System;

namespace Xceed.Wpf.Toolkit.Core.Input
{
  /// <summary>
  /// Raised with the error that made typed text unusable.
  /// </summary>
  public class InputValidationErrorEventArgs : EventArgs
  {
    public InputValidationErrorEventArgs(Exception exception)
    {
      Exception = exception;
    }

    public Exception Exception { get; private set; }
  }
}
