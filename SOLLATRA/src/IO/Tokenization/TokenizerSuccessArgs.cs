namespace SOLLATRA.IO.Tokenization {
    /// <summary>
    /// Arguments for an event where the SOLLATRA Tokenizer succeeds in reading a command
    /// or a generic8 token block.
    /// </summary>
    public sealed class TokenizerSuccessArgs : System.EventArgs {
        /// <summary>
        /// The result of the tokenization.
        /// </summary>
        public TokenizerResult Result { get; private set; }
        /// <summary>
        /// Create new arguments for the event.
        /// </summary>
        /// <param name="result">The result of the tokenization.</param>
        public TokenizerSuccessArgs(TokenizerResult result) {
            // Set only here; the private setter keeps the same result for every handler of the
            // event.
            Result = result;
        }
    }
}
