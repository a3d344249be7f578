/*
 * Holds one dollar-sign sentence of the form $destination,source,command[,data...],*checksum with
 * a CR LF end. It can be built from separate fields, from a tokenizer result, or by regex-parsing
 * text. The checksum is the decimal CRC16 of the ASCII text from '$' up to and including the comma
 * before '*', which _xsumPartialText and ComputedChecksum produce. Constructors fill in the
 * checksum, but later property writes do not refresh it, so IsChecksumValid compares the stored
 * value with a fresh computation. CommandText renders the sentence, and Clone parses that text
 * back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using SOLLATRA.Util;
using SOLLATRA.IO.Tokenization;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public class SOLLATRACommand : IEquatable<SOLLATRACommand>, ICloneable
    {
        /// <summary>
        /// These limits are public and writable, and the regex properties read them on every
        /// access, so a change affects each later parse.
        /// </summary>
        public static int MaxDataPoints = 3;
        public static int MaxIDWidth = 4;
        public static int MaxDataFieldWidth = 100;
        public static int CommandWidth = 2;
        public static int MaxChecksumWidth = 9;

        private static String _regexDestinationPart
        {
            get
            {
                // Destination is 1 to MaxIDWidth digits or the single letter B, while the source
                // part below allows digits only.
                return "(?<Destination>((\\d{1," + MaxIDWidth.ToString() + "})|B))";
            }
        }

        private static String _regexSourcePart
        {
            get
            {
                return "(?<Source>(\\d{1," + MaxIDWidth.ToString() + "}))"; 
            }
        }

        private static String _regexCommandPart
        {
            get
            {
                return "(?<Command>([A-Z]{" + CommandWidth.ToString() + "}))";
            }
        }

        private static String _regexDataPart
        {
            get
            {
                // Data is optional: a comma, then up to MaxDataPoints fields of at most
                // MaxDataFieldWidth characters that contain neither '*' nor ','; the whole part
                // may also match empty.
                return "((,(?<Data>(([^*,]{0," + MaxDataFieldWidth.ToString() +"}(,|)){0," + MaxDataPoints.ToString()  +"}))(,|))|)"  ;
            }
        }

        private static String _regexStartPart = "\\$";
        private static String _regexEndPart = "[\\r][\\n]";
        private static String _regexChecksumPart 
        {
            get
            {
                // Checksum is optional, written as ",*" followed by up to MaxChecksumWidth digits;
                // a CRC16 value printed in decimal has at most five digits.
                return "((,)\\*(?<Checksum>(\\d{1," + MaxChecksumWidth.ToString() + "}))|)";
            }
        } 
       
        private static Regex CommandRegex
        {
            get
            {
                // The pattern is not anchored, so Match takes the first valid sentence anywhere in
                // the input; a new Regex is built on each access.
                return new Regex(_regexStartPart 
                                + _regexDestinationPart + ',' 
                                + _regexSourcePart + ','
                                + _regexCommandPart 
                                + _regexDataPart
                                + _regexChecksumPart
                                + _regexEndPart);
            }
        }
        private static Regex CommandRegexNoEnd
        {
            get
            {
                // Same pattern without the CR LF end, used as a fallback for text that lacks it.
                return new Regex(_regexStartPart 
                                + _regexDestinationPart + ',' 
                                + _regexSourcePart + ','
                                + _regexCommandPart 
                                + _regexDataPart
                                + _regexChecksumPart);
            }
        }

        private String _src;
        private String _dst;
        private String _cmd; 
        private String[] _data; 
        private String _xsum;

        public String Source { get { return _src; } set { _src = value; } }
        public String Destination { get { return _dst; } set { _dst = value; } }
        public String Command { get { return _cmd; } set { _cmd = value; } }
        public String[] Data { get { return _data; } set { _data = value; } }
        public String Checksum { get { return _xsum; } set { _xsum = value; } }


        /// <summary>
        /// Text the checksum covers: for destination 1, source 2, command AB and data x this yields
        /// "$1,2,AB,x,", whose trailing comma is the one CommandText writes before '*'.
        /// </summary>
        private String _xsumPartialText
        {
            get
            {
                StringBuilder sentenceNoChecksum = new StringBuilder();
                sentenceNoChecksum.AppendFormat("${0},{1},{2}", _dst, _src, _cmd);
                foreach (String str in _data)
                {
                    sentenceNoChecksum.AppendFormat(",{0}",str);
                }
                sentenceNoChecksum.Append(',');
                return sentenceNoChecksum.ToString();
            }
        }

        public String ComputedChecksum
        {
            get
            {
                // The ASCII bytes go through CRC16 and the ushort is written in decimal, so it
                // compares as a string with Checksum.
                return CRC16.crc16(System.Text.Encoding.ASCII.GetBytes(_xsumPartialText)).ToString();
            }
        }

        public String CommandText
        {
            get
            {
                StringBuilder sentence = new StringBuilder();
                sentence.AppendFormat("${0},{1},{2}", Destination, Source, Command);
                foreach (String str in Data)
                {
                    sentence.AppendFormat(",{0}" ,str);
                }
                // The stored Checksum is written as it is, even if fields changed after it was
                // computed.
                sentence.AppendFormat(",*{0}\r\n" , Checksum);
                return sentence.ToString();
            }
        }

        public String CommandTextNoEnd
        {
            get
            {
                StringBuilder sentence = new StringBuilder();
                sentence.AppendFormat("${0},{1},{2}", Destination, Source, Command);
                foreach (String str in Data)
                {
                    sentence.AppendFormat(",{0}", str);
                }
                sentence.AppendFormat(",*{0}", Checksum);
                return sentence.ToString();
            }
        }


        public bool IsChecksumValid
        {
            get
            {
                // This is a string comparison, so a checksum with leading zeros, or a null one
                // left by the tokenizer constructor, never matches.
                return ( Checksum == ComputedChecksum); //Compute the XSUM
            }
        }

        public SOLLATRACommand(String src, String dst, String cmd, params string[] data)
        {
            _src = src;
            _dst = dst;
            _cmd = cmd;
            // Cloning the params array keeps later changes to the caller's array out of this
            // command and its checksum.
            _data = (String[])data.Clone();

            // The checksum is computed once here from the fields as given.
            _xsum = ComputedChecksum; 
        }

        /// <summary>
        /// Source comes first in the arguments, although the sentence writes destination first.
        /// </summary>
        public SOLLATRACommand(int src, int dst, String cmd, params string[] data) : this(src.ToString(), dst.ToString(), cmd, data)
        {
        }

        public SOLLATRACommand(String src, String dst, String cmd) : this(src, dst, cmd, new string[0])
        {
        }

        public SOLLATRACommand(int src, int dst, String cmd) : this(src, dst, cmd, new String[0])
        {
        }

        public SOLLATRACommand(TokenizerSuccessArgs validatorSuccess)
        {
            Dictionary<String, String> components = validatorSuccess.Result.ToDictionary();
            Destination = components[SOLLATRATokenizerPhases.DestinationPhase.PhaseID];
            Source = components[SOLLATRATokenizerPhases.SourcePhase.PhaseID];
            Command = components[SOLLATRATokenizerPhases.CommandPhase.PhaseID];
            // With no checksum phase, Checksum stays null and IsChecksumValid is false.
            if (components.ContainsKey(SOLLATRATokenizerPhases.ChecksumPhase.PhaseID))
            {
                // The checksum phase keeps the leading '*'; the command holds the digits alone.
                Checksum = validatorSuccess.Result[SOLLATRATokenizerPhases.ChecksumPhase.PhaseID].TrimStart('*');
            }

            // Data keys are the prefix followed by an index, and the indices are parsed only to
            // count them; the loop then reads prefix0 through prefix(n-1), so a gap in the
            // numbering throws KeyNotFoundException.
            int[] dataFields = 
                components.Keys.Where(key => key.Contains(SOLLATRADataPhase.DataPhasePrefix)).Select(key => int.Parse(key.Remove(0, SOLLATRADataPhase.DataPhasePrefix.Length))).ToArray();

          
            if (dataFields.Length > 0)
            {
                _data = new String[dataFields.Length];
                for (int i = 0; i < dataFields.Length; i++)
                {
                    _data[i] = components[SOLLATRADataPhase.DataPhasePrefix + i.ToString()];
                }
            }
            else
            {
                _data = new string[0];
            }
        }

        public SOLLATRACommand(String sentence)
        {
            // The pattern with the CR LF end is tried first; the fallback accepts a sentence
            // without it.
            Match m = CommandRegex.Match(sentence); 
            if (!m.Success)
            {
                m = CommandRegexNoEnd.Match(sentence);
                if (!m.Success)
                {
                    throw new System.ArgumentException("Invalid Sentence");
                }

                
            }
            _src = m.Groups["Source"].Value;
            _dst = m.Groups["Destination"].Value;
            _xsum = m.Groups["Checksum"].Value;
            _cmd = m.Groups["Command"].Value;
            // With no data fields the Data group is unmatched and the command has no data.
            _data = m.Groups["Data"].Success ? m.Groups["Data"].Value.Split(new char[] {','}) : new string[0];

            // A sentence with no checksum gets the computed one, so IsChecksumValid is then true
            // for it.
            if (_xsum == "")
                _xsum = ComputedChecksum;
        }


        

        /// <summary>
        /// Compares field by field, including the stored checksum, so two commands with the same
        /// content but a stale checksum are unequal.
        /// </summary>
        public bool Equals(SOLLATRACommand other)
        {
            if (Source != other.Source) return false;
            if (Destination != other.Destination) return false;
            if (Command != other.Command) return false;
            if (Checksum != other.Checksum) return false; 
            if (_data.Length != other._data.Length) return false;
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] != other._data[i]) return false;
            }
            return true;
        }


        public object Clone()
        {
            // Copies by rendering CommandText and parsing it back, so the copy gets its own data
            // array and keeps the stored checksum unchanged.
            return new SOLLATRACommand(CommandText);
        }

        
    }
}
