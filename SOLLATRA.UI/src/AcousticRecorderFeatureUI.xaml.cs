using System.Windows;
using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for AcousticRecorderFeatureUI.xaml: the recorder's settings and its Format
  /// button.
  /// </summary>
  public partial class AcousticRecorderFeatureUI : UserControl
  {
    AcousticRecorderFeature Feature
    {
      get
      {
        return (AcousticRecorderFeature)DataContext;
      }
    }

    public AcousticRecorderFeatureUI(AcousticRecorderFeature feature)
    {
      // Set before InitializeComponent, as LogFeatureUI does, so the bindings start on the feature.
      DataContext = feature;
      InitializeComponent();
    }

    /// <summary>
    /// The feature asks the user before it erases the recorder and tells the outcome itself.
    /// </summary>
    private async void FormatBtn_Click(object sender, RoutedEventArgs e)
    {
      await Feature.FormatDevice();
    }
  }
}
