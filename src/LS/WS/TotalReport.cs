using System;
using System.Data;
using System.Globalization;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// totalreport.aspx?report=...: counts the rows of a report for the list of all reports and
    /// stores the count (tsysreports.total). Status of the JSON reply is the count, or -1 when
    /// the report failed.
    /// </summary>
    public static class TotalReport
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            string report = context.Request["report"] ?? "";
            string status;
            try
            {
                DataTable data = Reportaspx.GetReportData(report, context.Request);
                status = data.Rows.Count.ToString(CultureInfo.InvariantCulture);
                DB.ExecuteNonQuery("UPDATE tsysreports SET total = @total WHERE Reportquery = @report", DB.NewDBParameter("@total", data.Rows.Count), DB.NewDBParameter("@report", report));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Report total " + report);
                status = "-1";
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { Status = status }));
        }
    }
}
