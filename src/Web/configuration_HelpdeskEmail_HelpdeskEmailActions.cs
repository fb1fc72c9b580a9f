using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.WS.Exclude;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions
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
}
