/*
 * Maps a device feature to the WPF control that edits it, choosing by the feature's FeatureType
 * tag rather than its runtime class. Each branch casts with as, so a feature whose tag and class
 * disagree gets a control built with null.
 */
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
  public class DeviceFeatureUIFactory
  {
    public static UserControl GetUI(DeviceFeature feature)
    {
      // An unlisted feature type throws InvalidOperationException instead of returning null.
      switch(feature.FeatureType)
      {
        case SeaTagFeatureTypes.UniversalTagFeature:
          return new UniversalFeatureUI(feature as UniversalFeature);
        case SeaTagFeatureTypes.Argos:
          return new ArgosFeatureUI(feature as ArgosFeature);
        case SeaTagFeatureTypes.LogTagFeature:
          return new LogFeatureUI(feature as LogFeature);
        case SeaTagFeatureTypes.AcousticRecorderFeature:
          return new AcousticRecorderFeatureUI(feature as AcousticRecorderFeature);
        case SeaTagFeatureTypes.AbsoluteMissionTime:
          return new AbsoluteMissionTimeFeatureUI(feature as AbsoluteMissionTimeFeature);
        default:
          throw new System.InvalidOperationException("Unrecognized Tag Feature");
      }
    }
  }
}
