namespace SOLLATRA.IO.Tokenization
{
    /// <summary>
    /// One phase of a sentence: it judges each character offered to it and tells the tokenizer
    /// what to do with the character, the phase and the sentence.
    /// </summary>
    public abstract class TokenizerPhase
    {
        /// <summary>
        /// Name under which the phase's content is recorded in the TokenizerResult.
        /// </summary>
        public string PhaseID { get; private set; }

        /// <summary>
        /// Fewest characters the phase must hold to complete.
        /// </summary>
        public int MinLength { get; private set; }

        /// <summary>
        /// Most characters the phase may hold.
        /// </summary>
        public int MaxLength { get; private set; }

        protected TokenizerPhase(string id, int minLength, int maxLength)
        {
            PhaseID = id;
            MinLength = minLength;
            MaxLength = maxLength;
        }

        /// <summary>
        /// Judges one character.
        /// </summary>
        /// <param name="c">The character offered.</param>
        /// <param name="currentContent">What this phase holds so far.</param>
        /// <param name="completedPhases">The phases of this sentence completed so far.</param>
        public abstract TokenizerValidationResult Validate(char c,
            string currentContent = null, TokenizerResult completedPhases = null);
    }

    /// <summary>
    /// A phase that may hand over to a named phase instead of the next one in the list.
    /// </summary>
    public abstract class TokenizerPhaseEx : TokenizerPhase
    {
        /// <summary>
        /// PhaseID of the phase that JumpAndComplete and JumpAndSkip move to.
        /// </summary>
        public string JumpDestination { get; set; }

        protected TokenizerPhaseEx(string id, int minLength, int maxLength)
            : base(id, minLength, maxLength)
        {
        }
    }
}
