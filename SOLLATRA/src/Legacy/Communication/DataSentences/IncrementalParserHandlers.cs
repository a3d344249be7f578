/*
 * Declares the delegate signatures for incremental parser success and failure events.
 */
namespace SOLLATRA.Legacy.Communication.DataSentences
{
	public delegate void IncrementalParserSuccessHandler(object sender, IncrementalParserSuccessEventArgs e);

	public delegate void IncrementalParserFailureHandler(object sender, IncrementalParserFailureEventArgs e);

}
