using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using LS;
using LS.Enums;

/// <summary>
/// Code-behind of the licence compliance pages' tabs and exports, ~/Software/licenses/licenses/data.aspx (the
/// names licensecalcOS.aspx's relative links resolve to) and ~/exportlicenses.aspx. Operating systems, from the
/// Windows computers in use per operating system and version (web50OSlicenses): module=2 the details, each
/// version with its computers and the operating system licence named as the operating system (tblOSLicenses),
/// or with family and version the computers themselves (Web50GetOSVersion); action=clcos the computers per
/// operating system (cat=family; cat=vendor has no rows: the tree keeps no operating system vendor);
/// action=exportLics the details as a spreadsheet. type=sql exports the SQL Server licence compliance
/// (LS.Software.GetSQLServerLicenseCompliance) as a spreadsheet.
/// </summary>
public class Software_licenses_data : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.LicenseCompliance);
        if (Request["type"] == "sql")
        {
            Export(LS.Software.GetSQLServerLicenseCompliance(false), "SQL Server licenses");
            return;
        }
        if (Request["action"] == "exportLics")
        {
            Export(Details(), "Operating system licenses");
            return;
        }
        DataTable rows;
        if (Request["action"] == "clcos")
        {
            rows = new DataTable();
            rows.Columns.Add(Request["cat"] == "vendor" ? "Vendor" : "Operating system");
            rows.Columns.Add("Computers", typeof(int));
            if (Request["cat"] != "vendor")
            {
                foreach (var family in DB.ExecuteObject("web50OSlicenses", true).Rows.Cast<DataRow>().GroupBy(r => r["family"].ToString()))
                {
                    rows.Rows.Add(family.Key, family.Sum(r => Convert.ToInt32(r["graph"], CultureInfo.InvariantCulture)));
                }
            }
        }
        else if (!string.IsNullOrEmpty(Request["family"]))
        {
            rows = DB.ExecuteObject("Web50GetOSVersion", true, DB.NewDBParameter("@OS", Request["family"].Trim()), DB.NewDBParameter("@version", (Request["version"] ?? "").Trim()));
        }
        else
        {
            rows = Details();
        }
        var html = new StringBuilder("<table class=\"configtable\"><thead><tr>");
        foreach (DataColumn column in rows.Columns)
        {
            html.Append("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
        }
        html.Append("</tr></thead><tbody>");
        foreach (DataRow row in rows.Rows)
        {
            html.Append("<tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + HttpUtility.HtmlEncode(LS.WS.Reportaspx.FormatCell(v)) + "</td>")) + "</tr>");
        }
        Response.Write(html.Append("</tbody></table>").ToString());
        Response.End();
    }

    /// <summary>
    /// Each operating system and version in use with its computers and the licence named as the operating system.
    /// </summary>
    private static DataTable Details()
    {
        var details = new DataTable();
        details.Columns.Add("Operating system");
        details.Columns.Add("Version");
        details.Columns.Add("Computers", typeof(int));
        details.Columns.Add("License");
        DataTable licenses = DB.ExecuteDataset("SELECT OS FROM tblOSLicenses");
        foreach (DataRow row in DB.ExecuteObject("web50OSlicenses", true).Rows)
        {
            string family = row["family"].ToString();
            details.Rows.Add(family, row["Version"], row["graph"], licenses.Rows.Cast<DataRow>().Any(l => l["OS"].ToString() == family) ? family : "");
        }
        return details;
    }

    private void Export(DataTable data, string name)
    {
        Response.Clear();
        Response.ContentEncoding = Encoding.UTF8;
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + ".xls\"");
        export.WriteSpreadsheet(Response.Output, data, name);
        Response.End();
    }
}
