using System;
using System.Data;
using System.Data.SqlClient;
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
    /// The e-mail account dialogs post their form back to the address they were loaded from
    /// (StandardDialog's saveDialog): action addemailaccount adds the account to htblemailaccounts,
    /// editemailaccount (with id) stores it; the answer is a JsReturnObject.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        string action = Request["action"];
        if (Request.HttpMethod != "POST" || (action != "addemailaccount" && action != "editemailaccount"))
        {
            base.OnLoad(e);
            return;
        }
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EDIT_SETTINGS);
        var result = new JsReturnObject();
        try
        {
            SaveEmailAccount(action == "editemailaccount");
            // The scanning service reloads its e-mail accounts when this mark changes.
            LS.DB.ExecuteNonQuery("UPDATE tsysupdate SET EmailAccounts = GETDATE()");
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
}
