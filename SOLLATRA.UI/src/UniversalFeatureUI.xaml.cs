using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for UniversalFeatureUI.xaml: the serial number to edit, and the hardware
  /// revision, firmware version and model as read from the tag.
  /// </summary>
  public partial class UniversalFeatureUI : UserControl
  {
    public UniversalFeatureUI(UniversalFeature feature)
    {
      // Set before InitializeComponent, as LogFeatureUI does, so the bindings start on the feature.
      DataContext = feature;
      InitializeComponent();
    }
  }
}
