using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The ticket priorities (htblpriorities; id column "priority"), cached by id in their order.
    /// </summary>
    public static class PriorityController
    {
        internal static object Load()
        {
            return ModelLoader.Load<Priority>(DB.ExecuteDataset("SELECT * FROM htblpriorities ORDER BY sortorder"), "PriorityID=priority").ToDictionary(p => p.PriorityID);
        }

        public static Dictionary<int, Priority> GetClonedCachedPriorities()
        {
            return HelpdeskCache.Clone<Priority>(CacheItem.TicketPriority, p => p.Clone());
        }

        public static Dictionary<int, Priority> GetPriorities()
        {
            return GetClonedCachedPriorities();
        }

        /// <summary>
        /// Adds a priority under the id it carries (its place in the order) and gives that id.
        /// </summary>
        public static int AddTicketPriority(Priority priority)
        {
            DB.ExecuteNonQuery("INSERT INTO htblpriorities (priority, name, color, active, sortorder, custombackground, customtextcolor, customhighcontrasttext) VALUES (@priority, @name, @color, @active, @priority, @custombackground, @customtextcolor, @customhighcontrasttext)",
                DB.NewDBParameter("@priority", priority.PriorityID), DB.NewDBParameter("@name", priority.Name), DB.NewDBParameter("@color", priority.CustomBackground ?? priority.Color),
                DB.NewDBParameter("@active", priority.Active), DB.NewDBParameter("@custombackground", priority.CustomBackground),
                DB.NewDBParameter("@customtextcolor", priority.CustomTextColor), DB.NewDBParameter("@customhighcontrasttext", priority.CustomHighContrastText));
            HelpdeskCache.Reset(CacheItem.TicketPriority);
            return priority.PriorityID;
        }
    }
}
