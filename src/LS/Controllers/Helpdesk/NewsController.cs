using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The helpdesk news items (htblnews), cached by id.
    /// </summary>
    public static class NewsController
    {
        internal static object Load()
        {
            return ModelLoader.Load<News>(DB.ExecuteDataset("SELECT * FROM htblnews ORDER BY newsid DESC")).ToDictionary(n => n.NewsID);
        }

        public static Dictionary<int, News> GetClonedCachedNews()
        {
            return HelpdeskCache.Clone<News>(CacheItem.HelpdeskNews, n => n.Clone());
        }
    }
}
