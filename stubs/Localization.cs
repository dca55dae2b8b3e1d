// Stand-in for Unity Localization: the selected locale, its change event, and string tables read from
// the game's data file <table>.json beside the program ({ "locale code": { "key": "text" } }).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Localization
{
    public class Locale
    {
        public LocaleIdentifier Identifier { get; private set; }

        public static Locale CreateLocale(string code) => new Locale { Identifier = new LocaleIdentifier { Code = code } };
    }

    public struct LocaleIdentifier
    {
        public string Code { get; set; }
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        private static Locale selectedLocale = Locale.CreateLocale("en");

        public static event Action<Locale> SelectedLocaleChanged;

        public static LocalizedStringDatabase StringDatabase { get; } = new();

        public static Locale SelectedLocale
        {
            get => selectedLocale;
            set
            {
                selectedLocale = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }
    }

    public class LocalizedStringDatabase
    {
        /// <summary>
        /// The selected locale's text for the key, or null where the table lacks it.
        /// </summary>
        public string GetLocalizedString(string table, string key)
        {
            var locales = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, table + ".json")));
            return locales.GetValueOrDefault(LocalizationSettings.SelectedLocale.Identifier.Code)?.GetValueOrDefault(key);
        }
    }
}
