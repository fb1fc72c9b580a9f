using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

namespace LS
{
    /// <summary>
    /// Translates the console's English texts into the user's language (User.Lang; 1 is
    /// English, the language the texts are written in) and encodes the result for where it is
    /// written.
    /// </summary>
    public static class Tr
    {
        public const int DefaultLanguage = 1;

        /// <summary>
        /// How a translated text is encoded. Several names stand for the same encoding.
        /// </summary>
        public enum TranslationEncoding
        {
            Default = 0,
            Html = 1,
            HtmlEncode = 2,
            HTML,
            html,
            @__htutility,
            Single,
            EncodeUTF8,
            Hexadecimal,
            AttributeEncoded,
            HtmlAttributeEncode,
            JavaScript,
            Javascript,
            Js,
            @__js,
            JavaScriptEncode,
            JavaScriptStringLiteral,
            ToJavaScript,
            ScriptString,
            Apos,
            JSON,
            Raw,
            None,
            DoNotEncode,
            AsIs,
            TEXT,
            text,
            NoAdmin
        }

        private static readonly ConcurrentDictionary<int, IDictionary<string, string>> _translations = new ConcurrentDictionary<int, IDictionary<string, string>>();

        /// <summary>
        /// Sets the translations of one language: English text to translated text.
        /// </summary>
        public static void SetTranslations(int language, IDictionary<string, string> translations)
        {
            _translations[language] = new Dictionary<string, string>(translations, StringComparer.Ordinal);
        }

        /// <summary>
        /// The translations of one language: English text to translated text (a copy; empty
        /// when the language has none).
        /// </summary>
        public static IDictionary<string, string> GetTranslations(int language)
        {
            IDictionary<string, string> translations;
            return _translations.TryGetValue(language, out translations) ? new Dictionary<string, string>(translations, StringComparer.Ordinal) : new Dictionary<string, string>(StringComparer.Ordinal);
        }

        public static string Do(string text, TranslationEncoding encoding = TranslationEncoding.Default, params object[] args)
        {
            string translated = Translate(text ?? "");
            if (args != null && args.Length > 0)
            {
                translated = string.Format(CultureInfo.CurrentCulture, translated, args);
            }
            return Encode(translated, encoding);
        }

        private static string Translate(string text)
        {
            int language = DefaultLanguage;
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                language = (int)User.Current().Lang;
            }
            IDictionary<string, string> translations;
            string translated;
            if (language != DefaultLanguage && _translations.TryGetValue(language, out translations) && translations.TryGetValue(text, out translated) && !string.IsNullOrEmpty(translated))
            {
                return translated;
            }
            return text;
        }

        private static string Encode(string text, TranslationEncoding encoding)
        {
            switch (encoding)
            {
                case TranslationEncoding.JavaScript:
                case TranslationEncoding.Javascript:
                case TranslationEncoding.Js:
                case TranslationEncoding.@__js:
                case TranslationEncoding.JavaScriptEncode:
                case TranslationEncoding.JavaScriptStringLiteral:
                case TranslationEncoding.ToJavaScript:
                case TranslationEncoding.ScriptString:
                    return HttpUtility.JavaScriptStringEncode(text);
                case TranslationEncoding.AttributeEncoded:
                case TranslationEncoding.HtmlAttributeEncode:
                    return HttpUtility.HtmlAttributeEncode(text);
                case TranslationEncoding.Apos:
                    return text.Replace("\\", "\\\\").Replace("'", "\\'");
                case TranslationEncoding.Hexadecimal:
                    var hex = new StringBuilder(text.Length * 6);
                    foreach (char c in text)
                    {
                        hex.Append("&#x").Append(((int)c).ToString("X", CultureInfo.InvariantCulture)).Append(';');
                    }
                    return hex.ToString();
                case TranslationEncoding.JSON:
                case TranslationEncoding.Raw:
                case TranslationEncoding.None:
                case TranslationEncoding.DoNotEncode:
                case TranslationEncoding.AsIs:
                case TranslationEncoding.TEXT:
                case TranslationEncoding.text:
                case TranslationEncoding.NoAdmin:
                    return text;
                default:
                    return HttpUtility.HtmlEncode(text);
            }
        }
    }
}
