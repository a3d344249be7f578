using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
    #region PhasedParser
    /// <summary>
    /// Phases are kept in order with every required phase before any optional one, so optional
    /// fields can only be missing from the tail of a sentence.
    /// </summary>
    [Obsolete("Use SOLLATRA.Core.PhasedValidator")]
    /// <summary>
    /// The generic Phased Parser Class. This class manually parses strings that are broken up into phases and ensures they're valid.
    /// 
    /// A Phased Parser is a parser that takes a sentence, splits it up into a number phases, seperated by a delimiter.
    /// 
    /// Each phase has its own instructions that it has to follow, in determines whether the entire sentence is valid
    /// 
    /// For example, a valid phased sentence could be "This|is|a|valid|sentence", it begins with "This" and ends with
    /// "sentence", which are called its prefix and suffix, with the delimiter being "|".
    /// </summary>
    public class PhasedParser
    {
        protected List<ParserPhase> Phases;         /// <summary>A list of the ParserPhases that the sentence must parse.</summary>
        public string Prefix;                       /// <summary>The first string of characters the sentence must have.</summary>
        public string Suffix;                       /// <summary>The last string of characters the sentence must have.</summary>
        public char Delimiter;           /// <summary>The character used to mark the end of a Field.</summary>
        protected bool _mustBeNonRequired = false;

        /// <summary>
        /// Adds a new Phase to the end of the Phase list.
        /// </summary>
        /// <param name="NewPhase">The phase to add to the list</param>
        /// <exception cref="System.ArgumentException">Cannot add required phases after non required phases have been added.</exception>
        public void AddPhase(ParserPhase NewPhase)
        {
            // Once an optional phase has been added, a later required phase is refused, because
            // Parse counts missing fields from the end.
            if (_mustBeNonRequired && NewPhase.Required)
                throw new ArgumentException("Cannot add required phases after non required phases have been added.");
            // The first optional phase added locks the list, so only optional phases may follow
            // it.
            if (!NewPhase.Required)
                _mustBeNonRequired = true;
            Phases.Add(NewPhase);
        }

        /// <summary>
        /// Removes a Phase with a given ID from the Phase List
        /// </summary>
        public void RemovePhase(string PhaseID)
        {
            var Found = Phases.Find(p => p.ID == PhaseID);
            if (Found == null)
                return;
            Phases.Remove(Found);
            // The lock is released only when no optional phase is left, so a required phase may be
            // added again.
            if (Phases.All(p => p.Required))
                _mustBeNonRequired = false;
        }


        /// <summary>
        /// Removes all phases from the Phases List
        /// </summary>
        public void ClearPhases()
        {
            Phases.Clear();
            // An empty list holds no optional phases, so the lock is released here as well.
            _mustBeNonRequired = false;
        }

        /// <summary>
        /// The minimum length that a string would have to be in order to be a valid input for this parser
        /// </summary>
        public int MinLength
        {
            get
            {
                // Worked example: prefix "$" (1), suffix "\r\n" (2), and required phases with
                // MinLength 2 and 3 give 1+2+2+(3+1) = 9. Every phase after the first also needs
                // one delimiter.
                int IL = this.Prefix.Length + this.Suffix.Length;
                var Reqs = Phases.Where(S => S.Required);
                bool first = true;
                // Only required phases count toward the minimum, because optional ones may be left
                // off the end.
                foreach (var p in Reqs)
                {
                    if (first)
                    {
                        IL += p.MinLength;
                        first = false;
                    }
                    else
                        IL += p.MinLength + 1;
                }
                return IL;
            }
        }

        /// <summary>
        /// Gets the maximum length that a string can be to be a valid input for this parser.
        /// </summary>
        public int MaxLength
        {
            get
            {
                // Every phase counts toward the maximum, required or not, with one delimiter
                // before each phase after the first.
                int IL = Prefix.Length + Suffix.Length;
                bool first = true;
                foreach (ParserPhase p in Phases)
                {
                    if (first)
                    {
                        IL += p.MaxLength;
                        first = false;
                    }
                    else
                    {
                        IL += p.MaxLength + 1;
                    }
                }
                return IL;
            }
        }

        /// <summary>
        /// This is the fewest fields that Parse accepts.
        /// </summary>
        public int RequiredPhases
        {
            get { return Phases.Count(p => p.Required); }
        }

        public PhasedParser()
        {
            Phases = new List<ParserPhase>();
        }


        /// <summary>
        /// Determines if the beginning of a sentence is valid according to this Parser's prefix.
        /// </summary>
        /// <param name="Sentence">The Sentence to check the beginning of</param>
        /// <returns>If the sentence is valid.</returns>
        protected bool HasPrefix(string Sentence)
        {
            // Substring throws ArgumentOutOfRangeException when the sentence is shorter than the
            // prefix, so very short input fails with that exception and not with "No Prefix".
            return Sentence.Substring(0, Prefix.Length) == Prefix;
        }

        /// <summary>
        /// Determines if the end of a sentence is valid according to this Parser's suffix.
        /// </summary>
        /// <param name="Sentence">The Sentence to check the end of</param>
        /// <returns>If the sentence is valid</returns>
        protected bool HasSuffix(string Sentence)
        {
            // A sentence shorter than the suffix makes the start index negative, and Substring
            // then throws ArgumentOutOfRangeException.
            return Sentence.Substring(Sentence.Length - Suffix.Length, Suffix.Length) == Suffix;
        }

        /// <summary>
        /// Trims a sentence of its Prefix and Suffix.
        /// </summary>
        /// <param name="Sentence">The Sentence to trim.</param>
        /// <returns>A string trimmed of its prefix and suffix.</returns>
        protected string Trim(string Sentence)
        {
            // The prefix and suffix are assumed to be present and not overlapping. HasPrefix and
            // HasSuffix run first in Parse for this reason.
            string tmp = Sentence.Remove(0, Prefix.Length);
            return tmp.Remove(tmp.Length - Suffix.Length, Suffix.Length);
        }

        /// <summary>
        /// Parses a sentence based on the this Parser's Prefix, Suffix, and Phases.
        /// </summary>
        /// <param name="Sentence">The sentence to parse.</param>
        /// <returns>A list containing the fields of the sentence</returns>
        public List<string> Parse(string Sentence)
        {
            // Checks run in this order: prefix, suffix, total length, field count, then each
            // field. Parse reports the first failure it finds as an ArgumentException.
            if (!HasPrefix(Sentence))
                throw new ArgumentException("No Prefix");
            if (!HasSuffix(Sentence))
                throw new ArgumentException("No Suffix");
            if (Sentence.Length < MinLength)
                throw new ArgumentException("Sentence too short");
            if (Sentence.Length > MaxLength)
                throw new ArgumentException("Sentence too long");
            // An empty body still splits into one empty field, so the count is never zero.
            List<string> FieldList = Trim(Sentence).Split(Delimiter).ToList();
            if (FieldList.Count < RequiredPhases)
                throw new ArgumentException("Too few fields");
            // A sentence may have fewer fields than phases only when the missing ones are
            // optional, since those sit at the end.
            if (FieldList.Count > Phases.Count)
                throw new ArgumentException("Too many fields");
            int Validations = 0;
            for (int i = 0; i < Phases.Count; i++)
            {
                ParserPhase p = Phases[i];
                // An optional phase past the end of the field list is absent, and that is
                // accepted.
                if (i >= FieldList.Count && !p.Required)
                {
                }
                else
                {
                    string Field = FieldList[i];
                    if (Field.Length > p.MaxLength)
                    {
                        // A bad length or character in an optional field is tolerated. Only
                        // required fields make Parse throw.
                        if (p.Required)
                            throw new ArgumentException("Field too large");
                    }
                    else if (Field.Length < p.MinLength)
                    {
                        if (p.Required)
                            throw new ArgumentException("Field too small");
                    }
                    else
                    {
                        if (Field.Any(c=>!p.IsCharacterValid(c)))
                        {
                            if (p.Required)
                                throw new ArgumentException("Invalid character in field");
                        }
                        else
                            Validations++;
                    }
                }
            }
            // The returned fields have the prefix, suffix and delimiters removed. Absent optional
            // fields are simply not in the list.
            return FieldList;
        }
    }
    #endregion
}
