using System;
using System.Data;
using System.Text;
using System.Web;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/Emailalerts/Mailreports.aspx, the "Add report" dialog of the e-mail alerts page:
/// the reports that are no report alert yet. Its OK makes the checked ones report alerts (tsysreports.Sendmail),
/// e-mailed as Excel until changed on the page, and answers with their rows of the page's report table.
/// </summary>
public class Configuration_Emailalerts_Mailreports : NoViewStatePage
{
    public DataTable Reports;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        if (Request.HttpMethod != "POST")
        {
            Reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Sendmail IS NULL OR Sendmail = 0 ORDER BY Reporttitle");
            return;
        }
        var result = new JsReturnObject();
        DataTable groups = DB.ExecuteDataset("SELECT Mailgroup FROM tsysMailgroups ORDER BY Mailgroup");
        foreach (string report in Request.Form.GetValues("reportquery") ?? new string[0])
        {
            object title = DB.ExecuteScalar("UPDATE tsysreports SET Sendmail = 1, AlertType = 1, ExportType = 1, Overwrite = 0, SendNow = 0 WHERE Reportquery = @report; SELECT Reporttitle FROM tsysreports WHERE Reportquery = @report",
                DB.NewDBParameter("@report", report));
            if (title != null)
            {
                result.AddedRows.Add(Row(report, title.ToString(), groups));
            }
        }
        Response.Clear();
        Response.Write(result.GetJson());
        Response.End();
    }

    /// <summary>
    /// The cells of a new report alert as the page draws them (send now stays disabled until a mail group is chosen).
    /// </summary>
    private static string[] Row(string report, string title, DataTable groups)
    {
        string prefix = General.PathPrefix(), query = HttpUtility.HtmlEncode(report);
        var options = new StringBuilder("<option value=\"\"></option>");
        foreach (DataRow group in groups.Rows)
        {
            string name = HttpUtility.HtmlEncode(group["Mailgroup"].ToString());
            options.Append("<option value=\"" + name + "\">" + name + "</option>");
        }
        return new[]
        {
            "<a href=\"#\" id=\"sendnow\" rel=\"" + query + "\" class=\"btn scannow scanbtn\" disabled=\"disabled\"><img alt=\"\" src=\"" + prefix + "images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\"/>&nbsp;Send now </a>",
            "<img src=\"" + prefix + "images/rep.png\" />",
            query,
            HttpUtility.HtmlEncode(title),
            "<select class=\"loadalerttype\" title=\"AlertType\"><option value=\"true\" selected=\"selected\">E-mail</option><option value=\"false\">Directory</option></select>",
            "<select class=\"loademail\" title=\"Mailgroup\">" + options + "</select>",
            "<select class=\"loadexporttype\" title=\"ExportType\"><option value=\"1\" selected=\"selected\">Excel</option> <option value=\"2\">CSV</option> <option value=\"3\">HTML</option></select>",
            "<a href=\"#\" id=\"addTimeScheduleBtn\" class=\"loadtimeschedule\" rel=\"" + query + "\"> Set time schedules </a>",
            "<input type=\"checkbox\" class=\"loadoverwrite\" title=\"Overwrite\" disabled />",
            "<span class=\"lastScan\"></span>",
            "<a rel=\"deledittsysreports\" href=\"" + prefix + "configuration/Emailalerts/Emailactions.aspx?id=" + query + "\" class=\"table-action-deletelink\"><img src=\"" + prefix + "images/delete16.png\" /></a>"
        };
    }
}
