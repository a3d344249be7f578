using NLog;
using SOLLATRA.SeaTag;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Tokenization;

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

	public interface IEngPacket
	{
		/// <summary>
		/// Add additional parameters to this packet by copying the tag's signal 
		/// strength
		/// </summary>
		/// <param name="sigStr">The signal strength (in dB) as received by the tag</param>
		/// <returns>New packet with sigStr added</returns>
		Packet AddEngInfo(int sigStr);
		
		int ArgosTxSN { get; }

		int TagSN { get; }

		bool IsChecksumOK { get; }

		int ArgosSigStr { get; }

	}

	
}
