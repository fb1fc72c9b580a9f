using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json;
using PrineMex.BL.Mailing;

/// <summary>
/// The selection dialogs of the new ticket form and the ticket page (users, assets, agents, subscribers) with their
/// lists, the new ticket's further fields, and the helpdesk users' transfer and merge of the User Access &amp; Roles page.
/// </summary>
public partial class helpdesk_HelpdeskActions
{
    /// <summary>Answers the dialogs' lists and OKs; false for any other action.</summary>
    private bool DialogAction()
    {
        switch (Request["action"])
        {
            case "getclients":
                Reply(Clients().GetJson());
                return true;
            case "getassets":
                Reply(Assets().GetJson());
                return true;
        }
        if (Request.HttpMethod != "POST")
        {
            return false;
        }
        Func<JsReturnObject> action;
        switch (Request["action"])
        {
            case "selectclient": action = SelectClients; break;
            case "addassetnewticket": action = SelectAssets; break;
            case "assignnewticket": action = SelectAgent; break;
            case "selectsubscriber": action = SelectSubscribers; break;
            case "transferfromuser": action = TransferFromUser; break;
            case "mergewithaduser": action = MergeWithDirectoryUser; break;
            case "importtickets":
                General.ValidateCsrf();
                Reply(JsonConvert.SerializeObject(LS.WS.TicketImport.Import(Request.Files["importFile"])));
                return true;
            default: return false;
        }
        General.ValidateCsrf();
        Reply(action().GetJson());
        return true;
    }

    /// <summary>
    /// getclients (length, page, s: the search; hdusersonly=1: helpdesk users only, domonly=1: directory users only;
    /// excluded: user ids left out; ccuserstid: the ticket whose user and CC users are left out): a page of the helpdesk
    /// users and, unless hdusersonly, of the directory users that are none yet, each [user id, directory user's number,
    /// name, domain, user name, e-mail, 1 for a helpdesk user]. Emsg is their number.
    /// </summary>
    private JsReturnObject Clients()
    {
        var result = new JsReturnObject();
        if (!LS.User.Current().IsAgent())
        {
            result.Error = true;
            return result;
        }
        string search = "%" + (Request["s"] ?? "") + "%";
        bool domainOnly = Request["domonly"] == "1";
        List<int> excluded = Ids(Request["excluded"]);
        int ticketId = IntOf(Request["ccuserstid"]);
        if (ticketId > 0)
        {
            excluded.AddRange(DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE ticketid = @tid UNION SELECT fromuserid FROM htblticket WHERE ticketid = @tid",
                DB.NewDBParameter("@tid", ticketId)).Rows.Cast<DataRow>().Select(r => IntOf(r[0].ToString())));
        }
        var rows = DB.ExecuteDataset(@"SELECT userid, name, userdomain, username, email FROM htblusers WHERE userid > 0 AND (name LIKE @s OR email LIKE @s OR username LIKE @s)"
                + (domainOnly ? " AND ISNULL(userdomain, '') <> '' AND ISNULL(username, '') <> ''" : "") + " ORDER BY name", DB.NewDBParameter("@s", search)).Rows.Cast<DataRow>()
            .Where(u => !excluded.Contains(Convert.ToInt32(u["userid"])))
            .Select(u => new[] { u["userid"].ToString(), "", HttpUtility.HtmlEncode(u["name"].ToString()), HttpUtility.HtmlEncode(u["userdomain"].ToString()), HttpUtility.HtmlEncode(u["username"].ToString()),
                HttpUtility.HtmlEncode(u["email"].ToString()), "1" }).ToList();
        if (Request["hdusersonly"] != "1")
        {
            rows.AddRange(DB.ExecuteDataset(@"SELECT ADObjectId, Displayname, Userdomain, Username, Email FROM tblADusers d WHERE (Displayname LIKE @s OR Email LIKE @s OR Username LIKE @s)
                AND NOT EXISTS (SELECT userid FROM htblusers WHERE htblusers.username = d.Username AND htblusers.userdomain = d.Userdomain) ORDER BY Displayname", DB.NewDBParameter("@s", search))
                .Rows.Cast<DataRow>().Select(u => new[] { "", u["ADObjectId"].ToString(), HttpUtility.HtmlEncode(u["Displayname"].ToString()), HttpUtility.HtmlEncode(u["Userdomain"].ToString()),
                    HttpUtility.HtmlEncode(u["Username"].ToString()), HttpUtility.HtmlEncode(u["Email"].ToString()), "0" }));
        }
        int length = Math.Max(1, IntOf(Request["length"] ?? "100"));
        int page = Math.Max(1, IntOf(Request["page"] ?? "1"));
        result.AddedRows = rows.Skip((page - 1) * length).Take(length).ToList();
        result.Emsg = rows.Count.ToString(CultureInfo.InvariantCulture);
        return result;
    }

