namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// The kinds of DeviceFeature a tag has (DeviceFeature.FeatureType).
    /// </summary>
    public enum SeaTagFeatureTypes
    {
        None,
        UniversalTagFeature,
        LogTagFeature,
        AcousticRecorderFeature,
        Argos,
        AbsoluteMissionTime
    }
}
