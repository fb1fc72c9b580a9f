/*
 * Handlers for asset action requests, each reading its inputs straight from the request. One
 * stores an asset comment and returns the user to that asset's details page. One builds a
 * filtered, paged query for assets. Several return JSON arrays of directory users, OUs, groups or
 * locally recorded users; each array starts with the total row count and then holds one entry per
 * row. The remaining two check whether exactly one file was uploaded and whether the asset has any
 * relation rows of type 63.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using LS;

public partial class AssetActions
{
    #region Add Comment
    protected void AddComment()
    {
        System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[3];
        parameters[0] = new System.Data.SqlClient.SqlParameter("@assetid", Request["assetid"]);
        // The comment text is HTML-encoded before it is stored, so the column holds encoded markup
        // rather than the raw input.
        parameters[1] = new System.Data.SqlClient.SqlParameter("@comment", Server.HtmlEncode(Request["txtcomment"]));
        parameters[2] = new System.Data.SqlClient.SqlParameter("@userid", LS.User.Current().UserId);
        // GetDate() stamps the row with the database server's clock, not the web server's.
        LS.DB.ExecuteNonQuery("INSERT INTO TblAssetComments (AssetID,Comment,DateEntered, UserID) VALUES (@assetid,@comment, GetDate(), @userid)", parameters);
        // The redirect target reuses the same assetid request value, so the user lands back on the
        // asset that was just commented on.
        Response.Redirect("AssetDetails.aspx?assetid=" + Request["assetid"]);
    }
    #endregion

    #region Add Document
    /// <summary>
    /// Has a file been uploaded?
    /// </summary>
    protected bool PostedFile()
    {
        // True only when exactly one file came with the request; none or several both give false.
        return (Request.Files.Count == 1);
    }
    #endregion

    #region New Asset Group member
    /// <summary>
    /// Returns one page of assets, narrowed by optional s0 to s10 prefix filters and ordered by the
    /// column picked with orderby and dir.
    /// </summary>
    protected DataTable GetAssetsNotInGroup()
    {
        // Page defaults to 1 and rows per page to 10; a non-numeric value makes int.Parse throw.
        int page = !string.IsNullOrEmpty(Request["page"]) ? int.Parse(Request["page"]) : 1;
        int top = !string.IsNullOrEmpty(Request["top"]) ? int.Parse(Request["top"]) : 10;
        // The incoming column index is shifted up by one to match the CASE numbers below:
        // orderby=2 becomes "3", which sorts on Assettypename. Without orderby the value is "0",
        // which matches no CASE, so every sort key is null.
        string orderby = string.IsNullOrEmpty(Request["orderby"]) ? "0" : (int.Parse(Request["orderby"]) + 1).ToString();

        List<SqlParameter> parameters = new List<SqlParameter>();
        LS.Helpers.DataHelper helper = new LS.Helpers.DataHelper();

        string filterstring = "";
        // Filters s0 to s10 map to columns through the switch below; each non-empty one adds a
        // parameter named @p1, @p2 and so on in the order it is found.
        for (int i = 0; i < 11; i++)
        {
            if (!string.IsNullOrEmpty(Request["s" + i.ToString()]))
            {
                // This repeats the outer non-empty test, so any value in s3 is skipped and the
                // statename case below is not reached.
                if (i == 3 && !string.IsNullOrEmpty(Request["s" + i.ToString()])) continue;
                //Append filter string
                parameters.Add(DB.NewDBParameter("@p" + (parameters.Count + 1), Request["s" + i.ToString()] + "%"));
                // The helper is given the parameter name, and its OutputString supplies the text
                // placed after LIKE.
                helper.AddParameter(parameters.Last().ParameterName);
                switch (i)
                {
                    case 0:
                        filterstring += " AND Assetid LIKE " + helper.OutputString;
                        break;

                    case 1:
                        filterstring += " AND domain LIKE " + helper.OutputString;
                        break;

                    case 2:
                        filterstring += " AND assettypename LIKE " + helper.OutputString;
                        break;

                    case 3:
                        filterstring += " AND statename LIKE " + helper.OutputString;
                        break;

                    case 4:
                        filterstring += " AND OU LIKE " + helper.OutputString;
                        break;

                    case 5:
                        filterstring += " AND lastipaddress LIKE " + helper.OutputString;
                        break;

                    case 6:
                        filterstring += " AND model LIKE " + helper.OutputString;
                        break;

                    case 7:
                        filterstring += " AND manufacturer LIKE " + helper.OutputString;
                        break;

                    case 8:
                        filterstring += " AND OS LIKE " + helper.OutputString;
                        break;

                    case 9:
                        filterstring += " AND domain LIKE " + helper.OutputString;
                        break;

                    case 10:
                        filterstring += " AND mac LIKE " + helper.OutputString;
                        break;
                }
            }
        }

        // Paging works in layers: the inner query numbers up to top*page+50 rows, the middle query
        // keeps rownum above (page-1)*top and takes top of them, and the outer join adds the full
        // tblassets row. For page=3 and top=10 that is TOP 80, rownum > 20, then TOP 10.
        return DB.ExecuteDataset("SELECT * FROM ("+
                                 "SELECT TOP " + top +
                                 " * FROM ( " +
                                       "SELECT TOP " + ((top * page) + 50) +
                                            " row_number() over ( " +
                                                " Order By " + (""+orderby != "" ? "CASE WHEN " + orderby + " = 1 THEN tA.Assetid END," : "") +
                                                    " CASE WHEN " + orderby + " = 2 THEN tA.Domain END," +
                                                    " CASE WHEN " + orderby + " = 3 THEN tAT.Assettypename END," +
                                                    " CASE WHEN " + orderby + " = 4 THEN tS.Statename END," +
                                                    " CASE WHEN " + orderby + " = 5 THEN tA.OU END," +
                                                    " CASE WHEN " + orderby + " = 6 THEN tA.LastIpaddress END," +
                                                    " CASE WHEN " + orderby + " = 7 THEN tA.OS END," +
                                                    " CASE WHEN " + orderby + " = 8 THEN tA.Model END," +
                                                    " CASE WHEN " + orderby + " = 9 THEN tA.Manufacturer END," +
                                                    " CASE WHEN " + orderby + " = 10 THEN tA.Domain END," +
                                                    " CASE WHEN " + orderby + " = 11 THEN tA.mac END" +
                                                    (Request["dir"] == "desc" ? " DESC" : "") +
                                            ") AS rownum, tA.Assetid, tAT.Assettypeicon, tA.Assetname, tA.Domain, tA.Lastknownuser, " +
                                            " tA.Serialnumber, tA.Macaddress, tA.Marked, tA.Decommissioned, tA.Lastip, tA.Links, tA.Model, " +
                                            " tA.Manufacturer, tA.OS, tat.Assettypename, tS.Statename, tA.OU, tA.LastIpaddress, tA.Mac as macaddr, tas.Scanstatus, tA.AssetTypeLW, tA.Lassetid, tA.Serialnumberlw " +
                                        "FROM [dbo].[fnGetAssetDataForAccess](@AccessGroupID) as tA " +
                                        "INNER JOIN tsysassettypes tAT ON LEFT(tA.assettypeLW, CHARINDEX('.', tA.Assettypelw+'.') - 1) = tAT.Assettype OR (tAT.Assettype = 0 AND tA.Assettypelw IS NULL) " +
                                        "LEFT OUTER JOIN tblstate tS ON tA.[State] = tS.[State] " +
                                        "LEFT OUTER JOIN tblAssetSoftware tas ON tas.AssetID = tA.AssetID " +
                                        "WHERE (tAT.Assettype IS NOT NULL) AND (tAT.Assettype <> ISNULL(@typeExclusion, '-2')) "+ filterstring +
                                      ") q WHERE rownum > " + ((page * top) - top) +
                                 ") qq INNER JOIN tblassets s on qq.Lassetid = s.Assetid", parameters.ToArray()
        );
    }
    #endregion

    #region Json users
    /// <summary>
    /// Get all users from AD
    /// </summary>
    protected string Showusers()
    {
        // A null filter is passed when no username is given, and a given name is lower-cased
        // first.
        string filter = null;
        LS.DAL.ActiveDirectoryRepository adrepo = new LS.DAL.ActiveDirectoryRepository();
        if (!String.IsNullOrEmpty(Request["username"]))
        {
            filter = Request["username"].ToLower();
        }

        List<string> colsToSelect = new List<string>();
        // The four columns requested come from application settings, and the loop below reads the
        // results by position 0 to 3 in this order.
        colsToSelect.Add(LS.AppSettings.Current().ADUsernameAttribute);
        colsToSelect.Add(LS.AppSettings.Current().ADCanDisplayNameAttribute);
        colsToSelect.Add(LS.AppSettings.Current().ADDomainAttribute);
        colsToSelect.Add(LS.AppSettings.Current().ADAccountDisabledAttribute);

        // The requested page size is raised to at least 5000 for admins, or to at least the
        // configured maximum for others.
        LS.Models.PageInfo pageinfo = new LS.Models.PageInfo(int.Parse(Request["page"]), Math.Max(int.Parse(Request["display"]),User.IsInRole(LS.Enums.UserLevel.Admin) ? 5000 : LS.AppSettings.Current().MaxQueryRowsForPage));
        
        // GetUsersList fills pageinfo through the out parameter, and its TotalRows becomes the
        // first array element.
        System.Data.DataTable adT = adrepo.GetUsersList(filter, colsToSelect, Request["dom"] ?? "", out pageinfo);

        List<string> returnValue = new List<string>();
        returnValue.Add(pageinfo.TotalRows.ToString());
        foreach (System.Data.DataRow dr in adT.Rows)
        {
            // Each user becomes one string with fields joined by "|||": username, display name,
            // domain, then an empty field before the disabled flag. A blank disabled value is sent
            // as "True".
            returnValue.Add(String.IsNullOrEmpty(dr[0].ToString()) ? "" : dr[0].ToString() 
                + "|||" + (String.IsNullOrEmpty(dr[1].ToString()) ? "" : dr[1].ToString()) 
                + "|||" + (String.IsNullOrEmpty(dr[2].ToString()) ? "" : dr[2].ToString())
                + "||||||" + (String.IsNullOrEmpty(dr[3].ToString()) ? "True" : dr[3].ToString()));
        }


        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
        return ser.Serialize(returnValue);
    }

    /// <summary>
    /// Ads the get ous.
    /// </summary>
    protected string AdGetous()
    {
        // Same request flow as Showusers, but the filter comes from the ou parameter and the
        // domain from userdomain.
        string filter = null;
        LS.DAL.ActiveDirectoryRepository adrepo = new LS.DAL.ActiveDirectoryRepository();
        if (!String.IsNullOrEmpty(Request["ou"]))
        {
            filter = Request["ou"].ToLower();
        }

        LS.Models.PageInfo pageinfo = new LS.Models.PageInfo(int.Parse(Request["page"]), Math.Max(int.Parse(Request["display"]), User.IsInRole(LS.Enums.UserLevel.Admin) ? 5000 : LS.AppSettings.Current().MaxQueryRowsForPage));

        // No column list is passed, and the trailing true flag changes what GetUsersList queries;
        // the loop reads only SAMAccountName from the result.
        System.Data.DataTable adT = adrepo.GetUsersList(filter, null, Request["userdomain"] ?? "", out pageinfo,true);

        List<string> returnValue = new List<string>();
        returnValue.Add(pageinfo.TotalRows.ToString());
        foreach (System.Data.DataRow dr in adT.Rows)
        {   
          // Empty or DBNull SAMAccountName values become empty strings.
          returnValue.Add(String.IsNullOrEmpty(dr["SAMAccountName"].ToString()) ? "" : dr["SAMAccountName"].ToString());
        }

        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
        return ser.Serialize(returnValue);
    }

    /// <summary>
    /// Ads the get ad groups.
    /// </summary>
    protected string AdGetadgroups()
    {
        string filter = null;
        LS.DAL.ActiveDirectoryRepository adrepo = new LS.DAL.ActiveDirectoryRepository();
        if (!String.IsNullOrEmpty(Request["ou"]))
        {
            filter = Request["ou"].ToLower();
        }

        LS.Models.PageInfo pageinfo = new LS.Models.PageInfo(int.Parse(Request["page"]), Math.Max(int.Parse(Request["display"]), User.IsInRole(LS.Enums.UserLevel.Admin) ? 5000 : LS.AppSettings.Current().MaxQueryRowsForPage));

        // The extra false, true flags select a different lookup; rows are read by
        // DistinguishedName and SAMAccountName.
        System.Data.DataTable adT = adrepo.GetUsersList(filter, null, Request["userdomain"] ?? "", out pageinfo,false,true);

        List<string[]> returnValue = new List<string[]>();
        // The count goes in a one-element array so that the JSON stays an array of arrays,
        // followed by [DistinguishedName, SAMAccountName] pairs.
        returnValue.Add(new string[]{pageinfo.TotalRows.ToString()});
        foreach (System.Data.DataRow dr in adT.Rows)
        {
            returnValue.Add(new string[] { (String.IsNullOrEmpty(dr["DistinguishedName"].ToString()) ? "" : dr["DistinguishedName"].ToString()), (String.IsNullOrEmpty(dr["SAMAccountName"].ToString()) ? "" : dr["SAMAccountName"].ToString()) });
        }

        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
        return ser.Serialize(returnValue);
    }

    /// <summary>
    /// Get users from the Ralvorix database
    /// </summary>
    protected string Showlocalusers()
    {
        // Unlike the directory lookups, this caps the page size with Math.Min: admins get at most
        // 5000 rows, others at most the configured maximum.
        LS.Models.PageInfo pageinfo = new LS.Models.PageInfo(
            int.Parse(Request["page"]),
            Math.Min(int.Parse(Request["display"]), User.IsInRole(LS.Enums.UserLevel.Admin) ? 5000 : LS.AppSettings.Current().MaxQueryRowsForPage)
        );

        // Distinct Domain and LastknownUser pairs from tblAssets are numbered by domain and then
        // user, and one window is returned. For page 2 with 25 rows that is startrow 25 and endrow
        // 50, giving rows 26 to 50.
        DataTable locUsers = LS.DB.ExecuteDataset(
        "SELECT [Domain], [LastknownUser]" +
        "FROM (SELECT [Domain], [LastknownUser], ROW_NUMBER() OVER (ORDER BY [Domain], [LastknownUser]) as row FROM [tblAssets] WHERE (@filter IS NULL OR [LastknownUser] LIKE @filter) GROUP BY [Domain], [LastknownUser])as x "+
        "WHERE row > @startrow AND row <= @endrow",
        DB.NewDBParameter("@filter", String.IsNullOrEmpty(Request["username"])?null:Request["username"]+"%"),
        DB.NewDBParameter("@startrow", ((pageinfo.Page - 1) * pageinfo.RowsPerPage)),
        DB.NewDBParameter("@endrow", ((pageinfo.Page - 1) * pageinfo.RowsPerPage) + pageinfo.RowsPerPage)
        );

        // The total is counted with the same filter and grouping as the page query, so it matches
        // the number of pairs that can be paged through.
        pageinfo.TotalRows = int.Parse(LS.DB.ExecuteScalar(
        "SELECT COUNT(*)" +
        "FROM (SELECT * FROM [tblAssets] WHERE (@filter IS NULL OR [LastknownUser] LIKE @filter) GROUP BY [Domain], [LastknownUser])as x",
        DB.NewDBParameter("@filter", String.IsNullOrEmpty(Request["username"]) ? null : Request["username"] + "%")
        ).ToString());

        List<string> returnValue = new List<string>();
        returnValue.Add(pageinfo.TotalRows.ToString());
        foreach (System.Data.DataRow dr in locUsers.Rows)
        {
            // Each entry is domain and last known user joined by "|||", matching the first two
            // fields of Showusers entries.
            returnValue.Add(dr[0].ToString() + "|||" + dr[1].ToString());
        }
        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
        return ser.Serialize(returnValue);
    }
    #endregion

    #region Add To Location
    /// <summary>
    /// Checks if the asset being used in AssetActions currently has a location.  
    /// </summary>
    /// <returns>True if the asset has a location.  False if the asset is not in a location.</returns>
    protected bool hasLocation()
    {
        // Counts relation rows of type 63 for the requested asset; the scalar is compared as text,
        // so any count other than "0" gives true.
        return LS.DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetRelations WHERE Assetid = @assetid AND relationtype = 63", DB.NewDBParameter("@assetid", Request["assetid"])).ToString() != "0";
    }
    #endregion
}
