/*
 * Renders a widget listing companies with enabled and total user counts, two companies per table
 * row, each expandable to its departments. Render checks for Full permission and loads the company
 * totals. It then writes client script, and after that the table, with one query per company for
 * its departments. The script relies on the markup the loop emits: the userdepwidgetrow and
 * userdepwidgetexpander classes, the data-collapsed attribute, and the third and fourth cells that
 * hold a row's second company. Every id and selector is suffixed with TabControlID so several
 * instances can share a page.
 */
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    public class widgets_userdepartments_aspx : LS.BaseControl, IReadOnlySessionState, IRequiresSessionState
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            Request.ValidateInput();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            // A negative Expires marks the response as already expired.
            Response.Expires = -1;

            // The permission check comes before any query or output is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Full);

            int i = 0;
            // Reused for every company; it starts empty, so a failed department query adds no
            // rows.
            DataTable companydepartments = new DataTable();
            DataTable companies = LS.DB.ExecuteObject("web50companytotal");

            // data-collapsed equal to '0' means expanded, and any other value, including none,
            // means collapsed. A click flips the state, swaps the icon and shows or hides the
            // table in the next cell. On load, if the table is wider than its parent, the third
            // and fourth cells of each row move into new rows at the end, giving one column. Rows
            // with only two cells are skipped. The Show all link keeps its state in its own text
            // and clicks only the expanders whose state differs.
            writer.Write(@"
<script type=""text/javascript"">
    $(document).on('click', '#userdepwidget" + TabControlID + @" .userdepwidgetexpander', function () {
        if ($(this).attr('data-collapsed') != '0') {
            $(this).attr('data-collapsed', '0');
            $(this).find('img:first-child').attr('src', '" + LS.General.PathPrefix() + @"images/collapse.gif');
            $(this).parent().next().find('> table').show();
        }
        else {
            $(this).attr('data-collapsed', '1');
            $(this).find('img:first-child').attr('src', '" + LS.General.PathPrefix() + @"images/expand.gif');
            $(this).parent().next().find('> table').hide();
        }
    });

    $(document).ready(function () {
        if ($('#userdepwidget" + TabControlID + @"').width() > $('#userdepwidget" + TabControlID + @"').parent().width()) {
            var rows = '';

            $('#userdepwidget" + TabControlID + @" .userdepwidgetrow').each(function () {
                if ($(this).find('> td:nth-child(3)').length == 0) return;
                rows += '<tr><td width=""35"" align=""left"" valign=""top"">' + $(this).find('> td:nth-child(3)').html() + '</td>';
                rows += '<td align=""left"" valign=""top"">' + $(this).find('> td:nth-child(4)').html() + '</td></tr>';
                $(this).find('> td:nth-child(4)').remove();
                $(this).find('> td:nth-child(3)').remove();
            });
            $('#userdepwidget" + TabControlID + @" > tbody').append(rows);
        }
    });

    $(document).on('click', '#userdepwidgetshow" + TabControlID + @"', function (e) {
        e.preventDefault();
        if ($(this).html() == 'Show all') {
            $('#userdepwidget" + TabControlID + @" .userdepwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#userdepwidget" + TabControlID + @" .userdepwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') == '0') $(this).trigger('click');
            });
            $(this).html('Show all');
        }
    });
</script>

<div class=""dragbox-content"">
    <a href=""#"" id=""userdepwidgetshow" + TabControlID + @""" style=""float: right; margin-right: 5px;"">Show all</a>
    <table width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""1""  id=""userdepwidget" + TabControlID + @""" style=""margin-top: 5px;"">");

            // i pairs companies into rows: an even index opens a tr and an odd index closes it.
            // With 3 companies, row one holds companies 0 and 1, and company 2 opens a row that
            // gets no closing tag in this loop.
            i = 0;
            foreach (DataRow dr in companies.Rows)
            {
                // The company value is URL-encoded for the report link's query string. The visible
                // name is HTML-encoded separately below.
                string company = HttpUtility.UrlEncode(dr["company"].ToString());

                if (i % 2 == 0)
                {
                    writer.Write("\r\n        <tr class=\"userdepwidgetrow\">");
                }

                writer.Write(@"
            <td width=""10"" align=""left"" valign=""top"">
                <div class=""userdepwidgetexpander"" style=""width: 35px;"">
                    <img height=""9"" width=""9"" style=""padding-top:4px"" src=""" + LS.General.PathPrefix() + @"images/expand.gif"" align=""top""> 
                    <img src=""" + LS.General.PathPrefix() + @"images/company.png"" width=""16"" height=""16"" />
                </div> 
            </td>
            <td align=""left"" valign=""top"">
                <span class=""bigt""><a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=web50findbycompany&amp;title=Users in company " + company + "&amp;@company=" + company + "\">\r\n                    ");

                // An empty company name is shown as a label, but its link still passes the empty
                // value as @company.
                if (dr["company"].ToString() == "")
                {
                    writer.Write("Blank company");
                }
                else
                {
                    writer.Write(HttpUtility.HtmlEncode(dr["company"]));
                }

                // Enabled and Total come from the web50companytotal result and are HTML-encoded.
                writer.Write("\r\n                </a><span class=\"lg\">(" + HttpUtility.HtmlEncode(dr["Enabled"]) + "/" + HttpUtility.HtmlEncode(dr["Total"]) + " Enabled)</span></span><br />");

                // Cleared before each query, so if the query throws, the empty catch leaves an
                // empty table. That company then shows no departments and the page still renders.
                companydepartments.Reset();
                try
                {
                    companydepartments = LS.DB.ExecuteObject("web50getdepartments", true, new IDbDataParameter[] { LS.DB.NewDBParameter("@company", dr["company"].ToString()) });
                }
                catch
                {
                }

                // Starts hidden to match the collapsed expander; the click handler reaches this
                // table from the expander's cell through the next sibling cell.
                writer.Write("\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\"  style=\"display: none;\">");

                foreach (DataRow cdr in companydepartments.Rows)
                {
                    // Encoded like the company, since both values appear in the report link's
                    // title and parameters.
                    string department = HttpUtility.UrlEncode(cdr["department"].ToString());

                    writer.Write(@"
                    <tr>
                        <td>
                            <img src=""" + LS.General.PathPrefix() + @"images/department.png"" width=""16"" height=""16"" />
                        </td>
                        <td>
                            <a href=""" + LS.General.PathPrefix() + "Report/report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in " + company + " " + department + "&amp;@company=" + company + "&amp;@department=" + department + "\">\r\n                                ");

                    // An empty department name gets a label in the same way as a blank company.
                    if (cdr["department"].ToString() == "")
                    {
                        writer.Write("Blank department");
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(cdr["department"]));
                    }

                    writer.Write("\r\n                            </a><span class=\"lg\">(" + HttpUtility.HtmlEncode(cdr["Enabled"]) + "/" + HttpUtility.HtmlEncode(cdr["Total"]) + ")</span>\r\n                        </td>\r\n                    </tr>");
                }

                writer.Write("\r\n                </table>\r\n                <br />\r\n            </td>");

                // Closes the row after the second company of each pair.
                if (i % 2 == 1)
                {
                    writer.Write("\r\n        </tr>");
                }
                i++;
            }

            writer.Write("\r\n    </table>\r\n</div>\r\n");
        }
    }
}
