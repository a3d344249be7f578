using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
    #region PhasedIncrementalParser

    /// <summary>
    /// Characters are checked one at a time as each part arrives. When a whole sentence has been
    /// collected, it is passed through the base Parse for the final checks.
    /// </summary>
    [Obsolete("Use SOLLATRA.Core.PhasedValidator")]
    /// <summary>
    /// PhasedIncrementalParser is a Phased Parser whose parts, added from any thread, are parsed in turn. It reads in data in increments rather than complete 
    /// strings. Once its done reading in the sentence completely, it invokes a OnSuccess delegate's EventHandler with
    /// the Parsed Sentence. If anything goes wrong, then it invokes a OnFailure delegate's EventHandler with the sentence
    /// it had so far.
    /// </summary>
    public class PhasedIncrementalParser : PhasedParser
    {
        IncrementalParserSuccessHandler OnSuccess;
        IncrementalParserFailureHandler OnFailure;
        /// <summary>
        /// Holds the part being parsed and those waiting behind it. AddPart parses directly only
        /// when this queue is empty.
        /// </summary>
        Queue<string> _parts;
        ParserState _state;
        int _curPhase;
        /// <summary>
        /// This is the index of the last character taken into the current sentence, so -1 means
        /// nothing has been taken yet.
        /// </summary>
        int _curPos;
        int _curFieldPos;
        /// <summary>
        /// This is the index within the part being parsed. onError may step it back by one so the
        /// start character is read again.
        /// </summary>
        int _curPartPos;
        /// <summary>
        /// Starts at -1 so that the first increment points at Prefix[0].
        /// </summary>
        int _prefixPos;
        int _suffixPos;
        enum ParserState
        {
            Prefix,
            Fields,
            Suffix
        };

        /// <summary>
        /// Set when the first suffix character is also valid in the current field. A mismatch later
        /// in the suffix then returns to field parsing instead of failing.
        /// </summary>
        bool _continueFieldIfInvalidSuffix;

        StringBuilder output;

        /// <summary>
        /// Each call to AddPart queues a handle here. ParseParts signals one handle for each part
        /// it takes off the queue.
        /// </summary>
        public Queue<AutoResetEvent> _WaitHandles;

        #region EventHandlers

        public event IncrementalParserSuccessHandler Success
        {
            add { OnSuccess += value; }
            remove { OnSuccess -= value; }
        }

        /// <summary>
        /// When the UnsuccessfulParse event fires for the parser, it triggers all functions subscribed to
        /// its Failure Delegate.
        /// </summary>
        public event IncrementalParserFailureHandler Failure
        {
            add { OnFailure += value; }
            remove { OnFailure -= value; }
        }

        private void onError(string Sentence, string Message)
        {
            // Counters go back to -1 so the next character increments them to index 0.
            _curPhase = -1;
            _curPos = -1;
            _curFieldPos = -1;
            _continueFieldIfInvalidSuffix = false;
            // If the failing character equals the prefix's first character, it may be the start of
            // a new sentence. Stepping the part position back makes it be read again as a prefix
            // character. This reads the last character of output, so output must not be empty
            // here.
            bool lastInIsStart = output[output.Length - 1] == Prefix[0];
            output.Clear();
            if (lastInIsStart)
            {
                _curPartPos--;  // position is off by 1 if last in is the start char and we error.
            }
            _state = ParserState.Prefix;
            _suffixPos = 0;
            // Prefix matching starts again from the beginning on the next character.
            _prefixPos = -1;
            // Raised once the state is reset, as in onSuccess.
            if (OnFailure != null)
                OnFailure(this, new IncrementalParserFailureEventArgs(Sentence));
        }

        private void onSuccess(List<string> Data)
        {
            _curPhase = -1;
            _curPos = -1;
            _curFieldPos = -1;
            _continueFieldIfInvalidSuffix = false;
            output.Clear();
            _state = ParserState.Prefix;
            _prefixPos = -1;
            _suffixPos = 0;
            // Raised once the state is reset, so a subscriber that throws leaves the parser ready
            // for the next sentence.
            if (OnSuccess != null)
                OnSuccess(this, new IncrementalParserSuccessEventArgs(Data));
        }
        #endregion

        /// <summary>
        /// When no parts are queued, the part is parsed on this thread straight away. Otherwise
        /// the part is queued and the call blocks until ParseParts has parsed it and signals its
        /// handle.
        /// </summary>
        public void AddPart(string Part)
        {
            using (AutoResetEvent w = new AutoResetEvent(false))
            {
                bool parse;
                lock (_parts)
                {
                    _WaitHandles.Enqueue(w);
                    parse = _parts.Count == 0;
                    _parts.Enqueue(Part);
                }
                if (!parse)
                {
                    w.WaitOne();
                    // Still at the head of the queue: the caller parsing before it threw and handed
                    // the parsing on to this one.
                    lock (_parts)
                        parse = _WaitHandles.Count != 0 && _WaitHandles.Peek() == w;
                }
                if (parse)
                {
                    try
                    {
                        ParseParts();
                    }
                    catch
                    {
                        // ParseParts threw (a subscriber did, say): the part it was on is dropped
                        // and its caller released, and the next caller waiting parses the rest.
                        lock (_parts)
                        {
                            _parts.Dequeue();
                            _WaitHandles.Dequeue().Set();
                            if (_WaitHandles.Count != 0)
                                _WaitHandles.Peek().Set();
                        }
                        throw;
                    }
                }
            }
        }

        private void NextPhase()
        {
            _curPhase++;
            // -1 so the first character of the new field becomes position 0.
            _curFieldPos = -1;
        }

        public int Count = 0;

        public PhasedIncrementalParser()
        {
            _parts = new Queue<string>();
            output = new StringBuilder();
            _WaitHandles = new Queue<AutoResetEvent>();
            _curPhase = -1;
            _curPos = -1;
            _curFieldPos = -1;
            _curPartPos = -1;
            _prefixPos = -1;
        }

        private void ParseParts()
        {
            bool more = true;
            while (more)
            {
                // The part position starts at -1 for each new part, because the loop increments it
                // before reading.
                _curPartPos = -1;
                // The part stays at the head of the queue until it is parsed, so an AddPart on
                // another thread meanwhile queues behind it.
                string ThisPart;
                lock (_parts)
                    ThisPart = _parts.Peek();
                while (_curPartPos < ThisPart.Length - 1)
                {
                    _curPartPos++;                          // advance our current position in the current part
                    _curPos++;                              // advance our position in the sentence as a whole
                    output.Append(ThisPart[_curPartPos]);   // record the character that's being parsed
                    // Length is counted over the whole sentence, across parts. _curPos is reset to
                    // -1 by onError and onSuccess.
                    if (_curPos > MaxLength)
                    {
                        onError(output.ToString(), "Sentence too long");
                        continue;
                    }
                    switch (_state)
                    {
                        case (ParserState.Prefix):
                            _prefixPos++;
                            // Once every prefix character has matched, this character is the first
                            // of the fields and is read as field data.
                            if (_prefixPos > Prefix.Length - 1)
                            {
                                _state = ParserState.Fields;
                                _curPhase = 0;
                                goto case ParserState.Fields;
                            }
                            else if (ThisPart[_curPartPos] != Prefix[_prefixPos])
                            {
                                onError(output.ToString(), "An invalid character was detected in the prefix.");
                            }
                            break;

                        case (ParserState.Fields):
                            _curFieldPos++;
                            if (ThisPart[_curPartPos] == Delimiter)
                            {
                                // _curFieldPos now points at the delimiter, so the field holds
                                // _curFieldPos characters.
                                if (_curFieldPos < Phases[_curPhase].MinLength)
                                {
                                    onError(output.ToString(), "Field is too short");
                                }
                                else
                                {
                                    NextPhase();
                                    if (_curPhase >= Phases.Count)
                                        onError(output.ToString(), "Too many fields.");
                                }
                            }
                            // A data character at position MaxLength is one too many; the suffix's
                            // first character ends the field, so it may stand there.
                            else if (_curFieldPos > Phases[_curPhase].MaxLength || _curFieldPos == Phases[_curPhase].MaxLength && ThisPart[_curPartPos] != Suffix[0])
                            {
                                onError(output.ToString(), "Field Too Long");
                            }
                            else
                            {
                                ParserPhase CurPhase;
                                bool failed = false;
                                bool isValid = false;
                                do
                                {
                                    CurPhase = Phases[_curPhase];
                                    // The suffix's first character ends field parsing at once,
                                    // before any phase check, and is matched in the suffix state,
                                    // so a one-character suffix completes the sentence here. A
                                    // field character that equals Suffix[0] is only kept if the
                                    // rest of the suffix fails to match.
                                    if (ThisPart[_curPartPos] == (Suffix[0]))
                                    {
                                        _state = ParserState.Suffix;
                                        _suffixPos = 0;
                                        if (CurPhase.IsCharacterValid(ThisPart[_curPartPos]))
                                        {
                                            _continueFieldIfInvalidSuffix = true;
                                        }
                                        goto case ParserState.Suffix;
                                    }
                                    isValid = CurPhase.IsCharacterValid(ThisPart[_curPartPos]);
                                    if (!isValid)
                                    {
                                        if (CurPhase.Required){
                                            failed = true;
                                            onError(output.ToString(), "A required phase has an invalid character.");
                                            break;
                                        }
                                        // An invalid character in an optional phase moves on to
                                        // the next phase, which may accept it. The loop stops
                                        // after the last phase.
                                        _curPhase++;
                                    }
                                } while (!isValid && _curPhase < Phases.Count);
                                if (failed)
                                {
                                    failed = false;
                                }
                                else if (_curPhase >= Phases.Count)
                                {
                                    onError(output.ToString(), "An invalid character was detected, and no non-required fields could handle it.");
                                }
                            }
                            break;

                        case ParserState.Suffix:
                            // _suffixPos starts at 0 on the character that left the field state.
                            if (ThisPart[_curPartPos] != Suffix[_suffixPos])
                            {
                                if (_continueFieldIfInvalidSuffix)
                                {
                                    // The character that broke the match is read again as field data.
                                    _continueFieldIfInvalidSuffix = false;
                                    _state = ParserState.Fields;
                                    goto case ParserState.Fields;
                                }
                                else
                                {
                                    onError(output.ToString(), "An invalid character was detected in the suffix");
                                }
                            }
                            else
                            {
                                _suffixPos++;
                                // Success fires once every suffix character has matched.
                                if (!(_suffixPos < Suffix.Length))
                                {
                                    List<string> data;
                                    try
                                    {
                                        // The finished text is checked again by the base Parse.
                                        // Any exception it throws becomes a failure with the same
                                        // text.
                                        data = Parse(output.ToString());
                                    }
                                    catch (Exception e)
                                    {
                                        onError(output.ToString(), e.Message);
                                        break;
                                    }
                                    // An exception from a Success subscriber goes on to the caller.
                                    onSuccess(data);
                                }
                            }
                            break;
                    }
                }
                lock (_parts)
                {
                    _parts.Dequeue();
                    _WaitHandles.Dequeue().Set();
                    more = _parts.Count > 0;
                }
            }
        }
    }

    #endregion
}
