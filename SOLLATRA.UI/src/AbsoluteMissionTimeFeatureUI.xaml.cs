using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for AbsoluteMissionTimeFeatureUI.xaml: the tag's clock, state, mission end
  /// and release triggers.
  /// </summary>
  public partial class AbsoluteMissionTimeFeatureUI : UserControl
  {
    public AbsoluteMissionTimeFeatureUI(AbsoluteMissionTimeFeature feature)
    {
      // Set before InitializeComponent, as LogFeatureUI does, so the bindings start on the feature.
      DataContext = feature;
      InitializeComponent();
    }
  }
}
