/*
 * Loads commentary lines grouped by key and serves random ones formatted with arguments. GetText
 * may repeat lines, while GetTextAndRemove withdraws each line it returns until the next Setup.
 * Setup must run before either lookup, and End discards the loaded texts.
 */
using SQLite;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Database
{
    public class MatchText
    {
        public MatchText() { }

        public string Key { get; set; }

        public string Value { get; set; }
    }

    public class MatchTextProvider : GenericSingleton<MatchTextProvider>
    {
        Dictionary<string, List<string>> texts;

        public MatchTextProvider() { }

        public void Setup(DatabaseConnection database)
        {
            texts = new Dictionary<string, List<string>>();
            var textQuery = database.Connection.Table<MatchText>();
            foreach (var item in textQuery)
            {
                var key = item.Key;
                var value = item.Value;
                // Rows with the same key accumulate into one list of alternatives.
                if (!texts.ContainsKey(key))
                {
                    texts.Add(item.Key, new List<string>());
                }
                texts[key].Add(value);
            }
        }
        public void End()
        {
            texts = null;
        }
        public string GetText(string key, params string[] args)
        {
            if (texts.ContainsKey(key))
            {
                List<string> options = texts[key];
                var randomText = options.Random();
                Debug.Log($"{key}: {randomText}");
                // The chosen text is a format string, so placeholders such as {0} take the args in
                // order.
                return string.Format(randomText, args);
            }

            // An unknown key yields an empty string, whereas GetTextAndRemove returns the key
            // itself.
            return string.Empty;
        }
        public string GetTextAndRemove(string key, params string[] args)
        {
            if (texts.ContainsKey(key))
            {
                List<string> options = texts[key];
                if (options.Count > 0)
                {
                    var randomText = options.Random();
                    // If the same text is listed twice, only one copy is removed.
                    options.Remove(randomText);
                    return string.Format(randomText, args);
                }
            }

            return key;
        }
    }
}
