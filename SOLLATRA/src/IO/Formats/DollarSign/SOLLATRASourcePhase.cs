/*
 * Validates the source field of a dollar-sign sentence, accepting digits only and closing on a
 * comma that is not stored. A '$' resets the sentence. Letters, signs, spaces and carriage returns
 * all fail it.
 */
using System;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public class SOLLATRASourcePhase
        : TokenizerPhaseEx
    {
        #region Internal Static Properties

        internal static TokenizerValidationResult ResetResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Reset,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult FailureResult =
            TokenizerValidationResult.CreateFailure();

        /// <summary>
        /// Ignore keeps the comma out of the stored source value.
        /// </summary>
        internal static TokenizerValidationResult CompleteResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Complete,
                TokenizerCharacterAction.Ignore);

        internal static TokenizerValidationResult ContinueResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.Continue,
                TokenizerCharacterAction.Add);

        #endregion Internal Static Properties

        #region Public Constructors

        public SOLLATRASourcePhase()
            : base("Source", 1, 17)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Receives each character together with the content gathered so far for this field. It
        /// returns a result telling the tokenizer whether to add, ignore or rewind the character,
        /// and whether the phase or the whole sentence goes on.
        /// </summary>
        public override TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null)
        {
            // reset
            if (c == '$')
                return ResetResult;

            // too big?
            if (currentContent.Length + 1 > MaxLength)
                return FailureResult;

            // A digit that would bring the content to MaxLength is refused, so at most MaxLength -
            // 1 digits are stored. For example, "42," stores "42" and completes the phase.
            if (Char.IsDigit(c))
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
            
            // any other character returns a failure result
            return FailureResult;
        }

        #endregion Public Methods
    }

}
