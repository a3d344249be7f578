using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace SOLLATRA.IO.Tokenization
{
    /// <summary>
    /// Runs received text through a list of phases on its own thread and raises Success for each
    /// whole sentence and Failure for each refused one. Events are raised on that thread.
    /// </summary>
    public class ThreadedTokenizer : IDisposable
    {
        private readonly List<TokenizerPhase> _phases;
        private readonly BlockingCollection<string> _queue = new BlockingCollection<string>();
        private readonly Thread _worker;

        private int _phaseIdx;
        private StringBuilder _content = new StringBuilder();
        private TokenizerResult _result = new TokenizerResult();

        public event TokenizerSuccess Success;
        public event TokenizerFailure Failure;

        public ThreadedTokenizer(IEnumerable<TokenizerPhase> phases)
        {
            _phases = phases.ToList();
            _worker = new Thread(Work) { IsBackground = true, Name = "ThreadedTokenizer" };
            _worker.Start();
        }

        /// <summary>
        /// Queues received text; it is tokenized in arrival order.
        /// </summary>
        public void Enqueue(string text)
        {
            if (!_queue.IsAddingCompleted)
                _queue.Add(text);
        }

        private void Work()
        {
            foreach (string text in _queue.GetConsumingEnumerable())
            {
                foreach (char c in text)
                    Process(c);
            }
        }

        private void StartOver()
        {
            _phaseIdx = 0;
            _content.Clear();
            _result = new TokenizerResult();
        }

        private void Process(char c)
        {
            bool rewind;
            do
            {
                TokenizerPhase phase = _phases[_phaseIdx];
                TokenizerValidationResult r = phase.Validate(c, _content.ToString(), _result);

                if (r.CharacterAction == TokenizerCharacterAction.Add)
                    _content.Append(c);
                rewind = r.CharacterAction == TokenizerCharacterAction.RewindOne;

                switch (r.PhaseAction)
                {
                    case TokenizerPhaseAction.Complete:
                        _result.Add(phase.PhaseID, _content.ToString());
                        _phaseIdx++;
                        break;
                    case TokenizerPhaseAction.JumpAndComplete:
                        _result.Add(phase.PhaseID, _content.ToString());
                        _phaseIdx = IndexOf(((TokenizerPhaseEx)phase).JumpDestination);
                        break;
                    case TokenizerPhaseAction.JumpAndSkip:
                        _phaseIdx = IndexOf(((TokenizerPhaseEx)phase).JumpDestination);
                        break;
                }
                if (r.PhaseAction != TokenizerPhaseAction.Continue)
                    _content.Clear();

                switch (r.SentenceAction)
                {
                    case TokenizerSentenceAction.Complete:
                        Success?.Invoke(this, new TokenizerSuccessArgs(_result));
                        StartOver();
                        break;
                    case TokenizerSentenceAction.Fail:
                        Failure?.Invoke(this, new TokenizerFailureArgs(_result, phase.PhaseID, c));
                        StartOver();
                        break;
                    case TokenizerSentenceAction.Reset:
                        StartOver();
                        break;
                    default:
                        // A sentence that runs past its last phase starts over.
                        if (_phaseIdx >= _phases.Count)
                            StartOver();
                        break;
                }
            } while (rewind);
        }

        private int IndexOf(string phaseId)
        {
            return _phases.FindIndex(p => p.PhaseID == phaseId);
        }

        /// <summary>
        /// Ends the worker once the queued text is tokenized. Called from a Success or Failure
        /// handler, which runs on the worker, it returns at once: the worker cannot wait for itself,
        /// and it still needs the queue to finish its loop after the handler returns.
        /// </summary>
        public void Dispose()
        {
            _queue.CompleteAdding();
            if (Thread.CurrentThread != _worker)
            {
                _worker.Join();
                _queue.Dispose();
            }
        }
    }
}
