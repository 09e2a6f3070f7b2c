/*
 * Keeps workstation settings as name-to-text pairs and converts them to int or bool when they are
 * read. A missing or unreadable value reads as "", 0 or false. UserSettings separately holds two
 * typed per-user values with defaults.
 */
using System.Collections.Generic;
using System.Globalization;

namespace JalvaTor.Framework.settings
{
    /// <summary>
    /// Named settings as text; a missing name reads as "", 0 or false.
    /// </summary>
    public class ArmSettings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public IDictionary<string, string> Values
        {
            get { return values; }
        }

        public string GetString(string name)
        {
            string value;
            // Values exposes the dictionary itself, so an entry can still be null even though
            // SetString never stores null. A null entry and a missing name both read as "".
            return values.TryGetValue(name, out value) && value != null ? value : string.Empty;
        }

        public void SetString(string name, string value)
        {
            values[name] = value ?? string.Empty;
        }

        public int GetInt(string name)
        {
            int value;
            // Parses with the invariant culture, allowing surrounding spaces and a sign, so " -5 "
            // gives -5. Inputs such as "4x", "" or the overflowing "99999999999" give 0.
            return int.TryParse(GetString(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public void SetInt(string name, int value)
        {
            SetString(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public bool GetBool(string name)
        {
            // Only the exact text "True" reads as true. "true" and "1" both read as false.
            return GetString(name) == bool.TrueString;
        }

        public void SetBool(string name, bool value)
        {
            SetString(name, value ? bool.TrueString : bool.FalseString);
        }
    }

    /// <summary>
    /// A user's own settings.
    /// </summary>
    public class UserSettings
    {
        public UserSettings()
        {
            ItemCountOnPage = 50;
            GridFontSize = 8f;
        }

        public int ItemCountOnPage { get; set; }
        public float GridFontSize { get; set; }
    }
}
