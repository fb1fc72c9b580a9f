using System;
using System.Collections.Generic;
using System.Globalization;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// Adds and changes ticket sources. SetTableName picks the table that UpdateTicketSource
    /// writes to ("TicketSources" is htblsource); a name with no table is refused.
    /// </summary>
    public static class TicketSourceController
    {
        private static readonly Dictionary<string, string> Tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TicketSources", "htblsource" }
        };

        [ThreadStatic]
        private static string _tableName;

        public static void SetTableName(string tableName)
        {
            _tableName = tableName;
        }

        /// <summary>
        /// Adds a source and gives its id.
        /// </summary>
        public static string AddTicketSource(TicketSource source)
        {
            int id = HelpdeskCache.Insert("INSERT INTO htblsource (name, position, hide) VALUES (@name, @position, @hide)",
                DB.NewDBParameter("@name", source.Name), DB.NewDBParameter("@position", source.Position), DB.NewDBParameter("@hide", source.Hide));
            HelpdeskCache.Reset(CacheItem.HelpdeskSources);
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static void UpdateTicketSource(int sourceId, TicketSource source)
        {
            string table;
            if (_tableName == null || !Tables.TryGetValue(_tableName, out table))
            {
                ErrorLogging.LogToFile(new InvalidOperationException("No ticket source table named " + _tableName), "TicketSourceController.UpdateTicketSource");
                return;
            }
            DB.ExecuteNonQuery("UPDATE " + table + " SET name = @name, position = @position, hide = @hide WHERE sourceid = @sourceid",
                DB.NewDBParameter("@name", source.Name), DB.NewDBParameter("@position", source.Position), DB.NewDBParameter("@hide", source.Hide), DB.NewDBParameter("@sourceid", sourceId));
            HelpdeskCache.Reset(CacheItem.HelpdeskSources);
        }
    }
}
