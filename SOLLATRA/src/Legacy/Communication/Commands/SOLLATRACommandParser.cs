/*
 * Reassembles and checks sentences of the form $DEST,SRC,COMMAND,DATA...*CS that arrive in chunks,
 * one character at a time. ParsePart feeds each character to a state machine. ValidChar checks the
 * character against the current field's rules, AdvanceCharacter counts it and appends it to the
 * output, and ',', '*' and '\r' move the parser on to the next field. The ParserState and output
 * survive between ParsePart calls, so a sentence may span several parts. A '\n' after '\r' raises
 * Success with the whole text, while any rule break raises Failure with a snapshot of the state
 * and clears it. For example, "$B1,2,AB,X1,*42\r\n" passes.
 */
using System;
using System.Linq;
using System.Text;

namespace SOLLATRA.Legacy.Communication.Commands
{
    #region Parser Defs

    [Obsolete("Look in SOLLATRA.Communication.Commands for a replacement.")]
    public class ParserState : IEquatable<ParserState>, ICloneable
    {

        /// <summary>
        /// The field being parsed; it picks the character rules in ValidChar and the branch taken
        /// in ParsePart.
        /// </summary>
        public ParserContext FieldContext;
        /// <summary>
        /// Only the Data field's rules read this; the other fields have fixed character sets.
        /// </summary>
        public ParserDataType FieldType;

        /// <summary>This tells which field we are currently on. 0 indicates
        /// we have not begun parsing. Otherwise the value given is correct.
        /// Meaning we begin with field 1 for start. </summary>
        public int curField;

        /// <summary>Keeps track of what character we are on. 0 indicates that
        /// we havent yet parsed anything. Otherwise the value given is correct.
        /// Meaning we begin with character 1 for the initial "$".
        /// </summary>
        public int curChar;

        /// <summary>Keeps track of the current field's character position. So for example
        /// $dest,src,, would point to 0 in the final part since we have nothing in it yet.
        /// $dest,src,a, would point to 1 in the final spot. Helps catch the mistakes
        /// of fields immediately after being declared as existeing.
        /// </summary>
        public int curFieldChar;

        /// <summary>The previously read character. Helps catch the mistakes of 
        /// having more than one comma in a row.
        /// </summary>
        public char lastIn;

        /// <summary>
        /// The character being processed; onError reads it to decide whether a fresh sentence
        /// begins at once.
        /// </summary>
        public char curIn;

        /// <summary>
        /// Begins in Start with every counter at zero, so only a '$' can move it on.
        /// </summary>
        public ParserState()
        {
            FieldContext = ParserContext.Start;
            FieldType = ParserDataType.Unknown;
            curField = 0;
            curChar = 0;
            curFieldChar = 0;
            lastIn = '\0';
        }

        /// <summary>
        /// Two states are equal when all seven fields match.
        /// </summary>
        public bool Equals(ParserState other)
        {
            if (other.FieldContext != this.FieldContext)
                return false;
            if (other.FieldType != this.FieldType)
                return false;
            if (other.lastIn != this.lastIn)
                return false;
            if (other.curFieldChar != this.curFieldChar)
                return false;
            if (other.curChar != this.curChar)
                return false;
            if (other.curField != this.curField)
                return false;
            if (other.curIn != this.curIn)
                return false;
            return true;
        }


        /// <summary>
        /// Copies every field into a new instance, so the snapshot handed to Failure stays as it
        /// was after the parser resets.
        /// </summary>
        public object Clone()
        {
            return new ParserState(){
               curField = this.curField,
              curChar = this.curChar ,
              curFieldChar = this.curFieldChar,
              FieldContext = this.FieldContext,
              FieldType = this.FieldType,
              lastIn = this.lastIn,
              curIn = this.curIn
            };
        }
    }


    public class ParserSuccessArgs : EventArgs
    {
        /// <summary>
        /// The complete sentence, '$' through the closing "\r\n".
        /// </summary>
        public string fullCommand { get; private set; }
        public ParserSuccessArgs(string FullCommand)
        {
            this.fullCommand = FullCommand;
        }
    }

    public class ParserFailureArgs : EventArgs
    {
        public string description { get; private set; }
        /// <summary>
        /// A clone taken before the reset, showing where parsing stopped.
        /// </summary>
        public ParserState failState { get; private set; }
        /// <summary>
        /// The characters accepted before the failure; the offending one is not included if
        /// ValidChar rejected it.
        /// </summary>
        public string garbageCommand { get; private set; }
        public ParserFailureArgs(string Description, ParserState FailState, string GarbageCommand)
        {
            description = Description;
            failState = FailState;
            garbageCommand = GarbageCommand;
        }
    }

