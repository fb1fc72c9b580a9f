using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The ticket types (htbltickettypes), cached by id, and the state a ticket of a type gets
    /// after each kind of activity (htbltickettypeactivitystatustypes).
    /// </summary>
    public static class TicketTypeController
    {
        private static readonly CacheItem[] Items = { CacheItem.TicketType, CacheItem.TICKET_TYPE, CacheItem.HelpdeskType, CacheItem.Ticketproperties, CacheItem.HELPDESK_TICKETTYPETRANSLATIONCOLORNAME };

        internal static object Load()
        {
            return ModelLoader.Load<TicketType>(DB.ExecuteDataset("SELECT * FROM htbltickettypes ORDER BY typename"), "Name=typename").ToDictionary(t => t.TicketTypeID);
        }

        public static Dictionary<int, TicketType> GetClonedCachedTicketTypes()
        {
            return HelpdeskCache.Clone<TicketType>(CacheItem.TicketType, t => t.Clone());
        }

        public static Dictionary<int, TicketType> GetTicketTypes()
        {
            return GetClonedCachedTicketTypes();
        }

        public static TicketType GetCachedTicketType(int ticketTypeId)
        {
            return HelpdeskCache.GetOne<TicketType>(CacheItem.TicketType, ticketTypeId, t => t.Clone());
        }

        public static TicketType GetTicketTypeFromId(int ticketTypeId)
        {
            return GetCachedTicketType(ticketTypeId);
        }

        /// <summary>
        /// The types with the given name (case-insensitive).
        /// </summary>
        public static List<KeyValuePair<int, TicketType>> GetListFromName(string name)
        {
            return GetClonedCachedTicketTypes().Where(t => string.Equals(t.Value.Name, name, System.StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Adds an enabled ticket type and gives its id.
        /// </summary>
        public static int AddTicketType(string name, int position = 0, int defaultState = 0, int defaultTeam = 0, int modifyAgentTeam = 0, int modifyUserTeam = 0)
        {
            int id = HelpdeskCache.Insert("INSERT INTO htbltickettypes (typename, enabled, position, defaultstate, defaultteam, modifyagentteam, modifyuserteam) VALUES (@typename, 1, @position, @defaultstate, @defaultteam, @modifyagentteam, @modifyuserteam)",
                DB.NewDBParameter("@typename", name), DB.NewDBParameter("@position", position), DB.NewDBParameter("@defaultstate", defaultState),
                DB.NewDBParameter("@defaultteam", defaultTeam), DB.NewDBParameter("@modifyagentteam", modifyAgentTeam), DB.NewDBParameter("@modifyuserteam", modifyUserTeam));
            HelpdeskCache.Reset(Items);
            return id;
        }

        public static void DeleteTicketType(int ticketTypeId)
        {
            DB.ExecuteNonQuery("DELETE FROM htbltickettypeactivitystatustypes WHERE tickettypeid = @id", DB.NewDBParameter("@id", ticketTypeId));
            DeleteTypeFieldsForTicketType(ticketTypeId);
            DB.ExecuteNonQuery("DELETE FROM htbltickettypes WHERE tickettypeid = @id", DB.NewDBParameter("@id", ticketTypeId));
            HelpdeskCache.Reset(Items);
        }

        /// <summary>
        /// Removes the field settings of a type (TypeFieldController.UpdateTypeField writes them
        /// again).
        /// </summary>
        public static void DeleteTypeFieldsForTicketType(int ticketTypeId)
        {
            DB.ExecuteNonQuery("DELETE FROM htbltickettypecustomfield WHERE tickettypeid = @id", DB.NewDBParameter("@id", ticketTypeId));
        }

        public static void AddTicketTypeActivityStatusType(int ticketTypeId, int activityStatusTypeId, int ticketStateId)
        {
            DB.ExecuteNonQuery("INSERT INTO htbltickettypeactivitystatustypes (tickettypeid, activitystatustypeid, ticketstateid) VALUES (@tickettypeid, @activitystatustypeid, @ticketstateid)",
                DB.NewDBParameter("@tickettypeid", ticketTypeId), DB.NewDBParameter("@activitystatustypeid", activityStatusTypeId), DB.NewDBParameter("@ticketstateid", ticketStateId));
        }

        /// <summary>
        /// The state a ticket of the type gets after the kind of activity; 0 when the type sets
        /// none.
        /// </summary>
        public static int GetTicketTypeActivityStatusTypeDefaultFromId(int ticketTypeId, int activityStatusTypeId)
        {
            object state = DB.ExecuteScalar("SELECT ticketstateid FROM htbltickettypeactivitystatustypes WHERE tickettypeid = @tickettypeid AND activitystatustypeid = @activitystatustypeid",
                DB.NewDBParameter("@tickettypeid", ticketTypeId), DB.NewDBParameter("@activitystatustypeid", activityStatusTypeId));
            return state == null || state == System.DBNull.Value ? 0 : System.Convert.ToInt32(state, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type with its texts made safe to write into the page's script: names and icon
        /// HTML-encoded.
        /// </summary>
        public static TicketType EncodeTicketType(TicketType ticketType)
        {
            ticketType.Name = HttpUtility.HtmlEncode(ticketType.Name);
            ticketType.Icon = HttpUtility.HtmlEncode(ticketType.Icon);
            foreach (Enums.Language language in ticketType.NameTranslations.Keys.ToList())
            {
                ticketType.NameTranslations[language] = HttpUtility.HtmlEncode(ticketType.NameTranslations[language]);
            }
            return ticketType;
        }
    }
}