    /// <summary>The helpdesk user of a directory user (tblADusers.ADObjectId), added when there is none; 0 when unknown.</summary>
    private static int ClientFromDirectory(int directoryId)
    {
        DataRow user = DB.ExecuteDataset("SELECT * FROM tblADusers WHERE ADObjectId = @id", DB.NewDBParameter("@id", directoryId)).Rows.Cast<DataRow>().FirstOrDefault();
        return user == null ? 0 : ClientController.FindOrAdd(user["Userdomain"].ToString(), user["Username"].ToString(), user["Email"].ToString(), user["Displayname"].ToString());
    }

    /// <summary>The rows the user dialogs' callers read: [user id, name, domain, e-mail, user name].</summary>
    private static string[] ClientRow(int userId)
    {
        Client client = ClientController.GetCachedClient(userId);
        return client == null ? null : new[] { userId.ToString(CultureInfo.InvariantCulture), client.Name ?? "", client.Userdomain ?? "", client.Email ?? "", client.Username ?? "" };
    }

    /// <summary>
    /// The select user dialog posted (clientid, adclientid): the users chosen (a directory user becomes a helpdesk
    /// user), each [user id, name, domain, e-mail, user name].
    /// </summary>
    private JsReturnObject SelectClients()
    {
        var result = new JsReturnObject();
        if (!LS.User.Current().IsAgent())
        {
            return Failure(Tr.Do("You are not allowed to perform this action"));
        }
        result.AddedRows = SelectedUsers().Select(ClientRow).Where(r => r != null).ToList();
        if (result.AddedRows.Count == 0)
        {
            return Failure(Tr.Do("Select a user"));
        }
        return result;
    }

