using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS;
using LS.WS.Exclude;
using Newtonsoft.Json;
using PrineMex.BL.Mailing;

/// <summary>
/// The actions the ticket page's script (js/ticket.js.aspx) makes on one ticket, and the OK of its dialogs: each
/// change is stored where the pages and the service read it, with its history row (Histories).
/// </summary>
public partial class helpdesk_HelpdeskActions
{
    /// <summary>Answers the ticket page's actions; false for any other action.</summary>
    private bool TicketPageAction()
    {
        bool post = Request.HttpMethod == "POST";
        switch (Request["action"])
        {
            case "pollticket":
                Reply(JsonConvert.SerializeObject(PollTicket()));
                return true;
            case "getattachement":
                SendAttachment();
                return true;
            case "gettickethistory":
                Reply(TicketHistory().GetJson());
                return true;
            case "geticalendar":
                Reply(Calendar().GetJson());
                return true;
        }
        if (!post)
        {
            return false;
        }
        Func<JsReturnObject> action;
        switch (Request["action"])
        {
            case "editnote": action = EditNote; break;
            case "settimeworked": action = SetTimeWorked; break;
            case "tryresending": action = TryResending; break;
            case "changeuser": action = ChangeUser; break;
            case "delasset": action = DeleteAsset; break;
            case "deleteccuser": action = () => RemoveCCUsers(IntOf(Request["tid"]), new[] { IntOf(Request["uid"]) }); break;
            case "addccclient": action = () => AddCCUsers(IntOf(Request["tid"]), SelectedUsers()); break;
            case "addfromoutside": action = () => AddCCUsers(IntOf(Request["id"]), Ids(Request.Form["cctoadd"])); break;
            case "removeccclient": action = () => RemoveCCUsers(IntOf(Request["tid"]), Ids(Request.Form["clients"])); break;
            case "edittickclient": action = EditTicketUser; break;
            case "deleteattachment": action = () => DeleteAttachment(false); break;
            case "deletesingleattachment": action = () => DeleteAttachment(true); break;
            case "duplicateticket": action = DuplicateTicket; break;
            case "editdescription": action = EditDescription; break;
            case "removetask": action = RemoveTask; break;
            case "savefrmticket": action = SaveTicketForm; break;
            case "addnewtemplate": action = () => SaveTemplate(0); break;
            case "edittemplate": action = () => SaveTemplate(IntOf(Request["id"])); break;
            case "deltemplate": action = DeleteTemplate; break;
            case "selecttemplate": action = SelectTemplate; break;
            default: return false;
        }
        General.ValidateCsrf();
        Reply(action().GetJson());
        return true;
    }

    private static int IntOf(string value)
    {
        int number;
        return int.TryParse(value, out number) ? number : 0;
    }

