/*
 * Builds the ordered phase sequence a tokenizer walks for a SOLLATRA frame: start, destination,
 * source, command, a caller-chosen number of indexed data phases, checksum, end. The six fixed
 * phases are shared static instances, while data phases are created fresh on every call.
 */
using SOLLATRA.IO.Tokenization;
using System.Collections.Generic;
using SOLLATRA.IO.Formats;

namespace SOLLATRA.IO.Formats.DollarSign
{
    public static class SOLLATRATokenizerPhases
    {
        public static readonly TokenizerPhase StartPhase = new SOLLATRAStartPhase();
        public static readonly TokenizerPhase DestinationPhase = new SOLLATRADestinationPhase();
        public static readonly TokenizerPhase SourcePhase = new SOLLATRASourcePhase();
        public static readonly TokenizerPhase CommandPhase = new SOLLATRACommandPhase();
        public static readonly TokenizerPhase ChecksumPhase = new SOLLATRAChecksumPhase();
        public static readonly TokenizerPhase EndPhase = new SOLLATRAEndPhase();

        public static List<TokenizerPhase> GetDataPhases(int dataPhaseCount)
        {
            var phases = new List<TokenizerPhase>();
            for (int i = 0; i < dataPhaseCount; i++)
            {
                phases.Add(new SOLLATRADataPhase(i));
            }
            return phases;
        }

        public static TokenizerPhase GetDataPhase(int dataIdx)
        {
            return new SOLLATRADataPhase(dataIdx);
        }

        /// <summary>
        /// With dataPhaseCount 2 the list holds 8 phases, with data phases indexed 0 and 1; a count
        /// of zero or below adds none, leaving only the six fixed phases.
        /// </summary>
        public static List<TokenizerPhase> GetTokenizerPhaseList(int dataPhaseCount)
        {
            var phases = new List<TokenizerPhase>();
            phases.Add(StartPhase);
            phases.Add(DestinationPhase);
            phases.Add(SourcePhase);
            phases.Add(CommandPhase);
            phases.AddRange(GetDataPhases(dataPhaseCount));
            phases.Add(ChecksumPhase);
            phases.Add(EndPhase);
            return phases;
        }
    }
}