    /// <summary>
    /// getassets&amp;tid=... (length, page, s): a page of the assets, each [asset id, domain, IP address, type, name,
    /// type icon]. Emsg is their number.
    /// </summary>
    private JsReturnObject Assets()
    {
        var result = new JsReturnObject();
        if (!LS.User.Current().IsAgent())
        {
            result.Error = true;
            return result;
        }
        DataTable assets = DB.ExecuteDataset(@"SELECT a.AssetID, a.Domain, a.IPAddress, t.AssetTypename, a.AssetName, t.AssetTypeIcon10 FROM tblAssets a
            LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE a.AssetName LIKE @s OR a.IPAddress LIKE @s ORDER BY a.AssetName", DB.NewDBParameter("@s", "%" + (Request["s"] ?? "") + "%"));
        int length = Math.Max(1, IntOf(Request["length"] ?? "100"));
        int page = Math.Max(1, IntOf(Request["page"] ?? "1"));
        result.AddedRows = assets.Rows.Cast<DataRow>().Skip((page - 1) * length).Take(length).Select(a => a.ItemArray.Select(v => HttpUtility.HtmlEncode(Convert.ToString(v))).ToArray()).ToList();
        result.Emsg = assets.Rows.Count.ToString(CultureInfo.InvariantCulture);
        return result;
    }

    /// <summary>The add asset dialog of the new ticket posted (agentid: the asset ids as JSON): each [asset id, name, type icon, domain].</summary>
    private JsReturnObject SelectAssets()
    {
        var result = new JsReturnObject();
        foreach (string id in JsonConvert.DeserializeObject<List<string>>(Request.Form["agentid"] ?? "[]") ?? new List<string>())
        {
            DataRow asset = DB.ExecuteDataset(@"SELECT a.AssetID, a.AssetName, t.AssetTypeIcon10, a.Domain FROM tblAssets a LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype
                WHERE a.AssetID = @id", DB.NewDBParameter("@id", IntOf(id))).Rows.Cast<DataRow>().FirstOrDefault();
            if (asset != null)
            {
                result.AddedRows.Add(asset.ItemArray.Select(Convert.ToString).ToArray());
            }
        }
        return result;
    }

    /// <summary>The select agent dialog of the new ticket posted (agentid): [agent id, name, user name, domain, user id].</summary>
    private JsReturnObject SelectAgent()
    {
        Agent agent = AgentController.GetCachedAgent(IntOf(Request.Form["agentid"]));
        if (agent == null || !agent.Active || agent.Client == null)
        {
            return Failure(Tr.Do("Select an agent"));
        }
        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { agent.AgentID.ToString(CultureInfo.InvariantCulture), agent.Client.Name ?? "", agent.Client.Username ?? "", agent.Client.Userdomain ?? "", agent.UserID.ToString(CultureInfo.InvariantCulture) });
        return result;
    }

    /// <summary>
    /// The select subscriber dialog of the new ticket posted (agentid: agent ids, subscr: their subscription type): each
    /// [agent id, name, user name, domain, type, user id].
    /// </summary>
    private JsReturnObject SelectSubscribers()
    {
        var result = new JsReturnObject();
        string type = IntOf(Request.Form["subscr"]) >= 1 && IntOf(Request.Form["subscr"]) <= 3 ? Request.Form["subscr"] : "1";
        foreach (Agent agent in Ids(Request.Form["agentid"]).Select(AgentController.GetCachedAgent).Where(a => a != null && a.Active && a.Client != null))
        {
            result.AddedRows.Add(new[] { agent.AgentID.ToString(CultureInfo.InvariantCulture), agent.Client.Name ?? "", agent.Client.Username ?? "", agent.Client.Userdomain ?? "", type, agent.UserID.ToString(CultureInfo.InvariantCulture) });
        }
        if (result.AddedRows.Count == 0)
        {
            return Failure(Tr.Do("Select an agent"));
        }
        return result;
    }

    /// <summary>
    /// The new ticket form's further fields: setpersonal, the CC users (ccclients: user ids), the subscribers
    /// (subscribers: "agent id|type", comma-separated), the custom fields (customfields: field ids, values "c_" + id) and
    /// the files, which go with its description (the note of type 3).
    /// </summary>
    private void SaveNewTicketFields(int ticketId, int noteId)
    {
        User user = LS.User.Current();
        if (user.IsAgent() && Request.Form["setpersonal"] != null)
        {
            DB.ExecuteNonQuery("UPDATE htblticket SET IsPersonal = 1 WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        }
        foreach (int userId in Ids(Request.Form["ccclients"]).Where(u => ClientController.GetCachedClient(u) != null))
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (@tid, @uid)", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@uid", userId));
        }
        if (user.IsAgent())
        {
            foreach (string subscriber in (Request.Form["subscribers"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = subscriber.Split('|');
                Agent agent = AgentController.GetCachedAgent(IntOf(parts[0]));
                int type = parts.Length > 1 ? IntOf(parts[1]) : 1;
                if (agent != null && type >= 1 && type <= 3)
                {
                    DB.ExecuteNonQuery("INSERT INTO htblticketsubscribers (type, agentid, ticketid) VALUES (@type, @aid, @tid)",
                        DB.NewDBParameter("@type", type.ToString(CultureInfo.InvariantCulture)), DB.NewDBParameter("@aid", agent.AgentID), DB.NewDBParameter("@tid", ticketId));
                }
            }
        }
        foreach (int field in Ids(Request.Form["customfields"]))
        {
            string value = Request.Form["c_" + field];
            if (!string.IsNullOrEmpty(value))
            {
                DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield (fieldid, ticketid, value) VALUES (@fid, @tid, @value)", DB.NewDBParameter("@fid", field), DB.NewDBParameter("@tid", ticketId),
                    DB.NewDBParameter("@value", value.Length > 150 ? value.Substring(0, 150) : value));
            }
        }
        AttachmentController.AttachPosted(Request, ticketId, noteId);
    }

    /// <summary>
    /// "Transfer to this user" posted (id: the user; clientid: the user chosen): the chosen user's tickets, notes and CC
    /// tickets are the user's now, each ticket with its history row.
    /// </summary>
    private JsReturnObject TransferFromUser()
    {
        int to = IntOf(Request["id"]);
        int from = SelectedUsers().FirstOrDefault();
        if (!LS.User.Current().IsInRole(Permission.ManageHelpdeskAgents) || ClientController.GetCachedClient(to) == null || ClientController.GetCachedClient(from) == null || from == to)
        {
            return Failure(Tr.Do("Select another user"));
        }
        MoveUserData(from, to);
        return new JsReturnObject();
    }

    /// <summary>
    /// "Merge with Active Directory or workgroup user" posted (id: the user without directory account; clientid: the
    /// directory user chosen): the user's tickets, notes and CC tickets go to the directory user, whom the user's e-mail
    /// address is kept for when he has none, and the user is removed.
    /// </summary>
    private JsReturnObject MergeWithDirectoryUser()
    {
        int from = IntOf(Request["id"]);
        int to = SelectedUsers().FirstOrDefault();
        Client target = ClientController.GetCachedClient(to);
        if (!LS.User.Current().IsInRole(Permission.ManageHelpdeskAgents) || ClientController.GetCachedClient(from) == null || target == null || from == to
            || string.IsNullOrEmpty(target.Username) || string.IsNullOrEmpty(target.Userdomain))
        {
            return Failure(Tr.Do("Select a directory user"));
        }
        if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagents WHERE userid = @uid", DB.NewDBParameter("@uid", from))) > 0)
        {
            return Failure(Tr.Do("An agent cannot be merged"));
        }
        MoveUserData(from, to);
        DB.ExecuteNonQuery("UPDATE htblusers SET email = (SELECT email FROM htblusers WHERE userid = @from) WHERE userid = @to AND ISNULL(email, '') = ''", DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to));
        DB.ExecuteNonQuery("DELETE FROM htblusers WHERE userid = @from", DB.NewDBParameter("@from", from));
        CacheController.SetCacheItem(CacheItem.HelpdeskClients, null);
        return new JsReturnObject();
    }

