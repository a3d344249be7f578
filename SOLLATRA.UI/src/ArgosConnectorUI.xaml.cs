using System;
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.SeaTag.Argos;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ArgosConnectorUI.xaml: the Argos account of the ArgosConnector set as
  /// DataContext. A PasswordBox cannot be bound, so the password is handed over in code.
  /// </summary>
  public partial class ArgosConnectorUI : UserControl
  {
    /// <summary>
    /// Raised when the user has changed the username (once the box loses focus).
    /// </summary>
    public event EventHandler UsernameChanged;

    ArgosConnector Connector
    {
      get
      {
        return DataContext as ArgosConnector;
      }
    }

    public ArgosConnectorUI()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Shows the connector's password in the box, e.g. after it was set from saved settings.
    /// </summary>
    public void UpdatePassword()
    {
      PasswordBox.Password = Connector?.Password ?? "";
    }

    private void UsernameBox_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
    {
      UsernameChanged?.Invoke(this, EventArgs.Empty);
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
      if (Connector != null)
        Connector.Password = PasswordBox.Password;
    }
  }
}
