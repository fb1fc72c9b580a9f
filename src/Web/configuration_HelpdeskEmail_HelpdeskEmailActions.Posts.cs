using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json.Linq;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions : System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads the ticket states for the auto-reply template being edited, each with the number of
    /// other templates (@id) that already answer it for the template's priority (@priorityid),
    /// fewest first, as the ticket type query before it does for the types.
    /// </summary>
    private DataTable queryAutoReplyStates(SqlConnection cn, SqlDataAdapter da, SqlCommand cmd)
    {
        cmd.CommandText = @"SELECT hts.id, hts.name, (SELECT COUNT(id) FROM AutoReplyTemplates ar WHERE ar.id != @id AND ar.ticketstateid = hts.id AND ar.helpticketpriorityid = @priorityid) templates
                            FROM helpticketstates hts
                            ORDER BY templates ASC, hts.name";
        DataTable states = new DataTable();
        da.Fill(states);
        return states;
    }

    /// <summary>
    /// The e-mail account and e-mail template dialogs post their form back to the address they were
    /// loaded from (StandardDialog's saveDialog): action addemailaccount adds the account to
    /// htblemailaccounts, editemailaccount (with id) stores it, addtemplate and changetemplatetext
    /// (with id) the template; the template dialogs' scripts read the states, types and priorities
    /// they offer (unfilledstates, typesnotinstate, prioritynotused). The answer is a JsReturnObject.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        string action = Request["action"];
        if (action == "getdata" || action == "acunfilledstates" || action == "actypesnotinstate" || Request.HttpMethod == "POST" && RulePosts.Contains(action))
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EDIT_SETTINGS);
            Response.Clear();
            Response.Write(Rules(action));
            Response.End();
            return;
        }
        bool template = action == "addtemplate" || action == "changetemplatetext";
        bool options = action == "unfilledstates" || action == "typesnotinstate" || action == "prioritynotused";
        if (!options && (Request.HttpMethod != "POST" || (action != "addemailaccount" && action != "editemailaccount" && !template)))
        {
            base.OnLoad(e);
            return;
        }
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EDIT_SETTINGS);
        var result = new JsReturnObject();
        try
        {
            if (options)
            {
                result.AddedRows.AddRange(TemplateOptions(action));
            }
            else if (template)
            {
                SaveEmailTemplate(action == "changetemplatetext");
                // The scanning service reloads its e-mail templates when this mark changes.
                LS.DB.ExecuteNonQuery("UPDATE tsysupdate SET EmailTemplates = GETDATE()");
            }
            else
            {
                SaveEmailAccount(action == "editemailaccount");
                // The scanning service reloads its e-mail accounts when this mark changes.
                LS.DB.ExecuteNonQuery("UPDATE tsysupdate SET EmailAccounts = GETDATE()");
            }
        }
        catch (Exception ex)
        {
            result.Error = true;
            result.Emsg = ex.Message;
        }
        Response.Clear();
        Response.Write(result.GetJson());
        Response.End();
    }

    /// <summary>
    /// Stores the posted account. The edit dialog names its fields like the add dialog with a
    /// number after them (displayname2, protocol3, ssl4...). A blank password keeps the stored one;
    /// a new one is stored as the scanning service reads it (CredentialEncryption). Saving enables
    /// the account again.
    /// </summary>
    private void SaveEmailAccount(bool edit)
    {
        Func<string, string, string> field = (add, change) => (Request.Form[edit ? change : add] ?? "").Trim();
        Func<string, string, bool> check = (add, change) => field(add, change) == "on" || field(add, change) == "true";
        Func<string, int, int> number = (value, fallback) => int.TryParse(value, out int n) ? n : fallback;
        var encryption = Application["CredentialEncryption"] as LS.CredentialEncryption ?? new LS.CredentialEncryption();
        int? keyHash = null;
        Func<string, string> password = value => value == "" || value == "*****" ? null : encryption.EncodePassword(value, out keyHash);
        string passwordIncoming = password(field("password", "password3")), passwordOutgoing = password(field("password2", "password4"));
        IDbDataParameter[] values =
        {
            LS.DB.NewDBParameter("@id", number(Request["id"], 0)),
            LS.DB.NewDBParameter("@displayname", field("displayname", "displayname2")),
            LS.DB.NewDBParameter("@address", field("address", "address2")),
            LS.DB.NewDBParameter("@noincoming", Request.Form["noincomingmail"] == "on"),
            LS.DB.NewDBParameter("@protocol", number(field("protocol", "protocol3"), 2)),
            LS.DB.NewDBParameter("@serverincoming", field("mailserver", "mailserver2")),
            LS.DB.NewDBParameter("@portincoming", number(field("serverport", "serverport2"), 0)),
            LS.DB.NewDBParameter("@sslincoming", number(field("ssl", "ssl3"), 0)),
            LS.DB.NewDBParameter("@authincoming", check("authentication", "authentication3")),
            LS.DB.NewDBParameter("@userincoming", field("username", "username3")),
            LS.DB.NewDBParameter("@passwordincoming", passwordIncoming),
            LS.DB.NewDBParameter("@inbox", field("inboxfolders", "inboxfolders2")),
            LS.DB.NewDBParameter("@archive", field("archivefolder", "archivefolder2")),
            LS.DB.NewDBParameter("@trash", field("ignoredfolder", "ignoredfolder2")),
            LS.DB.NewDBParameter("@nooutgoing", Request.Form["nooutgoingmail"] == "on"),
            LS.DB.NewDBParameter("@protocoloutgoing", number(field("protocol2", "protocol4"), 1)),
            LS.DB.NewDBParameter("@serveroutgoing", field("SMTPserver", "SMTPserver2")),
            LS.DB.NewDBParameter("@portoutgoing", number(field("SMTPport", "SMTPport2"), 0)),
            LS.DB.NewDBParameter("@ssloutgoing", number(field("ssl2", "ssl4"), 0)),
            LS.DB.NewDBParameter("@authoutgoing", check("authentication2", "authentication4")),
            LS.DB.NewDBParameter("@useroutgoing", field("username2", "username4")),
            LS.DB.NewDBParameter("@passwordoutgoing", passwordOutgoing),
            LS.DB.NewDBParameter("@keyhash", keyHash)
        };
        if (edit)
        {
            LS.DB.ExecuteNonQuery(@"UPDATE htblemailaccounts SET displayname = @displayname, address = @address, NoIncoming = @noincoming, Protocol = @protocol,
    ServerIncoming = @serverincoming, ServerPortIncoming = @portincoming, SSLIncoming = @sslincoming, AuthenticationIncoming = @authincoming,
    UsernameIncoming = @userincoming, InboxFolder = @inbox, ArchiveFolder = @archive, TrashFolder = @trash, NoOutgoing = @nooutgoing,
    ProtocolOutgoing = @protocoloutgoing, ServerOutgoing = @serveroutgoing, ServerPortOutgoing = @portoutgoing, SSLOutgoing = @ssloutgoing,
    AuthenticationOutgoing = @authoutgoing, UsernameOutgoing = @useroutgoing,
    passwordincoming = COALESCE(@passwordincoming, passwordincoming), passwordoutgoing = COALESCE(@passwordoutgoing, passwordoutgoing),
    PasswordKeyHash = CASE WHEN @passwordincoming IS NULL AND @passwordoutgoing IS NULL THEN PasswordKeyHash ELSE @keyhash END,
    Enabled = 1, sLastError = NULL
WHERE accountid = @id", values);
            return;
        }
        LS.DB.ExecuteNonQuery(@"INSERT INTO htblemailaccounts (displayname, address, [Default], NoIncoming, Protocol, ServerIncoming, ServerPortIncoming, SSLIncoming,
    AuthenticationIncoming, UsernameIncoming, passwordincoming, InboxFolder, ArchiveFolder, TrashFolder, NoOutgoing, ProtocolOutgoing, ServerOutgoing,
    ServerPortOutgoing, SSLOutgoing, AuthenticationOutgoing, UsernameOutgoing, passwordoutgoing, PasswordKeyHash, Enabled)
VALUES (@displayname, @address, CASE WHEN EXISTS (SELECT accountid FROM htblemailaccounts WHERE [Default] = 1) THEN 0 ELSE 1 END, @noincoming, @protocol,
    @serverincoming, @portincoming, @sslincoming, @authincoming, @userincoming, @passwordincoming, @inbox, @archive, @trash, @nooutgoing,
    @protocoloutgoing, @serveroutgoing, @portoutgoing, @ssloutgoing, @authoutgoing, @useroutgoing, @passwordoutgoing, @keyhash, 1)", values);
    }

    /// <summary>
    /// The states (id, name, colour), types (id, name, icon) or priorities (id, name, colour) a
    /// template of the reply type (art) may still answer: those with a combination of state, type
    /// and priority, within the states (stateid) and types (typeid) chosen, that no other template
    /// (than origid) of the reply type answers.
    /// </summary>
    private IEnumerable<string[]> TemplateOptions(string action)
    {
        Func<string, IEnumerable<int>> ids = name => (Request[name] ?? "").Split(',').Where(x => int.TryParse(x, out int n)).Select(int.Parse).ToList();
        var used = new HashSet<string>(LS.DB.ExecuteDataset(@"SELECT s.ticketstateid, y.tickettypeid, p.priority FROM htblemailtemplates t
    INNER JOIN htblemailtemplatesticketstates s ON s.templateid = t.templateid INNER JOIN htblemailtemplatestickettypes y ON y.templateid = t.templateid
    INNER JOIN htblemailtemplatespriorities p ON p.templateid = t.templateid WHERE t.replytype = @art AND t.templateid <> @id",
            LS.DB.NewDBParameter("@art", int.TryParse(Request["art"], out int art) ? art : 0),
            LS.DB.NewDBParameter("@id", int.TryParse(Request["origid"], out int origId) ? origId : 0)).Rows.Cast<DataRow>().Select(r => r[0] + "," + r[1] + "," + r[2]));
        var states = StateController.GetClonedCachedStates().Values;
        var types = TicketTypeController.GetClonedCachedTicketTypes().Values;
        var priorities = PriorityController.GetClonedCachedPriorities().Values;
        Func<int, int, int, bool> free = (state, type, priority) => !used.Contains(state + "," + type + "," + priority);
        var lang = LS.User.Current().Lang;
        if (action == "unfilledstates")
            return states.Where(s => types.Any(y => priorities.Any(p => free(s.TicketStateID, y.TicketTypeID, p.PriorityID))))
                .Select(s => new[] { s.TicketStateID.ToString(), s.GetNameTranslation(lang), s.Color });
        if (action == "typesnotinstate")
            return types.Where(y => ids("stateid").Any(s => priorities.Any(p => free(s, y.TicketTypeID, p.PriorityID))))
                .Select(y => new[] { y.TicketTypeID.ToString(), y.GetNameTranslation(lang), y.Icon });
        return priorities.Where(p => ids("stateid").Any(s => ids("typeid").Any(y => free(s, y, p.PriorityID))))
            .Select(p => new[] { p.PriorityID.ToString(), p.GetNameTranslation(lang), p.Color });
    }

    /// <summary>
    /// Stores the posted template in htblemailtemplates (its reply type is autoreplyoptions, its text
    /// templatetext) with the ticket types, states and priorities it answers (showntypes,
    /// shownstates, shownpriorities: comma lists).
    /// </summary>
    private void SaveEmailTemplate(bool edit)
    {
        int id = edit ? int.Parse(Request["id"]) : 0;
        IDbDataParameter[] values =
        {
            LS.DB.NewDBParameter("@id", id),
            LS.DB.NewDBParameter("@name", (Request.Form["name"] ?? "").Trim()),
            LS.DB.NewDBParameter("@text", Request.Form["templatetext"] ?? ""),
            LS.DB.NewDBParameter("@replytype", int.Parse(Request.Form["autoreplyoptions"])),
            LS.DB.NewDBParameter("@addnotehistory", Request.Form["addnotehistory"] == "on"),
            LS.DB.NewDBParameter("@enabled", Request.Form["enabled"] == "on")
        };
        if (edit)
        {
            LS.DB.ExecuteNonQuery(@"UPDATE htblemailtemplates SET name = @name, text = @text, replytype = @replytype, addnotehistory = @addnotehistory, enabled = @enabled WHERE templateid = @id;
DELETE FROM htblemailtemplatestickettypes WHERE templateid = @id; DELETE FROM htblemailtemplatesticketstates WHERE templateid = @id;
DELETE FROM htblemailtemplatespriorities WHERE templateid = @id", values);
        }
        else
        {
            id = Convert.ToInt32(LS.DB.ExecuteScalar(@"INSERT INTO htblemailtemplates (name, text, replytype, addnotehistory, enabled)
VALUES (@name, @text, @replytype, @addnotehistory, @enabled); SELECT CAST(SCOPE_IDENTITY() AS int)", values));
        }
        foreach (var (table, column, field) in new[] { ("htblemailtemplatestickettypes", "tickettypeid", "showntypes"),
            ("htblemailtemplatesticketstates", "ticketstateid", "shownstates"), ("htblemailtemplatespriorities", "priority", "shownpriorities") })
        {
            foreach (string value in (Request.Form[field] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                LS.DB.ExecuteNonQuery("INSERT INTO " + table + " (templateid, " + column + ") VALUES (@id, @value)",
                    LS.DB.NewDBParameter("@id", id), LS.DB.NewDBParameter("@value", int.Parse(value)));
            }
        }
        CacheController.SetCacheItem(LS.Enums.CacheItem.EmailTemplates, null);
    }

    private static readonly HashSet<string> RulePosts = new HashSet<string> { "addrule", "editrule", "addautomaticclose", "alterautoclosetypes" };

    /// <summary>
    /// The special rule and automatic closing dialogs (opened by the e-mail settings page): their
    /// OK posts (addrule, editrule with id, addautomaticclose, alterautoclosetypes with id) and the
    /// lookups their scripts make: getdata (the targets of a rule action type), acunfilledstates
    /// and actypesnotinstate (the states and types no other automatic closing rule covers). The
    /// service's mail configuration reads the rules through the mailfilter_* views; it reloads
    /// them at each mailbox poll.
    /// </summary>
    private string Rules(string action)
    {
        var result = new JsReturnObject();
        int id = int.TryParse(Request["id"], out int n) ? n : 0;
        switch (action)
        {
            case "getdata":
                string query = Request["type"] == "1" ? "SELECT tickettypeid AS id, typename AS name, 1 AS active FROM htbltickettypes ORDER BY typename"
                    : Request["type"] == "2" ? "SELECT ticketstateid AS id, statename AS name, 1 AS active FROM htblticketstates ORDER BY statename"
                    : Request["type"] == "3" ? "SELECT priority AS id, name, 1 AS active FROM htblpriorities ORDER BY sortorder"
                    : Request["type"] == "4" ? "SELECT teamid AS id, teamname AS name, 1 AS active FROM htblteams ORDER BY teamname"
                    : Request["type"] == "5" || Request["type"] == "9" ? @"SELECT htblagents.agentid AS id, htblusers.name, htblagents.active FROM htblagents
    INNER JOIN htblusers ON htblusers.userid = htblagents.userid ORDER BY htblusers.name" : null;
                var found = query == null ? new List<object>() : LS.DB.ExecuteDataset(query).Rows.Cast<DataRow>()
                    .Select(r => (object)new { id = Convert.ToInt32(r["id"]), name = System.Web.HttpUtility.HtmlEncode(r["name"].ToString()), active = Convert.ToBoolean(r["active"]) }).ToList();
                result.ReturnValues = new Dictionary<string, object> { { "Items", found } };
                break;
            case "acunfilledstates":
            case "actypesnotinstate":
                // The state and type pairs other automatic closing rules (than origid, the one being changed) cover.
                var used = new HashSet<string>(LS.DB.ExecuteDataset(@"SELECT s.ticketstateid, t.tickettypeid FROM htblautomaticcloseticketstates s
    INNER JOIN htblautomaticclosetickettypes t ON t.autocloseid = s.autocloseid WHERE s.autocloseid <> @id",
                    LS.DB.NewDBParameter("@id", int.TryParse(Request["origid"], out int origId) ? origId : 0))
                    .Rows.Cast<DataRow>().Select(r => r[0] + "," + r[1]));
                var states = StateController.GetClonedCachedStates().Values;
                var types = TicketTypeController.GetClonedCachedTicketTypes().Values;
                var lang = LS.User.Current().Lang;
                if (action == "acunfilledstates")
                {
                    result.AddedRows.AddRange(states.Where(s => types.Any(y => !used.Contains(s.TicketStateID + "," + y.TicketTypeID)))
                        .Select(s => new[] { s.TicketStateID.ToString(), s.GetNameTranslation(lang), s.Color }));
                    break;
                }
                var chosen = (Request["stateid"] ?? "").Split(',').Where(x => int.TryParse(x, out _)).ToList();
                result.AddedRows.AddRange(types.Where(y => chosen.Any(s => !used.Contains(s + "," + y.TicketTypeID)))
                    .Select(y => new[] { y.TicketTypeID.ToString(), y.GetNameTranslation(lang), y.Icon }));
                break;
            default:
                LS.General.ValidateCsrf();
                try
                {
                    if (action == "addrule" || action == "editrule")
                    {
                        SaveRule(action == "editrule" ? id : 0);
                    }
                    else
                    {
                        SaveAutomaticClose(action == "alterautoclosetypes" ? id : 0);
                    }
                }
                catch (Exception ex)
                {
                    result.Error = true;
                    result.Emsg = ex.Message;
                }
                break;
        }
        return result.GetJson();
    }

    /// <summary>
    /// Stores the rule dialog's form: the rule, its conditions (conditiontype, conditioncondition,
    /// conditiontext 1 ... nrofconditions), its actions (actiontype, actionaction 1 ...
    /// nrofactions; type 6 an event with its agents and teams, type 7 a follow-up in days or
    /// -99999 when the ticket is simply flagged).
    /// </summary>
    private void SaveRule(int id)
    {
        Func<string, string> form = name => (Request.Form[name] ?? "").Trim();
        Func<string, int> number = name => int.TryParse(form(name), out int v) ? v : 0;
        if (id > 0)
        {
            LS.DB.ExecuteNonQuery(@"DELETE FROM htblspecialrulestaskagents WHERE ruletaskid IN (SELECT taskid FROM htblspecialrulestasks WHERE ruleid = @id);
DELETE FROM htblspecialrulestaskteams WHERE ruletaskid IN (SELECT taskid FROM htblspecialrulestasks WHERE ruleid = @id); DELETE FROM htblspecialrulestasks WHERE ruleid = @id;
DELETE FROM htblspecialrulesactions WHERE ruleid = @id; DELETE FROM htblspecialrulesconditions WHERE ruleid = @id;
UPDATE htblspecialrules SET name = @name, description = @description, stopdispatching = @stop WHERE ruleid = @id",
                LS.DB.NewDBParameter("@id", id), LS.DB.NewDBParameter("@name", form("name")), LS.DB.NewDBParameter("@description", form("description")), LS.DB.NewDBParameter("@stop", form("stopdispatching") == "on"));
        }
        else
        {
            id = Convert.ToInt32(LS.DB.ExecuteScalar(@"DECLARE @id int = (SELECT COALESCE(MAX(ruleid), 0) + 1 FROM htblspecialrules);
INSERT INTO htblspecialrules (name, description, stopdispatching, ruleid) VALUES (@name, @description, @stop, @id); SELECT @id",
                LS.DB.NewDBParameter("@name", form("name")), LS.DB.NewDBParameter("@description", form("description")), LS.DB.NewDBParameter("@stop", form("stopdispatching") == "on")));
        }
        for (int i = 1; i <= number("nrofconditions"); i++)
        {
            if (Request.Form["conditiontype" + i] != null)
            {
                LS.DB.ExecuteNonQuery("INSERT INTO htblspecialrulesconditions (type, condition, text, ruleid) VALUES (@type, @condition, @text, @rule)",
                    LS.DB.NewDBParameter("@type", number("conditiontype" + i)), LS.DB.NewDBParameter("@condition", number("conditioncondition" + i)),
                    LS.DB.NewDBParameter("@text", form("conditiontext" + i)), LS.DB.NewDBParameter("@rule", id));
            }
        }
        for (int i = 1; i <= number("nrofactions"); i++)
        {
            int type = number("actiontype" + i);
            if (type == 0)
            {
                continue;
            }
            if (type != 6)
            {
                int target = type == 7 ? (form("followuptype" + i) == "1" ? number("followupdays" + i) : -99999) : number("actionaction" + i);
                LS.DB.ExecuteNonQuery("INSERT INTO htblspecialrulesactions (type, typeid, ruleid) VALUES (@type, @target, @rule)",
                    LS.DB.NewDBParameter("@type", type), LS.DB.NewDBParameter("@target", target), LS.DB.NewDBParameter("@rule", id));
                continue;
            }
            int task = Convert.ToInt32(LS.DB.ExecuteScalar(@"DECLARE @task int = (SELECT COALESCE(MAX(taskid), 0) + 1 FROM htblspecialrulestasks);
INSERT INTO htblspecialrulestasks (typeid, taskid, minutesdelay, minutesrequired, title, description, allday, showtoteam, ruleid)
VALUES (@eventtype, @task, @delay, @required, @title, @description, @allday, @showtoteam, @rule); SELECT @task",
                LS.DB.NewDBParameter("@eventtype", number("tasktypeselect" + i)), LS.DB.NewDBParameter("@delay", form("taskdelay" + i)), LS.DB.NewDBParameter("@required", form("taskrequired" + i)),
                LS.DB.NewDBParameter("@title", form("tasktitle" + i)), LS.DB.NewDBParameter("@description", form("taskdescription" + i)),
                LS.DB.NewDBParameter("@allday", form("allday" + i) == "on"), LS.DB.NewDBParameter("@showtoteam", form("showtoteam" + i) == "on"), LS.DB.NewDBParameter("@rule", id)));
            // The event's agents and teams: {"id": {"id": ..., "editAllowed": ...}}.
            foreach (var (field, table, column) in new[] { ("agents", "htblspecialrulestaskagents", "agentid"), ("teams", "htblspecialrulestaskteams", "TeamID") })
            {
                foreach (JProperty member in (form(field + i) == "" ? new JObject() : JObject.Parse(form(field + i))).Properties())
                {
                    LS.DB.ExecuteNonQuery("INSERT INTO " + table + " (" + column + ", editAllowed, ruletaskid) VALUES (@member, @edit, @task)",
                        LS.DB.NewDBParameter("@member", (int)member.Value["id"]), LS.DB.NewDBParameter("@edit", member.Value["editAllowed"] != null && (bool)member.Value["editAllowed"]),
                        LS.DB.NewDBParameter("@task", task));
                }
            }
        }
    }

    /// <summary>
    /// Stores the automatic closing dialog (a new rule with its steps, states and types) or, for
    /// an existing rule (id), the states and types of its change dialog (shownstates, showntypes).
    /// </summary>
    private void SaveAutomaticClose(int id)
    {
        Func<string, string> form = name => (Request.Form[name] ?? "").Trim();
        Func<string, int> number = name => int.TryParse(form(name), out int v) ? v : 0;
        if (id == 0)
        {
            id = Convert.ToInt32(LS.DB.ExecuteScalar(@"INSERT INTO htblautomaticclose (name, days, enabled, time1, unit1, mail1, message1, time2, unit2, mail2, message2, time3, unit3)
VALUES (@name, @days, 1, @time1, @unit1, @mail1, @message1, @time2, @unit2, @mail2, @message2, @time3, @unit3); SELECT CAST(SCOPE_IDENTITY() AS int)",
                LS.DB.NewDBParameter("@name", form("autoclosename")),
                LS.DB.NewDBParameter("@days", (Enumerable.Range(1, 3).Sum(i => number("time" + i + "a") * (form("time" + i + "b") == "0" ? 1 : 24)) + 23) / 24),
                LS.DB.NewDBParameter("@time1", number("time1a")), LS.DB.NewDBParameter("@unit1", form("time1b") != "0"), LS.DB.NewDBParameter("@mail1", form("mail1") == "on"),
                LS.DB.NewDBParameter("@message1", form("message1")), LS.DB.NewDBParameter("@time2", number("time2a")), LS.DB.NewDBParameter("@unit2", form("time2b") != "0"),
                LS.DB.NewDBParameter("@mail2", form("mail2") == "on"), LS.DB.NewDBParameter("@message2", form("message2")), LS.DB.NewDBParameter("@time3", number("time3a")),
                LS.DB.NewDBParameter("@unit3", form("time3b") != "0")));
        }
        LS.DB.ExecuteNonQuery("DELETE FROM htblautomaticcloseticketstates WHERE autocloseid = @id; DELETE FROM htblautomaticclosetickettypes WHERE autocloseid = @id", LS.DB.NewDBParameter("@id", id));
        foreach (var (field, table, column) in new[] { ("shownstates", "htblautomaticcloseticketstates", "ticketstateid"), ("showntypes", "htblautomaticclosetickettypes", "tickettypeid") })
        {
            foreach (string value in form(field).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(v => int.TryParse(v, out _)).Distinct())
            {
                LS.DB.ExecuteNonQuery("INSERT INTO " + table + " (autocloseid, " + column + ") VALUES (@id, @value)", LS.DB.NewDBParameter("@id", id), LS.DB.NewDBParameter("@value", int.Parse(value)));
            }
        }
        CacheController.SetCacheItem(LS.Enums.CacheItem.AutomaticClosingRules, null);
    }
}
