using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The rows of htblsource, cached by id.
    /// </summary>
    public static class HDSourceController
    {
        internal static object Load()
        {
            return ModelLoader.Load<HDSource>(DB.ExecuteDataset("SELECT * FROM htblsource ORDER BY name")).ToDictionary(x => x.SourceID);
        }

        public static Dictionary<int, HDSource> GetClonedCachedSources()
        {
            return HelpdeskCache.Clone<HDSource>(CacheItem.HelpdeskSources, x => x.Clone());
        }
    }
}
