using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/export.aspx: downloads a report (det and its "@" parameters) as CSV,
/// Excel (export=xls) or XML. action=checkIsAllowed tells the report page's script whether
/// the user and the licence allow exporting; the download checks the same.
/// </summary>
public class export : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ReportExport);
        string message;
        bool allowed = IsExportAllowed(out message);
        if (string.Equals(Request["action"], "checkIsAllowed", StringComparison.OrdinalIgnoreCase))
        {
            var result = new JsReturnObject { ReturnValues = new Dictionary<string, object> { { "IsAllowed", allowed }, { "Message", message } } };
            Response.Write(result.GetJson());
            return;
        }
        if (!allowed)
        {
            Response.Write(HttpUtility.HtmlEncode(message));
            return;
        }
        string reportname = Request["det"] ?? "";
        DataTable data = Reportaspx.GetReportData(reportname, Request);
        string fileName = MakeFileName(Reportaspx.GetReportTitle(reportname, Request["@assetgroupname"]));
        Response.Clear();
        Response.ContentEncoding = Encoding.UTF8;
        switch ((Request["export"] ?? "").ToLowerInvariant())
        {
            case "xls":
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + ".xls\"");
                WriteSpreadsheet(Response.Output, data, fileName);
                break;
            case "xml":
                Response.ContentType = "text/xml";
                Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + ".xml\"");
                data.TableName = "row";
                var set = new DataSet("report");
                set.Tables.Add(data);
                set.WriteXml(Response.OutputStream);
                break;
            default:
                Response.ContentType = "text/csv";
                Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + ".csv\"");
                WriteCsv(data);
                break;
        }
        Response.Flush();
        Response.SuppressContent = true;
        HttpContext.Current.ApplicationInstance.CompleteRequest();
    }

    /// <summary>
    /// Exporting needs a valid licence that is not a trial, as for the e-mailed reports.
    /// </summary>
    public static bool IsExportAllowed(out string message)
    {
        var license = (License)CacheController.GetFromCache(CacheItem.License);
        message = "";
        if (license != null && license.Status == LicenseStatus.Valid && license.Edition == LicenseType.Trial)
        {
            message = "In trial mode, you can't export data.";
        }
        else if (license != null && license.Status == LicenseStatus.Banned)
        {
            message = "Your license has been blocked. In this state, you can't export data.";
        }
        else if (license == null || license.Status != LicenseStatus.Valid)
        {
            message = "Your license key is invalid. In this state, you can't export data.";
        }
        return message == "";
    }

    private void WriteCsv(DataTable data)
    {
        var line = new List<string>();
        foreach (DataColumn column in data.Columns)
        {
            line.Add(CsvField(column.ColumnName));
        }
        Response.Write(string.Join(",", line) + "\r\n");
        foreach (DataRow row in data.Rows)
        {
            line.Clear();
            foreach (object value in row.ItemArray)
            {
                line.Add(CsvField(Reportaspx.FormatCell(value)));
            }
            Response.Write(string.Join(",", line) + "\r\n");
        }
    }

    private static string CsvField(string value)
    {
        return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// The rows as an Excel XML spreadsheet: a header row, then one row per report row, numbers
    /// and dates typed as such.
    /// </summary>
    public static void WriteSpreadsheet(System.IO.TextWriter output, DataTable data, string sheetName)
    {
        const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
        using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Indent = false }))
        {
            writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
            writer.WriteStartElement("Workbook", ss);
            writer.WriteAttributeString("xmlns", "ss", null, ss);
            writer.WriteStartElement("Worksheet", ss);
            writer.WriteAttributeString("Name", ss, sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
            writer.WriteStartElement("Table", ss);
            writer.WriteStartElement("Row", ss);
            foreach (DataColumn column in data.Columns)
            {
                WriteCell(writer, ss, "String", column.ColumnName);
            }
            writer.WriteEndElement();
            foreach (DataRow row in data.Rows)
            {
                writer.WriteStartElement("Row", ss);
                foreach (object value in row.ItemArray)
                {
                    if (value is DateTime)
                    {
                        WriteCell(writer, ss, "String", Reportaspx.FormatCell(value));
                    }
                    else if (value is int || value is long || value is short || value is decimal || value is double || value is float || value is byte)
                    {
                        WriteCell(writer, ss, "Number", Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        WriteCell(writer, ss, "String", Reportaspx.FormatCell(value));
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

    private static void WriteCell(XmlWriter writer, string ss, string type, string value)
    {
        writer.WriteStartElement("Cell", ss);
        writer.WriteStartElement("Data", ss);
        writer.WriteAttributeString("Type", ss, type);
        writer.WriteString(value);
        writer.WriteEndElement();
        writer.WriteEndElement();
    }

    private static string MakeFileName(string title)
    {
        var name = new StringBuilder();
        foreach (char c in title ?? "")
        {
            name.Append(char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '_' ? c : '_');
        }
        return name.Length == 0 ? "report" : name.ToString().Trim();
    }
}
