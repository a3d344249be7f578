using System;
using System.Linq;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    /// <summary>
    /// One comma-separated data field. Each instance is named from its index, so index 3 gives
    /// Data_3.
    /// </summary>
    public class SOLLATRADataPhase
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

        internal static TokenizerValidationResult JumpToChecksumResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.JumpAndSkip,
                TokenizerCharacterAction.RewindOne);

        internal static TokenizerValidationResult JumpToEndResult =
            TokenizerValidationResult.Create(TokenizerSentenceAction.Continue,
                TokenizerPhaseAction.JumpAndComplete,
                TokenizerCharacterAction.RewindOne);
        #endregion Internal Static Properties

        #region Public Static Properties

        public const string DataPhasePrefix = "Data_";
        public const string DataPhaseFormat = "Data_{0}";

        #endregion Public Static Properties

        #region Constructors
        public SOLLATRADataPhase(int dataIdx)
            : base(String.Format(DataPhaseFormat, dataIdx),
                  1, 65)
        {
        }
        #endregion Constructors

        #region Public Methods

        public override TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null)
        {
            // reset - $ is always reset command
            if (c == '$')
                return ResetResult;

            // too big? - MaxLength is always a limit for field while appending a character
            if (currentContent.Length + 1 > MaxLength)
                return FailureResult;

            // A minus is allowed only as the first character and a period only once, so "-12.5"
            // passes while "1-2" and "1.2.3" fail at the offending character. Char.IsNumber also
            // admits non-decimal numerals. At most 64 characters are held, since a 65th is refused
            // here.
            if (Char.IsLetter(c) || Char.IsNumber(c) || c == '_' ||
                (c == '-' && (currentContent == "")) ||
                (c == '.' && !currentContent.Contains('.')))
            {
                // too big with this letter? - MaxLength is a limit and must also reverify before append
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

            // jump to end when an <CR> is encountered
            if (c == '\r')
            {
                // does it actually contain something?
                if (currentContent.Length < MinLength)
                    return FailureResult;

                // Empty content fails before this point, so a line may not end right after a
                // comma. The rewind makes the end phase read the carriage return.
                JumpDestination = "End";

                return JumpToEndResult;
            }

            // jump to checksum if a '*' is encounter and there is no entry in the current field
            if (c == '*' && (currentContent == ""))
            {
                // An asterisk starts the checksum only in an empty field, so it must follow a
                // comma, as in "...,5,*12". Rewinding passes the asterisk to the checksum phase,
                // which stores it.
                JumpDestination = "Checksum";
                return JumpToChecksumResult;
            }

            // any other character returns a failure result
            return FailureResult;
        }

        #endregion Public Methods
    }

}