    #endregion

    [Obsolete("Use SOLLATRA.Commands.SOLLATRAValidator")]
    /// <summary>
    /// Parses commands of the form $DEST,SRC,COMMAND,DATA...*CS
    /// </summary>
    public class SOLLATRACommandParser
    {

        /// <summary>
        /// Filled with the rejected character and the context name.
        /// </summary>
        const string InvalidCharString = "{0} is not a valid character for context {1}";
        /// <summary>
        /// StringReader.Peek returns -1 when no characters are left.
        /// </summary>
        const int eop = -1;

        /// <summary>
        /// Only maxSentenceLength is given a value, by the constructor.
        /// </summary>
        private int maxSentenceLength, maxAddressWidth, maxDataWidth, maxCommandWidth;
        /// <summary>
        /// Values of zero or below are ignored and the previous limit is kept.
        /// </summary>
        public int MaxSentenceLength
        {
            get { return maxSentenceLength; }
            set
            {
                if (value > 0)
                    maxSentenceLength = value;
            }
        }
        public int MaxAddressWidth
        {
            get { return maxAddressWidth; }
            set
            {
                if (value > 0)
                    maxAddressWidth = value;
            }
        }
        public int MaxDataWidth
        {
            get { return maxDataWidth; }
            set
            {
                if (value > 0)
                    maxDataWidth = value;
            }
        }

        public int MaxCommandWidth
        {
            get { return maxCommandWidth; }
            set
            {
                if (value > 0)
                    maxCommandWidth = value;
            }
        }

        private int maxFieldWidth()
        {
            switch (state.FieldContext)
            {
                case ParserContext.Start:
                    return 1;
                case ParserContext.Source:
                    return maxAddressWidth;
                case ParserContext.Destination:
                    return maxAddressWidth;
                case ParserContext.Data:
                    return maxDataWidth;
                case ParserContext.Command:
                    return maxCommandWidth;
                case ParserContext.End:
                    return 2;
                case ParserContext.Checksum:
                    return 10000;
                default:
                    return 0;
            }
        }
        private ParserState state;
        private System.IO.StringReader buffer;
        private StringBuilder output;

        /// <summary>
        /// The empty reader means Peek returns -1 until ParsePart supplies data; sentences may be
        /// up to 120 characters long.
        /// </summary>
        public SOLLATRACommandParser()
        {
            state = new ParserState();
            buffer = new System.IO.StringReader("");
            output = new StringBuilder("");
            this.MaxSentenceLength = 120;
        }


        /// <summary>
        /// Raised only from onSuccess, after a '\n' has been read in the End context.
        /// </summary>
        public event SuccessDelegate Success;
        /// <summary>
        /// Raised from onError before the state is reset.
        /// </summary>
        public event FailureDelegate Failure;

        private void onError(string Description)
        {
            if (Failure != null)
            {
                // Handlers receive a clone, because reset replaces state straight after this call.
                Failure(this, new ParserFailureArgs(Description, (ParserState)state.Clone(), output.ToString()));
            }
            // Read before reset, because reset replaces the state that holds it.
            char temp = state.curIn;
            reset();
            // A '$' that broke a sentence is taken as the start of a new one, so the state is set
            // as the Start case leaves it. In "$1,2$3,4,AB\r\n", the second '$' fails the first
            // sentence and begins the next.
            if (temp == '$')
            {
                output.Append('$');
                state.lastIn = '$';
                state.FieldContext = ParserContext.Destination;
                state.FieldType = ParserDataType.Integer;
                state.curField = 1;
                state.curChar = 1;
                state.curFieldChar = 1;
            }
        }

        private void onSuccess()
        {
            // The whole text is measured once more before Success is raised, against the same
            // limit AdvanceCharacter uses.
            if (output.Length > MaxSentenceLength)
            {
                onError("Sentence is too long.");
            }
            else
            {
                if (Success != null)
                {
                    Success(this, new ParserSuccessArgs(output.ToString()));
                }
                // Clears the state after the handlers return, so they still see the finished
                // sentence in the event args.
                reset();
            }
        }

        private void reset()
        {
            state = new ParserState();
            output = new StringBuilder("");
        }

