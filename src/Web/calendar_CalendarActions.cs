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
/// </summary>
public class calendar_CalendarActions : LS.NoViewStatePage
{
    private const string JsDate = "yyyy-MM-dd'T'HH:mm:ss";

    public Event ev = new Event { Start = DateTime.Now, End = DateTime.Now.AddHours(1) };
    public Dictionary<int, EventType> eventtypes = new Dictionary<int, EventType>();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["action"] == "schedule")
        {
            Response.Write(JsonConvert.SerializeObject(Schedule()));
            Response.End();
        }
        else if (Request["action"] == "scheduleinfo")
        {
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
        }
    }

    private List<Dictionary<string, object>> Schedule()
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        double start, end;
        DateTime from = double.TryParse(Request["start"], NumberStyles.Any, CultureInfo.InvariantCulture, out start) ? epoch.AddMilliseconds(start).ToLocalTime() : DateTime.MinValue;
        DateTime to = double.TryParse(Request["end"], NumberStyles.Any, CultureInfo.InvariantCulture, out end) ? epoch.AddMilliseconds(end).ToLocalTime() : DateTime.MaxValue;
        string search = Request["search"] ?? "";
        return EventController.GetClonedCachedEvents().Values
            .Where(x => x.Start < to && x.End >= from && (search == "" || (x.Title ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
            .Select(x => new Dictionary<string, object>
            {
                { "id", x.EventID }, { "title", x.Title }, { "description", x.Description }, { "start", x.Start.ToString(JsDate) }, { "end", x.End.ToString(JsDate) },
                { "allDay", x.IsAllDay }, { "color", x.EventType == null ? "" : x.EventType.Color }, { "typeid", x.EventTypeID }, { "ticketid", x.TicketID.ToString() },
                { "agents", "" }, { "agentids", "" }, { "teamids", "" }, { "repeat", 0 }, { "editable", EventController.IsEventEditable(x) }
            }).ToList();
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
        if (int.TryParse(Request["id"], out id))
        {
            DB.ExecuteNonQuery("UPDATE nt_tickets_events SET Date = @date, EndDate = @enddate, Title = @title, Description = @description, TypeId = @typeid, AllDay = @allday WHERE eventid = @id",
                values.Concat(new[] { DB.NewDBParameter("@id", id) }).ToArray());
        }
        else
        {
            id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO nt_tickets_events (Date, EndDate, Title, Description, TicketId, TypeId, AllDay, ShowToTeam)
                VALUES (@date, @enddate, @title, @description, 0, @typeid, @allday, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", values));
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
