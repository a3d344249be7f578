namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// Tag models as the MODEL data field numbers them.
    /// </summary>
    public enum TagTypes : int
    {
        UNKNOWN = 0,
        SEATAG_MOD = 1,
        SEATAG_GEO = 2,
        MICROMARS = 3
    }
}
