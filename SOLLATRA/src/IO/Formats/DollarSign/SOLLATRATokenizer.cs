/*
 * Builds a threaded tokenizer from the SOLLATRATokenizerPhases phase list and exposes its Success
 * event as an observable.
 */
using SOLLATRA.IO.Tokenization;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace SOLLATRA.IO.Formats.DollarSign
{
	public class SOLLATRATokenizer : ThreadedTokenizer
	{
		public IObservable<System.Reactive.EventPattern<TokenizerSuccessArgs>> CommandObservable;
		public SOLLATRATokenizer() : base(SOLLATRATokenizerPhases.GetTokenizerPhaseList(4).AsEnumerable())
		{
			// Each subscription attaches a Success handler, which is removed when the subscription
			// is disposed.
			CommandObservable = Observable.FromEventPattern<TokenizerSuccess, TokenizerSuccessArgs>(
				h => Success += h,
				h => Success -= h
			);
		}
	}
}
