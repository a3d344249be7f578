/*
 * Declares tokenizer action codes at character, sentence and phase level, plus delegates carrying
 * TokenizerSuccessArgs and TokenizerFailureArgs for success and failure notifications.
 */
using SOLLATRA.Legacy.Communication;

namespace SOLLATRA.IO.Tokenization
{
	public enum TokenizerCharacterAction
	{
		Add,
		Ignore,
		RewindOne
	}

	public enum TokenizerSentenceAction
	{
		Fail,
		Continue,
		Complete,
		Reset
	}

	public enum TokenizerPhaseAction
	{
		Continue,
		Complete,
		JumpAndSkip,
		JumpAndComplete

	}

	public delegate void TokenizerSuccess(object sender, TokenizerSuccessArgs args);
	public delegate void TokenizerFailure(object sender, TokenizerFailureArgs args);

}
