using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json;

/// <summary>
/// Code-behind of Calendar/CalendarActions.aspx, which the calendar page (Calendar/Default.aspx)
/// calls: "schedule" answers the events from "start" to "end" (milliseconds since 1970) whose title
/// holds "search" as the calendar's event list; "scheduleinfo" is the dialog of a new event (at
/// "date", "allday") or of event "id", whose form posts back here to be saved. The reply's
/// AddedRows are the saved event's title, description, id, start, end, colour, all-day flag,
/// agents, agent ids, team ids, creator, creator id, type and reminder flag, one cell each.
/// "cloneevent" is that dialog filled from event "id", saved as a new event with its agents and
/// teams. The page's drag and drop posts "eventdrop", "eventresize", "dragcopy" and "deleteevent";
/// its filters (changeEventTypeFilter, changeAgentFilter, changeTeamFilter: "ids") are kept in the
/// session user's CalendarSettings, which the page reads.
/// </summary>
public class calendar_CalendarActions : LS.NoViewStatePage
{
    private const string JsDate = "yyyy-MM-dd'T'HH:mm:ss";

    public Event ev = new Event { Start = DateTime.Now, End = DateTime.Now.AddHours(1) };
    public Dictionary<int, EventType> eventtypes = new Dictionary<int, EventType>();

    protected void Page_Load(object sender, EventArgs e)
    {
        switch (Request["action"])
        {
            case "schedule":
                Response.Write(JsonConvert.SerializeObject(Schedule()));
                Response.End();
                break;
            case "scheduleinfo":
            case "cloneevent":
                if (IsPostBack)
                {
                    General.ValidateCsrf();
                    Response.Write(Save().GetJson());
                    Response.End();
                    return;
                }
                eventtypes = EventTypeController.GetClonedCachedEventTypes();
                int id;
                DateTime date;
                if (int.TryParse(Request["id"], out id))
                {
                    ev = EventController.GetCachedEvent(id) ?? ev;
                }
                else if (DateTime.TryParse(Request["date"], CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    ev.Start = date;
                    ev.End = date.AddHours(1);
                    ev.IsAllDay = Request["allday"] == "1";
                }
                break;
            case "eventdrop":
            case "eventresize":
            case "dragcopy":
                General.ValidateCsrf();
                Response.Write(Move(Request["action"]));
                Response.End();
                break;
            case "deleteevent":
                General.ValidateCsrf();
                DB.ExecuteNonQuery("DELETE FROM nt_agents_events WHERE eventid = @id; DELETE FROM nt_teams_events WHERE eventid = @id; DELETE FROM nt_tickets_events WHERE eventid = @id",
                    DB.NewDBParameter("@id", ToInt(Request["id"])));
                CacheController.SetCacheItem(CacheItem.HelpdeskEvents, null);
                Response.End();
                break;
            case "changeEventTypeFilter":
            case "changeAgentFilter":
            case "changeTeamFilter":
                General.ValidateCsrf();
                CalendarSettings settings = LS.User.Current().CalendarSettings;
                List<int> ids = (Request["ids"] ?? "").Split(',').Where(x => x.Trim() != "").Select(ToInt).ToList();
                if (Request["action"] == "changeEventTypeFilter")
                {
                    settings.DisabledEventTypes = ids;
                }
                else if (Request["action"] == "changeAgentFilter")
                {
                    settings.FilteredAgents = ids;
                }
                else
                {
                    settings.FilteredTeams = ids;
                }
                Response.End();
                break;
        }
    }

    private static int ToInt(string value)
    {
        int number;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
    }

    /// <summary>
    /// Moves (eventdrop: start and end, and the all-day flag), lengthens (eventresize: end) or
    /// copies to the moved place (dragcopy, with its agents and teams) event "id" by "days" and
    /// "minutes"; answers "0" when the event then lies in the past, else "1".
    /// </summary>
    private string Move(string action)
    {
        Event moved = EventController.GetCachedEvent(ToInt(Request["id"]));
        if (moved == null)
        {
            Response.StatusCode = 404;
            return Tr.Do("The event does not exist anymore");
        }
        TimeSpan shift = TimeSpan.FromDays(ToInt(Request["days"])) + TimeSpan.FromMinutes(ToInt(Request["minutes"]));
        DateTime start = action == "eventresize" ? moved.Start : moved.Start + shift;
        DateTime end = moved.End + shift;
        bool allDay = action == "eventresize" ? moved.IsAllDay : Request["allday"] == "1";
        var values = new[] { DB.NewDBParameter("@id", moved.EventID), DB.NewDBParameter("@date", start), DB.NewDBParameter("@enddate", end), DB.NewDBParameter("@allday", allDay) };
        if (action == "dragcopy")
        {
            int copy = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO nt_tickets_events (Date, EndDate, Title, Description, TicketId, TypeId, AllDay, ShowToTeam)
                SELECT @date, @enddate, Title, Description, TicketId, TypeId, @allday, ShowToTeam FROM nt_tickets_events WHERE eventid = @id; SELECT CAST(SCOPE_IDENTITY() AS int)", values));
            CopyInvitations(moved.EventID, copy);
        }
        else
        {
            DB.ExecuteNonQuery("UPDATE nt_tickets_events SET Date = @date, EndDate = @enddate, AllDay = @allday WHERE eventid = @id", values);
        }
        CacheController.SetCacheItem(CacheItem.HelpdeskEvents, null);
        return end < DateTime.Now ? "0" : "1";
    }

    /// <summary>
    /// The agents and teams of event "from" (nt_agents_events, nt_teams_events) become those of event "to" too.
    /// </summary>
    private static void CopyInvitations(int from, int to)
    {
        DB.ExecuteNonQuery(@"INSERT INTO nt_agents_events (eventid, agentid, status) SELECT @to, agentid, status FROM nt_agents_events WHERE eventid = @from;
            INSERT INTO nt_teams_events (eventid, teamId, status) SELECT @to, teamId, status FROM nt_teams_events WHERE eventid = @from",
            DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to));
    }

