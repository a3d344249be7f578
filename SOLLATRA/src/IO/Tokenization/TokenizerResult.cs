using System.Collections.Generic;
using System.Linq;

namespace SOLLATRA.IO.Tokenization
{
    /// <summary>
    /// The completed phases of one sentence, in the order they completed.
    /// </summary>
    public class TokenizerResult
    {
        private readonly List<KeyValuePair<string, string>> _phases = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Content of the completed phase with this id; null when no such phase completed.
        /// </summary>
        public string this[string id]
        {
            get { return _phases.Where(p => p.Key == id).Select(p => p.Value).FirstOrDefault(); }
        }

        public void Add(string id, string content)
        {
            _phases.Add(new KeyValuePair<string, string>(id, content));
        }

        public Dictionary<string, string> ToDictionary()
        {
            var dict = new Dictionary<string, string>();
            foreach (var p in _phases)
                dict[p.Key] = p.Value;
            return dict;
        }
    }
}
