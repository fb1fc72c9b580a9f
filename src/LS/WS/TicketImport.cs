using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using PrineMex.BL.Mailing;

namespace LS.WS
{
    /// <summary>
    /// Import Tickets (configuration/TicketTransfer: helpdesk/HelpdeskActions.aspx?action=importtickets, the CSV file
    /// importFile), by the page's rules. The first line names the columns: OLD_TICKET_ID, Date (the user's date format
    /// and the time), Subject, Type, State, Priority, Team and Source (by name), the user (UserDomain and Username, or
    /// UserEmail; an unknown one is added), the agent (AgentDomain and AgentUsername, or AgentEmail), Note, NoteType
    /// (Public or Internal), CCUsers (e-mail addresses separated by '|'), Attachments (files of helpdesk/ticketimportfiles
    /// separated by '|'), then the custom fields by their names. Consecutive lines of one OLD_TICKET_ID are one ticket:
    /// the first line's note is its description, each further line a note. The old id is kept in the custom field
    /// OLD_TICKET_ID. Imported tickets and notes are history that is not mailed (their history rows are marked sent).
    /// </summary>
    public static class TicketImport
    {
        private static readonly string[] Columns =
        {
            "OLD_TICKET_ID", "Date", "Subject", "Type", "State", "Priority", "Team", "Source", "UserDomain", "Username", "UserEmail", "AgentDomain", "AgentUsername", "AgentEmail",
            "Note", "NoteType", "CCUsers", "Attachments"
        };

        /// <summary>The reply the page reads: error, message, success (tickets imported), failure and rowerrors.</summary>
        public static Dictionary<string, object> Import(HttpPostedFile file)
        {
            var errors = new List<Dictionary<string, object>>();
            var reply = new Dictionary<string, object> { { "error", false }, { "message", "" }, { "success", 0 }, { "failure", 0 }, { "rowerrors", errors } };
            User user = User.Current();
            if (!user.IsAgent() || !user.IsInRole(Permission.HelpdeskSetup))
            {
                return Fail(reply, Tr.Do("You are not allowed to perform this action"));
            }
            if (file == null || file.ContentLength == 0 || !".csv".Equals(Path.GetExtension(file.FileName), StringComparison.OrdinalIgnoreCase))
            {
                return Fail(reply, Tr.Do("Only .CSV files are accepted"));
            }
            List<string[]> lines = General.ParseCSV(file.InputStream, int.MaxValue);
            if (lines.Count < 2)
            {
                return Fail(reply, Tr.Do("The file holds no tickets"));
            }
            var header = lines[0].Select((name, index) => new { name = name.Trim(), index }).GroupBy(c => c.name, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First().index, StringComparer.OrdinalIgnoreCase);
            if (!header.ContainsKey("OLD_TICKET_ID") || !header.ContainsKey("Subject"))
            {
                return Fail(reply, Tr.Do("The first line must name the columns, among them OLD_TICKET_ID and Subject"));
            }
            Dictionary<string, int> fields = DB.ExecuteDataset("SELECT fieldid, name FROM htblcustomfields").Rows.Cast<DataRow>()
                .GroupBy(r => r["name"].ToString(), StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => Convert.ToInt32(g.First()["fieldid"]), StringComparer.OrdinalIgnoreCase);
            string unknown = header.Keys.FirstOrDefault(c => !Columns.Contains(c, StringComparer.OrdinalIgnoreCase) && !fields.ContainsKey(c) && c != "");
            if (unknown != null)
            {
                return Fail(reply, Tr.Do("Unknown column") + ": " + unknown);
            }
            int success = 0;
            string oldId = null;
            int ticketId = 0;
            for (int i = 1; i < lines.Count; i++)
            {
                Func<string, string> cell = c => header.ContainsKey(c) && header[c] < lines[i].Length ? lines[i][header[c]].Trim() : "";
                try
                {
                    if (cell("OLD_TICKET_ID") != oldId || ticketId == 0)
                    {
                        oldId = cell("OLD_TICKET_ID");
                        ticketId = 0;
                        ticketId = AddTicket(cell, header.Keys.Where(fields.ContainsKey).ToDictionary(c => fields[c], c => cell(c)));
                        success++;
                    }
                    else
                    {
                        AddNote(ticketId, cell, false);
                    }
                }
                catch (FormatException e)
                {
                    errors.Add(new Dictionary<string, object> { { "rowNumber", i + 1 }, { "message", e.Message } });
                }
            }
            reply["success"] = success;
            reply["failure"] = errors.Count;
            if (errors.Count > 0)
            {
                reply["error"] = true;
                reply["message"] = Tr.Do("Some rows could not be imported");
            }
            return reply;
        }

