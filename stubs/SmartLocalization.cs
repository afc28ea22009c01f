// Stand-in for SmartLocalization, a localization library for Unity that no package registry serves:
// it reads the language files that ship with the game (Languages/CODE.json beside the program, a
// JSON object of key and text) and answers the texts of the chosen language.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ?? (instance = new LanguageManager());

        static string FileOf(string code) => Path.Combine(System.AppContext.BaseDirectory, "Languages", code + ".json");

        /// <summary>The system's UI culture (as zh-CN, else its language as tr) when a file has it, else "en".</summary>
        public string GetSupportedSystemLanguageCode()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            foreach (string code in new[] { culture.Name, culture.TwoLetterISOLanguageName })
                if (code != "" && IsCultureSupported(code)) return code;
            return "en";
        }

        public bool IsCultureSupported(string code) => File.Exists(FileOf(code));

        public void ChangeLanguage(string code) =>
            texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileOf(code)));

        public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
    }
}
