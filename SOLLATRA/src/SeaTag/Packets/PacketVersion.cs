namespace SOLLATRA.SeaTag.Packets
{
    /// <summary>
    /// The firmware library whose packet layouts apply. UNKNOWN (the default) takes each packet's
    /// layout as it is; a named version takes it only where the packet registers that version.
    /// </summary>
    public enum PacketVersion
    {
        UNKNOWN,
        DSSLIB,
        SEALIB
    }
}