    private List<Dictionary<string, object>> Schedule()
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        double start, end;
        DateTime from = double.TryParse(Request["start"], NumberStyles.Any, CultureInfo.InvariantCulture, out start) ? epoch.AddMilliseconds(start).ToLocalTime() : DateTime.MinValue;
        DateTime to = double.TryParse(Request["end"], NumberStyles.Any, CultureInfo.InvariantCulture, out end) ? epoch.AddMilliseconds(end).ToLocalTime() : DateTime.MaxValue;
        string search = Request["search"] ?? "";
        ILookup<int, string> agents = Invited("SELECT eventid, agentid FROM nt_agents_events");
        ILookup<int, string> teams = Invited("SELECT eventid, teamId FROM nt_teams_events");
        return EventController.GetClonedCachedEvents().Values
            .Where(x => x.Start < to && x.End >= from && (search == "" || (x.Title ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
            .Select(x => new Dictionary<string, object>
            {
                { "id", x.EventID }, { "title", x.Title }, { "description", x.Description }, { "start", x.Start.ToString(JsDate) }, { "end", x.End.ToString(JsDate) },
                { "allDay", x.IsAllDay }, { "color", x.EventType == null ? "" : x.EventType.Color }, { "typeid", x.EventTypeID }, { "ticketid", x.TicketID.ToString() },
                { "agents", "" }, { "agentids", string.Join(",", agents[x.EventID]) }, { "teamids", string.Join(",", teams[x.EventID]) }, { "repeat", 0 },
                { "editable", EventController.IsEventEditable(x) }, { "canedit", EventController.IsEventEditable(x) }
            }).ToList();
    }

    /// <summary>
    /// The ids (second column) of each event's agents or teams.
    /// </summary>
    private static ILookup<int, string> Invited(string query)
    {
        return DB.ExecuteDataset(query).Rows.Cast<System.Data.DataRow>().Where(r => r[0] != DBNull.Value && r[1] != DBNull.Value)
            .ToLookup(r => Convert.ToInt32(r[0]), r => Convert.ToString(r[1], CultureInfo.InvariantCulture));
    }

    private JsReturnObject Save()
    {
        var result = new JsReturnObject();
        User user = LS.User.Current();
        string format = user.DateFormat + " HH:mm";
        bool allDay = Request.Form["alllday"] != null;
        DateTime start, end;
        int type, id;
        string title = (Request.Form["title"] ?? "").Trim();
        if (title == "" || !int.TryParse(Request.Form["eventtype"], out type)
            || !DateTime.TryParseExact(Request.Form["startdate"] + " " + (allDay ? "00:00" : Request.Form["txtStart"]), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
            || !DateTime.TryParseExact(Request.Form["enddate"] + " " + (allDay ? "00:00" : Request.Form["txtEnd"]), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title, a type and the start and end");
            return result;
        }
        if (end < start)
        {
            result.Error = true;
            result.Emsg = Tr.Do("The end lies before the start");
            return result;
        }
        var values = new[]
        {
            DB.NewDBParameter("@date", start), DB.NewDBParameter("@enddate", end), DB.NewDBParameter("@title", title),
            DB.NewDBParameter("@description", Request.Form["description"] ?? ""), DB.NewDBParameter("@typeid", type), DB.NewDBParameter("@allday", allDay)
        };
        bool clone = Request["action"] == "cloneevent";
        if (!clone && int.TryParse(Request["id"], out id))
        {
            DB.ExecuteNonQuery("UPDATE nt_tickets_events SET Date = @date, EndDate = @enddate, Title = @title, Description = @description, TypeId = @typeid, AllDay = @allday WHERE eventid = @id",
                values.Concat(new[] { DB.NewDBParameter("@id", id) }).ToArray());
        }
        else
        {
            id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO nt_tickets_events (Date, EndDate, Title, Description, TicketId, TypeId, AllDay, ShowToTeam)
                VALUES (@date, @enddate, @title, @description, 0, @typeid, @allday, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", values));
            if (clone)
            {
                CopyInvitations(ToInt(Request["id"]), id);
            }
        }
        CacheController.SetCacheItem(CacheItem.HelpdeskEvents, null);
        EventType eventType;
        EventTypeController.GetClonedCachedEventTypes().TryGetValue(type, out eventType);
        foreach (string cell in new[]
        {
            title, Request.Form["description"] ?? "", id.ToString(), start.ToString(JsDate), end.ToString(JsDate), eventType == null ? "" : eventType.Color,
            allDay ? "1" : "0", "", "", "", user.Displayname, user.UserId.ToString(), type.ToString(), "False"
        })
        {
            result.AddedRows.Add(new[] { cell });
        }
        return result;
    }
}
