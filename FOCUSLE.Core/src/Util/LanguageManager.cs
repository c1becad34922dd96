/*
 * Maps display languages to culture names and loads each culture's string table from
 * Languages/<culture>.json on first use, caching it by culture. DispLanguageEnum values,
 * LanguageId names and culture names share one order, so index 1 means JAPANESE, 日本語 and ja-JP
 * together. Views read their text through the shared Instance and GetString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace FOCUSLE.Util
{
    public enum DispLanguageEnum
    {
        ENGLISH = 0,
        JAPANESE
    }

    /// <summary>
    /// 言語の表示文字列。DispLanguageEnumの順で、CalibrationLEの言語引数にもなる
    /// </summary>
    public static class LanguageId
    {
        public static string[] GetLanguages()
        {
            return new[] { "English", "日本語" };
        }
    }

    /// <summary>
    /// Languages/[カルチャ名].json から画面の文字列を読む
    /// </summary>
    public class LanguageManager
    {
        private static readonly string[] _cultureNames = { "en-US", "ja-JP" };

        public static LanguageManager Instance { get; } = new LanguageManager();

        private readonly Dictionary<string, Dictionary<string, string>> _texts = new Dictionary<string, Dictionary<string, string>>();

        public DispLanguageEnum CurrentLanguage { get; set; } = DispLanguageEnum.ENGLISH;

        public string CurrentCultureName
        {
            get { return _cultureNames[(int)CurrentLanguage]; }
        }

        public void LoadLanguage(string cultureName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", cultureName + ".json");
            _texts[cultureName] = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
            // Loading a culture also makes it current, so calling LoadLanguage switches the
            // language that GetString uses.
            CurrentLanguage = (DispLanguageEnum)Array.IndexOf(_cultureNames, cultureName);
        }

        /// <summary>
        /// 現在の言語の文字列。キーが無ければキーをそのまま返す
        /// </summary>
        public string GetString(string key)
        {
            if (!_texts.ContainsKey(CurrentCultureName))
            {
                // Tables load lazily: after CurrentLanguage changes, the next GetString loads that
                // culture once, and later calls use the cache.
                LoadLanguage(CurrentCultureName);
            }
            string text;
            // A missing key comes back unchanged, so an absent BUTTON_OK appears on screen as
            // BUTTON_OK.
            return _texts[CurrentCultureName].TryGetValue(key, out text) ? text : key;
        }

        public List<string> GetStrings(List<string> keys)
        {
            return keys.Select(GetString).ToList();
        }

        public string[] GetLanguageDispStrings()
        {
            return LanguageId.GetLanguages();
        }

        public static DispLanguageEnum GetEnumFromDispStr(string dispStr)
        {
            int index = Array.IndexOf(LanguageId.GetLanguages(), dispStr);
            // 日本語 gives index 1 and therefore JAPANESE; an unknown string falls back to ENGLISH.
            return index < 0 ? DispLanguageEnum.ENGLISH : (DispLanguageEnum)index;
        }
    }
}
