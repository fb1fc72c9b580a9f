using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A knowledge base article (htblknowledgebase) with its translations
    /// (htblknowledgebaseLang). CreatedBy and AlteredBy are helpdesk user ids.
    /// </summary>
    [Serializable]
    public class KBArticle : TranslatedModel
    {
        public KBArticle()
        {
            MessageTranslations = new Dictionary<Enums.Language, string>();
        }

        public int KBArticleID { get; set; }
        public string Message { get; set; }
        public Dictionary<Enums.Language, string> MessageTranslations { get; set; }
        public KBCategory Category { get; set; }
        public int CreatedBy { get; set; }
        public int AlteredBy { get; set; }
        public DateTime Added { get; set; }
        public DateTime Altered { get; set; }
        public int Position { get; set; }

        public string GetMessageTranslation(int? language = null)
        {
            return GetMessageTranslation(language.HasValue ? (Enums.Language)language.Value : CurrentLanguage());
        }

        public string GetMessageTranslation(Enums.Language language)
        {
            string message;
            return MessageTranslations != null && MessageTranslations.TryGetValue(language, out message) && !string.IsNullOrEmpty(message) ? message : Message;
        }

        public KBArticle Clone()
        {
            var copy = (KBArticle)CloneTranslated();
            copy.MessageTranslations = new Dictionary<Enums.Language, string>(MessageTranslations);
            return copy;
        }
    }
}