        public void Cancel()
        {
            // Calling this from a Success or Failure handler also ends the current ParsePart loop,
            // because the loop reads the buffer field.
            reset();
            buffer = new System.IO.StringReader("");
        }
        /// <summary>
        /// Determines if a given character is valid for the current context (field).
        /// </summary>
        /// <param name="cur">The character.</param>
        /// <returns>True if character is valid, false if invalid.</returns>
        private bool ValidChar(char cur)
        {
            // Each case returns whether the character may appear in the field that
            // state.FieldContext names.
            switch (state.FieldContext)
            {
                case ParserContext.Start:
                    if (cur == '$')
                        return true;
                    return false;

                // A destination is made of 'B' and digits; the comma ends it.
                case ParserContext.Destination:
                    if (cur == 'B')
                        return true;
                    if (cur == ',')
                        return true;
                    if (char.IsDigit(cur))
                        return true;
                    return false;

                case ParserContext.Source:
                    if (cur == ',')
                        return true;
                    if (char.IsDigit(cur))
                        return true;
                    return false;

                case ParserContext.Command:
                    if (cur == ',')
                    {
                        // A comma or CR is accepted only after the two command characters.
                        // curFieldChar is still one behind at this point, because ValidChar runs
                        // before AdvanceCharacter.
                        if (state.curFieldChar > 1)
                        {
                            return true;
                        }
                        return false;
                    }
                    if (cur == '\r')
                    {
                        if (state.curFieldChar > 1)
                        {
                            return true;
                        }
                        return false;
                    }
                    // Command letters must be upper case, and ParsePart rejects a third one.
                    if (char.IsUpper(cur))
                        return true;
                    return false;

                // Data accepts a comma at any position, and ParsePart catches repeated commas.
                // '\r' needs at least one character in the current field, while '*' is allowed
                // only when the field is still empty, as in "X1,*42". "X1*42" is rejected.
                case ParserContext.Data:
                    if (cur == '\r')
                    {
                        if (state.curFieldChar > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    if (cur == '*')
                    {
                        if (state.curFieldChar == 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    if (cur == ',')
                        return true;
                    // FieldType is always Unknown in Data, because ParsePart sets it so, and
                    // Unknown accepts letters and digits.
                    switch (state.FieldType)
                    {
                        case ParserDataType.Integer:
                            if (char.IsDigit(cur))
                                return true;
                            return false;
                        case ParserDataType.String:
                            if (char.IsLetterOrDigit(cur))
                                return true;
                            return false;
                        case ParserDataType.Unknown:
                            if (char.IsLetterOrDigit(cur))
                                return true;
                            return false;
                        default:
                            return false;
                    }

                case ParserContext.Checksum:
                    // The checksum must have at least one digit before '\r'; the digits are taken
                    // as they stand.
                    if (cur == '\r')
                    {
                        if (state.curFieldChar > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    if (char.IsDigit(cur))
                        return true;
                    return false;

                // After '\r' only '\n' may follow.
                case ParserContext.End:
                    if (cur == '\n')
                        return true;
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Advances the parser to the next character. If there is an error with the length of the command,
        /// then it calls the appropriate function to handle the error.
        /// </summary>
        /// <param name="cur">The parser's current character.</param>
        /// <returns>True if no errors occured, false otherwise.</returns>
        private bool AdvanceCharacter(char cur)
        {
            // Counted before the check, so with the default limit of 120 the 121st character
            // fails. onError has already reset the state when false is returned.
            state.curChar++;
            if (state.curChar > MaxSentenceLength)
            {
                onError("Sentence is Too Long");
                return false;
            }
            state.curFieldChar++;
            // The character is appended only once it has passed both ValidChar and the length
            // check.
            output.Append(cur);
            return true;
        }

        public void ParsePart(byte[] Part)
        {
            // Decoded as ASCII, so bytes above 127 become '?', which no field accepts.
            ParsePart(Encoding.ASCII.GetString(Part));
        }

        private void AdvanceField()
        {
            
        }


        public void ParsePart(string Part)
        {
            // Each call replaces the reader; characters of earlier parts are already in output.
            buffer = new System.IO.StringReader(Part);
            // The last character of the previous part is where this part goes on from, so a comma
            // at the start of a part is caught as a repeat too.
            char curChar = state.curIn;
            
            // Runs until the reader is empty, or until Cancel swaps in an empty reader.
            while (buffer.Peek() != eop)
            {
                state.lastIn = curChar;
                curChar = (char)buffer.Read();
                state.curIn = curChar;
                switch (state.FieldContext)
                {
                    // Characters before a '$' are dropped without output or Failure, so noise
                    // between sentences is skipped.
                    case (ParserContext.Start):
                        if (!ValidChar(curChar))
                            break;
                        state.curField++;
                        AdvanceCharacter(curChar);
                        state.FieldContext = ParserContext.Destination;
                        state.FieldType = ParserDataType.Integer;
                        break;
                        #region destination
                    case ParserContext.Destination:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        // false means onError has already reset the state; breaking here stops the
                        // old context from being changed.
                        if (!AdvanceCharacter(curChar))
                            break;
                        if (curChar == ',')
                        {
                            // Two commas in a row mean an empty field; the text is discarded
                            // through onError.
                            if (state.lastIn == ',')
                            {
                                onError("Empty Field");
                                break;
                            }
                            // Resetting the count gives ValidChar's position rules a fresh field.
                            // For example, Command checks that two letters came before its comma.
                            state.curFieldChar = 0;
                            state.curField++;
                            state.FieldContext = ParserContext.Source;
                            state.FieldType = ParserDataType.Integer;
                        }
                        break;
                        #endregion

                        #region source
                    case ParserContext.Source:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        if (!AdvanceCharacter(curChar))
                            break;
                        if (curChar == ',')
                        {
                            if (state.lastIn == ',')
                            {
                                onError("Empty Field");
                                break;
                            }
                            state.curFieldChar = 0;
                            state.curField++;
                            state.FieldContext = ParserContext.Command;
                            state.FieldType = ParserDataType.String;

                        }
                        break;
                        #endregion

                        #region command
                    // The command field holds exactly two upper-case letters and then a ',' (data
                    // follows) or a '\r' (no data).
                    case ParserContext.Command:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        if (!AdvanceCharacter(curChar))
                            break;
                        if (curChar == ',')
                        {
                            if (state.lastIn == ',')
                            {
                                onError("Empty Field");
                                break;
                            }
                            state.curFieldChar = 0;
                            state.curField++;
                            state.FieldContext = ParserContext.Data;
                            state.FieldType = ParserDataType.Unknown;
                        }
                        else if (curChar == '\r')
                        {
                            // A bare command goes straight to End without a Data field, and
                            // curField is not advanced.
                            state.curFieldChar = 0;
                            state.FieldContext = ParserContext.End;
                            state.FieldType = ParserDataType.Unknown;
                        }
                        else
                        {
                            // curFieldChar already counts this letter, so a third letter such as
                            // "ABC" gives 3 and fails.
                            if (state.curFieldChar > 2)
                            {
                                onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            }
                        }
                        break;
                        #endregion
                        #region data
                    case ParserContext.Data:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        if (!AdvanceCharacter(curChar))
                            break;
                        if (curChar == ',')
                        {
                            if (state.lastIn == ',')
                            {
                                onError("Empty Field");
                                break;
                            }
                            // Data stays in the Data context after each comma, so any number of
                            // data fields may follow.
                            state.curFieldChar = 0;
                            state.curField++;
                            state.FieldType = ParserDataType.Unknown;
                        }
                        else if (curChar == '*')
                        {
                            // The '*' has been checked to follow a comma directly, so the checksum
                            // is counted as a field of its own.
                            state.curField++;
                            state.curFieldChar = 0;
                            state.FieldContext = ParserContext.Checksum;
                            state.FieldType = ParserDataType.Integer;
                        }
                        else if (curChar == '\r')
                        {
                            state.curFieldChar = 0;
                            state.FieldContext = ParserContext.End;
                            state.FieldType = ParserDataType.Unknown;
                        }
                        break;
                        #endregion
                        #region checksum
                    case ParserContext.Checksum:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        if (!AdvanceCharacter(curChar))
                            break;
                        if (curChar == '\r')
                        {
                            state.curFieldChar = 0;
                            state.FieldContext = ParserContext.End;
                            state.FieldType = ParserDataType.Unknown;
                        }
                        break;
                        #endregion
                        #region end
                    case ParserContext.End:
                        if (!ValidChar(curChar))
                        {
                            onError(String.Format(InvalidCharString, curChar, state.FieldContext));
                            break;
                        }
                        if (!AdvanceCharacter(curChar))
                            break;
                        // The '\n' is already in output, so Success carries the whole sentence
                        // including "\r\n", unless onSuccess finds it too long.
                        onSuccess();
                        break;
                        #endregion
                }
            }
            
        }
    }
}
