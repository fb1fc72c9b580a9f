/*
 * Builds the HTML of several popup forms on the helpdesk actions page by writing markup straight
 * to an HtmlTextWriter. The asset picker for a new ticket works from the user id in the cid
 * request value. It queries that user's related assets and, for agents, the assets the user has
 * logged on to. It then writes tabs and lists, and which of those results have rows decides the
 * selected tab and the visible list. Each __BuildControl method creates an HtmlForm, stores it in
 * a page field and hands its rendering to a matching __Render method through
 * SetRenderMethodDelegate. The client picker shows warnings per action value and suggests note
 * authors for the addccclient action, and the cc removal form lists the users related to the
 * ticket in tid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Writes the asset picker for a new ticket. It reads cid, the user id used by both queries,
    /// and uc, a URL-encoded text compared against asset domain and name. It writes three panels:
    /// user-related assets, logged-on assets, and an all-assets panel whose list is left empty.
    /// Which query results have rows decides the tab marked selected and the div left visible.
    /// </summary>
    private void __Renderaddassetnewticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write("\r\n");
        
        #line 2353 "HelpdeskActions.aspx"
 
        // Returns the assets linked to the user through tblAssetUserRelations, with each
        // relation's reverse name and icon, capped at 200 rows. When selectunrelated in row 0 of
        // the hdsetup application table is false, the extra INNER JOIN keeps only relation types
        // listed in htblshownclientrelations; when it is true, every relation type is kept. The
        // bool cast needs that table to have a row and the column to be a non-null boolean. The
        // user id goes in as a parameter.
        DataTable dt = LS.DB.ExecuteDataset("SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,\r\n                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN\r\n                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN\r\n                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN\r\n                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN\r\n                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType" + ((bool)((DataTable)Application["hdsetup"]).Rows[0]["selectunrelated"] ? "" : " INNER JOIN htblshownclientrelations ON tsysAssetRelationTypes.RelationTypeID = htblshownclientrelations.RelationTypeID") + @" WHERE htblusers.userid = @userId ", LS.DB.NewDBParameter("@userId", Request["cid"]));
        // Only agents run this query; for anyone else the result is a new DataTable with no
        // columns, whose Rows.Count of 0 is all that is read until the table may be replaced
        // below. The derived table picks distinct AssetIDs from tblCPlogoninfo whose Domain and
        // Username match the user, and the outer select adds name, domain and type icon, ordered
        // by name and capped at 200. A non-empty uc adds a WHERE condition comparing combined
        // Domain and AssetName text with the decoded uc.
        DataTable loggedOnAssets = LS.User.Current().IsAgent() ? LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM
                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo
                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username
                                                                            WHERE htblusers.userid = @userId) aaa
                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID
                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  
                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType " + (Request["uc"] == "" ? "" : "WHERE tblAssets.Domain + '' + tblAssets.AssetName <> @p2 ") + @"GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                                                            ORDER BY tblAssets.AssetName ASC", LS.DB.NewDBParameter("@userId", Request["cid"]), LS.DB.NewDBParameter("@p2", HttpUtility.UrlDecode(Request["uc"]))) : new DataTable();

        // When uc is empty this whole block is skipped and both tables stay exactly as queried.
        if (Request["uc"] != "")
        {
            // The asset named by uc is added only when the signed-in user is the user whose assets
            // are listed. The ids are compared as text, so a cid of "42" matches user 42 but "042"
            // or " 42" does not.
            if (LS.User.Current().UserId.ToString() == Request["cid"])
            {
                // Finds the asset whose Domain, a backslash and AssetName together equal the
                // decoded uc. For example, uc "SALES%5CPC01" decodes to SALES\PC01 and matches
                // Domain SALES with AssetName PC01. The verbatim string keeps the backslash
                // literal inside the SQL.
                var currentComputer = LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                                WHERE tblAssets.Domain + '\' + tblAssets.AssetName = @p1", LS.DB.NewDBParameter("@p1", HttpUtility.UrlDecode(Request["uc"])));
                // If no asset matches, loggedOnAssets is left as it was.
                if (currentComputer.Rows.Count > 0)
                {
                    // Agents already hold a logged-on table with real columns, so the asset is
                    // merged into it. Non-agents hold the empty, column-less table, so it is
                    // replaced outright.
                    if (LS.User.Current().IsAgent())
                    {
                        // NewRow takes its schema from loggedOnAssets, so the row belongs to that
                        // table even though its values come from the lookup result.
                        var currentRow = loggedOnAssets.NewRow();
                        // The cloned ItemArray is copied by position, so the columns of this
                        // lookup must stay in the same order as loggedOnAssets: AssetID, Domain, AssetName,
                        // icon. Reordering either SELECT would put values in the wrong columns.
                        currentRow.ItemArray = currentComputer.Rows[0].ItemArray.Clone() as object[];
                        // Index 0 puts this asset first. The grouping below keeps the first row
                        // per AssetID, so if the logged-on query also returned this asset, the row
                        // at index 0 survives and the later copy is dropped.
                        loggedOnAssets.Rows.InsertAt(currentRow, 0);
                        // GroupBy yields groups in the order their keys first appear, so the
                        // result is this asset followed by the rest in name order. For example,
                        // [PC07 (id 7) inserted, PC03 (3), PC07 (7)] becomes [PC07, PC03].
                        // Field<int> needs AssetID to be a non-null int column.
                        var uniqueRows = loggedOnAssets.AsEnumerable()
                                .GroupBy(r => r.Field<int>("AssetID"))
                                .Select(g => g.First());
                        // The sequence holds at least the inserted row, so CopyToDataTable, which
                        // throws on an empty source, always has a row to copy. The new table
                        // replaces the old reference and takes its schema from the source rows.
                        loggedOnAssets = uniqueRows.CopyToDataTable();
                    }
                    else
                    {
                        // For a non-agent the list becomes just this one row, so the logged-on tab
                        // shows only this computer.
                        loggedOnAssets = currentComputer;
                    }
                }
            }
        }
        // The tab bar and both lists are written only when at least one query produced rows. When
        // neither did, the all-assets panel after this block is the only thing shown.
        if (dt.Rows.Count > 0 || loggedOnAssets.Rows.Count > 0)
        {
            
        
        #line default
        #line hidden
        // Opens the tab bar. Each tab is built from a left edge image, a middle cell with a
        // background image and link, and a right edge image, and every image path starts with the
        // value of LS.General.PathPrefix().
        __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px; margin-top: 6" +
                "px;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-to" +
                "p: 0px;width:100%\">\r\n            <div class=\"menubar\" style=\"margin-left: 6px; p" +
                "osition: relative; padding-top: 6px;\">\r\n                <div id=\"menuheader\">\r\n     " +
                "               <div>\r\n                        <div id=\"selectserverd\" style=\"fl" +
                "oat: left;\">\r\n                            <div style=\"width: 2px; float: left;" +
                "\">\r\n                            </div>\r\n\r\n                            ");
        
        #line 2396 "HelpdeskActions.aspx"
 // The user-related tab is written only when relations exist, and then it is always the selected
 // one, so this list takes priority over the logged-on list.
 if (dt.Rows.Count > 0)
                            { 
        // The selected style uses the white-edged images tablw, tabbackw and tabrw with white
        // bottom borders. Unselected tabs use tabl, tabback and tabr with #cccccc borders.
        __w.Write(@"
                                <div style=""float: left; margin-bottom: 2px;"" id=""userrelatedassets"" class=""selectedtab"">
                                    <div style=""float: left; margin-left: 4px;"">
                                        <img src=""");
        
        #line default
        #line hidden
        
        #line 2399 "HelpdeskActions.aspx"
                                             __w.Write(LS.General.PathPrefix());
                                            
        
        #line default
        #line hidden
        __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"" +
                "></div>\r\n                                    <div style=\"float: left; height: 18p" +
                "x; background-image: url(");
        
        #line default
        #line hidden
        
        #line 2400 "HelpdeskActions.aspx"
                                                               __w.Write(LS.General.PathPrefix());
                                                              
        
        #line default
        #line hidden
        __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\"" +
                ">\r\n                                        <a href=\"#\"><img src=\"");
        
        #line default
        #line hidden
        
        #line 2401 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        // The tab link points to "#", so the tab does nothing on its own when clicked in the
        // markup written here.
        __w.Write("images/assetuserrelation.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
        
        #line default
        #line hidden
        
        #line 2401 "HelpdeskActions.aspx"
                                                                                                            __w.Write(LS.Tr.Do("User related assets"));
        
        #line default
        #line hidden
        __w.Write("</a>\r\n                                    </div>\r\n                                   " +
                " <div style=\"float: left;\">\r\n                                        <img src=" +
                "\"");
        
        #line default
        #line hidden
        
        #line 2403 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        // Closes the user-related tab after its right edge image.
        __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n               " +
                "                 </div>\r\n                            ");
        
        #line 2405 "HelpdeskActions.aspx"
                            } 
        
        #line default
        #line hidden
        
        #line 2406 "HelpdeskActions.aspx"
 // The logged-on tab appears only when it has rows. It is selected only when there are no
 // user-related assets, so whenever this block runs exactly one tab carries selectedtab.
 if (loggedOnAssets.Rows.Count > 0)
                            {
                                // Example: 0 relation rows and 3 logged-on rows take this branch
                                // and write the selected variant. 2 relation rows and 3 logged-on
                                // rows take the else branch and write the unselected one.
                                if (dt.Rows.Count == 0)
                                { 
        // The selected variant keeps the id loggedonassets, the same id the unselected variant
        // uses, so the tab has one id whichever class it gets.
        __w.Write(@"
                                    <div style=""float: left; margin-bottom: 2px;"" id=""loggedonassets"" class=""selectedtab"">
                                        <div style=""float: left; margin-left: 4px;"">
                                            <img src=""");
        
        #line default
        #line hidden
        
        #line 2410 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write(@"images/tablw.png"" style=""border-bottom: 1px solid #FFFFFF;"" height=""21""
                                                width=""3""></div>
                                        <div style=""float: left; height: 18px; background-image: url(");
        
        #line default
        #line hidden
        
        #line 2412 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write(@"images/tabbackw.png);
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                           border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;"">
                                            <a href=""#""><img src=""");
        
        #line default
        #line hidden
        
        #line 2414 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
        
        #line default
        #line hidden
        
        #line 2414 "HelpdeskActions.aspx"
                                                                                                            // The caption is the same in both variants; only the
                                                                                                            // edge images, background and border colour differ.
                                                                                                            __w.Write(LS.Tr.Do("User logged on assets"));
        
        #line default
        #line hidden
        __w.Write(@"</a>
                                        </div>
                                        <div style=""float: left;"">
                                            <img src=""");
        
        #line default
        #line hidden
        
        #line 2416 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n               " +
                "                     </div>\r\n                                ");
        
        #line 2417 "HelpdeskActions.aspx"
                                }
                                else
                                {
        // Unselected variant, written when user-related assets exist and already hold the selected
        // tab.
        __w.Write("\r\n                                    <div style=\"float: left; margin-bottom: 2px;" +
                "\" id=\"loggedonassets\" class=\"unselectedtab\">\r\n                                  " +
                "      <div style=\"float: left; margin-left: 4px;\">\r\n                               " +
                "             <img src=\"");
        
        #line default
        #line hidden
        
        #line 2420 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write(@"images/tabl.png"" style=""border-bottom: 1px solid #cccccc;"" height=""21""
                                                width=""3""></div>
                                        <div style=""float: left; height: 18px; background-image: url(");
        
        #line default
        #line hidden
        
        #line 2422 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write(@"images/tabback.png);
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;"">
                                            <a href=""#""><img src=""");
        
        #line default
        #line hidden
        
        #line 2424 "HelpdeskActions.aspx"
                                                 __w.Write(LS.General.PathPrefix());
                                                
        
        #line default
        #line hidden
        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
        
        #line default
        #line hidden
        
        #line 2424 "HelpdeskActions.aspx"
                                                                                                            __w.Write(LS.Tr.Do("User logged on assets"));
        
        #line default
        #line hidden
        __w.Write(@"</a>
                                        </div>
                                        <div style=""float: left;"">
                                            <img src=""");
        
        #line default
        #line hidden
        
        #line 2426 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        // Ends the unselected logged-on tab; both variants close the same way, with only the right
        // edge image and border colour differing.
        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n              " +
                "                      </div>\r\n                                ");
        
        #line 2427 "HelpdeskActions.aspx"
                                }
                            }
        
        #line default
        #line hidden
        // The all-assets tab is always written and always unselected in this block, because one of
        // the two other tabs holds the selection.
        __w.Write("\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" i" +
                "d=\"allassets\" class=\"unselectedtab\">\r\n                                <div sty" +
                "le=\"float: left; margin-left: 4px;\">\r\n                                    <img" +
                " src=\"");
        
        #line default
        #line hidden
        
        #line 2430 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write(@"images/tabl.png"" style=""border-bottom: 1px solid #cccccc;"" height=""21""
                                        width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
        
        #line default
        #line hidden
        
        #line 2432 "HelpdeskActions.aspx"
                                     __w.Write(LS.General.PathPrefix());
                                    
        
        #line default
        #line hidden
        __w.Write(@"images/tabback.png);
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;"">
                                    <a href=""#""><img src=""");
        
        #line default
        #line hidden
        
        #line 2434 "HelpdeskActions.aspx"
                                     __w.Write(LS.General.PathPrefix());
                                    
        
        #line default
        #line hidden
        // Uses the block.png icon, unlike the two tabs above, which use assetuserrelation.png and
        // status_online.png.
        __w.Write("images/block.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
        
        #line default
        #line hidden
        
        #line 2434 "HelpdeskActions.aspx"
                                                                                      __w.Write(LS.Tr.Do("All assets"));
        
        #line default
        #line hidden
        __w.Write("</a>\r\n                                </div>\r\n                                <" +
                "div style=\"float: left;\">\r\n                                    <img src=\"");
        
        #line default
        #line hidden
        
        #line 2436 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        // Closes the tab bar and opens the logged-on list div, whose style is finished by the
        // condition below.
        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n             " +
                "               </div>\r\n\r\n                        </div>\r\n                  " +
                "  </div>\r\n                    <div class=\"clearall\">\r\n                    </div" +
                ">\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n " +
                "   <br />\r\n    <div id=\"allloggedonassets\" style=\"width: 440px; float: left;");
        
        #line default
        #line hidden
        
        #line 2444 "HelpdeskActions.aspx"
// The logged-on list is visible only when it has rows and there are no relations, matching the tab
// marked selected above. For example, 0 relation rows and 4 logged-on rows leave it shown, while 1
// relation row hides it even with logged-on rows.
if (loggedOnAssets.Rows.Count == 0 || dt.Rows.Count > 0) {
        
        #line default
        #line hidden
        __w.Write("display: none;");
        
        #line 2444 "HelpdeskActions.aspx"
                                                                                       }
        
        #line default
        #line hidden
        // Each list gets its own filter input and dl: loggedonassetfilter with selectloggedon
        // here, userassetfilter with selectuserasset further on.
        __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n    " +
                "        <input id=\"loggedonassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n    " +
                "    </div>\r\n        <dl id=\"selectloggedon\">\r\n            ");
        
        #line default
        #line hidden
        
        #line 2448 "HelpdeskActions.aspx"
             // Writes one dd per logged-on asset; for a non-agent this is at most the single
             // current computer.
             foreach (DataRow r in loggedOnAssets.Rows)
            { 
        __w.Write("\r\n                <dd ");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                // Only users with the AssignToAssets permission get the popup class and rel
                // attribute on each entry. data-aid is written for everyone, so every entry
                // carries its asset id either way.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssignToAssets)) {
        
        #line default
        #line hidden
        __w.Write("class=\"popup\" rel=\"");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                                                                           // AssetID is written as it comes from the row. The
                                                                           // text fields further on go through HtmlEncode.
                                                                           __w.Write(r["AssetID"]);
        
        #line default
        #line hidden
        __w.Write("\"");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                                                  }
        
        #line default
        #line hidden
        __w.Write(" data-aid=\"");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                                                        __w.Write(r["AssetID"]);
        
        #line default
        #line hidden
        __w.Write("\"><img src=\"");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                                           __w.Write(LS.General.PathPrefix());
                                          
        
        #line default
        #line hidden
        __w.Write("images/");
        
        #line default
        #line hidden
        
        #line 2450 "HelpdeskActions.aspx"
                                                            // The icon value is appended after images/ to form
                                                            // the image src.
                                                            __w.Write(r["icon"]);
                                          
        
        #line default
        #line hidden
        // Logged-on entries show one 10x10 icon, the asset type icon. Relation entries below show
        // two.
        __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <" +
                "span style=\"margin-top: 15px;\">");
        
        #line default
        #line hidden
        
        #line 2451 "HelpdeskActions.aspx"
                  // The asset name and domain are HtmlEncoded, and the domain follows the name in
                  // grey brackets.
                  __w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetName"]));
        
        #line default
        #line hidden
        __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
        
        #line default
        #line hidden
        
        #line 2451 "HelpdeskActions.aspx"
                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(r["Domain"]));
        
        #line default
        #line hidden
        __w.Write(")</span>\r\n                </dd>\r\n            ");
        
        #line 2453 "HelpdeskActions.aspx"
            } 
        
        #line default
        #line hidden
        // Closes the logged-on list and opens the relation list div.
        __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; f" +
                "loat: left;");
        
        #line default
        #line hidden
        
        #line 2456 "HelpdeskActions.aspx"
// The relation list is hidden only when it has no rows. When it has rows it is shown, and its tab
// is the selected one.
if (dt.Rows.Count == 0) {
        
        #line default
        #line hidden
        __w.Write("display: none;");
        
        #line 2456 "HelpdeskActions.aspx"
                                                                     }
        
        #line default
        #line hidden
        // Filter input and dl for the relation list, laid out the same way as the logged-on list.
        __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n    " +
                "        <input id=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        " +
                "</div>\r\n        <dl id=\"selectuserasset\">\r\n            ");
        
        #line default
        #line hidden
        
        #line 2460 "HelpdeskActions.aspx"
             // Each relation row shows the relation type icon with its reverse name, then the
             // asset type icon with the asset name and domain. An asset tied to the user by two
             // relation types appears twice, because the DISTINCT in the query also covers the
             // relation columns.
             foreach (DataRow r in dt.Rows)
            { 
        __w.Write("\r\n                <dd ");
        
        #line default
        #line hidden
        
        #line 2462 "HelpdeskActions.aspx"
                // Same permission rule as the logged-on list: popup and rel only with
                // AssignToAssets, data-aid always.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.AssignToAssets)) {
        
        #line default
        #line hidden
        __w.Write("class=\"popup\" rel=\"");
        
        #line default
        #line hidden
        
        #line 2462 "HelpdeskActions.aspx"
                                                                           __w.Write(r["AssetID"]);
        
        #line default
        #line hidden
        __w.Write("\"");
        
        #line default
        #line hidden
        
        #line 2462 "HelpdeskActions.aspx"
                                                  }
        
        #line default
        #line hidden
        __w.Write(" data-aid=\"");
        
        #line default
        #line hidden
        
        #line 2462 "HelpdeskActions.aspx"
                                                        __w.Write(r["AssetID"]);
        
        #line default
        #line hidden
        __w.Write("\">\r\n                    \r\n                    <img src=\"");
        
        #line default
        #line hidden
        
        #line 2464 "HelpdeskActions.aspx"
                                           __w.Write(LS.General.PathPrefix());
                                          
        
        #line default
        #line hidden
        __w.Write("images/");
        
        #line default
        #line hidden
        
        #line 2464 "HelpdeskActions.aspx"
                                                             // ricon is the relation type's icon, placed before
                                                             // the reverse name.
                                                             __w.Write(r["ricon"]);
                                          
        
        #line default
        #line hidden
        __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"mar" +
                "gin-top: 15px;\">");
        
        #line default
        #line hidden
        
        #line 2465 "HelpdeskActions.aspx"
                  // The reverse name is HtmlEncoded before it is written.
                  __w.Write(System.Web.HttpUtility.HtmlEncode(r["ReverseName"]));
        
        #line default
        #line hidden
        // A spacer span separates the relation part from the asset part of the entry.
        __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n    " +
                "                <img src=\"");
        
        #line default
        #line hidden
        
        #line 2467 "HelpdeskActions.aspx"
                                           __w.Write(LS.General.PathPrefix());
                                          
        
        #line default
        #line hidden
        __w.Write("images/");
        
        #line default
        #line hidden
        
        #line 2467 "HelpdeskActions.aspx"
                                                            // The icon value here is the asset type's icon, the
                                                            // same column the logged-on list uses.
                                                            __w.Write(r["icon"]);
                                          
        
        #line default
        #line hidden
        __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <" +
                "span style=\"margin-top: 15px;\">");
        
        #line default
        #line hidden
        
        #line 2468 "HelpdeskActions.aspx"
                  __w.Write(System.Web.HttpUtility.HtmlEncode(r["AssetName"]));
        
        #line default
        #line hidden
        __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
        
        #line default
        #line hidden
        
        #line 2468 "HelpdeskActions.aspx"
                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(r["Domain"]));
        
        #line default
        #line hidden
        __w.Write(")</span>\r\n                </dd>\r\n            ");
        
        #line 2470 "HelpdeskActions.aspx"
            } 
        
        #line default
        #line hidden
        // Closes the relation list. The closing brace after it ends the block that runs only when
        // some query had rows.
        __w.Write("\r\n        </dl>\r\n    </div>\r\n");
        
        #line 2473 "HelpdeskActions.aspx"
}
        
        #line default
        #line hidden
        // The all-assets panel is written outside that block, so it appears in every case.
        __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");
        
        #line default
        #line hidden
        
        #line 2474 "HelpdeskActions.aspx"
// It is hidden whenever either list has rows and shown only when both are empty, the exact inverse
// of the block condition.
if (dt.Rows.Count > 0 || loggedOnAssets.Rows.Count > 0) {
        
        #line default
        #line hidden
        __w.Write("display: none;");
        
        #line 2474 "HelpdeskActions.aspx"
                                                                                       }
        
        #line default
        #line hidden
        // The filter box, Previous/Next links and the assetfrmtotals span surround the selectagent
        // list, which is written empty here.
        __w.Write("\">\r\n    <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n        " +
                "<input id=\"assetfilter\" type=\"text\" style=\"width: 430px;\" /><br />\r\n        <div" +
                " style=\"float: left; margin-top: 10px; width: 390px; padding-left: 5px; positio" +
                "n: relative;\">\r\n            <a href=\"#\" id=\"prevpa\" style=\"float: left;\" class=\"" +
                "prevbtn\"><img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
        
        #line default
        #line hidden
        
        #line 2478 "HelpdeskActions.aspx"
__w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nbs" +
                "p;");
        
        #line default
        #line hidden
        
        #line 2478 "HelpdeskActions.aspx"
                                                                                                                                                   // The Previous and Next captions pass through
                                                                                                                                                   // LS.Tr.Do, as every visible caption in this file
                                                                                                                                                   // does.
                                                                                                                                                   __w.Write(LS.Tr.Do("Previous"));
        
        #line default
        #line hidden
        __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150" +
                "px; top: 0px;\"></span>\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: righ" +
                "t;\" class=\"nextbtn\">");
        
        #line default
        #line hidden
        
        #line 2479 "HelpdeskActions.aspx"
                                       __w.Write(LS.Tr.Do("Next"));
        
        #line default
        #line hidden
        __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
        
        #line default
        #line hidden
        
        #line 2479 "HelpdeskActions.aspx"
                                                                                                                              __w.Write(LS.General.PathPrefix());
                                                                                                                             
        
        #line default
        #line hidden
        // Ends the picker with the hidden agentid input; this method never sets its value.
        __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/></a>" +
                "\r\n        </div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>\r\n<i" +
                "nput type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
    }

    #region Generated Designer Code
#pragma warning disable 1591

    /// <summary>
    /// Creates the client picker form and sets its id, popup class and a fixed 500px width with
    /// horizontal overflow hidden. The form is stored in selectclientfrm before it is returned. The
    /// delegate makes the form write its body through __Renderselectclientfrm.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlselectclientfrm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        // The field is set before the form is returned, so page code can reach the form through
        // selectclientfrm.
        this.selectclientfrm = @__ctrl;
        @__ctrl.ID = "selectclientfrm";
        @__ctrl.Attributes.Add("class", "frmConfigPopup");
        @__ctrl.Attributes.Add("style", "width: 500px; overflow-x: hidden;");
        // Without this delegate the form would render only its child controls, and it has none
        // here.
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderselectclientfrm));
        return @__ctrl;
    }
    
    /// <summary>
    /// Writes the client picker body, which changes with the action and tid request values. The
    /// merge and transfer actions each add a warning box, the add-user link appears only outside
    /// those two actions, and addccclient adds a list of suggested users.
    /// </summary>
    private void __Renderselectclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    ");
 // Shown only for mergewithaduser. The text says the move cannot be undone and that the email
 // address is copied when the target user has none.
 if (Request["action"] == "mergewithaduser") { 
        __w.Write("\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-hei" +
                "ght: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">\r\n            <tr>\r\n    " +
                "            <td valign=\"top\"><img alt=\"\" src=\"");
        
        #line default
        #line hidden
        
        #line 2509 "HelpdeskActions.aspx"
         __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n               " +
                " <td valign=\"top\">\r\n                    <p style=\"margin: 0px 0px 0px 5px;\">Th" +
                "is action will transfer all tickets, notes and history from the user to this Ac" +
                "tive Directory or workgroup user and delete the non-Active Directory user. This" +
                " action is irreversible!<br />If the Active Directory user does not have an E-ma" +
                "il address the non-Active Directory user\'s E-mail address will be copied.</p>\r\n  " +
                "              </td>\r\n            </tr>\r\n        </table>\r\n    ");
 } 
        
        #line default
        #line hidden
        
        #line 2522 "HelpdeskActions.aspx"
 // Both warning checks read the same action value against different strings, so at most one
 // warning box is written.
 if (Request["action"] == "transferfromuser") { 
        
        #line default
        #line hidden
        __w.Write(@"
        <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;"">
            <tr>
                <td valign=""top""><img alt="""" src=""");
        
        #line default
        #line hidden
        
        #line 2525 "HelpdeskActions.aspx"
         __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        // The transfer warning has no email note, unlike the merge warning.
        __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n           " +
                "     <td valign=\"top\">\r\n                    <p style=\"margin: 0px 0px 0px 5px;" +
                "\">This action will transfer all tickets, notes and history from the user to th" +
                "is user. This action is irreversible!.</p>\r\n                </td>\r\n            </" +
                "tr>\r\n        </table>\r\n    ");
 } 
        
        #line default
        #line hidden
        // Writes the selectthclient list empty, with a fixed 365px height and vertical scrolling,
        // and puts clientfilter and the Previous/Next links above it.
        __w.Write(@"
<div>
    <div id=""Div2"" style=""padding-top: 5px;height: 50px; width: 485px;"">
        <input id=""clientfilter"" type=""text"" style=""width: 485px;"" />
            <a href=""#"" id=""prevpa"" class=""prevbtn"" style=""margin-top: 0px;"">
                <img width=""12"" height=""12"" align=""middle"" style=""margin-left: -1px; margin-right: 5px;"" src=""");
        
        #line default
        #line hidden
        
        #line 2535 "HelpdeskActions.aspx"
                           __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write("css\\images\\back_enabled.png\"/>&nbsp;");
        
        #line default
        #line hidden
        
        #line 2535 "HelpdeskActions.aspx"
                                                __w.Write(LS.Tr.Do("Previous"));
        
        #line default
        #line hidden
        __w.Write("</a>\r\n            <a href=\"#\" id=\"nextpa\" class=\"nextbtn\" style=\"float: right; margin" +
                "-top: 0px; margin-right: 15px;\">\r\n                ");
        
        #line default
        #line hidden
        
        #line 2537 "HelpdeskActions.aspx"
            __w.Write(LS.Tr.Do("Next"));
        
        #line default
        #line hidden
        __w.Write("&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin" +
                "-left: 5px;\" src=\"");
        
        #line default
        #line hidden
        
        #line 2537 "HelpdeskActions.aspx"
                                                                                                                                                                    __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write("css\\images\\forward_enabled.png\"/></a>\r\n    </div>\r\n    <dl id=\"selectthclient\"" +
                " style=\"height: 365px; margin: 0; overflow-x: hidden;overflow-y: auto; border-t" +
                "op: 1px solid #E7E7E7;\">\r\n    </dl>\r\n    ");
 // Add user appears only when the action is neither merge nor transfer and the current user holds
 // the AddUsers permission. It therefore shows for addccclient and any other action.
 if (Request["action"] != "mergewithaduser" && Request["action"] != "transferfromuser" && LS.User.Current().IsInRole(LS.Enums.Permission.AddUsers)) { 
        __w.Write("\r\n    <div style=\"margin-top: 5px; width: 485px;\">\r\n        <a id=\"addclient\" hre" +
                "f=\"");
        
        #line default
        #line hidden
        
        #line 2543 "HelpdeskActions.aspx"
                 __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        // The link opens HelpdeskUsersActions.aspx with action=addclient, and the same caption
        // serves as its title and its text.
        __w.Write("configuration/helpdeskusers/HelpdeskUsersActions.aspx?action=addclient\" class=\"btn" +
                "\" title=\"");
        
        #line default
        #line hidden
        
        #line 2543 "HelpdeskActions.aspx"
                 __w.Write(LS.Tr.Do("Add user"));
        
        #line default
        #line hidden
        __w.Write("\">\r\n            <img src=\"");
        
        #line default
        #line hidden
        
        #line 2544 "HelpdeskActions.aspx"
                 __w.Write(LS.General.PathPrefix());

        
        #line default
        #line hidden
        __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
        
        #line default
        #line hidden
        
        #line 2544 "HelpdeskActions.aspx"
                 __w.Write(LS.Tr.Do("Add user"));
        
        #line default
        #line hidden
        __w.Write("</a> \r\n    </div>\r\n    ");
 } 
        // Closes the picker wrapper before the optional suggestions box.
        __w.Write("\r\n</div>\r\n");
        
        #line 2547 "HelpdeskActions.aspx"
 // Suggestions are built only for addccclient, and tid is the ticket id both queries filter on.
 if (Request["action"] == "addccclient") {
        
        #line default
        #line hidden
        
        #line 2548 "HelpdeskActions.aspx"
         
        // Returns each distinct note author on the ticket with name and email. The GROUP BY makes
        // each userid appear once, which the dictionary below relies on because Add throws on a
        // duplicate key.
        DataTable noteAuthors = LS.DB.ExecuteDataset("SELECT userid, htblusers.name AS uname, htblusers.email uemail" + @"
                                                    FROM htblusers " + @"
                                                    WHERE htblusers.userid IN (SELECT userid FROM htblnotes WHERE ticketid = @p1)" + @"
                                                    GROUP BY htblusers.userid, htblusers.name, htblusers.email", LS.DB.NewDBParameter("@p1", Request["tid"]));
        // Returns the users who must not be suggested: those already related to the ticket, the
        // ticket's fromuserid and every agent. UNION drops duplicates, and the result column takes
        // the name userid from the first SELECT, which is why fromuserid values are read as userid
        // below.
        DataTable excludedUsers = LS.DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1 UNION SELECT fromuserid FROM htblticket WHERE ticketid = @p1 UNION SELECT userid FROM htblagents", LS.DB.NewDBParameter("@p1", Request["tid"]));
        // Maps each userid to its author row so the rendering loop can fetch name and email by id.
        Dictionary<int, DataRow> authorsById = new Dictionary<int, DataRow>();
        foreach (DataRow row in noteAuthors.Rows)
        {
            // The id is parsed from its text form, while the queries below read the same column
            // with Field<int>; both need a plain integer value.
            authorsById.Add(int.Parse(row["userid"].ToString()), row);
        }
        // Field<int> requires every userid value in both tables to be a non-null int.
        var noteAuthorIds = from c in noteAuthors.AsEnumerable()
                     select c.Field<int>("userid");
        var excludedIds = from c in excludedUsers.AsEnumerable()
                    select c.Field<int>("userid");
        // Except gives the distinct note authors not in the exclusion set, in noteAuthors order. For
        // example, if notes come from users 3, 5 and 7, the requester is 5 and 7 is an agent, only
        // 3 is suggested.
        var result = noteAuthorIds.Except(excludedIds);
        // Count() runs the Except query and the foreach below runs it again; both runs work on the
        // same in-memory tables and give the same ids. With no remaining authors, no Suggested box
        // is written at all.
        if (result.Count() > 0)
        { 
        
        #line default
        #line hidden
        // The box floats left with a grey border and shadow and a fixed 425px width, and holds the
        // Suggested caption and the list.
        __w.Write("\r\n       <div style=\"float: left; border: solid 1px #ccc; box-shadow: 1px 1px 1px" +
                " #ccc; margin: 10px 10px 5px 20px;");
        
        #line default
        #line hidden
        
        #line 2564 "HelpdeskActions.aspx"
        __w.Write(@"
                                                                                 padding: 5px; width: 425px;"">
            <p style=""margin-top: 0px;"">
                <b>
                    ");
        
        #line default
        #line hidden
        
        #line 2567 "HelpdeskActions.aspx"
            __w.Write(LS.Tr.Do("Suggested"));
        
        #line default
        #line hidden
        // The suggestions go in selectulclient, a separate list from the empty selectthclient
        // picker above.
        __w.Write(":</b></p>\r\n            <ul style=\"list-style: none; width: 400px; padding-left: 10px;\" id" +
                "=\"selectulclient\">\r\n                ");
        
        #line default
        #line hidden
        
        #line 2569 "HelpdeskActions.aspx"
             // Every id in result came from noteAuthors, so the dictionary lookup always finds it.
             foreach (int item in result)
            { 
        // Each suggestion carries the user id in data-cid and in a rel value of the form hdu||id,
        // for example hdu||12.
        __w.Write("\r\n                <li data-cid=\"");
        
        #line default
        #line hidden
        
        #line 2571 "HelpdeskActions.aspx"
                     __w.Write(authorsById[item]["userid"]);
        
        #line default
        #line hidden
        __w.Write("\" class=\"popup\" rel=\"hdu||");
        
        #line default
        #line hidden
        
        #line 2571 "HelpdeskActions.aspx"
                                                                    __w.Write(authorsById[item]["userid"]);
        
        #line default
        #line hidden
        __w.Write("\" style=\"width: 400px;\">\r\n                    <span style=\"margin-top: 15px;\">\r\n  " +
                "                      ");
        
        #line default
        #line hidden
        
        #line 2573 "HelpdeskActions.aspx"
                    // The name and the email are both HtmlEncoded, and the email sits in its own
                    // selectclientemail span below the name.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(authorsById[item]["uname"]));
        
        #line default
        #line hidden
        __w.Write("</span> \r\n                    <br />\r\n                    <span class=\"selectclientemail\">\r" +
                "\n                        ");
        
        #line default
        #line hidden
        
        #line 2576 "HelpdeskActions.aspx"
               __w.Write(System.Web.HttpUtility.HtmlEncode(authorsById[item]["uemail"]));
        
        #line default
        #line hidden
        __w.Write("</span> </li>\r\n                ");
        
        #line default
        #line hidden
        
        #line 2577 "HelpdeskActions.aspx"
            } 
        
        #line default
        #line hidden
        // Closes the suggestions box. The two braces after it end the non-empty check and the
        // addccclient check.
        __w.Write("\r\n            </ul>\r\n        </div>\r\n    ");
        
        #line 2580 "HelpdeskActions.aspx"
        }
    }
 
        
        #line default
        #line hidden
        // Three hidden inputs end every variant of the form. clientid and adclientid are left
        // empty, and ticketid carries the HtmlEncoded tid.
        __w.Write("\r\n<input type=\"hidden\" id=\"clientid\" name=\"clientid\" />\r\n<input type=\"hidden\" id" +
                "=\"adclientid\" name=\"adclientid\" />\r\n<input type=\"hidden\" id=\"ticketid\" name=\"tic" +
                "ketid\" value=\"");
        
        #line default
        #line hidden
        
        #line 2586 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));

        
        #line default
        #line hidden
        __w.Write("\" />\r\n");
    }
    
    /// <summary>
    /// Creates the cc removal form with the popup class and no inline style, stores it in
    /// removeccclientfrm and routes its rendering to __Renderremoveccclientfrm.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlremoveccclientfrm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        this.removeccclientfrm = @__ctrl;
        @__ctrl.ID = "removeccclientfrm";
        @__ctrl.Attributes.Add("class", "frmConfigPopup");
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderremoveccclientfrm));
        return @__ctrl;
    }
    
    /// <summary>
    /// Lists every user related to the ticket in tid through htblticketuserrelation, one li per
    /// row, then writes the hidden clients input.
    /// </summary>
    private void __Renderremoveccclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n");
 
        // The join gives each related user's id, email, name and domain, with one row per relation
        // row; tid goes in as a parameter.
        DataTable ccUsers = LS.DB.ExecuteDataset("SELECT htblusers.userid, htblusers.email, htblusers.name, htblusers.userdomain FROM htblticketuserrelation INNER JOIN " + @"
                                                htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["tid"]));
        
        __w.Write("\r\n<ul>\r\n    ");
 foreach (DataRow row in ccUsers.Rows)
        {
        // rel uses the same hdu||id form as the suggestions, and the id is repeated in data-id,
        // both HtmlEncoded.
        __w.Write("\r\n    <li class=\"popup\" rel=\"hdu||");
        
        #line default
        #line hidden
        
        #line 2610 "HelpdeskActions.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(row["userid"]));

        
        #line default
        #line hidden
        __w.Write("\" data-id=\"");
        
        #line default
        #line hidden
        
        #line 2610 "HelpdeskActions.aspx"
                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(row["userid"]));
        
        #line default
        #line hidden
        __w.Write("\"><span\r\n        style=\"margin-top: 15px;\">\r\n        ");
        
        #line default
        #line hidden
        
        #line 2612 "HelpdeskActions.aspx"
    // The name is written first, followed by a non-breaking space and an optional domain.
    __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
        
        #line default
        #line hidden
        __w.Write("&nbsp;");
        
        #line default
        #line hidden
        
        #line 2612 "HelpdeskActions.aspx"
                                                    // The domain is shown in a small bracketed span only
                                                    // when its text is non-empty. A user in domain SALES
                                                    // renders as the name, a space and (SALES), while an
                                                    // empty domain renders the name alone. A DBNull
                                                    // domain gives an empty string from ToString, so it
                                                    // counts as empty.
                                                    __w.Write((row["userdomain"].ToString() == "" ? "" : "<span style=\"font-size: 11px;\">(" + System.Web.HttpUtility.HtmlEncode(row["userdomain"]) + ")</span>"));
        
        #line default
        #line hidden
        __w.Write("</span><br />\r\n        <span class=\"clientemail\">\r\n            ");
        
        #line default
        #line hidden
        
        #line 2614 "HelpdeskActions.aspx"
       // The email goes in a clientemail span on its own line below the name.
       __w.Write(System.Web.HttpUtility.HtmlEncode(row["email"]));
        
        #line default
        #line hidden
        __w.Write("</span> </li>\r\n    ");
        
        #line 2615 "HelpdeskActions.aspx"
}
        
        #line default
        #line hidden
        // The hidden clients input is written empty.
        __w.Write("\r\n</ul>\r\n<input type=\"hidden\" id=\"clients\" name=\"clients\" />\r\n");
    }
    
    /// <summary>
    /// Creates the subscriber selection form with the popup class, stores it in frmSelectSubscriber
    /// and sets __RenderfrmSelectSubscriber as its render method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmSelectSubscriber() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        
        this.frmSelectSubscriber = @__ctrl;
        @__ctrl.ID = "frmSelectSubscriber";
        @__ctrl.Attributes.Add("class", "frmConfigPopup");
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderfrmSelectSubscriber));
        return @__ctrl;
    }

#pragma warning restore 1591
    #endregion
}
}
