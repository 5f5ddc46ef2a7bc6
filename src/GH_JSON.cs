using System.Collections;
using System.Collections.Generic;

namespace GH_JSON
{
    /// <summary>
    /// A flat JSON object for analytics reports, filled with Add or a collection initializer
    /// (<c>new JSONObject { { "coin_type", "钻石" }, { "coin_num", 20 } }</c>). Members keep their
    /// insertion order; adding an existing key replaces its value. ToString gives the compact JSON.
    /// </summary>
    public class JSONObject : IEnumerable<KeyValuePair<string, object>>
    {
        private Dictionary<string, object> _fields = new Dictionary<string, object>();

        public void Add(string key, object value)
        {
            _fields[key] = value;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return JsonUtilityPlus.ToString(new JsonValue(_fields));
        }
    }
}
