namespace SOLLATRA.Legacy.Communication
{
	/// <summary>
	/// Separate handlers for received data and for the port closing.
	/// </summary>
	public delegate void SerialDataHandler(object sender, SerialDataEventArgs e);
	public delegate void SerialClosedHandler(object sender, SerialClosedEventArgs e);

}
