/*
 * Parses a string of key=value parts into an ordered list, lets callers read or replace a value by
 * key, and writes the list back out joined by the separator and a space.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// A list of key=value pairs in one string, e.g. "fSize1=10, fSize2=10".
    /// </summary>
    public class MultiString
    {
        private readonly string separator;
        private readonly List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

        public MultiString(string source, string separator)
        {
            this.separator = separator;
            foreach (string part in (source ?? "").Split(new[] { separator }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                // Parts without '=' or with '=' first are dropped; only the first '=' splits, so
                // "a=b=c" gives key "a" and value "b=c".
                if (eq > 0)
                {
                    pairs.Add(new KeyValuePair<string, string>(part.Substring(0, eq).Trim(), part.Substring(eq + 1).Trim()));
                }
            }
        }

        /// <summary>The value of the key, or null.</summary>
        public string GetStringValueByKey(string key)
        {
            // With duplicate keys the first one wins.
            return pairs.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();
        }

        /// <summary>Sets the key's value and returns the whole string.</summary>
        public string SetStringValueByKey(string key, string value)
        {
            int index = pairs.FindIndex(p => p.Key == key);
            KeyValuePair<string, string> pair = new KeyValuePair<string, string>(key, value);
            if (index < 0)
            {
                pairs.Add(pair);
            }
            else
            {
                // A replaced pair keeps its place in the list.
                pairs[index] = pair;
            }
            return ToString();
        }

        public override string ToString()
        {
            // Spaces are trimmed when parsing and one is added back, so "a=1,b=2" with separator
            // "," becomes "a=1, b=2".
            return string.Join(separator + " ", pairs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
