using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The rows of htbleventtypes, cached by id.
    /// </summary>
    public static class EventTypeController
    {
        internal static object Load()
        {
            return ModelLoader.Load<EventType>(DB.ExecuteDataset("SELECT * FROM htbleventtypes ORDER BY name")).ToDictionary(x => x.EventTypeID);
        }

        public static Dictionary<int, EventType> GetClonedCachedEventTypes()
        {
            return HelpdeskCache.Clone<EventType>(CacheItem.HelpdeskEventTypes, x => x.Clone());
        }
    }
}
