/*
 * Enumerates port data directions and the outcomes of an open attempt.
 */
namespace SOLLATRA.IO.Ports
{
	public enum ComPortDataEventType
	{
		TX,
		RX
	}

	public enum TryOpenResult
	{
		Success,
		OpenElsewhere,
		AlreadyOpen,
		InvalidConfig,
		InvalidState
	}
}
