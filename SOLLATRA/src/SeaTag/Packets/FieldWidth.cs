namespace SOLLATRA.SeaTag.Packets
{
	/// <summary>
	/// Unsigned widths are 0 to 3 and signed widths 4 to 7, so bit 2 marks signed and the low two
	/// bits give the byte count minus one. For example, I24 is 6, which is 3 bytes.
	/// </summary>
	public enum FieldWidth
	{
		U8 = 0,
		U16 = 1,
		U24 = 2,
		U32 = 3,
		I8 = 4,
		I16 = 5,
		I24 = 6,
		I32 = 7
	}
}
