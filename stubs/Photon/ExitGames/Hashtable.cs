// Stand-in for ExitGames.Client.Photon.Hashtable (Photon's property table), written for this project.
using System.Collections;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>A dictionary of objects whose indexer answers null for a missing key and whose enumerator yields DictionaryEntry.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable() { }

        public new object this[object key]
        {
            get
            {
                object value;
                return key != null && TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }

        public new DictionaryEntryEnumerator GetEnumerator() { return new DictionaryEntryEnumerator(this); }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<object, object> pair in (Dictionary<object, object>)this)
                parts.Add("(" + (pair.Key == null ? "null" : pair.Key.GetType().Name) + ")" + pair.Key + "=" + (pair.Value == null ? "null" : "(" + pair.Value.GetType().Name + ")" + pair.Value));
            return "{" + string.Join(", ", parts) + "}";
        }
    }

    /// <summary>Walks a Hashtable as DictionaryEntry items (what `foreach (DictionaryEntry e in table)` needs).</summary>
    public class DictionaryEntryEnumerator : IEnumerator<DictionaryEntry>
    {
        readonly Dictionary<object, object> _table;
        Dictionary<object, object>.Enumerator _enumerator;

        internal DictionaryEntryEnumerator(Dictionary<object, object> table)
        {
            _table = table;
            _enumerator = table.GetEnumerator();
        }

        public DictionaryEntry Current { get { return new DictionaryEntry(_enumerator.Current.Key, _enumerator.Current.Value); } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return _enumerator.MoveNext(); }
        public void Reset() { _enumerator = _table.GetEnumerator(); }
        public void Dispose() { _enumerator.Dispose(); }
    }
}
