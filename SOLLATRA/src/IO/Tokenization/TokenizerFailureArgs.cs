namespace SOLLATRA.IO.Tokenization
{
    /// <summary>
    /// Arguments for an event where a sentence fails to tokenize.
    /// </summary>
    public sealed class TokenizerFailureArgs : System.EventArgs
    {
        /// <summary>
        /// The phases completed before the failure.
        /// </summary>
        public TokenizerResult Result { get; private set; }

        /// <summary>
        /// The phase that refused the character.
        /// </summary>
        public string PhaseID { get; private set; }

        /// <summary>
        /// The character that was refused.
        /// </summary>
        public char Character { get; private set; }

        public TokenizerFailureArgs(TokenizerResult result, string phaseId, char character)
        {
            Result = result;
            PhaseID = phaseId;
            Character = character;
        }
    }
}
