using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The rows of htblshortcuts, cached by id.
    /// </summary>
    public static class HDShortcutController
    {
        internal static object Load()
        {
            return ModelLoader.Load<HDShortcut>(DB.ExecuteDataset("SELECT * FROM htblshortcuts ORDER BY position")).ToDictionary(x => x.ShortcutID);
        }

        public static Dictionary<int, HDShortcut> GetClonedCachedShortcuts()
        {
            return HelpdeskCache.Clone<HDShortcut>(CacheItem.Shortcuts, x => x.Clone());
        }
    }
}
