/*
 * Declares parser success and failure delegates, parser contexts listed from Start through Source,
 * Destination, Command, Data and Checksum to End, and data value kinds.
 */
using System;
using SOLLATRA.Legacy.Communication;

namespace SOLLATRA.Legacy.Communication.Commands
{
	public delegate void FailureDelegate(object sender, ParserFailureArgs args);
	public delegate void SuccessDelegate(object sender, ParserSuccessArgs args);

	public enum ParserContext
	{
		Start,
        Source,
        Destination,
        Command,
        Data,
        Checksum,
        End
	}

	public enum ParserDataType
	{
		Integer,
		String,
		Unknown
	}

}
