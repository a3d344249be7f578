using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for LogManagerUI.xaml: the platforms the Argos account offers, each with
  /// its choice, over the SeaTagArchiveManager that updates and writes the chosen ones.
  /// </summary>
  public partial class LogManagerUI : UserControl
  {
    /// <summary>
    /// The manager behind the list; it is this control's DataContext.
    /// </summary>
    public readonly SeaTagArchiveManager model = new SeaTagArchiveManager();

    public LogManagerUI()
    {
      DataContext = model;
      InitializeComponent();
    }

    /// <summary>
    /// Receives the manager's progress and failure texts.
    /// </summary>
    public IProgress<string> UpdateTracker
    {
      get => model.UpdateTracker;
      set => model.UpdateTracker = value;
    }

    /// <summary>
    /// The program's settings, whose RecoveryMode the manager keeps while it writes an archive.
    /// </summary>
    public ApplicationSettingsBase Settings
    {
      get => model.Settings;
      set => model.Settings = value;
    }

    public void ClearAvailable()
    {
      model.ClearAvailable();
    }

    public Task UpdateSelectedPlatformsAsync()
    {
      return model.UpdateSelectedPlatformsAsync();
    }

    public Task ProcessArchives()
    {
      return model.ProcessArchives();
    }

    /// <summary>
    /// Asks the account for its platforms; failures go to UpdateTracker.
    /// </summary>
    private async void RefreshBtn_Click(object sender, RoutedEventArgs e)
    {
      await model.RefreshAvailableAsync();
    }
  }
}
