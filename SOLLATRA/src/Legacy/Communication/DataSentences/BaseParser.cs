/*
 * Holds the shared settings of sentence parsers: a prefix and suffix that frame each sentence, a
 * field delimiter, and min/max ranges for sentence length, field count and field length.
 * Subclasses implement Parse and TryParse, using the protected helpers to check the frame and
 * strip it before splitting on the delimiter. Each range stays 0 to 0 until it is set. Its setter
 * checks both bounds before storing either, so a rejected call keeps the old range.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
	[Obsolete("Use SOLLATRA.Core.PhasedValidator")]
	public abstract class BaseParser
	{
		protected string _prefix;
		public string Prefix
		{
			get { return _prefix; }
			set
			{
				// Prefix and Suffix have no default, so both must be set before calling the
				// helpers, which read their Length.
				if (value == null)
					throw new NullReferenceException("Prefix cannot be null");

				if (value == "")
					throw new ArgumentException("Prefix cannot be empty");

				_prefix = value;
			}
		}

		protected string _suffix;
		public string Suffix
		{
			get { return _suffix; }
			set
			{
				if (value == null)
					throw new NullReferenceException("Suffix cannot be null");

				if (value == "")
					throw new ArgumentException("Suffix cannot be empty");

				_suffix = value;
			}
		}

		protected char _delim;
		public char Delimiter
		{
			get { return _delim; }
			set { _delim = value; }
		}

		public abstract IList<string> Parse(string Sentence);
		public abstract bool TryParse(string Sentence, out IList<string> Data);

		public int MaxLength { get; private set; }
		public int MinLength { get; private set; }
		/// <summary>
		/// SetLengthRange(2, 10) stores 2 and 10; SetLengthRange(10, 2) throws and changes nothing.
		/// </summary>
		public void SetLengthRange(int Min, int Max)
		{
			if (Max < Min)
				throw new ArgumentException("Max cannot be greater than Min.");

			if (Min < 0)
				throw new ArgumentException("Min cannot be less than 0");

			if (Max < 0)
				throw new ArgumentException("Max cannot be less than 0");

			MaxLength = Max;
			MinLength = Min;
		}

		public int MaxFieldCount { get; private set; }
		public int MinFieldCount { get; private set; }
		public void SetFieldCountRange(int Min, int Max)
		{
			if (Max < Min)
				throw new ArgumentException("Max cannot be greater than Min.");

			if (Min < 0)
				throw new ArgumentException("Min cannot be less than 0");

			if (Max < 0)
				throw new ArgumentException("Max cannot be less than 0");

			MaxFieldCount = Max;
			MinFieldCount = Min;
		}

		public int MaxFieldLength { get; private set; }
		public int MinFieldLength { get; private set; }
		public void SetFieldLengthRange(int Min, int Max)
		{
			if (Max < Min)
				throw new ArgumentException("Max cannot be greater than Min.");

			if (Min < 0)
				throw new ArgumentException("Min cannot be less than 0");

			if (Max < 0)
				throw new ArgumentException("Max cannot be less than 0");

			MaxFieldLength = Max;
			MinFieldLength = Min;
		}

		protected bool _checkPrefix(string Sentence)
		{
			// Substring throws ArgumentOutOfRangeException when the sentence is shorter than the
			// prefix.
			return Sentence.Substring(0, _prefix.Length) == _prefix;
		}

		protected bool _checkSuffix(string Sentence)
		{
			return (Sentence.Substring(Sentence.Length - _suffix.Length, _suffix.Length) == _suffix);
		}

		protected string _trim(string Sentence)
		{
			// With prefix "$" and suffix "*", "$A,B*" becomes "A,B*" and then "A,B".
			Sentence = Sentence.Remove(0, _prefix.Length);
			return Sentence.Remove(Sentence.Length - _suffix.Length, _suffix.Length);
		}
	}
}
