namespace SOLLATRA.IO.Tokenization
{
    /// <summary>
    /// A phase's verdict on one character: what happens to the sentence, the phase and the
    /// character.
    /// </summary>
    public sealed class TokenizerValidationResult
    {
        public TokenizerSentenceAction SentenceAction { get; private set; }
        public TokenizerPhaseAction PhaseAction { get; private set; }
        public TokenizerCharacterAction CharacterAction { get; private set; }

        private TokenizerValidationResult(TokenizerSentenceAction sentence, TokenizerPhaseAction phase,
            TokenizerCharacterAction character)
        {
            SentenceAction = sentence;
            PhaseAction = phase;
            CharacterAction = character;
        }

        public static TokenizerValidationResult Create(TokenizerSentenceAction sentence,
            TokenizerPhaseAction phase, TokenizerCharacterAction character)
        {
            return new TokenizerValidationResult(sentence, phase, character);
        }

        /// <summary>
        /// Fails the sentence and drops the character.
        /// </summary>
        public static TokenizerValidationResult CreateFailure()
        {
            return new TokenizerValidationResult(TokenizerSentenceAction.Fail,
                TokenizerPhaseAction.Continue, TokenizerCharacterAction.Ignore);
        }
    }
}
