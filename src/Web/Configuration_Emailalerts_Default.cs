using System;
using System.Data;
using System.Web;
using LS;

/// <summary>
/// Code-behind of the e-mail alerts page of a scanning server (request "server"; the first
/// server when none): its mail settings (tsysMailConfig), the mail groups, the report alerts
/// (tsysreports) with their schedules and the event log alerts (tsysEventAlerts).
/// </summary>
public class Configuration_Emailalerts_Default : NoViewStatePage
{
    public DataTable Servers;
    public string Scanserver;
    public DataTable MailConfig;
    public DataTable Mailgroups;
    public DataTable Reports;
    public DataTable ReportSchedules;
    public DataTable TsysEventAlerts;

    /// <summary>
    /// Whether the licence allows exporting reports (IsAllowed) and, when not, why (Message), as export.aspx checks it.
    /// </summary>
    public object IsExportAllowed;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        Scanserver = Request["server"];
        if (string.IsNullOrEmpty(Scanserver) && Servers.Rows.Count > 0)
        {
            Scanserver = Servers.Rows[0]["Servername"].ToString();
        }
        // A scanning server's mail settings start empty (no SMTP server, alerts off).
        DB.ExecuteNonQuery(@"INSERT INTO tsysMailConfig (ServerName) SELECT Servername FROM tsysASServers
WHERE Servername = @server AND NOT EXISTS (SELECT 1 FROM tsysMailConfig WHERE ServerName = @server)", DB.NewDBParameter("@server", Scanserver ?? ""));
        MailConfig = DB.ExecuteDataset("SELECT * FROM tsysMailConfig WHERE ServerName = @server", DB.NewDBParameter("@server", Scanserver ?? ""));
        Mailgroups = DB.ExecuteDataset("SELECT * FROM tsysMailgroups ORDER BY Mailgroup");
        Reports = DB.ExecuteDataset(@"SELECT tsysreports.Reportquery, tsysreports.Reporttitle, tsysreports.AlertType, tsysreports.ExportType, tsysreports.Overwrite,
    tsysreports.LastAlert, tsysreports.Mailgroup, tsysMailgroups.MailgroupID, tsysMailgroups.Members, tsysreports.ExportError, tsysreports.ErrorDate,
    tsysreports.Reportquery AS AlertID, tsysreports.Reporttitle AS Alertname, @server AS Servername
FROM tsysreports LEFT JOIN tsysMailgroups ON tsysreports.Mailgroup = tsysMailgroups.Mailgroup
WHERE tsysreports.Sendmail = 1 ORDER BY tsysreports.Reporttitle", DB.NewDBParameter("@server", Scanserver ?? ""));
        ReportSchedules = DB.ExecuteDataset(@"SELECT tsysAlertSchedule.AlertId, tsysSchedule.ScheduleName
FROM tsysSchedule INNER JOIN tsysAlertSchedule ON tsysSchedule.ScheduleId = tsysAlertSchedule.ScheduleId ORDER BY tsysSchedule.ScheduleName");
        TsysEventAlerts = DB.ExecuteDataset("SELECT id AS AlertID, alertName AS Alertname, Mailgroup FROM tsysEventAlerts ORDER BY alertName");
        string message;
        IsExportAllowed = new { IsAllowed = export.IsExportAllowed(out message), Message = message };
    }

    /// <summary>
    /// The checked attribute for a stored yes/no value ("True" or "1").
    /// </summary>
    public string ConvertChecked(string value)
    {
        return value == "True" || value == "1" ? "checked=\"checked\"" : "";
    }
}
