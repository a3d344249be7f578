using NLog;
using SOLLATRA.SeaTag;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.SeaTag.Packets
{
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
