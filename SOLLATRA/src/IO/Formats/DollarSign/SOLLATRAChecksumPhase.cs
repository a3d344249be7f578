using System;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    /// <summary>
    /// this is the checksum phase after a asterisk is encountered
    /// this phase will end when a CR is encountered
    /// </summary>
    public class SOLLATRAChecksumPhase
        : TokenizerPhaseEx
    {
        #region Internal Static Properties

        internal static TokenizerValidationResult ResetResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Reset,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult FailureResult =
            TokenizerValidationResult.CreateFailure();

        internal static TokenizerValidationResult ContinueResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Continue,
                TokenizerCharacterAction.Add);

        internal static TokenizerValidationResult CompleteResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.Ignore);

        internal static TokenizerValidationResult JumpToResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.JumpAndComplete,
                TokenizerCharacterAction.RewindOne);
        #endregion Internal Static Properties

        #region Public Constructors

        public SOLLATRAChecksumPhase()
            : base("Checksum", 2, 17)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Only decimal digits may follow the asterisk, and only after it, so a second asterisk or
        /// a leading digit fails. There is no early refusal here, so up to 17 characters pass: the
        /// asterisk and 16 digits.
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

            // is current character '*' and no entries yet
            if ((c == '*') && (currentContent == ""))
            {
                // The asterisk is stored as the first character, so checksum content always begins
                // with it.
                return ContinueResult;
            }

            // if this is a number - complete this field with this number
            if (Char.IsDigit(c) && (currentContent.Length > 0))
            {
                // its all good
                return ContinueResult;
            }

            // complete when a CR is encountered
            if (c == '\r')
            {
                // MinLength 2 requires the asterisk plus at least one digit, so "*" followed
                // directly by a carriage return fails.
                if (currentContent.Length >= MinLength)
                {
                    // complete
                    JumpDestination = "End";
                    // The rewind hands the carriage return to the end phase as the start of the
                    // line ending.
                    return JumpToResult;
                }
                // does it actually contain something?
                return FailureResult;
            }

            // any other character returns a failure result
            return FailureResult;
        }
        #endregion Public Methods
    }
}
