using SOLLATRA.Legacy.Communication.DataSentences;
using System;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
    /// <summary>
    /// Represents a data validation phase (or step) in the processing of an input/output string of data for regular formatted parsing, ie NMEA Sentences.
    /// </summary>
    [Obsolete("Use SOLLATRA.Core.PhasedValidator")]
    public class ParserPhase
    {
        private string id;

        /// <summary>
        /// A unique name/identification string for this phase.
        /// </summary>
        public string ID
        {
            get { return id; }
            private set { id = value; }
        }

        /// <summary>
        /// Subclasses can read the rule, but only the constructor sets it.
        /// </summary>
        private Func<char, bool> characterValidator;

        /// <summary>
        /// Reference to a Function that determines if a character matches the required format for this phase. ie IsLetter, IsDigit.
        /// </summary>
        protected Func<char, bool> CharacterValidator
        {
            get { return characterValidator; }
            private set { characterValidator = value; }
        }

        private int minLength;
        /// <summary>
        /// Minimum length of this portion of the NMEA sentence
        /// </summary>
        public int MinLength
        {
            get { return minLength; }
            private set { minLength = value; }
        }

        private int maxLength;
        /// <summary>
        /// Maximum length of this portion of the NMEA sentence
        /// </summary>
        public int MaxLength
        {
            get { return maxLength; }
            private set { maxLength = value; }
        }

        /// <summary>
        /// Parameters share names with the properties, so the body needs "this." to reach them;
        /// without it each line would assign a parameter to itself. Every setter is private, so
        /// these values are fixed once the constructor runs.
        /// </summary>
        public ParserPhase(string PhaseName, int MinLength, int MaxLength, bool Required, Func<char, bool> CharacterValidator)
        {
            ID = PhaseName;
            this.MinLength = MinLength;
            this.MaxLength = MaxLength;
            this.CharacterValidator = CharacterValidator;
            this.Required = Required;
        }

        public bool IsCharacterValid(char C)
        {
            // Invokes the delegate passed to the constructor; if that was null, this throws
            // NullReferenceException.
            return CharacterValidator(C);
        }

        private bool required;
        public bool Required
        {
            get { return required; }
            private set { required = value; }
        }
    }
}
