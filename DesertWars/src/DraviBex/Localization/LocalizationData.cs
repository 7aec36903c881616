using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DraviBex.Localization
{
    /// <summary>
    /// The texts of the current language, by key, read from the Localization data file; a key
    /// without a text stands for itself.
    /// </summary>
    public class LocalizationData
    {
        private Dictionary<string, Dictionary<string, string>> _languages;

        public string Language { get; private set; } = "en";

        public event Action OnChangeLocale;

        public string Get(string key)
        {
            if (_languages == null)
                _languages = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(
                    Resources.Load<TextAsset>("Localization").text);
            return key != null && _languages[Language].TryGetValue(key, out var text) ? text : key;
        }

        /// <summary>The text of the key filled with the values (a builder gives the text it holds).</summary>
        public string Format(string key, params object[] values)
        {
            return string.Format(Get(key), values);
        }
    }
}
