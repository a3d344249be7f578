/*
 * Validates the destination field, which is either a run of digits or a lone uppercase 'B' for a
 * base station, ended by a comma. The comma is not stored, and a '$' resets the sentence. There is
 * no carriage-return path, so a sentence cannot end at this field.
 */
using System;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public class SOLLATRADestinationPhase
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
        /// Completes the field and drops the comma that ended it.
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

        public SOLLATRADestinationPhase()
            : base("Destination", 1, 17)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// A 'B' that follows any other content, such as "1B", reaches the final failure. A comma
        /// on empty content fails whenever MinLength is above zero.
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

            // Digits are accepted up to MaxLength - 1 characters, except after a leading 'B'. For
            // example, "12," completes with "12", while "B1" fails at the '1', so a content that
            // starts with 'B' is always exactly "B".
            if (Char.IsDigit(c))
            {
                // too big with this letter?
                if (currentContent.Length + 1 == MaxLength)
                    return FailureResult;

                // has anything been entered yet?
                if (currentContent == "")
                    return ContinueResult;

                // is current entry a base station identifier?
                if (currentContent[0] == 'B')
                    return FailureResult;

                // its all good
                return ContinueResult;
            }

            // base station identifier is an uppercase B 
            if (c == 'B' && currentContent == "")
                return ContinueResult;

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
