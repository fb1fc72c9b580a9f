using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A link on the helpdesk pages (htblshortcuts): Code is the link's HTML.
    /// </summary>
    [Serializable]
    public class HDShortcut : CachedModel
    {
        public int ShortcutID { get; set; }
        public string Code { get; set; }
        public int Position { get; set; }

        public HDShortcut Clone()
        {
            return (HDShortcut)CloneModel();
        }

        /// <summary>
        /// The keys that trigger the shortcut on the helpdesk pages, e.g. "Alt + N".
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// What the shortcut does, in English.
        /// </summary>
        public string Effect { get; set; }

        /// <summary>
        /// What the shortcut does, translated into the given language (the user's when null).
        /// </summary>
        public string GetEffectTranslation(object language)
        {
            return Tr.Do(Effect ?? "", Tr.TranslationEncoding.NoAdmin);
        }
    }
}
