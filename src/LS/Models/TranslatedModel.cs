using System;
using System.Collections.Generic;
using System.Web;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// A cached row with a name that has translations: the name in English (the column) and the
    /// names per language read from the translation table.
    /// </summary>
    [Serializable]
    public abstract class TranslatedModel : CachedModel
    {
        protected TranslatedModel()
        {
            NameTranslations = new Dictionary<Enums.Language, string>();
        }

        public string Name { get; set; }

        public Dictionary<Enums.Language, string> NameTranslations { get; set; }

        /// <summary>
        /// The name in the given language (the current user's when none is given); the English
        /// name when there is no translation.
        /// </summary>
        public string GetNameTranslation(int? language = null)
        {
            return GetNameTranslation(language.HasValue ? (Enums.Language)language.Value : CurrentLanguage());
        }

        public string GetNameTranslation(Enums.Language language)
        {
            string name;
            return NameTranslations != null && NameTranslations.TryGetValue(language, out name) && !string.IsNullOrEmpty(name) ? name : Name;
        }

        protected static Enums.Language CurrentLanguage()
        {
            return HttpContext.Current != null && HttpContext.Current.Session != null ? User.Current().Lang : Enums.Language.English;
        }

        protected TranslatedModel CloneTranslated()
        {
            var copy = (TranslatedModel)CloneModel();
            copy.NameTranslations = new Dictionary<Enums.Language, string>(NameTranslations);
            return copy;
        }
    }
}
