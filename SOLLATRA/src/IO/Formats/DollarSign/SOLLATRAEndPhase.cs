using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    /// <summary>
    /// Line ending phase: exactly a carriage return followed by a line feed, both stored. The pair
    /// completes the whole sentence.
    /// </summary>
    public class SOLLATRAEndPhase
        : TokenizerPhaseEx
    {
        #region Internal Static Properties

        internal static TokenizerValidationResult ResetResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Reset,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult FailureResult =
            TokenizerValidationResult.CreateFailure();

        internal static TokenizerValidationResult CompleteResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Complete,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.Add);

        internal static TokenizerValidationResult ContinueResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Continue,
                TokenizerCharacterAction.Add);

        #endregion Internal Static Properties

        #region Public Constructors

        public SOLLATRAEndPhase()
            : base("End", 2, 2)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// This phase is reached through a jump that rewinds, so its first character is the
        /// carriage return the previous phase saw. A bare line feed or a doubled carriage return
        /// fails.
        /// </summary>
        public override TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null)
        {
            // reset - $ is always reset command
            if (c == '$')
                return ResetResult;

            // too big? - MaxLength is always a limit for field while appending a character
            if (currentContent.Length + 1 > MaxLength)
                return FailureResult;

            // first character of the terminal
            if (c == '\r' && currentContent == "")
                return ContinueResult;

            // we have a terminal - complete the token and the sentence?
            if (c == '\n' && currentContent == "\r")
                return CompleteResult;

            // any other character returns a failure result
            return FailureResult;
        }

        #endregion Public Methods
    }

}
