/*
 * Declares a generic success delegate and a non-generic failure delegate for validators.
 */
namespace SOLLATRA.Legacy.Communication.DataSentences
{
	public delegate void ValidatorSuccessEventHandler<T>(object sender, ValidatorSuccessEventArgs<T> args);

	public delegate void ValidatorFailureEventHandler(object sender, ValidatorFailureEventArgs args);

}
