using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/Emailalerts/Emailactions.aspx, the actions of the e-mail alerts page: the mail
/// groups (tsysMailgroups: the addmailgroup dialog, edittsysmailgroups, deltsysMailgroups, getemailgroups), the
/// report alerts (the tsysreports rows with Sendmail: getreportqueries, SELECTedittsysreports, CHKedittsysreports,
/// deledittsysreports, setsendnow, getexportreporterrors), their time schedules (tsysAlertSchedule: the
/// addtimeschedules dialog, addalerttimeschedules), how a server's test mail went (testmailconfig) and the event log
/// alerts (tsysEventAlerts with their filters tsysEventFilter: the addeventalert and getalertdetails dialogs and their
/// posts, edittsyseventalerts, SELECTedittsyseventalerts, deltsyseventalerts; recipients holds the mail group's members).
/// The scanning service's report mailing and event log scanning read what they store; the table actions answer as the
/// config tables' script reads it.
/// </summary>
public class Configuration_Emailalerts_Emailactions : NoViewStatePage
{
    public string Action;
    public string Reportquery;

    /// <summary>The time schedules of the addtimeschedules dialog.</summary>
    public DataTable Schedules;

    /// <summary>The report's time schedules as the dialog's script keeps them: {"timeschedule_ID": name}.</summary>
    public string SelectedSchedules;

    /// <summary>The event alert dialogs' mail groups, the alert being edited (id, alertName, Mailgroup) and its filters.</summary>
    public DataTable Mailgroups;
    public DataRow EventAlert;
    public DataTable EventFilters;

