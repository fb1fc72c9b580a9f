/*
 * Writes an admin-only table of operating systems and their asset totals straight into the
 * response, with one row for each row returned by the web50OSOverview database call.
 */
using System;
using System.Web;
using LS.Enums;
using System.Data;

public partial class widgets_osoverview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // These cache headers make each widget refresh fetch current totals instead of a stored
        // copy.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // The role check comes before the query, so the database is reached only after it has
        // returned.
        LS.User.Current().CheckRoleRedirect(Permission.LSAdmin);

        DataTable _os = LS.DB.ExecuteObject("web50OSOverview", true);

        // Each description is used twice in the report link. The RemoveJunk-cleaned text goes into
        // the title, and the raw stored text goes into @OS, so the report filters on the exact
        // value. Both are URL-encoded, and the visible label is HTML-encoded.
        Response.Write(@"
<div class=""dragbox-content"">
    <table width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""0"">
        "); foreach(DataRow _os_dr in _os.Rows){Response.Write(@"
            <tr>
               <td width=""16"" align=""left"" valign=""top"" ><img src=""images/winsm.gif"" width=""11"" height=""10"" hspace=""2"" vspace=""3"" /></td>
              <td align=""left"" valign=""top"" class=""stippel""><a href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=web50getOSbyDescription&amp;title=Operating system : " + Server.UrlEncode(LS.General.RemoveJunk(_os_dr["Description"].ToString())) + "&amp;@OS=" + Server.UrlEncode(_os_dr["Description"].ToString()) + @""">
                  " + Server.HtmlEncode(LS.General.RemoveJunk(_os_dr["Description"].ToString())) + @"
                </a></td>
              <td align=""right"" valign=""top"" class=""stippel"">" + HttpUtility.HtmlEncode(_os_dr["Total"])+ @"</td>
            </tr>
        "); }
    Response.Write(@"
    </table>
</div>");
}
}
