using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using LS.Enums;
using LS.Models.Helpdesk;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The ticket list (helpdesk/Tickets.aspx and the actions its script js/Tickets.js posts): the filter options the
    /// script posts (getFilteredOptions), the agent's tabs (User.Tabs) and saved filters (htblcustomticketfilters)
    /// that keep them, and the page of ticket rows a filter selects.
    /// </summary>
    public static class TicketListController
    {
        /// <summary>
        /// The options the list applies: the checked ids (states, types, priorities, teams, sources) and names (agents,
        /// users) as JSON objects keyed by id or name, the boxes assigned (to me), unassigned, isspam and subscribed
        /// ("1"), the follow-up choice flagged (1 followed up, 2 follow-up due, 3 not followed up), the search text
        /// (HTML-encoded as the script posts it), the sort column (1-6), order and page size, and the columns shown
        /// (customfieldsshown: "2" and a custom field's id, "|"-separated).
        /// </summary>
        private static readonly string[] OptionNames = { "statusfilters", "typefilters", "priorityfilters", "teamfilters", "sourcefilters",
            "agentfilters", "clientfilters", "assigned", "unassigned", "isspam", "search", "sort", "order", "top", "flagged", "subscribed", "customfieldsshown" };

        private static readonly string[] ListNames = { "statusfilters", "typefilters", "priorityfilters", "teamfilters", "sourcefilters", "agentfilters", "clientfilters" };

        /// <summary>The list's sort columns, in the order of its sort menu (#sortlist): date, id, subject, state, priority, type.</summary>
        public static readonly string[] SortColumns = { "t.date", "t.ticketid", "t.subject", "t.ticketstateid", "t.priority", "t.tickettypeid" };

        /// <summary>
        /// The options of a request: each from the query string or else the posted form; a list's ids in ascending
        /// order, empty lists and unchecked boxes left out.
        /// </summary>
        public static Dictionary<string, string> ReadOptions(HttpRequest request)
        {
            return ReadOptions(name => request.QueryString[name] ?? request.Form[name]);
        }

        /// <summary>The options of posted values (e.g. a saved filter's, posted as a JSON object).</summary>
        public static Dictionary<string, string> ReadOptions(Dictionary<string, string> posted)
        {
            return ReadOptions(name => Option(posted, name));
        }

        private static Dictionary<string, string> ReadOptions(Func<string, string> posted)
        {
            var options = new Dictionary<string, string>();
            foreach (string name in OptionNames)
            {
                string value = posted(name);
                if (ListNames.Contains(name))
                {
                    value = ToList(Keys(value));
                }
                if (!string.IsNullOrEmpty(value) && value != "0" && value != "{}")
                {
                    options[name] = value;
                }
            }
            return options;
        }

        public static Dictionary<string, string> ParseOptions(string json)
        {
            return string.IsNullOrEmpty(json) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        }

        public static string ToJson(Dictionary<string, string> options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>The keys of a list option (a JSON object), in ascending order.</summary>
        public static List<string> Keys(string list)
        {
            if (string.IsNullOrEmpty(list))
            {
                return new List<string>();
            }
            return JObject.Parse(list).Properties().Select(p => p.Name).OrderBy(k => k, StringComparer.Ordinal).ToList();
        }

        /// <summary>A list option of the keys (a JSON object, each key with 0, as the script posts it).</summary>
        public static string ToList(IEnumerable<string> keys)
        {
            var list = new JObject();
            foreach (string key in keys)
            {
                list[key] = 0;
            }
            return list.Count == 0 ? "" : list.ToString(Formatting.None);
        }

        public static string Option(Dictionary<string, string> options, string name)
        {
            string value;
            return options.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// The page-th page of the tickets the options select (the current user's own tickets for a user who is no
        /// agent): the list's header row, then a row a ticket. total is the number of tickets selected.
        /// </summary>
        public static List<string[]> GetTickets(Dictionary<string, string> options, int page, out int total)
        {
            List<int> ids;
            return GetTickets(options, page, out total, out ids);
        }

        /// <summary>
        /// lastupdatedtickets: the rows of the page that the list does not show (currenttickets) or that changed since
        /// it was shown (a history row or the ticket's date after since), each as its html, its id and the id of the
        /// row it follows ("0" the first); drop are the ids shown that the page no longer holds.
        /// </summary>
        public static List<string[]> GetUpdatedTickets(Dictionary<string, string> options, int page, IEnumerable<int> shown, DateTime since, out int total, out List<int> drop)
        {
            List<int> ids;
            List<string[]> rows = GetTickets(options, page, out total, out ids);
            var changed = new HashSet<int>(DB.ExecuteDataset("SELECT TicketID FROM Histories WHERE Date > @since UNION SELECT ticketid FROM htblticket WHERE date > @since",
                DB.NewDBParameter("@since", since)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0], CultureInfo.InvariantCulture)));
            var current = new HashSet<int>(shown);
            var updated = new List<string[]>();
            for (int i = 0; i < ids.Count; i++)
            {
                if (!current.Contains(ids[i]) || changed.Contains(ids[i]))
                {
                    updated.Add(new[] { rows[i + 1][0], ids[i].ToString(CultureInfo.InvariantCulture), i == 0 ? "0" : ids[i - 1].ToString(CultureInfo.InvariantCulture) });
                }
            }
            drop = current.Where(id => !ids.Contains(id)).ToList();
            return updated;
        }

        private static List<string[]> GetTickets(Dictionary<string, string> options, int page, out int total, out List<int> ids)
        {
            int sort, top;
            sort = int.TryParse(Option(options, "sort"), out sort) && sort >= 1 && sort <= SortColumns.Length ? sort : 1;
            top = int.TryParse(Option(options, "top"), out top) && top > 0 ? Math.Min(top, 500) : 25;
            string order = Option(options, "order") == "asc" ? "ASC" : "DESC";
            var parameters = new List<IDbDataParameter>();
            string where = Where(options, parameters);
            total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblticket t" + where, parameters.ToArray()), CultureInfo.InvariantCulture);

            parameters = new List<IDbDataParameter>();
            where = Where(options, parameters);
            parameters.Add(DB.NewDBParameter("@skip", (Math.Max(page, 1) - 1) * top));
            parameters.Add(DB.NewDBParameter("@top", top));
            string orderBy = SortColumns[sort - 1] + " " + order + (sort == 2 ? "" : ", t.ticketid DESC");
            Dictionary<int, HDCustomField> fields = CustomFieldsShown(options);
            string columns = "";
            foreach (int field in fields.Keys)
            {
                columns += ", (SELECT MAX(value) FROM htblticketcustomfield WHERE ticketid = t.ticketid AND fieldid = @cf" + field + ") AS cf" + field;
                parameters.Add(DB.NewDBParameter("@cf" + field, field));
            }
            DataTable tickets = DB.ExecuteDataset(@"SELECT t.ticketid, t.subject, t.date, t.ticketstateid, t.tickettypeid, t.priority, fu.name AS fromname,
    au.name AS agentname, (SELECT MIN(teamid) FROM htblticketteam WHERE ticketid = t.ticketid) AS teamid, t.agentid, t.Flagged, t.FlaggedDate, t.IsPersonal,
    t.slaname, CASE WHEN t.resolvecalc = 0 THEN t.slainitial ELSE t.slaresolved END AS sladeadline" + columns + @"
FROM htblticket t LEFT OUTER JOIN htblusers fu ON fu.userid = t.fromuserid
    LEFT OUTER JOIN htblagents a ON a.agentid = t.agentid LEFT OUTER JOIN htblusers au ON au.userid = a.userid" + where
                + " ORDER BY " + orderBy + " OFFSET @skip ROWS FETCH NEXT @top ROWS ONLY", parameters.ToArray());

            User user = User.Current();
            var rows = new List<string[]> { new[] { HeaderRow(fields, user) } };
            Dictionary<int, State> states = StateController.GetClonedCachedStates();
            Dictionary<int, TicketType> types = TicketTypeController.GetClonedCachedTicketTypes();
            Dictionary<int, Priority> priorities = PriorityController.GetClonedCachedPriorities();
            Dictionary<int, Team> teams = TeamController.GetClonedCachedTeams();
            ids = tickets.Rows.Cast<DataRow>().Select(t => Convert.ToInt32(t["ticketid"], CultureInfo.InvariantCulture)).ToList();
            var assets = new List<IDbDataParameter>();
            var assetNames = new List<string>();
            In(assetNames, assets, "htblticketasset.ticketid IN (", ids.Cast<object>(), "ti", ")");
            ILookup<int, string> ticketAssets = (assetNames.Count == 0 ? new DataTable() : DB.ExecuteDataset("SELECT htblticketasset.ticketid, tblAssets.AssetName FROM htblticketasset"
                + " INNER JOIN tblAssets ON tblAssets.AssetID = htblticketasset.assetid WHERE " + assetNames[0] + " ORDER BY tblAssets.AssetName", assets.ToArray())).Rows.Cast<DataRow>()
                .ToLookup(a => Convert.ToInt32(a["ticketid"], CultureInfo.InvariantCulture), a => Convert.ToString(a["AssetName"], CultureInfo.InvariantCulture));
            foreach (DataRow ticket in tickets.Rows)
            {
                rows.Add(new[] { TicketRow(ticket, user, states, types, priorities, teams, fields, ticketAssets) });
            }
            return rows;
        }

        /// <summary>The custom fields the options show as columns (customfieldsshown), in their order.</summary>
        private static Dictionary<int, HDCustomField> CustomFieldsShown(Dictionary<string, string> options)
        {
            Dictionary<int, HDCustomField> fields = HDCustomFieldController.GetClonedCachedCustomFields();
            var shown = new Dictionary<int, HDCustomField>();
            foreach (string column in Option(options, "customfieldsshown").Split('|'))
            {
                int id;
                if (column.StartsWith("2", StringComparison.Ordinal) && int.TryParse(column.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && fields.ContainsKey(id))
                {
                    shown[id] = fields[id];
                }
            }
            return shown;
        }

        private static string HeaderRow(Dictionary<int, HDCustomField> fields, User user)
        {
            return "<tr><th class=\"checktickettd\"><input type=\"checkbox\" id=\"selectalltickets\"/></th><th>" + Tr.Do("Subject", Tr.TranslationEncoding.Html)
                + "</th><th>" + Tr.Do("State", Tr.TranslationEncoding.Html) + "</th><th>" + Tr.Do("Type", Tr.TranslationEncoding.Html)
                + "</th><th>" + Tr.Do("Priority", Tr.TranslationEncoding.Html) + "</th><th>" + Tr.Do("User", Tr.TranslationEncoding.Html)
                + "</th><th>" + Tr.Do("Agent", Tr.TranslationEncoding.Html) + "</th><th>" + Tr.Do("Team", Tr.TranslationEncoding.Html)
                + "</th><th>" + Tr.Do("Assets", Tr.TranslationEncoding.Html) + "</th><th>" + Tr.Do("Date", Tr.TranslationEncoding.Html) + "</th>"
                + string.Concat(fields.Values.Select(f => "<th>" + HttpUtility.HtmlEncode(f.GetNameTranslation(user.Lang)) + "</th>")) + "</tr>";
        }

        /// <summary>
        /// A ticket's row as the list's script reads it: the row's data-id, the box .checkticket two levels under
        /// its cell, the state (.ticketstate) two cells further, the link .subject, and the type, priority and team
        /// elements the bulk actions update; beside the box the flag (.flagticket, .unflagticket) and follow-up date,
        /// under the subject the SLA, in the agent's cell a link that assigns an unassigned ticket to oneself
        /// (.selfassign), under the team whether the ticket is personal, then its assets and the custom field columns.
        /// </summary>
        private static string TicketRow(DataRow ticket, User user, Dictionary<int, State> states, Dictionary<int, TicketType> types,
            Dictionary<int, Priority> priorities, Dictionary<int, Team> teams, Dictionary<int, HDCustomField> fields, ILookup<int, string> assets)
        {
            string id = Convert.ToString(ticket["ticketid"], CultureInfo.InvariantCulture);
            State state = Lookup(states, ticket["ticketstateid"]);
            TicketType type = Lookup(types, ticket["tickettypeid"]);
            Priority priority = Lookup(priorities, ticket["priority"]);
            Team team = Lookup(teams, ticket["teamid"]);
            string prefix = General.PathPrefix();
            var row = new StringBuilder();
            row.Append("<tr data-id=\"" + id + "\" data-descr=\"\">");
            bool flagged = ticket["Flagged"] != DBNull.Value && Convert.ToBoolean(ticket["Flagged"], CultureInfo.InvariantCulture);
            DateTime followUp = ticket["FlaggedDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(ticket["FlaggedDate"], CultureInfo.InvariantCulture);
            row.Append("<td class=\"checktickettd\"><div><input type=\"checkbox\" class=\"checkticket\" data-id=\"" + id + "\"/>" + (!user.IsAgent() ? "" : " <a href=\"#\" class=\""
                + (flagged ? "unflagticket" : "flagticket") + "\" title=\"" + Tr.Do("Follow up", Tr.TranslationEncoding.Html) + "\"><img alt=\"\" src=\"" + prefix + "images/"
                + (flagged ? "redflag10.png" : "greyflag10.png") + "\" width=\"10\" height=\"10\"/></a>")
                + (flagged && followUp.Year > 1900 ? " <span class=\"followupdate\">" + HttpUtility.HtmlEncode(followUp.ToString(user.DateFormat ?? "yyyy-MM-dd", CultureInfo.InvariantCulture)) + "</span>" : "") + "</div></td>");
            row.Append("<td><a class=\"subject\" href=\"" + prefix + "helpdesk/Ticket.aspx?tid=" + id + "\">#" + id + ": " + HttpUtility.HtmlEncode(ticket["subject"]) + "</a>");
            if (!string.IsNullOrEmpty(Convert.ToString(ticket["slaname"], CultureInfo.InvariantCulture)))
            {
                DateTime deadline = ticket["sladeadline"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(ticket["sladeadline"], CultureInfo.InvariantCulture);
                row.Append(" <span class=\"ticketsla\" style=\"color: " + (deadline < DateTime.Now ? "#ff0000" : "#000000") + ";\">" + HttpUtility.HtmlEncode(ticket["slaname"]) + ": "
                    + HttpUtility.HtmlEncode(deadline.ToString((user.DateFormat ?? "yyyy-MM-dd") + " HH:mm", CultureInfo.InvariantCulture)) + "</span>");
            }
            row.Append("</td>");
            row.Append("<td><span class=\"ticketstate\" style=\"" + HttpUtility.HtmlAttributeEncode(state == null ? "" : WS.HelpdeskActions.GetStateStyle(state.TicketStateID.ToString(CultureInfo.InvariantCulture), ""))
                + "\">" + HttpUtility.HtmlEncode(state == null ? "" : state.GetNameTranslation(user.Lang)) + "</span></td>");
            row.Append("<td class=\"tickettype\" style=\"color: " + HttpUtility.HtmlAttributeEncode(type == null ? "" : type.Color) + ";\">");
            if (type != null && !string.IsNullOrEmpty(type.Icon))
            {
                row.Append("<img src=\"" + prefix + "helpdesk/icons/" + HttpUtility.HtmlAttributeEncode(type.Icon) + "\" width=\"16\" height=\"16\" alt=\"\" align=\"absbottom\"/> ");
            }
            row.Append("<span class=\"firstspan\">" + HttpUtility.HtmlEncode(type == null ? "" : type.GetNameTranslation(user.Lang)) + "</span></td>");
            string priorityName = priority == null ? "" : priority.GetNameTranslation(user.Lang);
            row.Append("<td><span class=\"ticketpriority\" title=\"" + HttpUtility.HtmlAttributeEncode(priorityName) + "\" style=\"background-color: "
                + HttpUtility.HtmlAttributeEncode(priority == null ? "" : priority.Color) + ";\">&nbsp;&nbsp;</span> " + HttpUtility.HtmlEncode(priorityName) + "</td>");
            row.Append("<td class=\"clientname\">" + HttpUtility.HtmlEncode(ticket["fromname"]) + "</td>");
            row.Append("<td class=\"ticketagent\">" + (ticket["agentid"] == DBNull.Value && user.IsAgent() ? "<a href=\"#\" class=\"selfassign\" data-id=\"" + id + "\">"
                + Tr.Do("Assign to me", Tr.TranslationEncoding.Html) + "</a>" : HttpUtility.HtmlEncode(ticket["agentname"])) + "</td>");
            row.Append("<td><span class=\"ticketteamname\" style=\"color: " + HttpUtility.HtmlAttributeEncode(team == null ? "" : team.Color) + ";\">"
                + HttpUtility.HtmlEncode(team == null ? "" : team.GetNameTranslation(user.Lang)) + "</span>");
            if (ticket["IsPersonal"] != DBNull.Value && Convert.ToBoolean(ticket["IsPersonal"], CultureInfo.InvariantCulture))
            {
                row.Append("<div class=\"tickispersonal\"><b style=\"color: #aa0000;\">" + Tr.Do("personal", Tr.TranslationEncoding.Html) + "</b></div>");
            }
            row.Append("</td><td class=\"ticketassets\"><span class=\"ticketassetslist\">" + HttpUtility.HtmlEncode(string.Join(", ", assets[Convert.ToInt32(id, CultureInfo.InvariantCulture)])) + "</span></td>");
            DateTime date = ticket["date"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(ticket["date"], CultureInfo.InvariantCulture);
            row.Append("<td><span class=\"updateddate\">" + HttpUtility.HtmlEncode(date.ToString(user.DateFormat ?? "yyyy-MM-dd", CultureInfo.InvariantCulture))
                + "</span> <span class=\"updatedtime\">" + date.ToString("HH:mm", CultureInfo.InvariantCulture) + "</span></td>");
            foreach (int field in fields.Keys)
            {
                row.Append("<td class=\"customfield\">" + HttpUtility.HtmlEncode(ticket["cf" + field]) + "</td>");
            }
            row.Append("</tr>");
            return row.ToString();
        }

        private static T Lookup<T>(Dictionary<int, T> items, object id) where T : class
        {
            T item;
            return id == null || id == DBNull.Value || !items.TryGetValue(Convert.ToInt32(id, CultureInfo.InvariantCulture), out item) ? null : item;
        }

        /// <summary>The WHERE clause of the options, with its values as parameters.</summary>
        private static string Where(Dictionary<string, string> options, List<IDbDataParameter> parameters)
        {
            User user = User.Current();
            var where = new List<string> { Option(options, "isspam") == "1" ? "t.spam = 1" : "t.spam = 0" };
            In(where, parameters, "t.ticketstateid IN (", Ids(options, "statusfilters"), "st", ")");
            In(where, parameters, "t.tickettypeid IN (", Ids(options, "typefilters"), "ty", ")");
            In(where, parameters, "t.priority IN (", Ids(options, "priorityfilters"), "pr", ")");
            In(where, parameters, "t.sourceid IN (", Ids(options, "sourcefilters"), "so", ")");
            In(where, parameters, "t.ticketid IN (SELECT ticketid FROM htblticketteam WHERE teamid IN (", Ids(options, "teamfilters"), "te", "))");
            In(where, parameters, "t.agentid IN (SELECT ag.agentid FROM htblagents ag INNER JOIN htblusers agu ON agu.userid = ag.userid WHERE agu.name IN (",
                Keys(Option(options, "agentfilters")).Cast<object>(), "ag", "))");
            In(where, parameters, "t.fromuserid IN (SELECT userid FROM htblusers WHERE name IN (", Keys(Option(options, "clientfilters")).Cast<object>(), "cl", "))");
            if (Option(options, "assigned") == "1")
            {
                where.Add("t.agentid = @me");
                parameters.Add(DB.NewDBParameter("@me", user.AgentId));
            }
            if (Option(options, "unassigned") == "1")
            {
                where.Add("(t.agentid IS NULL OR t.agentid = 0)");
            }
            if (Option(options, "subscribed") == "1")
            {
                where.Add("t.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @subscriber)");
                parameters.Add(DB.NewDBParameter("@subscriber", user.AgentId));
            }
            switch (Option(options, "flagged"))
            {
                case "1":
                    where.Add("t.Flagged = 1");
                    break;
                case "2":
                    where.Add("t.Flagged = 1 AND t.FlaggedDate > @nodate AND t.FlaggedDate < @tomorrow");
                    parameters.Add(DB.NewDBParameter("@nodate", new DateTime(1900, 1, 2)));
                    parameters.Add(DB.NewDBParameter("@tomorrow", DateTime.Today.AddDays(1)));
                    break;
                case "3":
                    where.Add("(t.Flagged IS NULL OR t.Flagged = 0)");
                    break;
            }
            string search = HttpUtility.HtmlDecode(Option(options, "search")).Trim();
            if (search != "")
            {
                where.Add("(t.subject LIKE @search OR t.ticketid IN (SELECT ticketid FROM htblnotes WHERE note LIKE @search))");
                parameters.Add(DB.NewDBParameter("@search", "%" + search + "%"));
            }
            if (!user.IsAgent())
            {
                where.Add("(t.fromuserid = @userid OR t.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid))");
                parameters.Add(DB.NewDBParameter("@userid", user.UserId));
            }
            else if (!user.IsInRole(Permission.AccessAllTickets) && !user.IsBuiltInAdmin)
            {
                where.Add(@"(t.agentid = @agentid
    OR t.ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam INNER JOIN htblagentteam ON htblticketteam.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @agentid)
    OR t.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid))");
                parameters.Add(DB.NewDBParameter("@agentid", user.AgentId));
            }
            return " WHERE " + string.Join(" AND ", where);
        }

        private static IEnumerable<object> Ids(Dictionary<string, string> options, string name)
        {
            foreach (string key in Keys(Option(options, name)))
            {
                int id;
                if (int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    yield return id;
                }
            }
        }

        private static void In(List<string> where, List<IDbDataParameter> parameters, string start, IEnumerable<object> values, string prefix, string end)
        {
            var names = new List<string>();
            foreach (object value in values)
            {
                string name = "@" + prefix + names.Count.ToString(CultureInfo.InvariantCulture);
                names.Add(name);
                parameters.Add(DB.NewDBParameter(name, value));
            }
            if (names.Count > 0)
            {
                where.Add(start + string.Join(", ", names) + end);
            }
        }

        /// <summary>The current agent's tab, or null (a user without tabs, an unknown id).</summary>
        public static DataRow GetTab(int tabId)
        {
            User user = User.Current();
            lock (user.TabsLock)
            {
                DataRow tab;
                return user.Tabs.TryGetValue(tabId, out tab) ? tab : null;
            }
        }

        /// <summary>The id of the current agent's tab that shows the saved filter, or -1.</summary>
        public static int FindTab(int filterId)
        {
            User user = User.Current();
            lock (user.TabsLock)
            {
                return user.Tabs.Where(t => Convert.ToInt32(t.Value["filterid"], CultureInfo.InvariantCulture) == filterId).Select(t => t.Key).DefaultIfEmpty(-1).First();
            }
        }

        /// <summary>Opens a tab for the current agent that shows the saved filter (-2 none) under the title; its id.</summary>
        public static int OpenTab(int filterId, string title, string options)
        {
            User user = User.Current();
            lock (user.TabsLock)
            {
                DataRow tab = user.Tabs[0].Table.NewRow();
                tab["filterid"] = filterId;
                tab["title"] = title;
                tab["options"] = options;
                int id = user.Tabs.Keys.Max() + 1;
                user.Tabs[id] = tab;
                return id;
            }
        }

        /// <summary>
        /// Keeps the options as what the tab shows and names it: after the saved filter whose options they are (the
        /// sort and page size aside), else "All tickets", "(filtered)" when they filter. Gives the filter's id (-1 a
        /// filter not saved, -2 none) and the title.
        /// </summary>
        public static KeyValuePair<int, string> SetTabOptions(int tabId, Dictionary<string, string> options)
        {
            var filter = new KeyValuePair<int, string>(-2, Tr.Do("All tickets"));
            Dictionary<string, string> criteria = Criteria(options);
            if (criteria.Count > 0)
            {
                filter = new KeyValuePair<int, string>(-1, Tr.Do("All tickets") + " (" + Tr.Do("filtered") + ")");
                foreach (DataRow saved in GetFilters().Rows)
                {
                    if (ToJson(Criteria(ParseOptions(Convert.ToString(saved["options"], CultureInfo.InvariantCulture)))) == ToJson(criteria))
                    {
                        filter = new KeyValuePair<int, string>(Convert.ToInt32(saved["filterid"], CultureInfo.InvariantCulture), Convert.ToString(saved["title"], CultureInfo.InvariantCulture));
                    }
                }
            }
            User user = User.Current();
            lock (user.TabsLock)
            {
                DataRow tab = GetTab(tabId);
                if (tab != null)
                {
                    tab["options"] = ToJson(options);
                    tab["filterid"] = filter.Key;
                    tab["title"] = filter.Value;
                }
            }
            return filter;
        }

        private static Dictionary<string, string> Criteria(Dictionary<string, string> options)
        {
            return options.Where(o => o.Key != "sort" && o.Key != "order" && o.Key != "top" && o.Key != "customfieldsshown").OrderBy(o => o.Key, StringComparer.Ordinal).ToDictionary(o => o.Key, o => o.Value);
        }

        /// <summary>The current agent's saved filters: filterid, title and options, by title.</summary>
        public static DataTable GetFilters()
        {
            return DB.ExecuteDataset("SELECT filterid, title, options FROM htblcustomticketfilters WHERE agentid = @agentid ORDER BY title",
                DB.NewDBParameter("@agentid", User.Current().AgentId));
        }

        /// <summary>Saves the options as a filter of the current agent; its id.</summary>
        public static int SaveFilter(string title, Dictionary<string, string> options)
        {
            return Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblcustomticketfilters (title, agentid, options) VALUES (@title, @agentid, @options); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@title", title), DB.NewDBParameter("@agentid", User.Current().AgentId), DB.NewDBParameter("@options", ToJson(options))), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The options of a filter as the list's script fills its filter menu from them (getcustomfilter): the date
        /// filters and the boxes with the sort ("followup, assigned, unassigned, related, spam, SLA, subscribed,
        /// agent-initiated, unanswered" flags, then ",sort,order,top"), then the checked states, types, priorities,
        /// teams, sources, (none), agents, users, custom fields, the search and the custom field columns.
        /// </summary>
        public static List<string[]> GetFilterRows(int filterId, Dictionary<string, string> options)
        {
            string flags = (Option(options, "flagged") == "" ? "0" : Option(options, "flagged").Substring(0, 1)) + (Option(options, "assigned") == "1" ? "1" : "0")
                + (Option(options, "unassigned") == "1" ? "1" : "0") + "0" + (Option(options, "isspam") == "1" ? "1" : "0") + "0" + (Option(options, "subscribed") == "1" ? "1" : "0") + "00";
            string sort = Option(options, "sort") == "" ? "1" : Option(options, "sort");
            string order = Option(options, "order") == "asc" ? "asc" : "desc";
            string top = Option(options, "top") == "" ? "25" : Option(options, "top");
            string search = Option(options, "search");
            return new List<string[]>
            {
                new[] { filterId.ToString(CultureInfo.InvariantCulture), "", "", flags + "," + sort + "," + order + "," + top },
                Keys(Option(options, "statusfilters")).ToArray(),
                Keys(Option(options, "typefilters")).ToArray(),
                Keys(Option(options, "priorityfilters")).ToArray(),
                Keys(Option(options, "teamfilters")).ToArray(),
                Keys(Option(options, "sourcefilters")).ToArray(),
                new string[0],
                Keys(Option(options, "agentfilters")).ToArray(),
                Keys(Option(options, "clientfilters")).ToArray(),
                new string[0],
                search == "" ? new string[0] : new[] { search },
                new[] { Option(options, "customfieldsshown") }
            };
        }
    }
}
