/*
 * Recognizes the '$' that begins a sentence, storing it as the phase's single character and
 * completing the phase at once.
 */
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public class SOLLATRAStartPhase
        : TokenizerPhaseEx
    {
        #region Internal Static Properties

        internal static TokenizerValidationResult ResetResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Reset,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult CompleteResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.Add);

        internal static TokenizerValidationResult FailureResult =
            TokenizerValidationResult.CreateFailure();

        #endregion Internal Static Properties

        #region Public Constructors

        public SOLLATRAStartPhase()
            : base("Start", 1, 1)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public override TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null)
        {
            if (c == '$')
            {
                // On empty content the '$' is added and the phase completes, leaving "$" as its
                // content.
                if (currentContent == "")
                    return CompleteResult;
                // A second '$' after one was already stored restarts the sentence and rewinds, so
                // that '$' is read again as a new start.
                return ResetResult;
            }

            // Any other character, such as text before the first '$', fails.
            return FailureResult;
        }
        #endregion Public Methods
    }
}
