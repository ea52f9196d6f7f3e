// Stand-in for ExitGames.Client.Photon.Hashtable, Photon's property table: a dictionary whose indexer gives null for a
// missing key, with ToStringFull listing every entry and its type.
using System.Collections.Generic;
using System.Text;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable() { }
        public Hashtable(IDictionary<object, object> copy) : base(copy) { }

        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set { base[key] = value; }
        }

        /// <summary>Every entry as (type)key=(type)value, for logs.</summary>
        public string ToStringFull()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<object, object> e in this)
            {
                if (sb.Length > 1) sb.Append(", ");
                sb.Append(Typed(e.Key)).Append('=').Append(Typed(e.Value));
            }
            return sb.Append('}').ToString();
        }

        static string Typed(object o)
        {
            return o == null ? "null" : "(" + o.GetType().Name + ")" + o;
        }

        /// <summary>Puts each entry into this table; a null value removes its key, as Photon's property updates do.</summary>
        internal void Merge(Hashtable changes)
        {
            if (changes == null) return;
            foreach (KeyValuePair<object, object> e in new List<KeyValuePair<object, object>>(changes))
            {
                if (e.Value == null) Remove(e.Key);
                else base[e.Key] = e.Value;
            }
        }
    }
}
