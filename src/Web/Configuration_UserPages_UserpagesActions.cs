/*
 * Serves the AJAX actions of the user pages configuration, chosen by the action query value.
 * deladmin deletes the allowed-admin rows for a posted IDdom. getallowedadmins writes a hidden
 * total count and then one 100-row page of allowed admins as an HTML table, filtered by name and
 * domain and sorted by a column index. actallowedadminadd writes a domain option list followed by
 * a marker string. A request with no action in the form or the query is redirected to
 * configuration.aspx, and the session may supply the translations table and language.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using System.Text;
using System.Data.OleDb;
using System.Text.RegularExpressions;

public partial class Configuration_UserPages_UserpagesActions : System.Web.UI.Page
{
    /// <summary>
    /// Stays empty unless getallowedadmins refuses the sort text, in which case it holds the
    /// refusal message.
    /// </summary>
    public string output;
    public DataTable Translations = null;
    public string language = "NLD";
    public string returntype = "valid";

    protected void Page_Load(object sender, EventArgs e)
    {
        output = "";
        //fail safe for action links that fail immediately and prevent postback action from firing
        if (Request.Form["action"] == null && Request.QueryString["action"] == null) Response.Redirect(LS.General.PathPrefix() + "configuration.aspx");
        //try to get the datatable
        if (Session["sysdbdata"] != null)
        {
            // The cast throws if the session holds anything other than a DataTable under this key.
            Translations = (DataTable)Session["sysdbdata"];
        }
        if (Session["selectedlanguage"] != null)
        {
            // Without a session language the page keeps the NLD default.
            language = Session["selectedlanguage"].ToString();
        }

        //Allowed Admins
        if (Request.QueryString["action"] == "deladmin")
        {
            using (var conn = LS.DataHandler.GetConnection())
            {
                conn.Open();
                // The id comes from the posted form, not the query string; when it converts to
                // null the connection is opened but nothing is deleted.
                decimal? idDom = LS.DataHandler.ConvertToDecimal(Request.Form["IDdom"]);
                
                if (idDom != null)
                {
                   // Deletes every allowed-admin row carrying that IdDom, not just one.
                   using (var cmd = new SqlCommand("DELETE FROM TsysAllowedAdmin WHERE IdDom=@IdDom", conn))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandTimeout = LS.DataHandler.GetSmallCommandTimeout();
                        cmd.Parameters.AddWithValue("@IdDom", idDom);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
        else if (Request.QueryString["action"] == "getallowedadmins")
        {
            //GET PARAMETERSSSSSSS
            var sortDirectionText = "ASC";
            // Only the exact lowercase "desc" switches to DESC; "DESC" or any other value leaves
            // ASC.
            if (Request.QueryString["order"] != null)
            {
                var order = Request.QueryString["order"];
                if (order == "desc")
                    sortDirectionText = "DESC";
            }

            // An unknown or missing sort index keeps this default column.
            var sortColumnText = "TsysDomain.domain";
            if (Request.QueryString["sort"] != null)
            {
                switch (Request.QueryString["sort"])
                {
                    // Indexes 0 to 4 follow the header columns Domain, Name, Username, Function
                    // and Department; Function sorts by Title.
                    case "0": sortColumnText = "TsysDomain.Domain"; break;
                    case "1": sortColumnText = "Name + ' ' + lastname"; break;
                    case "2": sortColumnText = "SamAccountName"; break;
                    case "3": sortColumnText = "ISNULL(Title, '')"; break;
                    case "4": sortColumnText = "ISNULL(Department, '')"; break;
                }
            }

            // Sort schild for SQL Injection.
            const String SQL_COL_TEST = @"^[\w\s+.,\(\)\-'']+$";
            // The pattern accepts only word characters, whitespace, plus, dot, comma, parentheses,
            // hyphen and apostrophe. Every fixed column text above and both directions match it.
            Regex SQL_COL_TEST_regex = new Regex(SQL_COL_TEST);

            if (!SQL_COL_TEST_regex.IsMatch(sortColumnText) || 
                !SQL_COL_TEST_regex.IsMatch(sortDirectionText))
            {
                output = "Blocking invalid db query: Table/order col <select value> is invalid SQL Value.";
                return;
            }
            else
            {
                //Blacklisting of certain SQL-Commands known to produce security flaws.
                
                String[] black_list = { "exec", ";", "delete", "update", "drop"};

                // Contains is case-sensitive; none of the five column texts or either direction
                // holds any listed word, so all of the current options get through.
                for (int i = 0; i < black_list.Length; i++)
                {
                    if (sortColumnText.Contains(black_list[i]) ||
                        sortDirectionText.Contains(black_list[i]))
                    {
                        output = "Blocking invalid db query. Please report.";
                        return;
                    }
                }

            }

            // Column and direction are spliced into the ROW_NUMBER ordering, while the filters and
            // row bounds go in as parameters. The outer query keeps only rows numbered between the
            // bounds and returns them in that order.
            using (var conn = LS.DataHandler.GetConnection())
            using (var tableCommand = new SqlCommand(@"
                 SELECT * FROM (
	                SELECT 
                        ROW_NUMBER() OVER (ORDER BY " + sortColumnText + @" " + sortDirectionText + @") AS 'Row', 
                        IdDom AS '.0', TsysAllowedAdmin.[Domain] AS '.1',SamAccountName AS '.2', [Name] AS '.3', lastname AS '.4', ISNULL(Company, '') AS '.5', ISNULL(Title, '') AS '.6', ISNULL(Department, '') AS '.7'

                        FROM dbo.TsysAllowedAdmin 
                        LEFT OUTER JOIN TsysDomain ON TsysDomain.IdDomain = TsysAllowedAdmin.Domain
                        WHERE ISNULL(TsysAllowedAdmin.[Domain], '') LIKE '%' + @DomainFilter + '%' AND ISNULL(SamAccountName, '') LIKE '%' + @NameFilter + '%'
                ) as Sub
                WHERE Row BETWEEN @StartRow AND @EndRow
                ORDER BY Row ", conn))
            using (var countCommand = new SqlCommand(@"
                 SELECT  
                        COUNT(*) AS '.0'
                        FROM dbo.TsysAllowedAdmin 
                        LEFT OUTER JOIN TsysDomain ON TsysDomain.IdDomain = TsysAllowedAdmin.Domain
                        WHERE ISNULL(TsysAllowedAdmin.[Domain], '') LIKE '%' + @DomainFilter + '%' AND ISNULL(SamAccountName, '') LIKE '%' + @NameFilter + '%'
                        ", conn))
            {
                // The count query repeats the FROM, join and WHERE of the table query, so the
                // total describes the same filtered set the pages are cut from.
                tableCommand.CommandType = CommandType.Text;
                tableCommand.CommandTimeout = LS.DataHandler.GetBigCommandTimeout();

                countCommand.CommandType = CommandType.Text;
                countCommand.CommandTimeout = LS.DataHandler.GetBigCommandTimeout();

                var sb = new StringBuilder();

                var pageSize = 100;
                var pageNo = 1;
                // The page value is zero-based. For example, page=2 gives pageNo 3, endRow 300 and
                // startRow 201. A non-numeric value makes Convert.ToInt32 throw.
                if (Request.QueryString["page"] != null)
                    pageNo = Convert.ToInt32(Request.QueryString["page"]) + 1;

                int endRow = pageNo * pageSize;
                int startRow = endRow - (pageSize - 1);

                // An empty filter turns into LIKE '%%', which together with ISNULL matches every
                // row, including ones with null columns.
                string NameFilter = "";
                string DomFilter = "";

                if (Request.QueryString["name"] != null && Request.QueryString["name"] != "") NameFilter = Request.QueryString["name"];
                if (Request.QueryString["dom"] != null && Request.QueryString["dom"] != "") DomFilter = Request.QueryString["dom"];

                conn.Open();

                tableCommand.Parameters.AddWithValue("@StartRow", startRow);
                tableCommand.Parameters.AddWithValue("@EndRow", endRow);
                tableCommand.Parameters.AddWithValue("@NameFilter", NameFilter);
                tableCommand.Parameters.AddWithValue("@DomainFilter", DomFilter);
                countCommand.Parameters.AddWithValue("@NameFilter", NameFilter);
                countCommand.Parameters.AddWithValue("@DomainFilter", DomFilter);
                
                // The count is written as a hidden input before the table, so the client receives
                // the total ahead of the rows.
                var allowedAdminsCount = countCommand.ExecuteScalar();
                Response.Write("<input type='hidden' id='adminscount' value='" + allowedAdminsCount + "' />");
                
                using (var table = new DataTable())
                {
                    // Each header cell lines up with the data cells appended per row below, plus
                    // an unsorted column for the action links.
                    sb.AppendLine("<table class='filtercol' id='tblallowedadmins' cellspacing=\"0\" cellpadding=\"0\">");
                    sb.AppendLine("<thead>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<th class='adminsort'>Domain</th>");
                    sb.AppendLine("<th class='adminsort'>Name</th>");
                    sb.AppendLine("<th class='adminsort'>Username</th>");
                    sb.AppendLine("<th class='adminsort'>Function</th>");
                    sb.AppendLine("<th class='adminsort'>Department</th>");
                    sb.AppendLine("<th class='nosort' style='width: 60px'></th>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("</thead>");
                    sb.AppendLine("<tbody>");

                    table.Load(tableCommand.ExecuteReader());

                    foreach (DataRow dr in table.Rows)
                    {
                        // Columns are read by position, following the '.0' to '.7' aliases; column
                        // 0 of the query is Row, which SELECT * keeps, so alias '.n' is column n + 1.
                        // Keep the aliases and this order in step.
                        var id = dr[1].ToString();
                        var dom = dr[2].ToString();
                        var username = dr[3].ToString();
                        var name = dr[4].ToString();
                        var lastname = dr[5].ToString();
                        var company = dr[6].ToString();
                        var title = dr[7].ToString();
                        var department = dr[8].ToString();

                        sb.AppendLine("<tr class='selectableRow'>");
                        sb.AppendLine("<td>");
                        // Text cells are HTML-encoded, and name and lastname are joined with one
                        // space.
                        sb.AppendLine(HttpUtility.HtmlEncode(dom));
                        sb.AppendLine("</td>");
                        sb.AppendLine("<td>");
                        sb.AppendLine(HttpUtility.HtmlEncode(name + " " + lastname));
                        sb.AppendLine("</td>");
                        sb.AppendLine("<td>");
                        sb.AppendLine(HttpUtility.HtmlEncode(username));
                        sb.AppendLine("</td>");
                        sb.AppendLine("<td>");
                        sb.AppendLine(HttpUtility.HtmlEncode(title));
                        sb.AppendLine("</td>");
                        sb.AppendLine("<td>");
                        sb.AppendLine(HttpUtility.HtmlEncode(department));
                        sb.AppendLine("</td>");
                        sb.AppendLine("<td style='padding-left: 6px;'>");
                        // The rel attribute carries the IdDom value for both the edit and delete
                        // links; the href is only "#".
                        sb.AppendLine(@"<a href=""#"" rel=""" + id + @""" class=""table-action-editlink editadmin"" title=""Edit allowed admin""><img src=""" + LS.General.PathPrefix() + @"images/edit16.png"" /></a>");
                        sb.AppendLine("<a href=\"#\" rel=\"" + id + "\" class=\"table-action-deletelink deladmin\" title=\"Delete allowed admin\"><img src=\"" + LS.General.PathPrefix() + "images/delete16.png\" /></a>");
                        sb.AppendLine("</tr>");
                    }

                    sb.AppendLine("</tbody>");
                    sb.Append("</table>");
                }

                // Writes the whole table in one call after all rows are built.
                Response.Write(sb);
            }
        }
        else if (Request.QueryString["action"] == "actallowedadminadd")
        {
            // The try sits inside both using statements, so the connection and command are still
            // disposed after the catch returns.
            using (SqlConnection conn = LS.DataHandler.GetConnection())
            using (SqlCommand cmd = new SqlCommand("SELECT IdDomain, ldapAdmin FROM dbo.TsysDomain", conn))
            try
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = LS.DataHandler.GetSmallCommandTimeout();
                conn.Open();
                using (DataTable table = new DataTable())
                {
                    table.Load(cmd.ExecuteReader());
                    // The list opens with an empty option and an "All domains" entry before the
                    // domains from TsysDomain.
                    string response = "<option></option><option value='999999999'>All domains</option>";

                    foreach (DataRow dr in table.Rows)
                    {
                        // Each option uses IdDomain as both value and text, and it is disabled
                        // when ldapAdmin is the string "0". A null or non-string ldapAdmin makes
                        // the cast throw, which the catch below handles.
                        response = response + "<option value='" + dr[0] + "' " + ((((string)dr[1]) == "0") ? "disabled=disabled" : "") + ">" + dr[0] + "</option>";
                    }

                    // The marker is appended after the options even when domains were found.
                    Response.Write(response + "***errornodata***");
                }
            }
            catch
            {
                // Any failure writes this marker instead and returns before the response is ended.
                Response.Write("***sysdberrorcheckip***");
                return;
            }
            // Flush, Close and End stop the response so no page output follows the options.
            // Response.End raises ThreadAbortException, which is outside the try and is not caught
            // here.
            Response.Flush();
            Response.Close();
            Response.End();
        }
    }
}
