/*
 * Validates the command field of a dollar-sign sentence one character at a time. Uppercase letters
 * are kept, and a comma closes the field so the next phase takes over. A carriage return jumps
 * straight to the phase named "End". A '$' at any point resets the sentence, and anything else
 * fails it.
 */
using System;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public class SOLLATRACommandPhase
        : TokenizerPhaseEx
    {
        #region Internal Static Properties

        /// <summary>
        /// Resets the whole sentence and rewinds one character, so the '$' that caused the reset is
        /// offered again rather than lost.
        /// </summary>
        internal static TokenizerValidationResult ResetResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Reset,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult FailureResult =
            TokenizerValidationResult.CreateFailure();

        /// <summary>
        /// Completes the field without adding the comma, so the stored command holds only its
        /// letters.
        /// </summary>
        internal static TokenizerValidationResult CompleteResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.Ignore);

        internal static TokenizerValidationResult ContinueResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Continue,
                TokenizerCharacterAction.Add);

        /// <summary>
        /// Rewinds one character so that the End phase, which accepts '\r' only as its first
        /// character, receives the carriage return that ended the command.
        /// </summary>
        internal static TokenizerValidationResult JumpToEndResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.JumpAndComplete,
                TokenizerCharacterAction.RewindOne);
        #endregion Internal Static Properties

        #region Public Constructors

        public SOLLATRACommandPhase()
            : base("Command", 2, 17)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public override TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null)
        {
            // reset
            if (c == '$')
                return ResetResult;

            // too big?
            if (currentContent.Length + 1 > MaxLength)
                return FailureResult;

            // Only uppercase letters are kept; lowercase letters and digits fall through to
            // failure. A letter that would bring the content to MaxLength is refused, so the
            // stored command never exceeds MaxLength - 1 characters.
            if (Char.IsUpper(c))
            {
                // too big with this letter?
                if (currentContent.Length + 1 == MaxLength)
                    return FailureResult;

                // its all good
                return ContinueResult;
            }

            // complete when a comma is encountered
            if (c == ',')
            {
                // does it actually contain something?
                if (currentContent.Length < MinLength)
                    return FailureResult;

                // complete
                return CompleteResult;
            }
            // The carriage return goes straight to the end phase once the command is long enough.
            if (c == '\r')
            {
                if (currentContent.Length < MinLength)
                    return FailureResult;

                // The jump result carries no destination of its own, so the target phase is named
                // here before it is returned.
                JumpDestination = "End";
                return JumpToEndResult;
            }
            // any other character returns a failure result
            return FailureResult;
        }

        #endregion Public Methods
    }

}
