/*
 * Builds an admin-only panel of OS name and version pairs with their asset counts, each linking to
 * a report filtered on that pair. The query result is written straight into floating blocks in the
 * response.
 */
using System;
using System.Web;
using LS.Enums;
using System.Data;

public partial class widgets_windows10os : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        LS.User.Current().CheckRoleRedirect(Permission.LSAdmin);

        // The query counts assets with Assettype -1 and a custom State of 1, grouped by OS name,
        // version and image. The inner join to tsysOS drops assets whose OScode has no match.
        // COALESCE turns a null name or version into an empty string and a null image into
        // ten10.png.
        DataTable _windows10allbuilds = LS.DB.ExecuteDataset(@"SELECT COALESCE (tsysOS.OSname, '') AS winOSname,COALESCE(tblAssets.Version, '') AS OS, COALESCE (tsysOS.Image, 'ten10.png') AS image,
        COUNT(tblAssets.AssetID) AS Total FROM tblAssets 
        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
        INNER JOIN tsysOS ON tsysOS.OScode = tblassets.OScode WHERE (tblAssets.Assettype = - 1) 
        AND (tblAssetCustom.State = 1) 
		GROUP BY COALESCE (tsysOS.OSname, ''), COALESCE(tblAssets.Version, ''), image");

        // When the query returns no rows, nothing at all is written, not even an empty-result
        // message.
        if(_windows10allbuilds.Rows.Count>0){Response.Write(@"
    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""1"">
        <tr>
            <td>
                <table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">
                    <tr>
                        <td>
                        "); foreach (DataRow _dr in _windows10allbuilds.Rows){Response.Write(@"
                                <div style=""width: 200px; float:left; white-space: nowrap; margin-right: 10px;"">
                                    <img src=""" + LS.General.PathPrefix() + @"images/" + HttpUtility.HtmlEncode(_dr["image"]) + @""" width=""10"" height=""10"" hspace=""2"" vspace=""2"" style=""float: left;"" />
                                    <a style=""float: left;"" href=""" + LS.General.PathPrefix() + @"Report/report.aspx?det=Web50GetOSVersion&amp;title=" + Server.UrlEncode(_dr["winOSname"].ToString()) + @"%20computers%20with%20version%20" + Server.UrlEncode(_dr["OS"].ToString()) + "&amp;@OS=" + Server.UrlEncode(_dr["winOSname"].ToString()) + "&amp;@version=" + Server.UrlEncode(_dr["OS"].ToString()) + @""">
                                        " + HttpUtility.HtmlEncode(_dr["winOSName"]) + " (" + HttpUtility.HtmlEncode(_dr["OS"])+ @")
                                    </a>
                                    <span style=""float: left;"">&nbsp;:&nbsp;</span>
                                    <b style=""float: right;"">" + HttpUtility.HtmlEncode(_dr["Total"]) + @"</b>&nbsp;
                                </div>
                            "); }Response.Write(@"
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
"); }
    }
}
