using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for ArgosFeatureUI.xaml: the tag's Argos transmitter settings.
  /// </summary>
  public partial class ArgosFeatureUI : UserControl
  {
    public ArgosFeatureUI(ArgosFeature feature)
    {
      // Set before InitializeComponent, as LogFeatureUI does, so the bindings start on the feature.
      DataContext = feature;
      InitializeComponent();
    }
  }
}