    /// <summary>Gives the tickets, notes and CC tickets of one helpdesk user to another, each ticket with its history row.</summary>
    private static void MoveUserData(int from, int to)
    {
        var users = new Dictionary<string, object> { { "OldValue", UserName(from) }, { "NewValue", UserName(to) }, { "UserID2", to } };
        foreach (int ticketId in DB.ExecuteDataset("SELECT ticketid FROM htblticket WHERE fromuserid = @from UNION SELECT ticketid FROM htblnotes WHERE userid = @from UNION SELECT ticketid FROM htblticketuserrelation WHERE userid = @from",
            DB.NewDBParameter("@from", from)).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])))
        {
            TicketController.AddHistory(ticketId, HistoryType.UserTransfer, null, users);
        }
        var parameters = new[] { DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to) };
        DB.ExecuteNonQuery("UPDATE htblticket SET fromuserid = @to WHERE fromuserid = @from", parameters);
        DB.ExecuteNonQuery("UPDATE htblnotes SET userid = @to WHERE userid = @from", DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to));
        DB.ExecuteNonQuery(@"UPDATE htblticketuserrelation SET userid = @to WHERE userid = @from AND ticketid NOT IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @to);
            DELETE FROM htblticketuserrelation WHERE userid = @from", DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to));
    }
}