    /// <summary>What an event alert filter compares (the service's numbers) and how.</summary>
    public static readonly string[] EventCompares = { "", "Asset name", "Event code", "Event type", "Log file", "Source name", "User", "Domain", "Message" };
    public static readonly string[] EventOperators = { "", "Equal to", "Not equal to", "Contains", "Does not contain" };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Action = Request["action"] ?? "";
        Reportquery = Request["reportquery"] ?? "";
        if (Action == "addtimeschedules")
        {
            // The dialog; its OK posts here too and changes nothing: addalerttimeschedules stores the choice.
            Schedules = DB.ExecuteDataset("SELECT ScheduleId, ScheduleName FROM tsysSchedule ORDER BY ScheduleName");
            var selected = new Dictionary<string, string>();
            foreach (DataRow row in DB.ExecuteDataset(@"SELECT tsysSchedule.ScheduleId, tsysSchedule.ScheduleName FROM tsysSchedule
INNER JOIN tsysAlertSchedule ON tsysSchedule.ScheduleId = tsysAlertSchedule.ScheduleId WHERE tsysAlertSchedule.AlertId = @report", DB.NewDBParameter("@report", Reportquery)).Rows)
            {
                selected["timeschedule_" + row["ScheduleId"]] = row["ScheduleName"].ToString();
            }
            SelectedSchedules = JSONHelper.ToJSON(selected);
            return;
        }
        if (Action == "addmailgroup" && Request.HttpMethod != "POST")
        {
            return;
        }
        if ((Action == "addeventalert" || Action == "getalertdetails") && Request.HttpMethod != "POST")
        {
            Mailgroups = DB.ExecuteDataset("SELECT Mailgroup FROM tsysMailgroups ORDER BY Mailgroup");
            DataTable alert = DB.ExecuteDataset("SELECT id, alertName, Mailgroup FROM tsysEventAlerts WHERE id = @id", DB.NewDBParameter("@id", Request["AlertID"] ?? ""));
            EventAlert = alert.Rows.Count > 0 ? alert.Rows[0] : null;
            EventFilters = DB.ExecuteDataset("SELECT compare, operator, compareValue FROM tsysEventFilter WHERE alertId = @id ORDER BY id", DB.NewDBParameter("@id", Request["AlertID"] ?? ""));
            return;
        }
        object reply = Run();
        Response.Clear();
        Response.Write(reply as string ?? JSONHelper.ToJSON(reply));
        Response.End();
    }

    private object Run()
    {
        var result = new JsReturnObject();
        var report = DB.NewDBParameter("@report", Cell("Reportquery"));
        switch (Action)
        {
            case "getreportqueries":
                var queries = new List<string>();
                foreach (DataRow row in DB.ExecuteDataset("SELECT Reportquery FROM tsysreports WHERE Sendmail = 1").Rows)
                {
                    queries.Add(row["Reportquery"].ToString());
                }
                return queries;
            case "getemailgroups":
                var groups = new Dictionary<string, string>();
                foreach (DataRow row in DB.ExecuteDataset("SELECT Mailgroup FROM tsysMailgroups ORDER BY Mailgroup").Rows)
                {
                    groups[row["Mailgroup"].ToString()] = row["Mailgroup"].ToString();
                }
                return groups;
            case "getexportreporterrors":
                foreach (DataRow row in DB.ExecuteDataset("SELECT Reportquery, ExportError, ErrorDate FROM tsysreports WHERE Sendmail = 1 AND ExportError <> ''").Rows)
                {
                    string error = HttpUtility.HtmlEncode(row["ExportError"].ToString());
                    if (row["ErrorDate"].ToString() != "")
                    {
                        error += " on " + HttpUtility.HtmlEncode(DateTime.Parse(row["ErrorDate"].ToString()).ToString(LS.User.Current().DateTimeFormat));
                    }
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(row["Reportquery"].ToString()), error });
                }
                break;
            case "testmailconfig":
                foreach (DataRow row in DB.ExecuteDataset("SELECT Error, LastTried, ErrorText FROM tsysMailConfig WHERE ServerName = @server", DB.NewDBParameter("@server", Request["servername"] ?? "")).Rows)
                {
                    string tried = row["LastTried"] == DBNull.Value ? "" : ((DateTime)row["LastTried"]).ToString(LS.User.Current().DateTimeFormat);
                    result.AddedRows.Add(new[] { Convert.ToString(row["Error"], CultureInfo.InvariantCulture), tried, HttpUtility.HtmlEncode(row["ErrorText"].ToString()) });
                }
                break;
            case "setsendnow":
                DB.ExecuteNonQuery("UPDATE tsysreports SET SendNow = 1 WHERE Reportquery = @report", DB.NewDBParameter("@report", Request["id"] ?? ""));
                break;
            case "addalerttimeschedules":
                DB.ExecuteNonQuery("DELETE FROM tsysAlertSchedule WHERE AlertId = @report", DB.NewDBParameter("@report", Reportquery));
                foreach (string scheduleId in (Request["selectedtimeschedules"] ?? "").Split(','))
                {
                    int schedule;
                    if (int.TryParse(scheduleId, out schedule) && schedule > 0)
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysAlertSchedule (ScheduleId, AlertId) VALUES (@schedule, @report)",
                            DB.NewDBParameter("@schedule", schedule), DB.NewDBParameter("@report", Reportquery));
                    }
                }
                break;
            case "SELECTedittsysreports":
                int exportType;
                DB.ExecuteNonQuery("UPDATE tsysreports SET AlertType = @alerttype, ExportType = @exporttype WHERE Reportquery = @report",
                    DB.NewDBParameter("@alerttype", Cell("AlertType") == "true"), DB.NewDBParameter("@exporttype", int.TryParse(Cell("ExportType"), out exportType) ? (object)exportType : null), report);
                // The mail group is posted only when its list changed (its cell has no name).
                if (Request.Form["Mailgroup"] != null)
                {
                    DB.ExecuteNonQuery("UPDATE tsysreports SET Mailgroup = @mailgroup WHERE Reportquery = @report",
                        DB.NewDBParameter("@mailgroup", Cell("Mailgroup") == "" ? null : Cell("Mailgroup")), DB.NewDBParameter("@report", Cell("Reportquery")));
                }
                break;
            case "CHKedittsysreports":
                DB.ExecuteNonQuery("UPDATE tsysreports SET Overwrite = @overwrite WHERE Reportquery = @report", DB.NewDBParameter("@overwrite", Cell("Overwrite") == "1"), report);
                break;
            case "deledittsysreports":
                DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail = 0, SendNow = 0 WHERE Reportquery = @report; DELETE FROM tsysAlertSchedule WHERE AlertId = @report", report);
                break;
            case "addmailgroup":
                string name = (Request.Form["Mailgroup"] ?? "").Trim(), members = (Request.Form["Members"] ?? "").Trim();
                object id = DB.ExecuteScalar("INSERT INTO tsysMailgroups (Mailgroup, Members) VALUES (@name, @members); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@members", members));
                result.AddedRows.Add(new[] { Convert.ToString(id, CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(members) });
                break;
            case "edittsysmailgroups":
                // The edited cell is the one not posted by name; its new value comes as "value".
                string value = (Request.Form["value"] ?? "").Trim();
                var group = DB.NewDBParameter("@id", Cell("MailgroupID"));
                if (Request.Form["Mailgroup"] == null)
                {
                    DB.ExecuteNonQuery(@"UPDATE tsysMailgroups SET Mailgroup = @value WHERE MailgroupID = @id; UPDATE tsysreports SET Mailgroup = @value WHERE Mailgroup = @old;
UPDATE tsysEventAlerts SET Mailgroup = @value WHERE Mailgroup = @old",
                        DB.NewDBParameter("@value", value), group, DB.NewDBParameter("@old", Cell("originalvalue")));
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE tsysMailgroups SET Members = @value WHERE MailgroupID = @id", DB.NewDBParameter("@value", value), group);
                }
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                MailEventAlerts();
                break;
            case "deltsysMailgroups":
                DB.ExecuteNonQuery(@"DELETE FROM tsysMailgroups WHERE MailgroupID = @id; UPDATE tsysreports SET Mailgroup = NULL WHERE Mailgroup = @name;
UPDATE tsysEventAlerts SET Mailgroup = NULL WHERE Mailgroup = @name",
                    DB.NewDBParameter("@id", Cell("MailgroupID")), DB.NewDBParameter("@name", Cell("Mailgroup")));
                MailEventAlerts();
                break;
            case "addeventalert":
            case "getalertdetails":
                SaveEventAlert(result);
                break;
            case "edittsyseventalerts":
                DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET alertName = @value WHERE id = @id; UPDATE tsysupdate SET EventScanTime = GETDATE()",
                    DB.NewDBParameter("@value", (Request.Form["value"] ?? "").Trim()), DB.NewDBParameter("@id", Cell("AlertID")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode((Request.Form["value"] ?? "").Trim()) });
                break;
            case "SELECTedittsyseventalerts":
                DB.ExecuteNonQuery("UPDATE tsysEventAlerts SET Mailgroup = @mailgroup WHERE id = @id",
                    DB.NewDBParameter("@mailgroup", Cell("Mailgroup") == "" ? null : Cell("Mailgroup")), DB.NewDBParameter("@id", Cell("AlertID")));
                MailEventAlerts();
                break;
            case "deltsyseventalerts":
                DB.ExecuteNonQuery("DELETE FROM tsysEventFilter WHERE alertId = @id; DELETE FROM tsysEventAlerts WHERE id = @id; UPDATE tsysupdate SET EventScanTime = GETDATE()",
                    DB.NewDBParameter("@id", Cell("AlertID")));
                break;
        }
        return result;
    }

    /// <summary>
    /// Adds (addeventalert) or changes (getalertdetails, AlertID) an event alert: its name, mail group and the filters
    /// of the dialog's rows (compare, operator, compareValue; rows without a value are left out). The reply's row is
    /// the alerts table's row.
    /// </summary>
    private void SaveEventAlert(JsReturnObject result)
    {
        string name = (Request.Form["Alertname"] ?? "").Trim(), mailgroup = Request.Form["Mailgroup"] ?? "";
        if (name == "")
        {
            result.Error = true;
            result.Emsg = "Please enter an alert name.";
            return;
        }
        object id = Action == "addeventalert"
            ? DB.ExecuteScalar(@"DECLARE @id int; SELECT @id = ISNULL(MAX(id), 0) + 1 FROM tsysEventAlerts;
INSERT INTO tsysEventAlerts (id, alertName, Mailgroup) VALUES (@id, @name, @mailgroup); SELECT @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@mailgroup", mailgroup == "" ? null : mailgroup))
            : DB.ExecuteScalar("UPDATE tsysEventAlerts SET alertName = @name, Mailgroup = @mailgroup WHERE id = @id; DELETE FROM tsysEventFilter WHERE alertId = @id; SELECT id FROM tsysEventAlerts WHERE id = @id",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@mailgroup", mailgroup == "" ? null : mailgroup), DB.NewDBParameter("@id", Request["AlertID"] ?? ""));
        string[] compares = Request.Form.GetValues("compare") ?? new string[0], operators = Request.Form.GetValues("operator") ?? new string[0],
            values = Request.Form.GetValues("compareValue") ?? new string[0];
        for (int i = 0; i < Math.Min(compares.Length, Math.Min(operators.Length, values.Length)); i++)
        {
            if (values[i].Trim() != "")
            {
                DB.ExecuteNonQuery(@"INSERT INTO tsysEventFilter (id, alertId, compare, operator, compareValue)
SELECT ISNULL(MAX(id), 0) + 1, @alert, @compare, @operator, @value FROM tsysEventFilter",
                    DB.NewDBParameter("@alert", Convert.ToString(id, CultureInfo.InvariantCulture)), DB.NewDBParameter("@compare", compares[i]),
                    DB.NewDBParameter("@operator", operators[i]), DB.NewDBParameter("@value", values[i].Trim()));
            }
        }
        MailEventAlerts();
        string alert = Convert.ToString(id, CultureInfo.InvariantCulture);
        result.AddedRows.Add(new[] { alert, HttpUtility.HtmlEncode(name),
            "<select class=\"loademail\" title=\"Mailgroup\"><option value=\"" + HttpUtility.HtmlAttributeEncode(mailgroup) + "\" selected=\"selected\">" + HttpUtility.HtmlEncode(mailgroup) + "</option></select>",
            "<a href=\"#\" class=\"editeventalert\" title=\"" + alert + "\"><img src=\"" + General.PathPrefix() + "images/edit.png\"/></a>" });
    }

    /// <summary>
    /// The event alerts' recipients are their mail group's members, as the service reads them; the service reloads
    /// the alerts by tsysupdate.EventScanTime.
    /// </summary>
    private static void MailEventAlerts()
    {
        DB.ExecuteNonQuery(@"UPDATE tsysEventAlerts SET recipients = (SELECT TOP 1 Members FROM tsysMailgroups WHERE tsysMailgroups.Mailgroup = tsysEventAlerts.Mailgroup);
UPDATE tsysupdate SET EventScanTime = GETDATE()");
    }

    /// <summary>
    /// A posted cell of a config table row: the script posts the cells' HTML.
    /// </summary>
    private string Cell(string name)
    {
        return HttpUtility.HtmlDecode(Request.Form[name] ?? "").Trim();
    }
}
