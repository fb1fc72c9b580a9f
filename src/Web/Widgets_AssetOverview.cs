/*
 * Writes an HTML fragment straight to the response, with one table row per asset type. Each row
 * shows the type's icon, a link to a device report filtered by that type, and its total. Rows come
 * from DB.GetDataFromCache under the key web50assetoverview. Response headers turn off client
 * caching. A config link is added only for users who hold ConfigAssets.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;

public class Widgets_AssetOverview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
      Response.CacheControl = "no-cache";
      Response.AddHeader("Pragma", "no-cache");
      Response.Expires = -1;
		// The permission check runs before any data is read, so a user who fails it never reaches
		// the query or the output.
		LS.User.Current().CheckRoleRedirect(Permission.ViewInventory);
        DataTable dt = DB.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");
        StringBuilder sb = new StringBuilder(@"
<div class=""dragbox-content"">
    <table  class=""widget2table""  width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">
        ");
        foreach (DataRow row in dt.Rows)
        {
            sb.Append(@"
            <tr>
                <td width=""15"" align=""left"" ><img src=""");
            sb.Append(General.PathPrefix());
            sb.Append(@"images/");
				// Each database value is HTML-encoded before it goes into the markup: the icon
				// name, the type name, the type id and the total.
				sb.Append(HttpUtility.HtmlEncode(row["Assettypeicon10"]));
								sb.Append(@"""");
				sb.Append(@" width=""10"" height=""10"" hspace=""2"" /></td>
                <td align=""left"" ><a href=""");
            sb.Append(General.PathPrefix());
            sb.Append(@"Report/report.aspx?det=Web50getdevicebytype&amp;title=All+");
				// Spaces become '+' so the name fits the title query value, e.g. a type named
				// Network Printer gives title=All+Network+Printer+items.
				sb.Append(HttpUtility.HtmlEncode(row["AssetTypename"].ToString().Replace(' ', '+')));
				sb.Append(@"+items&amp;@devicetype=");
				sb.Append(HttpUtility.HtmlEncode(row["AssetType"]));
								sb.Append(@"""");
								sb.Append(@">");
				sb.Append(HttpUtility.HtmlEncode(row["AssetTypename"]));
				sb.Append(@"</a></td>
                <td align=""right"" width=""50"" >");
				sb.Append(HttpUtility.HtmlEncode(row["Total"]));
				sb.Append(@"</td>
            </tr>
        ");
			}
			sb.Append(@"
    </table>
    ");
			if (LS.User.Current().IsInRole(Permission.ConfigAssets))
			{
				sb.Append(@"<div style=""float:right""><a href=""");
				sb.Append(General.PathPrefix());
				sb.Append(@"Configuration/AssetMapping/"" class=""sml"">config</a></div>");
				}
				sb.Append(@"
</div>");
				// The whole fragment is written once, after the table and the optional config link
				// are complete.
				Response.Write(sb);
			}
}
