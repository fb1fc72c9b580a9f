using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of a scanning server's mail settings (tsysMailConfig of request "servername"):
/// the form is filled from the stored settings; savemailconfig stores the posted form
/// (forall: for every scanning server), savealertsetting and savereportsetting switch the
/// event alerts and report alerts on or off (state 1 or 0 of the server posted as scanserver);
/// mailnow=true asks the scanning service to send every report alert now.
/// </summary>
public class Configuration_Emailalerts_ServerMailOptions : NoViewStatePage
{
    protected CheckBox SMTPAuthenticate;
    protected TextBox SMTPFROM;
    protected TextBox SMTPFROMDISPLAY;
    protected TextBox SMTPPassword;
    protected HtmlSelect SMTPSSL;
    protected TextBox SMTPUsername;
    protected TextBox SMTPport;
    protected TextBox SMTPserver;
    protected HtmlInputCheckBox forall;
    protected HtmlForm frmEmailServeroptions;
    protected HtmlTableCell passwordCheckboxRow;
    protected HtmlSelect protocol;
    protected HtmlTableRow securityRow;
    protected PlaceHolder useforall;

    public bool alertReports;
    public bool eventAlerts;
    public string scanserver;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        scanserver = Request["servername"] ?? Request["scanserver"] ?? "";
        string action = Request["action"];
        if (action == "savemailconfig" || action == "savealertsetting" || action == "savereportsetting" || Request["mailnow"] == "true")
        {
            Save(action);
            return;
        }
        DataTable config = DB.ExecuteDataset("SELECT * FROM tsysMailConfig WHERE ServerName = @server", DB.NewDBParameter("@server", scanserver));
        if (config.Rows.Count == 0)
        {
            return;
        }
        DataRow row = config.Rows[0];
        alertReports = IsTrue(row["SendAlertReports"]);
        eventAlerts = IsTrue(row["SendEventAlerts"]);
        if (!IsPostBack)
        {
            SMTPserver.Text = Convert.ToString(row["SMTPserver"]);
            SMTPport.Text = Convert.ToString(row["SMTPport"]);
            SMTPFROM.Text = Convert.ToString(row["SMTPFrom"]);
            SMTPFROMDISPLAY.Text = Convert.ToString(row["SMTPFromDisplay"]);
            SMTPAuthenticate.Checked = IsTrue(row["SMTPAuthenticate"]);
            SMTPUsername.Text = Convert.ToString(row["SMTPUsername"]);
            // The stored password is never sent back to the browser.
            SMTPPassword.Attributes["placeholder"] = row["SMTPPassword"] == DBNull.Value ? "" : "********";
            SMTPSSL.Value = IsTrue(row["SMTPUseSSL"]) ? "1" : "0";
            useforall.Visible = DB.ExecuteDataset("SELECT Servername FROM tsysASServers").Rows.Count > 1;
        }
    }

    private void Save(string action)
    {
        var result = new JsReturnObject();
        if (action == "savealertsetting" || action == "savereportsetting")
        {
            string column = action == "savealertsetting" ? "SendEventAlerts" : "SendAlertReports";
            DB.ExecuteNonQuery("UPDATE tsysMailConfig SET " + column + " = @value WHERE ServerName = @server",
                DB.NewDBParameter("@value", Request["state"] == "1"), DB.NewDBParameter("@server", scanserver));
        }
        else if (action == null)
        {
            DB.ExecuteNonQuery("UPDATE tsysMailConfig SET mailnow = 1 WHERE ServerName = @server", DB.NewDBParameter("@server", scanserver));
        }
        else
        {
            bool all = Request.Form["forall"] == "on";
            DataTable servers = all ? DB.ExecuteDataset("SELECT Servername FROM tsysASServers") : null;
            foreach (string server in all ? ServerNames(servers) : new[] { scanserver })
            {
                SaveServer(server);
            }
        }
        // The scanning service reloads its mail settings when this mark changes.
        DB.ExecuteNonQuery("UPDATE tsysupdate SET mail = GETDATE()");
        Response.Clear();
        Response.Write(result.GetJson());
        Response.End();
    }

    private void SaveServer(string server)
    {
        string password = Request.Form["SMTPPassword"];
        System.Data.IDbDataParameter[] values =
        {
            DB.NewDBParameter("@server", server), DB.NewDBParameter("@smtpserver", Request.Form["SMTPserver"] ?? ""),
            DB.NewDBParameter("@port", Request.Form["SMTPport"] ?? "25"), DB.NewDBParameter("@from", Request.Form["SMTPFROM"] ?? ""),
            DB.NewDBParameter("@fromdisplay", Request.Form["SMTPFROMDISPLAY"] ?? ""), DB.NewDBParameter("@authenticate", Request.Form["SMTPAuthenticate"] == "on"),
            DB.NewDBParameter("@username", Request.Form["SMTPUsername"] ?? ""), DB.NewDBParameter("@ssl", Request.Form["SMTPSSL"] == "1"),
            DB.NewDBParameter("@password", string.IsNullOrEmpty(password) ? null : password)
        };
        if (DB.ExecuteDataset("SELECT ServerName FROM tsysMailConfig WHERE ServerName = @server", DB.NewDBParameter("@server", server)).Rows.Count == 0)
        {
            DB.ExecuteNonQuery(@"INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPFrom, SMTPFromDisplay, SMTPAuthenticate, SMTPUsername, SMTPPassword, SendAlertReports, SendEventAlerts, SMTPUseSSL, Error)
VALUES (@server, @smtpserver, @port, @from, @fromdisplay, @authenticate, @username, @password, 0, 0, @ssl, -1)", values);
        }
        else
        {
            // An empty password field keeps the stored password; a new one needs a new key
            // hash, which the scanning service sets when it finds none. Error -1 asks the
            // scanning service for a test mail (ReportMailing), whose result the page polls.
            DB.ExecuteNonQuery(@"UPDATE tsysMailConfig SET SMTPserver = @smtpserver, SMTPport = @port, SMTPFrom = @from, SMTPFromDisplay = @fromdisplay,
    SMTPAuthenticate = @authenticate, SMTPUsername = @username, SMTPUseSSL = @ssl, Error = -1,
    SMTPPassword = COALESCE(@password, SMTPPassword), SMTPPasswordKeyHash = CASE WHEN @password IS NULL THEN SMTPPasswordKeyHash ELSE NULL END
WHERE ServerName = @server", values);
        }
    }

    private static string[] ServerNames(DataTable servers)
    {
        var names = new string[servers.Rows.Count];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = servers.Rows[i]["Servername"].ToString();
        }
        return names;
    }

    private static bool IsTrue(object value)
    {
        return value != DBNull.Value && (value is bool ? (bool)value : Convert.ToString(value) == "1" || string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase));
    }
}