    /// <summary>The numbers of a list separated by commas, pipes or semicolons.</summary>
    private static List<int> Ids(string list)
    {
        return (list ?? "").Split(new[] { ',', '|', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.All(char.IsDigit)).Select(int.Parse).Distinct().ToList();
    }

    private static JsReturnObject Failure(string message)
    {
        return new JsReturnObject { Error = true, ErrorType = "known", Emsg = message };
    }

    /// <summary>The ticket of a note; 0 when there is none.</summary>
    private static int TicketOfNote(int noteId)
    {
        return IntOf(Convert.ToString(DB.ExecuteScalar("SELECT ticketid FROM htblnotes WHERE noteid = @nid", DB.NewDBParameter("@nid", noteId))));
    }

    private static string UserName(object userId)
    {
        return Convert.ToString(DB.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @uid", DB.NewDBParameter("@uid", userId ?? DBNull.Value)));
    }

    private static string FormatDate(object date)
    {
        return date is DateTime ? ((DateTime)date).ToString(LS.User.Current().DateFormat + " HH:mm", CultureInfo.InvariantCulture) : "";
    }

    /// <summary>The avatar of a helpdesk user, as the notes page shows it.</summary>
    private static string Avatar(string userId, string userDomain, string userName, string name)
    {
        string path = General.PathPrefix() + "thumbnail.aspx?" + (userDomain != "" && userName != ""
            ? "user=" + HttpUtility.UrlEncode(userName) + "&domain=" + HttpUtility.UrlEncode(userDomain)
            : "user=" + HttpUtility.UrlEncode(name) + "&uid=" + HttpUtility.UrlEncode(userId));
        return path + "&size=32&name=" + HttpUtility.UrlEncode(name) + LS.WS.HelpdeskActions.GetUserImageVersion(userId, userDomain, userName);
    }

    /// <summary>
    /// pollticket&amp;tid=... (every 20 s): what changed on the ticket since the page's last note, file
    /// (attachment) and event, and its current data, in the fields the script reads.
    /// </summary>
    private Dictionary<string, object> PollTicket()
    {
        int ticketId = IntOf(Request["tid"]);
        var poll = new Dictionary<string, object>();
        DataTable tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        if (tickets.Rows.Count == 0 || !TicketController.HasTicketAccess(ticketId))
        {
            poll["Redirect"] = true;
            return poll;
        }
        DataRow ticket = tickets.Rows[0];
        User user = LS.User.Current();
        bool agent = user.IsAgent();
        var tid = DB.NewDBParameter("@tid", ticketId);

        DataTable notes = DB.ExecuteDataset(@"SELECT n.noteid, n.notetype, n.note, n.date, n.userid, n.dtype, u.email, u.userdomain, u.username, u.name, a.agentid FROM htblnotes n
            INNER JOIN htblusers u ON u.userid = n.userid LEFT OUTER JOIN htblagents a ON a.userid = n.userid
            WHERE n.ticketid = @tid AND n.noteid > @last AND n.notetype IN (1, 2) ORDER BY n.noteid", tid, DB.NewDBParameter("@last", IntOf(Request["lastnoteid"])));
        poll["Lastnotes"] = notes.Rows.Cast<DataRow>().Where(n => agent || Convert.ToInt32(n["notetype"]) == 1).Select(n => new[]
        {
            n["noteid"].ToString(), n["notetype"].ToString(), n["note"].ToString(), FormatDate(n["date"]), n["userid"].ToString(), n["email"].ToString(),
            n["userdomain"].ToString(), n["username"].ToString(), n["name"].ToString(), HttpUtility.HtmlEncode(n["name"].ToString()), "",
            MayEditNote(n) ? "1" : "0", n["dtype"].ToString(), Avatar(n["userid"].ToString(), n["userdomain"].ToString(), n["username"].ToString(), n["name"].ToString())
        }).ToList();

        DataTable files = DB.ExecuteDataset(@"SELECT a.attachmentid, a.fileid, a.filename, a.noteid, f.uid, f.bithash FROM htblattachements a INNER JOIN htblfiles f ON f.fileid = a.fileid
            INNER JOIN htblnotes n ON n.noteid = a.noteid WHERE a.ticketid = @tid AND a.attachmentid > @last" + (agent ? "" : " AND n.notetype <> 2") + " ORDER BY a.attachmentid",
            tid, DB.NewDBParameter("@last", IntOf(Request["lastfileid"])));
        poll["Lastfiles"] = files.Rows.Cast<DataRow>().Select(f => new[]
        {
            f["uid"].ToString(), HttpUtility.HtmlEncode(f["filename"].ToString()), General.GetIcon(f["filename"].ToString()), f["attachmentid"].ToString(), f["noteid"].ToString(),
            f["bithash"].ToString(), f["attachmentid"].ToString(), f["fileid"].ToString()
        }).ToList();

        DataTable events = DB.ExecuteDataset("SELECT * FROM nt_tickets_events WHERE TicketId = @tid AND eventid > @last ORDER BY eventid", tid, DB.NewDBParameter("@last", IntOf(Request["lastscheduleid"])));
        poll["Lastschedules"] = events.Rows.Cast<DataRow>().Select(e => new[]
        {
            e["eventid"].ToString(), HttpUtility.HtmlEncode(e["Title"].ToString()), FormatDate(e["Date"]), FormatDate(e["EndDate"]), HttpUtility.HtmlEncode(e["Description"].ToString()), "",
            EventController.IsEventEditable(EventController.GetCachedEvent(Convert.ToInt32(e["eventid"]))) ? "True" : "False", "False", "", "", ""
        }).ToList();
        poll["DeletedAttachments"] = new List<string[]>();

        Agent ticketAgent = ticket["agentid"] == DBNull.Value ? null : AgentController.GetCachedAgent(Convert.ToInt32(ticket["agentid"]));
        State state = StateController.GetCachedState(IntOf(ticket["ticketstateid"].ToString()));
        TicketType type = TicketTypeController.GetCachedTicketType(IntOf(ticket["tickettypeid"].ToString()));
        Priority priority;
        PriorityController.GetClonedCachedPriorities().TryGetValue(IntOf(ticket["priority"].ToString()), out priority);
        Team team;
        TeamController.GetClonedCachedTeams().TryGetValue(IntOf(ticket["teamid"].ToString()), out team);
        poll["TicketData"] = new[]
        {
            ticketAgent == null || ticketAgent.Client == null ? "" : HttpUtility.HtmlEncode(ticketAgent.Client.Name), ticket["agentid"].ToString(), "",
            state == null ? "" : HttpUtility.HtmlEncode(state.GetNameTranslation(user.Lang)), LS.WS.HelpdeskActions.GetStateStyle(ticket["ticketstateid"].ToString(), ""),
            ticket["ticketstateid"].ToString() == "1" ? "1" : "0", type == null ? "" : HttpUtility.HtmlEncode(type.GetNameTranslation(user.Lang)), type == null ? "" : type.Icon,
            team == null ? "" : HttpUtility.HtmlEncode(team.GetNameTranslation(user.Lang)), team == null ? "" : team.Color, priority == null ? "" : priority.Color,
            priority == null ? "" : HttpUtility.HtmlEncode(priority.GetNameTranslation(user.Lang))
        };
        poll["AgentImg"] = "agent.png";

        DataRow last = DB.ExecuteDataset("SELECT TOP 1 h.HistoryID, h.Status, h.Date, u.name FROM Histories h LEFT OUTER JOIN htblusers u ON u.userid = h.UserID WHERE h.TicketID = @tid ORDER BY h.HistoryID DESC", tid)
            .Rows.Cast<DataRow>().FirstOrDefault();
        poll["Status"] = last == null || last["Status"] == DBNull.Value ? "1" : last["Status"].ToString();
        poll["LastUpdate"] = last == null ? "" : last["HistoryID"].ToString();
        poll["UpdateText"] = poll["updateText"] = last == null ? "" : HttpUtility.HtmlEncode(Tr.Do("last updated on") + " " + FormatDate(last["Date"]) + " " + Tr.Do("by") + " ") + "<b>" + HttpUtility.HtmlEncode(last["name"].ToString()) + "</b>";
        poll["EditRestriction"] = 0;
        poll["EditingUsers"] = "";
        poll["AddingNotes"] = 0;
        poll["NoteUsers"] = "";
        poll["EditedNotes"] = DB.ExecuteDataset("SELECT noteid, note FROM htblnotes WHERE ticketid = @tid AND noteid IN (SELECT CAST(noteid AS int) FROM htblnotehistory)", tid)
            .Rows.Cast<DataRow>().Select(n => new[] { n["noteid"].ToString(), n["note"].ToString(), "1" }).ToList();
        poll["SLA"] = HttpUtility.HtmlEncode(ticket["slaname"].ToString());
        TimeSpan age = DateTime.Now - (ticket["date"] is DateTime ? (DateTime)ticket["date"] : DateTime.Now);
        poll["Age"] = age.Days + " " + Tr.Do("days") + " " + age.Hours + " " + Tr.Do("hours");
        poll["Subscribers"] = DB.ExecuteDataset(@"SELECT s.subscriberid, s.type, u.name, u.username, u.userdomain, u.userid FROM htblticketsubscribers s
            INNER JOIN htblagents a ON a.agentid = s.agentid INNER JOIN htblusers u ON u.userid = a.userid WHERE s.ticketid = @tid", tid)
            .Rows.Cast<DataRow>().Select(s => s.ItemArray.Select(Convert.ToString).ToArray()).ToList();
        poll["Flag"] = Flag(ticket);
        poll["Unsentnotes"] = DB.ExecuteDataset("SELECT DISTINCT NoteID FROM Histories WHERE TicketID = @tid AND Status = 2 AND NoteID IS NOT NULL", tid)
            .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        poll["Customfields"] = CustomFieldRows(ticketId);
        poll["Ispersonal"] = ticket["IsPersonal"] is bool && (bool)ticket["IsPersonal"] ? "1" : "0";
        poll["Subject"] = HttpUtility.HtmlEncode(ticket["subject"].ToString());
        poll["Description"] = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @tid AND notetype = 3", tid));
        DataTable worked = DB.ExecuteDataset("SELECT noteid, timeworked FROM htblnotes WHERE ticketid = @tid AND timeworked > 0", tid);
        poll["TimeWorked"] = ticket["timeworked"] is bool && (bool)ticket["timeworked"] ? "1" : "0";
        poll["NotesTimeWorked"] = worked.Rows.Cast<DataRow>().Select(n => n["noteid"] + "|" + TimeWorkedHtml(Convert.ToInt32(n["timeworked"]))).ToList();
        poll["TimeWorkedOn"] = worked.Rows.Count == 0 ? "" : Duration(worked.Rows.Cast<DataRow>().Sum(n => Convert.ToInt32(n["timeworked"])));
        poll["DescriptionEdit"] = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htbloldticketdata WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId.ToString()))) > 0
            ? HttpUtility.HtmlEncode(Tr.Do("Edited")) : "";
        poll["AddCCClient"] = false;
        poll["CCusers"] = LS.WS.HelpdeskActions.GetTicketCCusers(ticketId, false).Select(c => new[]
        {
            c.ClientID.ToString(), c.Name ?? "", c.Username ?? "", c.Userdomain ?? "", c.Email ?? "", c.Address ?? "", c.Company ?? "", c.Department ?? "", c.Telephone ?? "", c.Mobile ?? "", c.Userdomain ?? ""
        }).ToList();
        poll["OutsideNotes"] = DB.ExecuteDataset("SELECT noteid FROM htblnotes WHERE ticketid = @tid AND dtype = -2", tid).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        poll["ClientData"] = ClientData(ticket["fromuserid"]);
        poll["HistoryCount"] = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM Histories WHERE TicketID = @tid", tid));
        return poll;
    }

    /// <summary>Whether the user may edit a note, as the notes page offers it.</summary>
    private static bool MayEditNote(DataRow note)
    {
        User user = LS.User.Current();
        bool agent = user.IsAgent();
        return agent && note["agentid"] == DBNull.Value && user.IsInRole(Permission.HelpdeskEditNote)
            || agent && note["agentid"] != DBNull.Value && user.IsInRole(Permission.HelpdeskEditOtherUsersNotes)
            || note["userid"].ToString() == user.UserId.ToString();
    }

    /// <summary>A follow-up as the ticket page shows it: its days left and its flag's colour; "" without one.</summary>
    private static string Flag(DataRow ticket)
    {
        string flagged = ticket["Flagged"].ToString();
        if (flagged != "1" && !flagged.Equals("true", StringComparison.OrdinalIgnoreCase))
        {
            return "";
        }
        if (!(ticket["FlaggedDate"] is DateTime) || ((DateTime)ticket["FlaggedDate"]).Year <= 1900)
        {
            return "blue|blue";
        }
        int days = (((DateTime)ticket["FlaggedDate"]).Date - DateTime.Today).Days;
        return days + "|" + FlagColor(days);
    }

    /// <summary>The colour of a follow-up's flag that is due in days (overdue: fewer than 0).</summary>
    private static string FlagColor(int days)
    {
        return days <= 0 ? "red" : days <= 7 ? "orange" : "yellow";
    }

    /// <summary>The ticket's custom fields with their values, as rows of the ticket page's table.</summary>
    internal static string CustomFieldRows(int ticketId)
    {
        var rows = new StringBuilder();
        foreach (DataRow field in DB.ExecuteDataset(@"SELECT f.name, c.value FROM htblticketcustomfield c INNER JOIN htblcustomfields f ON f.fieldid = c.fieldid
            WHERE c.ticketid = @tid ORDER BY f.name", DB.NewDBParameter("@tid", ticketId)).Rows)
        {
            rows.Append("<tr><td><b>").Append(HttpUtility.HtmlEncode(field["name"])).Append(":</b></td><td>").Append(HttpUtility.HtmlEncode(field["value"])).Append("</td></tr>");
        }
        return rows.ToString();
    }

    private static string Duration(int minutes)
    {
        return (minutes / 1440 > 0 ? minutes / 1440 + " " + Tr.Do("days") + " " : "") + (minutes / 60 % 24 > 0 ? minutes / 60 % 24 + " " + Tr.Do("hours") + " " : "")
            + (minutes % 60 > 0 ? minutes % 60 + " " + Tr.Do("minutes") : "");
    }

    private static string TimeWorkedHtml(int minutes)
    {
        return "<b>&nbsp;" + HttpUtility.HtmlEncode(Tr.Do("Worked on")) + ":&nbsp;</b><span>" + HttpUtility.HtmlEncode(Duration(minutes)) + "</span>";
    }

    /// <summary>The ticket's user as the ticket page's user panel shows it.</summary>
    private static string[] ClientData(object userId)
    {
        DataTable users = DB.ExecuteDataset(@"SELECT u.*, (SELECT COUNT(*) FROM htblticket WHERE fromuserid = u.userid) AS tickets, (SELECT MIN(date) FROM htblticket WHERE fromuserid = u.userid) AS firstdate,
            (SELECT MAX(date) FROM htblticket WHERE fromuserid = u.userid) AS lastdate FROM htblusers u WHERE u.userid = @uid", DB.NewDBParameter("@uid", userId ?? DBNull.Value));
        if (users.Rows.Count == 0)
        {
            return new string[0];
        }
        DataRow u = users.Rows[0];
        Func<string, string> s = c => u[c].ToString();
        return new[]
        {
            s("userid"), s("name"), s("username"), s("userdomain"), s("email"), s("address"), s("company"), s("department"), s("telephone"), s("mobile"), s("info"), s("tickets"),
            FormatDate(u["firstdate"]), FormatDate(u["lastdate"]), Avatar(s("userid"), s("userdomain"), s("username"), s("name"))
        };
    }

    /// <summary>
    /// getattachement&amp;fileuid=...&amp;nid=...: the file attached to the note (a mailed one too), under its name.
    /// </summary>
    private void SendAttachment()
    {
        DataRow attachment = AttachmentController.Find(Request["fileuid"], IntOf(Request["nid"]));
        string path = attachment == null ? null : AttachmentController.PathOf(Request["fileuid"]);
        if (attachment == null || !TicketController.HasTicketAccess(Convert.ToInt32(attachment["ticketid"])) || !File.Exists(path))
        {
            Response.StatusCode = 404;
            Response.End();
            return;
        }
        string name = attachment["filename"].ToString();
        Response.Clear();
        Response.ContentType = MimeMapping.GetMimeMapping(name);
        Response.AddHeader("Content-Disposition", (General.GetIcon(name) == "picture.png" ? "inline" : "attachment") + "; filename=\"" + name.Replace("\"", "") + "\"");
        Response.WriteFile(path);
        Response.End();
    }

    /// <summary>
    /// The edit note dialog posted (id, text): the note's new text; its old text is kept in the note history
    /// (htblnotehistory). AddedRows[0][0] is the note.
    /// </summary>
    private JsReturnObject EditNote()
    {
        int noteId = IntOf(Request.Form["id"] ?? Request["id"]);
        int ticketId = TicketOfNote(noteId);
        DataRow note = DB.ExecuteDataset(@"SELECT n.*, a.agentid FROM htblnotes n LEFT OUTER JOIN htblagents a ON a.userid = n.userid WHERE n.noteid = @nid", DB.NewDBParameter("@nid", noteId))
            .Rows.Cast<DataRow>().FirstOrDefault();
        if (note == null || !TicketController.HasTicketAccess(ticketId) || !MayEditNote(note))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        string text = Request.Form["text"] ?? "";
        DB.ExecuteNonQuery("INSERT INTO htblnotehistory (date, note, noteid, userid) VALUES (@date, @note, @nid, @uid)", DB.NewDBParameter("@date", note["date"]),
            DB.NewDBParameter("@note", note["note"]), DB.NewDBParameter("@nid", noteId.ToString(CultureInfo.InvariantCulture)), DB.NewDBParameter("@uid", LS.User.Current().UserId));
        DB.ExecuteNonQuery("UPDATE htblnotes SET note = @note WHERE noteid = @nid", DB.NewDBParameter("@note", text), DB.NewDBParameter("@nid", noteId));
        TicketController.AddHistory(ticketId, HistoryType.EditedNote, noteId);
        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { text });
        return result;
    }

    /// <summary>
    /// The time worked dialog posted (id: the ticket, nid: the note; days, hours, minutes; remove=remove1 removes it):
    /// the note's time worked (htblnotes.timeworked, minutes), which the ticket then shows. AddedRows[0] is its text.
    /// </summary>
    private JsReturnObject SetTimeWorked()
    {
        int noteId = IntOf(Request["nid"]);
        int ticketId = TicketOfNote(noteId);
        if (ticketId == 0 || !TicketController.HasEditRights(ticketId))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        int minutes = Request.Form["remove"] == "remove1" ? 0 : IntOf(Request.Form["days"]) * 1440 + IntOf(Request.Form["hours"]) * 60 + IntOf(Request.Form["minutes"]);
        DB.ExecuteNonQuery("UPDATE htblnotes SET timeworked = @minutes WHERE noteid = @nid", DB.NewDBParameter("@minutes", minutes > 0 ? (object)minutes : DBNull.Value), DB.NewDBParameter("@nid", noteId));
        DB.ExecuteNonQuery("UPDATE htblticket SET timeworked = CASE WHEN EXISTS (SELECT noteid FROM htblnotes WHERE ticketid = @tid AND timeworked > 0) THEN 1 ELSE 0 END WHERE ticketid = @tid",
            DB.NewDBParameter("@tid", ticketId));
        TicketController.AddHistory(ticketId, minutes > 0 ? HistoryType.TimeWorkedEdited : HistoryType.TimeWorkedRemoved, noteId,
            new Dictionary<string, object> { { "Action", HttpUtility.HtmlEncode(Duration(minutes)) } });
        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { minutes > 0 ? TimeWorkedHtml(minutes) : "" });
        return result;
    }

    /// <summary>tryresending&amp;nid=...: the note's failed mails (history rows of status 2) go to the service's mail queue again.</summary>
    private JsReturnObject TryResending()
    {
        int noteId = IntOf(Request["nid"]);
        int ticketId = TicketOfNote(noteId);
        if (ticketId == 0 || !TicketController.HasTicketAccess(ticketId) || !LS.User.Current().IsAgent())
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DB.ExecuteNonQuery("UPDATE Histories SET Status = NULL WHERE TicketID = @tid AND NoteID = @nid AND Status = 2", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@nid", noteId));
        return new JsReturnObject();
    }

    /// <summary>changeuser&amp;tid=...&amp;uid=...: the ticket is the user's now.</summary>
    private JsReturnObject ChangeUser()
    {
        int ticketId = IntOf(Request["tid"]);
        int userId = IntOf(Request["uid"]);
        object old = DB.ExecuteScalar("SELECT fromuserid FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        if (!TicketController.HasEditRights(ticketId) || ClientController.GetCachedClient(userId) == null)
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DB.ExecuteNonQuery("UPDATE htblticket SET fromuserid = @uid WHERE ticketid = @tid", DB.NewDBParameter("@uid", userId), DB.NewDBParameter("@tid", ticketId));
        TicketController.AddHistory(ticketId, HistoryType.TicketuserAltered, null, new Dictionary<string, object>
        {
            { "UserID2", userId }, { "OldValue", UserName(old) }, { "NewValue", UserName(userId) }
        });
        return new JsReturnObject();
    }

    /// <summary>delasset&amp;tid=...&amp;assetid=...: the asset no longer concerns the ticket.</summary>
    private JsReturnObject DeleteAsset()
    {
        int ticketId = IntOf(Request["tid"]);
        int assetId = IntOf(Request["assetid"]);
        if (!TicketController.HasEditRights(ticketId))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        if (DB.ExecuteNonQuery("DELETE FROM htblticketasset WHERE ticketid = @tid AND assetid = @aid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@aid", assetId)) > 0)
        {
            TicketController.AddHistory(ticketId, HistoryType.AssetRemoved, null, new Dictionary<string, object> { { "AssetID", assetId } });
        }
        return new JsReturnObject();
    }

    /// <summary>The users the user selection dialog posted (clientid, and adclientid: directory users, added as helpdesk users).</summary>
    private List<int> SelectedUsers()
    {
        return Ids(Request.Form["clientid"]).Concat(Ids(Request.Form["adclientid"]).Select(ClientFromDirectory).Where(id => id > 0)).Distinct().ToList();
    }

    /// <summary>Copies the users on the ticket (CC users, htblticketuserrelation).</summary>
    private JsReturnObject AddCCUsers(int ticketId, IEnumerable<int> users)
    {
        if (!TicketController.HasTicketAccess(ticketId) || !LS.User.Current().IsAgent())
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        foreach (int userId in users.Where(u => ClientController.GetCachedClient(u) != null))
        {
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblticketuserrelation WHERE ticketid = @tid AND userid = @uid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", userId))) == 0)
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (@tid, @uid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", userId));
                TicketController.AddHistory(ticketId, HistoryType.CCClientAdded, null, new Dictionary<string, object> { { "UserID2", userId } });
            }
        }
        return new JsReturnObject();
    }

    private JsReturnObject RemoveCCUsers(int ticketId, IEnumerable<int> users)
    {
        if (!TicketController.HasEditRights(ticketId))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        foreach (int userId in users)
        {
            if (DB.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @tid AND userid = @uid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", userId)) > 0)
            {
                TicketController.AddHistory(ticketId, HistoryType.CCClientRemoved, null, new Dictionary<string, object> { { "UserID2", userId } });
            }
        }
        return new JsReturnObject();
    }

    /// <summary>
    /// The edit user data dialog posted (tid; the ticket user's name (displayname), e-mail, telephone, mobile, fax,
    /// company, department, address, description and info; delimg=1 removes the picture): the ticket's user changes.
    /// </summary>
    private JsReturnObject EditTicketUser()
    {
        int ticketId = IntOf(Request["tid"]);
        object userId = DB.ExecuteScalar("SELECT fromuserid FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        if (!TicketController.HasEditRights(ticketId) || userId == null || userId == DBNull.Value)
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        string name = (Request.Form["displayname"] ?? "").Trim();
        if (name == "")
        {
            return Failure(Tr.Do("Please fill in a name"));
        }
        var values = new List<System.Data.IDbDataParameter> { DB.NewDBParameter("@userid", userId), DB.NewDBParameter("@name", name) };
        string[] columns = { "email", "telephone", "mobile", "fax", "company", "department", "address", "description", "info" };
        var set = new StringBuilder("name = @name");
        foreach (string column in columns.Where(c => Request.Form[c] != null))
        {
            set.Append(", ").Append(column).Append(" = @").Append(column);
            values.Add(DB.NewDBParameter("@" + column, Request.Form[column].Trim()));
        }
        if (Request.Form["delimg"] == "1")
        {
            set.Append(", img = NULL");
        }
        DB.ExecuteNonQuery("UPDATE htblusers SET " + set + " WHERE userid = @userid", values.ToArray());
        CacheController.SetCacheItem(CacheItem.HelpdeskClients, null);
        TicketController.AddHistory(ticketId, HistoryType.UserDataAltered, null, new Dictionary<string, object> { { "UserID2", userId } });
        return new JsReturnObject();
    }

    /// <summary>
    /// deleteattachment&amp;attachmentid=...&amp;fileid=...: the file leaves every note of the attachment's ticket
    /// (single: deletesingleattachment leaves the other notes' copies).
    /// </summary>
    private JsReturnObject DeleteAttachment(bool single)
    {
        DataRow attachment = DB.ExecuteDataset("SELECT ticketid, fileid, filename FROM htblattachements WHERE attachmentid = @id", DB.NewDBParameter("@id", IntOf(Request["attachmentid"])))
            .Rows.Cast<DataRow>().FirstOrDefault();
        if (attachment == null || !TicketController.HasEditRights(Convert.ToInt32(attachment["ticketid"])) || !LS.User.Current().IsInRole(Permission.HelpdeskDeleteAttachment))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        int ticketId = Convert.ToInt32(attachment["ticketid"]);
        if (single)
        {
            DB.ExecuteNonQuery("DELETE FROM nt_tickets_attachment WHERE attachmentid = @id", DB.NewDBParameter("@id", IntOf(Request["attachmentid"])));
        }
        else
        {
            DB.ExecuteNonQuery("DELETE FROM nt_tickets_attachment WHERE TicketID = @tid AND AttachID = @fileid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fileid", attachment["fileid"]));
        }
        TicketController.AddHistory(ticketId, HistoryType.AttachmentRemoved, null, new Dictionary<string, object> { { "Action", HttpUtility.HtmlEncode(attachment["filename"].ToString()) } });
        return new JsReturnObject();
    }

    /// <summary>
    /// gettickethistory&amp;tid=...: the ticket's history rows in the cells makeTicketHistoryItem reads (type, by whom,
    /// when, name and icon or style of what changed, reason, mail status, action, number, new value, rule, -, internal).
    /// </summary>
    private JsReturnObject TicketHistory()
    {
        int ticketId = IntOf(Request["tid"]);
        var result = new JsReturnObject { Emsg = "0" };
        if (!TicketController.HasTicketAccess(ticketId))
        {
            result.Error = true;
            return result;
        }
        DataTable rows = DB.ExecuteDataset(@"SELECT h.*, u.name AS username, s.statename, s.color AS statecolor, ty.typename, ty.icon AS typeicon, p.name AS priorityname, p.color AS prioritycolor,
            te.teamname, te.color AS teamcolor, au.name AS agentname, aa.AssetName, at.AssetTypeIcon10, cf.name AS fieldname, u2.name AS username2, sa.name AS oldagentname, n.notetype
            FROM Histories h LEFT OUTER JOIN htblusers u ON u.userid = h.UserID
            LEFT OUTER JOIN htblticketstates s ON s.ticketstateid = h.TicketStateID LEFT OUTER JOIN htbltickettypes ty ON ty.tickettypeid = h.TicketTypeID
            LEFT OUTER JOIN htblpriorities p ON p.priority = h.Priority LEFT OUTER JOIN htblteams te ON te.teamid = h.TeamID
            LEFT OUTER JOIN htblagents ag ON ag.agentid = h.AgentID LEFT OUTER JOIN htblusers au ON au.userid = ag.userid
            LEFT OUTER JOIN tblAssets aa ON aa.AssetID = h.AssetID LEFT OUTER JOIN tsysAssetTypes at ON at.AssetType = aa.Assettype
            LEFT OUTER JOIN htblcustomfields cf ON cf.fieldid = h.FieldID LEFT OUTER JOIN htblusers u2 ON u2.userid = h.UserID2
            LEFT OUTER JOIN htblagents sg ON sg.agentid = h.AgentID2 LEFT OUTER JOIN htblusers sa ON sa.userid = sg.userid
            LEFT OUTER JOIN htblnotes n ON n.noteid = h.NoteID
            WHERE h.TicketID = @tid ORDER BY h.HistoryID", DB.NewDBParameter("@tid", ticketId));
        foreach (DataRow h in rows.Rows)
        {
            var type = (HistoryType)Convert.ToInt32(h["TypeID"]);
            string name = "", icon = "", action = h["Action"].ToString();
            switch (type)
            {
                case HistoryType.StatusChanged:
                case HistoryType.NoteAddedAndStateChanged:
                case HistoryType.InternalNoteAddedAndStateChanged:
                    name = h["statename"].ToString();
                    icon = LS.WS.HelpdeskActions.GetStateStyle(h["TicketStateID"].ToString(), "");
                    action = action == "" ? h["NoteID"].ToString() : action;
                    break;
                case HistoryType.TypeChanged:
                    name = h["typename"].ToString();
                    icon = h["typeicon"].ToString();
                    break;
                case HistoryType.PriorityChanged:
                    name = h["priorityname"].ToString();
                    icon = "background-color: " + h["prioritycolor"] + ";";
                    break;
                case HistoryType.TeamChanged:
                    name = h["teamname"].ToString();
                    icon = h["teamcolor"].ToString();
                    break;
                case HistoryType.AgentAssigned:
                case HistoryType.TicketCreatedAndAgentAssigned:
                    name = h["agentname"].ToString();
                    action = action == "" ? h["NoteID"].ToString() : action;
                    break;
                case HistoryType.Unassigned:
                    name = h["oldagentname"].ToString();
                    break;
                case HistoryType.Flagged:
                    // A follow-up in days (Type); without a date (-1, or a flag alone) its flag is blue.
                    icon = h["Type"] == DBNull.Value || Convert.ToInt32(h["Type"]) < 0 ? "blue" : FlagColor(Convert.ToInt32(h["Type"]));
                    break;
                case HistoryType.AssetAdded:
                case HistoryType.AssetRemoved:
                    name = h["AssetName"].ToString();
                    icon = h["AssetTypeIcon10"].ToString();
                    break;
                case HistoryType.CustomfieldAdded:
                case HistoryType.CustomfieldAltered:
                case HistoryType.CustomfieldRemoved:
                    name = h["fieldname"].ToString();
                    action = h["OldValue"].ToString();
                    break;
                case HistoryType.AddedPublicNote:
                case HistoryType.AddedInternalNote:
                    icon = h["NoteID"].ToString();
                    break;
                case HistoryType.TicketCreated:
                    action = h["NoteID"].ToString();
                    break;
                case HistoryType.TicketuserAltered:
                    icon = h["OldValue"].ToString();
                    break;
                case HistoryType.CCClientAdded:
                case HistoryType.CCClientRemoved:
                    icon = h["username2"].ToString();
                    break;
                case HistoryType.UserTransfer:
                    name = h["OldValue"].ToString();
                    icon = h["NewValue"].ToString();
                    break;
                case HistoryType.SubscriberAdded:
                case HistoryType.Subscribertypealtered:
                case HistoryType.Subscriberremoved:
                    name = UserName(DB.ExecuteScalar("SELECT userid FROM htblagents WHERE agentid = @aid", DB.NewDBParameter("@aid", IntOf(h["OldValue"].ToString()))));
                    break;
            }
            result.AddedRows.Add(new[]
            {
                ((int)type).ToString(CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(h["username"].ToString()), FormatDate(h["Date"]), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(icon),
                "", h["Status"].ToString(), action, h["Type"].ToString(), HttpUtility.HtmlEncode(h["NewValue"].ToString()), "", "",
                type == HistoryType.AddedInternalNote || type == HistoryType.InternalNoteAddedAndStateChanged || h["notetype"].ToString() == "2" ? "1" : "0"
            });
        }
        return result;
    }

    /// <summary>
    /// geticalendar&amp;fid=...: the fields of an attached calendar file (.ics), each [name, "", value].
    /// </summary>
    private JsReturnObject Calendar()
    {
        var result = new JsReturnObject();
        DataRow file = DB.ExecuteDataset("SELECT TOP 1 f.uid, a.ticketid FROM htblfiles f INNER JOIN htblattachements a ON a.fileid = f.fileid WHERE f.fileid = @fid", DB.NewDBParameter("@fid", IntOf(Request["fid"])))
            .Rows.Cast<DataRow>().FirstOrDefault();
        string path = file == null ? null : AttachmentController.PathOf(file["uid"].ToString());
        if (file == null || !TicketController.HasTicketAccess(Convert.ToInt32(file["ticketid"])) || !File.Exists(path))
        {
            result.Error = true;
            return result;
        }
        foreach (string line in File.ReadAllText(path).Replace("\r\n ", "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int colon = line.IndexOf(':');
            if (colon > 0 && !line.StartsWith("BEGIN:") && !line.StartsWith("END:"))
            {
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(line.Substring(0, colon).Split(';')[0]), "", HttpUtility.HtmlEncode(line.Substring(colon + 1)) });
            }
        }
        return result;
    }

    /// <summary>
    /// The duplicate ticket dialog posted (id; subject, duplicatedescription, clientforcopydata: the user, agentforcopy,
    /// type, state, priority, team, followuptype and custfol, dupattach: the attachments, dupccusers: the CC users to copy):
    /// a new ticket, each of the two with its history row. Emsg is the new ticket's id.
    /// </summary>
    private JsReturnObject DuplicateTicket()
    {
        int original = IntOf(Request["id"]);
        if (!TicketController.HasEditRights(original))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DataRow source = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", original)).Rows[0];
        string subject = (Request.Form["subject"] ?? "").Trim();
        int userId = IntOf(Request.Form["clientforcopydata"]);
        int agent = IntOf(Request.Form["agentforcopy"]);
        int followup = Request.Form["followuptype"] == "-2" ? IntOf(Request.Form["custfol"]) : IntOf(Request.Form["followuptype"] ?? "-3");
        int ticketId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, agentid, sourceid, teamid, agentinitiated, spam, IsPersonal, Flagged, FlaggedDate)
            VALUES (GETDATE(), @uid, @subject, @type, @priority, @state, @agent, @source, @team, 0, 0, @personal, @flagged, @flagdate); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@uid", userId > 0 && ClientController.GetCachedClient(userId) != null ? userId : source["fromuserid"]), DB.NewDBParameter("@subject", subject == "" ? source["subject"] : subject),
            DB.NewDBParameter("@type", IntOf(Request.Form["type"]) > 0 ? IntOf(Request.Form["type"]) : source["tickettypeid"]),
            DB.NewDBParameter("@priority", IntOf(Request.Form["priority"]) > 0 ? IntOf(Request.Form["priority"]) : source["priority"]),
            DB.NewDBParameter("@state", IntOf(Request.Form["state"]) > 0 ? IntOf(Request.Form["state"]) : source["ticketstateid"]), DB.NewDBParameter("@agent", agent > 0 ? (object)agent : DBNull.Value),
            DB.NewDBParameter("@source", source["sourceid"]), DB.NewDBParameter("@team", IntOf(Request.Form["team"]) > 0 ? IntOf(Request.Form["team"]) : source["teamid"]),
            DB.NewDBParameter("@personal", source["IsPersonal"]), DB.NewDBParameter("@flagged", followup == -3 ? "0" : "1"),
            DB.NewDBParameter("@flagdate", followup >= 0 ? (object)DateTime.Today.AddDays(followup) : DBNull.Value)));
        if (IntOf(Convert.ToString(DB.ExecuteScalar("SELECT teamid FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)))) > 0)
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) SELECT teamid, ticketid FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        }
        int noteId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), @note, @tid, 3, @uid); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@note", Request.Form["duplicatedescription"] ?? ""), DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", LS.User.Current().UserId)));
        DB.ExecuteNonQuery("INSERT INTO htblticketasset (assetid, ticketid) SELECT assetid, @tid FROM htblticketasset WHERE ticketid = @original", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@original", original));
        DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield (fieldid, ticketid, value) SELECT fieldid, @tid, value FROM htblticketcustomfield WHERE ticketid = @original",
            DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@original", original));
        foreach (int ccUser in Ids(Request.Form["dupccusers"]))
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) SELECT @tid, userid FROM htblticketuserrelation WHERE ticketid = @original AND userid = @uid",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@original", original), DB.NewDBParameter("@uid", ccUser));
        }
        foreach (int attachment in Ids(Request.Form["dupattach"]))
        {
            DB.ExecuteNonQuery("INSERT INTO nt_tickets_attachment (TicketID, AttachID, MIME, FileName, noteid) SELECT @tid, fileid, contentid, filename, @nid FROM htblattachements WHERE attachmentid = @id AND ticketid = @original",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@nid", noteId), DB.NewDBParameter("@id", attachment), DB.NewDBParameter("@original", original));
        }
        TicketController.AddHistory(ticketId, agent > 0 ? HistoryType.TicketCreatedAndAgentAssigned : HistoryType.TicketCreated, noteId);
        TicketController.AddHistory(ticketId, HistoryType.DuplicatedFrom, null, new Dictionary<string, object> { { "Action", original.ToString(CultureInfo.InvariantCulture) } });
        TicketController.AddHistory(original, HistoryType.CreatedDuplicate, null, new Dictionary<string, object> { { "Action", ticketId.ToString(CultureInfo.InvariantCulture) } });
        return new JsReturnObject { Emsg = ticketId.ToString(CultureInfo.InvariantCulture) };
    }

    /// <summary>
    /// The edit subject/description dialog posted (id; subject, text): the ticket's subject and description (its note
    /// of type 3); the old ones are kept in htbloldticketdata, which the change history dialog lists.
    /// </summary>
    private JsReturnObject EditDescription()
    {
        int ticketId = IntOf(Request.Form["id"] ?? Request["id"]);
        string subject = (Request.Form["subject"] ?? "").Trim();
        if (!TicketController.HasEditRights(ticketId))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        if (subject == "")
        {
            return Failure(Tr.Do("Please fill in a subject"));
        }
        var tid = DB.NewDBParameter("@tid", ticketId);
        DB.ExecuteNonQuery(@"INSERT INTO htbloldticketdata (changed, subject, description, userid, ticketid) SELECT GETDATE(), t.subject, n.note, @uid, @ticket FROM htblticket t
            LEFT OUTER JOIN htblnotes n ON n.ticketid = t.ticketid AND n.notetype = 3 WHERE t.ticketid = @tid", tid, DB.NewDBParameter("@uid", LS.User.Current().UserId),
            DB.NewDBParameter("@ticket", ticketId.ToString(CultureInfo.InvariantCulture)));
        DB.ExecuteNonQuery("UPDATE htblticket SET subject = @subject WHERE ticketid = @tid", DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@tid", ticketId));
        DB.ExecuteNonQuery("UPDATE htblnotes SET note = @note WHERE ticketid = @tid AND notetype = 3", DB.NewDBParameter("@note", Request.Form["text"] ?? ""), DB.NewDBParameter("@tid", ticketId));
        TicketController.AddHistory(ticketId, HistoryType.TicketEdited, null);
        return new JsReturnObject();
    }

    /// <summary>removetask&amp;schedid=...: the ticket's event is deleted. ReturnValues ID is the event's.</summary>
    private JsReturnObject RemoveTask()
    {
        int eventId = IntOf(Request["schedid"]);
        DataRow ev = DB.ExecuteDataset("SELECT TicketId, Title FROM nt_tickets_events WHERE eventid = @id", DB.NewDBParameter("@id", eventId)).Rows.Cast<DataRow>().FirstOrDefault();
        int ticketId = ev == null ? 0 : IntOf(ev["TicketId"].ToString());
        CacheController.SetCacheItem(CacheItem.HelpdeskEvents, null);
        if (ev == null || !TicketController.HasEditRights(ticketId) || !EventController.IsEventEditable(EventController.GetCachedEvent(eventId)))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DB.ExecuteNonQuery("DELETE FROM nt_agents_events WHERE eventid = @id; DELETE FROM nt_teams_events WHERE eventid = @id; DELETE FROM nt_tickets_events WHERE eventid = @id", DB.NewDBParameter("@id", eventId));
        CacheController.SetCacheItem(CacheItem.HelpdeskEvents, null);
        TicketController.AddHistory(ticketId, HistoryType.TaskRemoved, null, new Dictionary<string, object> { { "ScheduleID", eventId }, { "Action", HttpUtility.HtmlEncode(ev["Title"].ToString()) } });
        return new JsReturnObject { ReturnValues = new Dictionary<string, object> { { "ID", eventId } } };
    }

    /// <summary>
    /// The edit ticket dialog posted (tid; ttype, state, priority, team, agent: -2 unchanged, -1 none; the custom fields
    /// of customfields and customfieldsIndependant, "c_" + field; deletedCustomFields): each change with its history row.
    /// ReturnValues DeleteNotification says the ticket changed.
    /// </summary>
    private JsReturnObject SaveTicketForm()
    {
        int ticketId = IntOf(Request.Form["tid"] ?? Request["id"]);
        if (!TicketController.HasEditRights(ticketId))
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DataRow ticket = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)).Rows[0];
        var changes = new List<KeyValuePair<string, HistoryType>>
        {
            new KeyValuePair<string, HistoryType>("ttype", HistoryType.TypeChanged), new KeyValuePair<string, HistoryType>("state", HistoryType.StatusChanged),
            new KeyValuePair<string, HistoryType>("priority", HistoryType.PriorityChanged), new KeyValuePair<string, HistoryType>("team", HistoryType.TeamChanged)
        };
        var columns = new Dictionary<string, string> { { "ttype", "tickettypeid" }, { "state", "ticketstateid" }, { "priority", "priority" }, { "team", "teamid" } };
        foreach (KeyValuePair<string, HistoryType> change in changes)
        {
            int value = IntOf(Request.Form[change.Key]);
            if (value > 0 && ticket[columns[change.Key]].ToString() != value.ToString(CultureInfo.InvariantCulture))
            {
                if (change.Key == "team")
                {
                    TicketActions.SetTeam(ticketId, value);
                    continue;
                }
                DB.ExecuteNonQuery("UPDATE htblticket SET " + columns[change.Key] + " = @value WHERE ticketid = @tid", DB.NewDBParameter("@value", value), DB.NewDBParameter("@tid", ticketId));
                TicketController.AddHistory(ticketId, change.Value, null);
            }
        }
        int agent = IntOf(Request.Form["agent"] ?? "-2");
        if (agent == -1 && ticket["agentid"] != DBNull.Value)
        {
            TicketActions.Unassign(new List<int> { ticketId });
        }
        else if (agent > 0 && ticket["agentid"].ToString() != agent.ToString(CultureInfo.InvariantCulture) && AgentController.GetCachedAgent(agent) != null)
        {
            DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @agent WHERE ticketid = @tid", DB.NewDBParameter("@agent", agent), DB.NewDBParameter("@tid", ticketId));
            TicketController.AddHistory(ticketId, HistoryType.AgentAssigned, null);
        }
        SaveCustomFields(ticketId, Ids((Request.Form["customfields"] ?? "") + "|" + (Request.Form["customfieldsIndependant"] ?? "")), Ids(Request.Form["deletedCustomFields"]));
        return new JsReturnObject { ReturnValues = new Dictionary<string, object> { { "DeleteNotification", true } } };
    }

    /// <summary>
    /// Stores the posted values ("c_" + field id) of the custom fields (htblticketcustomfield) and removes the deleted
    /// ones, each change with its history row.
    /// </summary>
    private void SaveCustomFields(int ticketId, IEnumerable<int> fields, IEnumerable<int> deleted)
    {
        foreach (int field in fields)
        {
            string posted = Request.Form["c_" + field];
            if (posted == null)
            {
                continue;
            }
            string value = posted.Length > 150 ? posted.Substring(0, 150) : posted;
            object old = DB.ExecuteScalar("SELECT value FROM htblticketcustomfield WHERE ticketid = @tid AND fieldid = @fid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fid", field));
            if (old == null && value != "")
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield (fieldid, ticketid, value) VALUES (@fid, @tid, @value)", DB.NewDBParameter("@fid", field), DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@value", value));
                TicketController.AddHistory(ticketId, HistoryType.CustomfieldAdded, null, new Dictionary<string, object> { { "FieldID", field }, { "NewValue", value } });
            }
            else if (old != null && Convert.ToString(old) != value)
            {
                DB.ExecuteNonQuery("UPDATE htblticketcustomfield SET value = @value WHERE ticketid = @tid AND fieldid = @fid", DB.NewDBParameter("@fid", field), DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@value", value));
                TicketController.AddHistory(ticketId, HistoryType.CustomfieldAltered, null, new Dictionary<string, object> { { "FieldID", field }, { "OldValue", Convert.ToString(old) }, { "NewValue", value } });
            }
        }
        foreach (int field in deleted)
        {
            object old = DB.ExecuteScalar("SELECT value FROM htblticketcustomfield WHERE ticketid = @tid AND fieldid = @fid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fid", field));
            if (old != null && DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield WHERE ticketid = @tid AND fieldid = @fid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fid", field)) > 0)
            {
                TicketController.AddHistory(ticketId, HistoryType.CustomfieldRemoved, null, new Dictionary<string, object> { { "FieldID", field }, { "OldValue", Convert.ToString(old) } });
            }
        }
    }

    /// <summary>
    /// The template dialog posted (addnewtemplate; edittemplate&amp;id=...: name, text or templatetext, category or
    /// templatecategory, its files templatefiles): the note template (htbltemplates) and its files in
    /// helpdesk/templatefiles ("id_name"). AddedRows[0] is its id, name and category.
    /// </summary>
    private JsReturnObject SaveTemplate(int templateId)
    {
        string name = (Request.Form["name"] ?? "").Trim();
        if (!LS.User.Current().IsAgent() || name == "")
        {
            return Failure(name == "" ? Tr.Do("Please fill in a name") : Tr.Do("You are not allowed to perform this action"));
        }
        string text = Request.Form["templatetext"] ?? Request.Form["text"] ?? "";
        int category = IntOf(Request.Form["templatecategory"] ?? Request.Form["category"]);
        if (templateId == 0)
        {
            templateId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htbltemplates (name, text, categoryid) VALUES (@name, @text, @category); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@text", text), DB.NewDBParameter("@category", category)));
        }
        else
        {
            DB.ExecuteNonQuery("UPDATE htbltemplates SET name = @name, text = @text, categoryid = @category WHERE templateid = @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@text", text),
                DB.NewDBParameter("@category", category), DB.NewDBParameter("@id", templateId));
        }
        string folder = FolderMethods.GetPath(LSFolder.HelpDesk_TemplateFiles);
        foreach (string file in (Request.Form["filestodelete"] ?? "").Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(Path.GetFileName))
        {
            if (file.StartsWith(templateId + "_") && File.Exists(Path.Combine(folder, file)))
            {
                File.Delete(Path.Combine(folder, file));
            }
        }
        for (int i = 0; i < Request.Files.Count; i++)
        {
            if (Request.Files[i].ContentLength > 0)
            {
                Directory.CreateDirectory(folder);
                Request.Files[i].SaveAs(Path.Combine(folder, templateId + "_" + Path.GetFileName(Request.Files[i].FileName)));
            }
        }
        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { templateId.ToString(CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(name), category.ToString(CultureInfo.InvariantCulture) });
        if (Request["action"] == "edittemplate")
        {
            result.AddedRows[0] = new[] { HttpUtility.HtmlEncode(name) };
        }
        return result;
    }

    /// <summary>deltemplate&amp;tempid=...: the template and its files are deleted.</summary>
    private JsReturnObject DeleteTemplate()
    {
        int templateId = IntOf(Request["tempid"]);
        if (!LS.User.Current().IsAgent())
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        DB.ExecuteNonQuery("DELETE FROM htbltemplates WHERE templateid = @id", DB.NewDBParameter("@id", templateId));
        string folder = FolderMethods.GetPath(LSFolder.HelpDesk_TemplateFiles);
        if (Directory.Exists(folder))
        {
            foreach (string file in Directory.GetFiles(folder, templateId + "_*"))
            {
                File.Delete(file);
            }
        }
        return new JsReturnObject();
    }

    /// <summary>
    /// The insert template dialog posted (templateid, clientid): AddedRows[0][0] is the template's text with the user's
    /// and agent's data in its variables; AddedRows[1] the length of the files' "id_" prefix and the files, AddedRows[2]
    /// their icons, which the note form attaches (templateattachment1..).
    /// </summary>
    private JsReturnObject SelectTemplate()
    {
        int templateId = IntOf(Request.Form["templateid"]);
        DataRow template = DB.ExecuteDataset("SELECT text FROM htbltemplates WHERE templateid = @id", DB.NewDBParameter("@id", templateId)).Rows.Cast<DataRow>().FirstOrDefault();
        if (template == null)
        {
            return Failure(Tr.Do("Select a template"));
        }
        Client client = ClientController.GetCachedClient(IntOf(Request.Form["clientid"])) ?? new Client();
        User user = LS.User.Current();
        Client agent = ClientController.GetCachedClient(user.UserId) ?? new Client();
        string text = template["text"].ToString().Replace("%USERNAME%", HttpUtility.HtmlEncode(client.Name)).Replace("%USERCOMPANY%", HttpUtility.HtmlEncode(client.Company))
            .Replace("%USEREMAIL%", HttpUtility.HtmlEncode(client.Email)).Replace("%AGENTNAME%", HttpUtility.HtmlEncode(agent.Name ?? user.Displayname)).Replace("%AGENTEMAIL%", HttpUtility.HtmlEncode(agent.Email));
        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { text });
        string folder = FolderMethods.GetPath(LSFolder.HelpDesk_TemplateFiles);
        string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, templateId + "_*").Select(Path.GetFileName).OrderBy(f => f).ToArray() : new string[0];
        result.AddedRows.Add(new[] { (templateId + "_").Length.ToString(CultureInfo.InvariantCulture) }.Concat(files).ToArray());
        result.AddedRows.Add(files.Select(f => General.GetIcon(f)).ToArray());
        return result;
    }
}
