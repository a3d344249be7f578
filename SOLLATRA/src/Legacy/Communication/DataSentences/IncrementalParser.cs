using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace SOLLATRA.Legacy.Communication.DataSentences
{
	public class IncrementalParserSuccessEventArgs : EventArgs
	{
		public List<String> Data { get; private set; }

		public IncrementalParserSuccessEventArgs(List<string> data)
		{
			this.Data = data;
		}
	}

	public class IncrementalParserFailureEventArgs
	{
		public String FailedSentence { get; private set; }

		public IncrementalParserFailureEventArgs(string failed)
		{
			this.FailedSentence = failed;
		}
	}

	[Obsolete("Use SOLLATRA.Core.PhasedValidator")]
	public class StaticParser : BaseParser
	{
		public override IList<string> Parse(string Sentence)
		{
			// The length limits are checked first so the substring checks below see enough
			// characters once MinLength covers prefix plus suffix.
			if (Sentence.Length < MinLength)
				throw new ArgumentException("Sentence too short.");

			if (Sentence.Length > MaxLength)
				throw new ArgumentException("Sentence too long.");

			if (!this._checkPrefix(Sentence))
				throw new ArgumentException("Sentence has incorrect prefix.");

			if (!this._checkSuffix(Sentence))
				throw new ArgumentException("Sentence has incorrect suffix.");

			var inter = _trim(Sentence);
			// Split keeps empty entries, so "A,,B" gives three fields and the middle one counts
			// against MinFieldLength.
			var ret = inter.Split(_delim).ToList();

			if (ret.Count < MinFieldCount)
				throw new ArgumentException("Sentence has too few fields.");

			if (ret.Count > MaxFieldCount)
				throw new ArgumentException("Sentence has too many fields.");

			foreach(var field in ret)
			{
				if (field.Length < this.MinFieldLength)
					throw new ArgumentException("Field is too short");

				if (field.Length > this.MaxFieldLength)
					throw new ArgumentException("Field is too long");
			}

			return ret;
		}

		/// <summary>
		/// Only ArgumentException becomes false; a sentence shorter than prefix or suffix throws
		/// ArgumentOutOfRangeException, which derives from it and so also returns false.
		/// </summary>
		public override bool TryParse(string Sentence, out IList<string> Data)
		{
			try
			{
				Data = Parse(Sentence);
				return true;
			}
			catch (ArgumentException)
			{
				Data = null;
				return false;
			}
		}
	}

	[Obsolete("Use SOLLATRA.Core.PhasedValidator")]
	public class IncrementalParser : StaticParser
	{
		public event IncrementalParserSuccessHandler Success;
		public event IncrementalParserFailureHandler Failure;

		protected virtual void _onSuccess(List<string> Data)
		{
			if (Success != null)
				Success(this, new IncrementalParserSuccessEventArgs(Data));
		}

		protected virtual void _onFailure(string Failed)
		{
			if (Failure != null)
				Failure(this, new IncrementalParserFailureEventArgs(Failed));

		}

		/// <summary>
		/// Pending chunks, the one being parsed included; only the caller whose enqueue made the
		/// count 1 drains the queue, so others just append.
		/// </summary>
		protected Queue<string> _parts;
		protected StringBuilder _output;

		public bool FailOnSuffixCorruption { get; set; }
		public bool FailOnPrefixStart { get; set; }

		private enum State { Prefix, Data, Suffix, Error };
		private State _curState;
		protected int _curPos;
		protected int _prefixPos;
		protected int _fieldPos;
		protected int _curField;
		protected int _suffixPos;

		protected char cur, last;

		/// <summary>
		/// _curPos starts at -1 and counts from 0, so it is one less than the characters consumed.
		/// </summary>
		protected bool SentenceTooShort { get { return _curPos < MinLength; } }
		protected bool SentenceTooLong { get { return _curPos > MaxLength; } }

		protected bool FieldTooShort { get { return _fieldPos < MinFieldLength; } }
		protected bool FieldTooLong { get { return _fieldPos > MaxFieldLength; } }

		/// <summary>
		/// _curField is zero-based, so one is added to compare against counts.
		/// </summary>
		protected bool UnderFields { get { return _curField + 1 < MinFieldCount; } }
		protected bool OverFields { get { return _curField + 1 > MaxFieldCount; } }

		protected bool IsCurValid
		{
			get
			{
				switch(_curState)
				{
					case State.Prefix:
						return (this._prefix[_prefixPos]) == cur;
					case State.Suffix:
						return (this._suffix[_suffixPos]) == cur;
					case State.Data:
						if (FailOnPrefixStart) return !(_prefix[0] == cur);
						return true;
					case State.Error:
					default:
						return false;
				}
			}
		}

		public IncrementalParser()
		{
			_parts = new Queue<string>();
			_output = new StringBuilder();
			_reset();
		}

		public void AddPart(string Part)
		{
			bool flush;

			lock (_parts)
			{
				_parts.Enqueue(Part);
				flush = _parts.Count == 1;
			}

			if (flush)
			{
				try
				{
					ParseParts();
				}
				catch
				{
					// A Success or Failure subscriber threw: the parser starts over, so the parts
					// added after it are parsed.
					Flush();
					throw;
				}
			}
		}

		public void ParseParts()
		{
			string part;
			lock (_parts) part = _parts.Count > 0 ? _parts.Peek() : null;

			while (part != null)
			{
				StringReader sr = new StringReader(part);
				int cur_int;

				while (!((cur_int = sr.Read()) == -1))
				{
					last = cur;
					cur = (char)cur_int;
					_curPos++;

					switch (_curState)
					{
						case State.Prefix:

							if (!IsCurValid)
							{
								goto case State.Error;
							}

							_prefixPos++;
							_output.Append(cur);

							if (this._prefixPos == _prefix.Length)
							{
								_curState = State.Data;
								_curField++;
							}

							break;

						case State.Data:

							_fieldPos++;

							if (!IsCurValid)
							{
								// A prefix start inside data restarts parsing at that character
								// instead of discarding it.
								_curState = State.Error;
								goto case State.Error;
							}

							_output.Append(cur);

							if (FieldTooLong)
							{
								_curState = State.Error;
								goto case State.Error;
							}

							if (cur == _delim)
							{
								if (FieldTooShort)
								{
									_curState = State.Error;
									goto case State.Error;
								}

								_fieldPos = -1;
								_curField++;
							}

							// The suffix's first character begins suffix matching; it stays
							// counted in the last field until the whole suffix matches. A
							// one-character suffix completes the sentence here.
							if (cur == _suffix[0])
							{
								_suffixPos++;
								_curState = State.Suffix;
								if (_suffixPos == _suffix.Length)
									_complete();
							}

							break;

						case State.Suffix:

							_fieldPos++;

							if (!IsCurValid)
							{
								if (this.FailOnSuffixCorruption)
								{
									_curState = State.Error;
									goto case State.Error;
								}

								// A failed suffix match drops back to data: the characters taken
								// as suffix stay counted in the field, and the character that
								// broke the match is taken as data, which counts it again.
								_fieldPos--;
								_suffixPos = 0;
								_curState = State.Data;
								goto case State.Data;
							}
							else
							{
								_suffixPos++;
								_output.Append(cur);

								if (_suffixPos == _suffix.Length)
									_complete();
								else break;
							}

							break;

						case State.Error:

							_onFailure(_output.ToString());

							// Skips ahead to the next prefix start character within the current
							// chunk only; later chunks restart in prefix state.
							while (cur != _prefix[0] && sr.Peek() != -1)
								cur = (char)sr.Read();

							bool restart = cur == _prefix[0];
							_reset();

							if (restart)
							{
								cur = _prefix[0];
								// The prefix character that caused the error, or that the skip
								// stopped at, is replayed as the first character of a new sentence.
								goto case State.Prefix;
							}

							break;
					}
				}

				// The chunk leaves the queue only now, under the lock that AddPart takes; Flush
				// may have emptied the queue meanwhile.
				lock (_parts)
				{
					if (_parts.Count > 0)
						_parts.Dequeue();
					part = _parts.Count > 0 ? _parts.Peek() : null;
				}
			}
		}

		/// <summary>
		/// The assembled sentence is validated again; one that breaks the length or field limits
		/// is reported through Failure.
		/// </summary>
		private void _complete()
		{
			IList<string> data;
			if (TryParse(_output.ToString(), out data))
				_onSuccess(data.ToList());
			else
				_onFailure(_output.ToString());
			_reset();
		}

		protected void _reset()
		{
			_output.Clear();

			_prefixPos = 0;
			_suffixPos = 0;

			cur = '\0';
			last = '\0';

			// Counters start at -1 because they are incremented before use.
			_fieldPos = -1;
			_curPos = -1;
			_curField = -1;

			_curState = State.Prefix;
		}

		/// <summary>
		/// Discards queued chunks and any partly built sentence.
		/// </summary>
		public void Flush()
		{
			lock (_parts)
				while (_parts.Count != 0)
					_parts.Dequeue();

			this._reset();
		}
	}
}
