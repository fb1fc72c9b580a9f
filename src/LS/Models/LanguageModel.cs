using System;

namespace LS.Models
{
    /// <summary>
    /// A language of the console's texts (CacheItem.Languages, keyed by Id).
    /// </summary>
    [Serializable]
    public class LanguageModel : CachedModel
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The language's name in English, shown where it has no name of its own.
        /// </summary>
        public string EnglishName { get; set; }

        /// <summary>
        /// The language's code, e.g. "en".
        /// </summary>
        public string Code { get; set; }
        public bool Enabled { get; set; }
    }
}
