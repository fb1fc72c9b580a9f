using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using LS.WS;
using LS.WS.Exclude;
using Newtonsoft.Json;
using PrineMex.BL.Mailing;

public partial class helpdesk_HelpdeskActions
{
    /// <summary>
    /// The text the note and description editors show: for "editnote" the note "id", for
    /// "editdescription" the description (the note of type 3) of ticket "id".
    /// </summary>
    protected string strdata = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["action"] == "savenewticket")
        {
            Response.Write(SaveNewTicket().GetJson());
            return;
        }
        if (TicketPageAction() || DialogAction())
        {
            return;
        }
        switch (Request["action"])
        {
            case "alltickets":
            case "fullsearch":
                int page;
                int total;
                var list = new JsReturnObject();
                list.AddedRows = TicketListController.GetTickets(TicketListController.ReadOptions(Request), int.TryParse(Request["page"], out page) ? page : 1, out total);
                list.Emsg = total.ToString(CultureInfo.InvariantCulture);
                Reply(list.GetJson());
                return;
            case "getcustomfilter":
                Reply(GetCustomFilter().GetJson());
                return;
            case "OpenRequiredFields":
                // Whether a ticket to close has fields that must be filled first: ticket fields have no such setting.
                Reply("False");
                return;
            case "getdescription":
                Reply(GetDescription().GetJson());
                return;
            case "getdateinfo":
                DateTime now = DateTime.Now;
                var date = new JsReturnObject();
                date.AddedRows.Add(new[] { now.ToString("o", CultureInfo.InvariantCulture), now.ToString(LS.User.Current().DateFormat ?? "yyyy-MM-dd", CultureInfo.InvariantCulture), now.ToString("HH:mm", CultureInfo.InvariantCulture) });
                Reply(date.GetJson());
                return;
            case "clientslist":
                Reply(ClientsList().GetJson());
                return;
            case "lastupdatedtickets":
                Reply(LastUpdatedTickets().GetJson());
                return;
            case "getassets":
                Reply(TicketActions.GetAssets(Request["s"], Int("page"), Math.Max(Int("length"), 1)).GetJson());
                return;
        }
        if (Request.HttpMethod == "POST")
        {
            JsReturnObject changed = ChangeTickets(Request["action"]);
            if (changed != null)
            {
                Reply(changed.GetJson());
                return;
            }
        }
        if (Request.HttpMethod == "POST" && Request["action"] == "renamefiler")
        {
            Reply(RenameFilter().GetJson());
            return;
        }
        if (IsPostBack)
        {
            return;
        }
        if (Request["action"] == "editnote")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", Request["id"])));
        }
        else if (Request["action"] == "editdescription")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @p1 AND notetype = 3", DB.NewDBParameter("@p1", Request["id"])));
        }
    }

    /// <summary>The whole answer of an action the ticket list's script posts.</summary>
    private void Reply(string text)
    {
        Response.Write(text);
        Response.End();
    }

    /// <summary>
    /// getcustomfilter&amp;istab=1&amp;id=...: the filter options a tab of the ticket list shows; istab=0: a saved filter's
    /// (0: none), as the list fills its filter menu from them (TicketListController.GetFilterRows).
    /// </summary>
    private JsReturnObject GetCustomFilter()
    {
        var result = new JsReturnObject();
        int id;
        int.TryParse(Request["id"], out id);
        Dictionary<string, string> options = new Dictionary<string, string>();
        int filterId = id;
        if (Request["istab"] == "1")
        {
            DataRow tab = TicketListController.GetTab(id);
            options = tab == null ? options : TicketListController.ParseOptions(Convert.ToString(tab["options"], CultureInfo.InvariantCulture));
            filterId = tab == null ? -2 : Convert.ToInt32(tab["filterid"], CultureInfo.InvariantCulture);
        }
        else if (id > 0)
        {
            DataRow saved = TicketListController.GetFilters().Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["filterid"], CultureInfo.InvariantCulture) == id);
            if (saved == null)
            {
                result.Error = true;
                result.Emsg = Tr.Do("The filter was not found");
                return result;
            }
            options = TicketListController.ParseOptions(Convert.ToString(saved["options"], CultureInfo.InvariantCulture));
        }
        result.AddedRows = TicketListController.GetFilterRows(filterId, options);
        return result;
    }

    /// <summary>getdescription&amp;tid=...: the ticket's description, which the list shows on hovering its subject.</summary>
    private JsReturnObject GetDescription()
    {
        var result = new JsReturnObject();
        int ticketId;
        if (!int.TryParse(Request["tid"], out ticketId) || !TicketController.HasTicketAccess(ticketId))
        {
            result.Error = true;
            return result;
        }
        result.AddedRows.Add(new[] { Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @tid AND notetype = 3", DB.NewDBParameter("@tid", ticketId))) });
        result.Emsg = "1";
        return result;
    }

    /// <summary>clientslist: the names of the users (agent=1: the agents) that contain srch, for the list's name filters.</summary>
    private JsReturnObject ClientsList()
    {
        var result = new JsReturnObject();
        DataTable names = DB.ExecuteDataset("SELECT DISTINCT htblusers.name FROM htblusers" + (Request["agent"] == "1" ? " INNER JOIN htblagents ON htblagents.userid = htblusers.userid" : "")
            + " WHERE htblusers.name LIKE @srch ORDER BY htblusers.name", DB.NewDBParameter("@srch", "%" + (Request["srch"] ?? "") + "%"));
        foreach (DataRow name in names.Rows)
        {
            result.AddedRows.Add(new[] { Convert.ToString(name[0]) });
        }
        return result;
    }

    /// <summary>
    /// lastupdatedtickets, which the list's script posts each minute with its filter options, the ids it shows
    /// (currenttickets) and when it got them (lastupdated, a JSON date): AddedRows are the rows to put in (html, id,
    /// the id of the row before it or "0"), ErrorType the ids to drop, Emsg the number of tickets the filter selects.
    /// </summary>
    private JsReturnObject LastUpdatedTickets()
    {
        var result = new JsReturnObject();
        DateTime since;
        if (!DateTime.TryParse(Request["lastupdated"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out since))
        {
            since = DateTime.UtcNow;
        }
        var shown = new List<int>();
        foreach (string id in (Request["currenttickets"] ?? "").Split(','))
        {
            int ticketId;
            if (int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticketId))
            {
                shown.Add(ticketId);
            }
        }
        int total;
        List<int> drop;
        result.AddedRows = TicketListController.GetUpdatedTickets(TicketListController.ReadOptions(Request), Math.Max(Int("page"), 1), shown, since.ToLocalTime(), out total, out drop);
        result.ErrorType = string.Join(",", drop);
        result.Emsg = total.ToString(CultureInfo.InvariantCulture);
        return result;
    }

    private int Int(string name)
    {
        int value;
        return int.TryParse(Request[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    /// <summary>
    /// The tickets an action posts that the user may edit: the list's "ids" or "ticks" (7|8) or the keys of the JSON
    /// object its dialogs post under their button's name; else the ticket page's one ticket (the field idField of
    /// the URL).
    /// </summary>
    private List<int> Tickets(string button, string idField)
    {
        var ids = new List<string> { Request.Form["ids"], Request.Form["ticks"] };
        string posted = button == null ? null : Request.Form[Strings.UCaseFirst(Tr.Do(button))];
        if (!string.IsNullOrEmpty(posted))
        {
            ids.AddRange(JsonConvert.DeserializeObject<Dictionary<string, object>>(posted).Keys);
        }
        if (ids.All(string.IsNullOrEmpty) && idField != null)
        {
            ids.Add(Request.QueryString[idField]);
        }
        return TicketActions.Editable(ids);
    }

    /// <summary>
    /// The posted changes to tickets (TicketActions) of the ticket list's bulk actions and of the ticket page;
    /// null for another action.
    /// </summary>
    private JsReturnObject ChangeTickets(string action)
    {
        switch (action)
        {
            case "flag": case "unflag": case "addmultifollowup": case "addfollowup": case "addmulticustomfollowup": case "addcustomfollowup":
            case "changesla": case "customsla": case "removesla": case "spamtickets": case "despamify": case "deletetickets":
            case "subscribeself": case "addmultiplesubscription": case "addsubscription": case "removesubscriptions": case "altersubscription":
            case "maychangeteam": case "changeteams": case "changetypes": case "changepriorities": case "setpersonal": case "unassignall": case "unassign":
            case "addasset": case "addassettoticket": case "checkticketagent": case "assignone": case "assignself": case "selectcustomfields":
                General.ValidateCsrf();
                break;
            case "assigntickets":
                break;
            default:
                return null;
        }
        switch (action)
        {
            case "flag":
            case "unflag":
                return TicketActions.Flag(Tickets(null, "id"), action == "flag");
            case "addmultifollowup":
            case "addfollowup":
                return TicketActions.FollowUp(Tickets(null, "id"), Int("length"));
            case "addmulticustomfollowup":
            case "addcustomfollowup":
                return TicketActions.FollowUp(Tickets("Ok", "id"), Math.Max(Int("custfol"), 0));
            case "changesla":
                return TicketActions.ChangeSla(Tickets("Alter", "id"), new TimeSpan(Int("sladay"), Int("slahour"), Int("slaminute"), 0));
            case "customsla":
                return TicketActions.CustomSla(Tickets("Ok", "id"), Request.Form["slaname"], new TimeSpan(Int("sladay1"), Int("slahour1"), Int("slaminute1"), 0),
                    new TimeSpan(Int("sladay2"), Int("slahour2"), Int("slaminute2"), 0), Request.Form["nowdate"] != null);
            case "removesla":
                return TicketActions.RemoveSla(Tickets(null, "id"));
            case "spamtickets":
            case "despamify":
                return TicketActions.SetSpam(Tickets(null, "tid"), action == "spamtickets");
            case "deletetickets":
                return TicketActions.Delete(Tickets(null, null));
            case "subscribeself":
                return TicketActions.Subscribe(Tickets(null, null), new[] { LS.User.Current().AgentId }, 1);
            case "addmultiplesubscription":
            case "addsubscription":
                return TicketActions.Subscribe(Tickets("Ok", "id"), (Request.Form["agentid"] ?? "").Split(',').Select(a => { int id; return int.TryParse(a, out id) ? id : 0; }), Int("type"));
            case "removesubscriptions":
                return TicketActions.Unsubscribe(Tickets(null, null), LS.User.Current().AgentId);
            case "altersubscription":
                return TicketActions.AlterSubscription(Int("id"), Int("type"));
            case "maychangeteam":
                return TicketActions.MayChangeTeam(Tickets(null, null), (Request.Form["ids"] ?? "").Split('|').Length);
            case "changeteams":
                return TicketActions.ChangeTeam(Tickets("Ok", "tid"), Int("teamid"), Int("subscr"));
            case "changetypes":
                return TicketActions.ChangeType(Tickets("Alter", "tid"), Int("typeid"), Request.Form["adjustteam"] != null);
            case "changepriorities":
                return TicketActions.ChangePriority(Tickets("Alter", "tid"), Int("priority"));
            case "setpersonal":
                return TicketActions.SetPersonal(Tickets(null, null), Request["type"] == "1");
            case "unassignall":
            case "unassign":
                return TicketActions.Unassign(Tickets(null, "id"));
            case "addasset":
                return TicketActions.AddAssets(Tickets("Add", "tid"), JsonConvert.DeserializeObject<List<int>>(Request.Form["agentid"] ?? "[]"));
            case "addassettoticket":
                return TicketActions.AddAssets(Tickets(null, "tid"), new[] { Int("id") });
            case "assigntickets":
                return TicketActions.Assign(Tickets("Assign", "id"), Int("agentid"), Int("subscr"), Int("subscr2"));
            case "checkticketagent":
                return TicketActions.CheckAgent(Int("id"));
            case "assignone":
            case "assignself":
                Reply(TicketActions.AssignSelf(Int("id")));
                return null;
            default:
                string columns = Request.Form["selectedcustomfields"] ?? "";
                return System.Text.RegularExpressions.Regex.IsMatch(columns, "^([12][0-9]+(\\|[12][0-9]+)*)?$")
                    ? new JsReturnObject { AddedRows = { new[] { columns } } } : new JsReturnObject { Error = true, Emsg = Tr.Do("Unknown column") };
        }
    }

    /// <summary>The rename dialog of a saved ticket filter (renamefiler&amp;fid=...) posted: its new title (newtitle) in Emsg.</summary>
    private JsReturnObject RenameFilter()
    {
        var result = new JsReturnObject();
        string title = (Request.Form["newtitle"] ?? "").Trim();
        int filterId;
        if (title == "" || !int.TryParse(Request["fid"], out filterId) || DB.ExecuteNonQuery("UPDATE htblcustomticketfilters SET title = @title WHERE filterid = @filterid AND agentid = @agentid",
            DB.NewDBParameter("@title", title), DB.NewDBParameter("@filterid", filterId), DB.NewDBParameter("@agentid", LS.User.Current().AgentId)) < 1)
        {
            result.Error = true;
            result.Emsg = Tr.Do("Please fill in a title");
            return result;
        }
        int tab = TicketListController.FindTab(filterId);
        if (tab >= 0)
        {
            TicketListController.GetTab(tab)["title"] = title;
        }
        result.Emsg = HttpUtility.HtmlEncode(title);
        return result;
    }

    /// <summary>
    /// The body of the add asset form (BuildControladdassetfrm); the compiled page writes it.
    /// </summary>
    protected virtual void Renderaddassetfrm(HtmlTextWriter writer, Control parameterContainer)
    {
    }

    /// <summary>
    /// The new ticket form (helpdesk/NewTicket.aspx) posted: the ticket of the user concerning
    /// (clientconcerning) with its subject, type, priority and source, opened in its type's default
    /// state and team; its description is its note of type 3; the assets concerning (";"-separated)
    /// are linked to it, its further fields stored (SaveNewTicketFields) and the agent chosen (agentassign) takes it; its history row has the service
    /// mail it (to the user concerning when the agent initiated it, agentinit). Emsg carries the new
    /// ticket's id, which the form's script opens.
    /// </summary>
    private JsReturnObject SaveNewTicket()
    {
        General.ValidateCsrf();
        var result = new JsReturnObject();
        User user = LS.User.Current();
        int typeId, priority, source, fromUser, agent;
        TicketType type = int.TryParse(Request.Form["ttype"], out typeId) ? TicketTypeController.GetCachedTicketType(typeId) : null;
        string subject = (Request.Form["tsubject"] ?? "").Trim();
        if (type == null || !type.Enabled || subject == "")
        {
            result.Error = true;
            result.Emsg = subject == "" ? Tr.Do("Please fill in a subject") : Tr.Do("Unknown ticket type");
            return result;
        }
        DataTable setup = Application["hdsetup"] as DataTable;
        if (!int.TryParse(Request.Form["tpriority"], out priority))
        {
            priority = setup != null && setup.Rows.Count > 0 ? Utils.FixDbNull<int>(setup.Rows[0]["defaultpriority"]) : 0;
        }
        if (!int.TryParse(Request.Form["sourceselect"], out source))
        {
            source = setup != null && setup.Rows.Count > 0 ? Utils.FixDbNull<int>(setup.Rows[0]["defaultsourceid"]) : 0;
        }
        if (!user.IsAgent() || !int.TryParse(Request.Form["clientconcerning"], out fromUser))
        {
            fromUser = user.UserId;
        }
        object agentId = user.IsAgent() && int.TryParse(Request.Form["agentassign"], out agent) && agent > 0 ? (object)agent : DBNull.Value;
        int ticketId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, agentid, sourceid, agentinitiated, spam, teamid)
            VALUES (GETDATE(), @fromuserid, @subject, @tickettypeid, @priority, @ticketstateid, @agentid, @sourceid, @agentinitiated, 0, @teamid); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@fromuserid", fromUser), DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@tickettypeid", type.TicketTypeID),
            DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@ticketstateid", type.DefaultState), DB.NewDBParameter("@agentid", agentId),
            DB.NewDBParameter("@sourceid", source), DB.NewDBParameter("@agentinitiated", user.IsAgent() && Request.Form["agentinit"] != null),
            DB.NewDBParameter("@teamid", type.DefaultTeam > 0 ? (object)type.DefaultTeam : DBNull.Value)));
        int noteId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), @note, @ticketid, 3, @userid); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@note", Request.Form["tdescription"] ?? ""), DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@userid", user.UserId)));
        if (type.DefaultTeam > 0)
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@teamid, @ticketid)", DB.NewDBParameter("@teamid", type.DefaultTeam), DB.NewDBParameter("@ticketid", ticketId));
        }
        foreach (string asset in (Request.Form["assetsconcerning"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketasset (assetid, ticketid) VALUES (@assetid, @ticketid)", DB.NewDBParameter("@assetid", int.Parse(asset)), DB.NewDBParameter("@ticketid", ticketId));
        }
        SaveNewTicketFields(ticketId, noteId);
        TicketController.AddHistory(ticketId, agentId == DBNull.Value ? HistoryType.TicketCreated : HistoryType.TicketCreatedAndAgentAssigned, noteId);
        result.Emsg = ticketId.ToString();
        return result;
    }
}
