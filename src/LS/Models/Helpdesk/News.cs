using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A news item shown on the helpdesk start page (htblnews). Type 5 items are shown without
    /// a type icon.
    /// </summary>
    [Serializable]
    public class News : CachedModel
    {
        public News()
        {
            TextTranslations = new Dictionary<Enums.Language, string>();
        }

        public int NewsID { get; set; }
        public int Type { get; set; }
        public bool Enabled { get; set; }
        public string Text { get; set; }
        public Dictionary<Enums.Language, string> TextTranslations { get; set; }

        public string GetTextTranslation(Enums.Language language)
        {
            string text;
            return TextTranslations != null && TextTranslations.TryGetValue(language, out text) && !string.IsNullOrEmpty(text) ? text : Text;
        }

        public News Clone()
        {
            var copy = (News)CloneModel();
            copy.TextTranslations = new Dictionary<Enums.Language, string>(TextTranslations);
            return copy;
        }
    }
}