        private static Dictionary<string, object> Fail(Dictionary<string, object> reply, string message)
        {
            reply["error"] = true;
            reply["message"] = message;
            return reply;
        }

        /// <summary>The id of a cached item by its name in any language; the default when the name is empty.</summary>
        private static int ByName<T>(Dictionary<int, T> items, Func<T, IEnumerable<string>> names, string name, int defaultId, string what) where T : class
        {
            if (name == "")
            {
                return defaultId;
            }
            KeyValuePair<int, T> item = items.FirstOrDefault(i => names(i.Value).Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));
            if (item.Value == null)
            {
                throw new FormatException(Tr.Do("Unknown") + " " + Tr.Do(what) + ": " + name);
            }
            return item.Key;
        }

        private static IEnumerable<string> Names(LS.Models.TranslatedModel model)
        {
            return new[] { model.Name }.Concat(model.NameTranslations.Values);
        }

        private static DateTime Date(string value)
        {
            DateTime date;
            string format = User.Current().DateFormat;
            if (value == "")
            {
                return DateTime.Now;
            }
            if (!DateTime.TryParseExact(value, new[] { format + " HH:mm:ss", format + " HH:mm", format }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new FormatException(Tr.Do("The date is not in the format") + " " + format + " HH:mm: " + value);
            }
            return date;
        }

        /// <summary>The helpdesk user of a line's user or agent columns (prefix "User" or "Agent"); 0 when they are empty.</summary>
        private static int Person(Func<string, string> cell, string prefix)
        {
            string domain = cell(prefix + "Domain"), name = cell(prefix == "User" ? "Username" : prefix + "Username"), email = cell(prefix + "Email");
            if (prefix == "Agent")
            {
                if (domain == "" && name == "" && email == "")
                {
                    return 0;
                }
                object agent = DB.ExecuteScalar(@"SELECT MIN(a.agentid) FROM htblagents a INNER JOIN htblusers u ON u.userid = a.userid
                    WHERE (u.userdomain = @domain AND u.username = @username AND @username <> '') OR (u.email = @email AND @email <> '')",
                    DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", name), DB.NewDBParameter("@email", email));
                if (agent == null || agent == DBNull.Value)
                {
                    throw new FormatException(Tr.Do("Unknown agent") + ": " + (email != "" ? email : domain + "\\" + name));
                }
                return Convert.ToInt32(agent);
            }
            int userId = ClientController.FindOrAdd(domain, name, email, "");
            if (userId == 0)
            {
                throw new FormatException(Tr.Do("The user needs a domain and user name or an e-mail address"));
            }
            return userId;
        }

        /// <summary>A ticket of a line, with its description, custom fields, CC users and files. Its id.</summary>
        private static int AddTicket(Func<string, string> cell, Dictionary<int, string> customFields)
        {
            if (cell("Subject") == "")
            {
                throw new FormatException(Tr.Do("Please fill in a subject"));
            }
            Dictionary<int, TicketType> types = TicketTypeController.GetClonedCachedTicketTypes();
            DataTable setup = DB.ExecuteDataset("SELECT defaultpriority, defaultsourceid FROM htblSystemSettings");
            int type = ByName(types, Names, cell("Type"), types.Values.Where(t => t.Enabled).OrderBy(t => t.Position).Select(t => t.TicketTypeID).FirstOrDefault(), "type");
            int state = ByName(StateController.GetClonedCachedStates(), Names, cell("State"), types[type].DefaultState, "state");
            int priority = ByName(PriorityController.GetClonedCachedPriorities(), Names, cell("Priority"), setup.Rows.Count == 0 ? 0 : Convert.ToInt32(setup.Rows[0]["defaultpriority"]), "priority");
            int team = ByName(TeamController.GetClonedCachedTeams(), Names, cell("Team"), types[type].DefaultTeam, "team");
            int source = ByName(HDSourceController.GetClonedCachedSources(), s => new[] { s.GetNameTranslation() }, cell("Source"),
                setup.Rows.Count == 0 ? 1 : Convert.ToInt32(setup.Rows[0]["defaultsourceid"]), "source");
            int userId = Person(cell, "User");
            int agent = Person(cell, "Agent");
            List<int> ccUsers = cell("CCUsers").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(e => ClientController.FindOrAdd("", "", e, "")).Where(u => u > 0).ToList();
            List<string> files = Files(cell);
            DateTime date = Date(cell("Date"));
            int ticketId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, agentid, sourceid, teamid, agentinitiated, spam)
                VALUES (@date, @uid, @subject, @type, @priority, @state, @agent, @source, @team, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@date", date), DB.NewDBParameter("@uid", userId), DB.NewDBParameter("@subject", cell("Subject")), DB.NewDBParameter("@type", type),
                DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@state", state), DB.NewDBParameter("@agent", agent > 0 ? (object)agent : DBNull.Value),
                DB.NewDBParameter("@source", source), DB.NewDBParameter("@team", team > 0 ? (object)team : DBNull.Value)));
            if (team > 0)
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@team, @tid)", DB.NewDBParameter("@team", team), DB.NewDBParameter("@tid", ticketId));
            }
            customFields[OldIdField()] = cell("OLD_TICKET_ID");
            foreach (KeyValuePair<int, string> field in customFields.Where(f => f.Value != ""))
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield (fieldid, ticketid, value) VALUES (@fid, @tid, @value)", DB.NewDBParameter("@fid", field.Key), DB.NewDBParameter("@tid", ticketId),
                    DB.NewDBParameter("@value", field.Value.Length > 150 ? field.Value.Substring(0, 150) : field.Value));
            }
            foreach (int ccUser in ccUsers.Distinct())
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (@tid, @uid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", ccUser));
            }
            AddNote(ticketId, cell, true, userId, files, date);
            return ticketId;
        }

        /// <summary>The custom field that keeps the old ticket id (numeric), added when missing.</summary>
        private static int OldIdField()
        {
            object id = DB.ExecuteScalar("SELECT MIN(fieldid) FROM htblcustomfields WHERE name = 'OLD_TICKET_ID'");
            if (id != null && id != DBNull.Value)
            {
                return Convert.ToInt32(id);
            }
            id = DB.ExecuteScalar("INSERT INTO htblcustomfields (name, type, labeltext) VALUES ('OLD_TICKET_ID', 8, 'OLD_TICKET_ID'); SELECT CAST(SCOPE_IDENTITY() AS int)");
            CacheController.SetCacheItem(CacheItem.HelpdeskCustomFields, null);
            return Convert.ToInt32(id);
        }

        /// <summary>The files a line attaches (Attachments), which must be in helpdesk/ticketimportfiles.</summary>
        private static List<string> Files(Func<string, string> cell)
        {
            string folder = HostingEnvironment.MapPath("~/helpdesk/ticketimportfiles/");
            List<string> files = cell("Attachments").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(f => Path.Combine(folder, Path.GetFileName(f.Trim()))).ToList();
            string missing = files.FirstOrDefault(f => !File.Exists(f));
            if (missing != null)
            {
                throw new FormatException(Tr.Do("File not found in helpdesk/ticketimportfiles") + ": " + Path.GetFileName(missing));
            }
            return files;
        }

        private static void AddNote(int ticketId, Func<string, string> cell, bool description)
        {
            int agent = Person(cell, "Agent");
            int userId = agent > 0 ? AgentController.GetCachedAgent(agent).UserID : Person(cell, "User");
            AddNote(ticketId, cell, description, userId, Files(cell), Date(cell("Date")));
        }

        /// <summary>A line's note (the description: type 3) with its files, and its history row, marked sent.</summary>
        private static void AddNote(int ticketId, Func<string, string> cell, bool description, int userId, List<string> files, DateTime date)
        {
            int type = description ? 3 : "Internal".Equals(cell("NoteType"), StringComparison.OrdinalIgnoreCase) ? 2 : 1;
            int noteId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (@date, @note, @tid, @type, @uid); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@date", date), DB.NewDBParameter("@note", cell("Note")), DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@type", type), DB.NewDBParameter("@uid", userId)));
            foreach (string file in files)
            {
                AttachmentController.Attach(ticketId, noteId, AttachmentController.StoreFile(File.ReadAllBytes(file)), Path.GetFileName(file));
            }
            TicketController.AddHistory(ticketId, description ? HistoryType.TicketCreated : type == 2 ? HistoryType.AddedInternalNote : HistoryType.AddedPublicNote, noteId,
                new Dictionary<string, object> { { "Status", 1 } });
        }
    }
}
