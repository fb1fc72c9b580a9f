/*
 * Builds part of a helpdesk page: the markup for picking assets to attach to a ticket, and the
 * form used to edit a ticket. The render method runs its queries before writing any output, using
 * the request values "cid", "tid" and "aid" and the current user. It first loads assets related to
 * user "cid" and assets that user has logged on to, dropping any asset already on ticket "tid". It
 * can also add the single asset named by "aid". The row counts of the two lists then decide which
 * tabs and panels are drawn and which one starts visible. The builder method creates the HtmlForm,
 * keeps it in edittickfrm and hands its inner rendering to __Renderedittickfrm.
 */
namespace ASP {
    #line 2 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using System;
    
    #line default
    #line hidden
    using System.Data;
    
    #line 3 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    
    #line default
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    
    #line 7 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    
    #line default
    #line hidden
    
    #line 12 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 10 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using System.Web.UI.Adapters;
    
    #line default
    #line hidden
    
    #line 6 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 11 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    
    #line 9 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    
    #line default
    #line hidden
    
    #line 4 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    using LS;
    
    #line default
    #line hidden
    
    #line 5 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    
    #line default
    #line hidden
    

    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        #line hidden
        /// <summary>
        /// Writes the asset picker straight to __w. If there are related or logged-on assets, it
        /// writes a tab bar and one list panel for each non-empty list. After that comes an "all
        /// possible assets" panel with a filter box and paging links, whose list it leaves empty.
        /// parameterContainer is not read.
        /// </summary>
        private void __Renderaddassetfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");

        
        #line 308 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
            
            
             // Related assets are loaded for agents only. Any other user gets an empty DataTable
             // with no columns, so the related-assets tab and list are never drawn for them. The
             // query returns at most 200 distinct assets linked to user id "cid" through
             // tblAssetUserRelations, each with its relation's ReverseName and icon. Assets
             // already in htblticketasset for ticket "tid" are left out. When "cid" is missing,
             // "-1" is sent as the id.
             var dth = (LS.User.Current().IsAgent()) ? LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,
                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN
                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN
                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN
                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN
                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE htblusers.userid = @userId AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)",
                               LS.DB.NewDBParameter("@userId", Request["cid"] ?? "-1"),
                               LS.DB.NewDBParameter("@tid", Request["tid"])
                               ) : new DataTable();
             // Logged-on assets are also loaded for agents only. The inner query finds the
             // distinct asset ids from tblCPlogoninfo whose domain and username match user "cid".
             // The outer query adds each asset's name, domain and type icon, drops assets already
             // on ticket "tid", and sorts by name before taking the first 200. The column order
             // (AssetID, Domain, AssetName, icon) matters, because the "aid" row below is copied
             // in by position. When "cid" is missing, "-5" is sent as the id.
             var dta = (LS.User.Current().IsAgent()) ? LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM
                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo
                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username
                                                                            WHERE htblusers.userid = @userId) aaa
                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID
                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  
                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                                                            WHERE tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)                                                                      
                                                                            GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                                                            ORDER BY tblAssets.AssetName ASC",
                               LS.DB.NewDBParameter("@userId", Request["cid"] ?? "-5"),
                               LS.DB.NewDBParameter("@tid", Request["tid"])
                               ) : new DataTable(); 
            // An asset passed as "aid" is looked up for every user, agent or not. It is skipped
            // when it is already attached to ticket "tid".
            if (Request["aid"] != null)
            {
                // Selects the same four columns in the same order as the logged-on query, so a row
                // from here can be copied into dta value by value.
                var dtas = LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                            WHERE tblAssets.AssetID = @p1 AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)",
                               LS.DB.NewDBParameter("@p1", Request["aid"]),
                               LS.DB.NewDBParameter("@tid", Request["tid"])
                               );
                // With no matching row (unknown id, or the asset is already on the ticket), dta
                // stays as the logged-on query left it.
                if (dtas.Rows.Count > 0)
                {
                    // A non-agent's dta has no columns, so the requested row can't be merged into
                    // it. Instead dta is replaced by dtas, and that user's logged-on list holds
                    // just the requested asset.
                    if (LS.User.Current().IsAgent())
                    {
                        var newRow = dta.NewRow();
                        // ItemArray is copied by position, which is why the column orders must
                        // match. Clone gives newRow its own array rather than the one read from
                        // dtas.
                        newRow.ItemArray = dtas.Rows[0].ItemArray.Clone() as object[];
                        dta.Rows.InsertAt(newRow, 0);
                        // Removes a duplicate when the requested asset was already in the
                        // logged-on list. GroupBy keeps groups in order of first appearance and
                        // First takes the earliest row, so the inserted row wins and stays on top.
                        // Example: ids 7, 12 with aid 12 become 12, 7, 12 and then 12, 7.
                        // CopyToDataTable throws on an empty source, but the inserted row means
                        // there is always at least one row. AssetID must read as a non-null int.
                        dta = dta.AsEnumerable().GroupBy(r => r.Field<int>("AssetID"))
                                   .Select(g => g.First()).CopyToDataTable();
                    }
                    else dta = dtas;
                }
            }

            // When both lists are empty, the tab bar and both list panels are skipped entirely.
            // Only the all-assets panel below is written, and it is then left visible.
            if (dth.Rows.Count > 0 || dta.Rows.Count > 0) { 
                __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px;\">\r\n" +
                    "        <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-top: 0px;width:100%\">\r\n" +
                    "            <div class=\"menubar\" style=\"margin-left: 6px; position: relative;\">\r\n" +
                    "                <div id=\"menuheader\">\r\n                    <div>\r\n" +
                    "                        <div id=\"selectserverd\" style=\"float: left;\">\r\n" +
                    "                            <div style=\"width: 2px; float: left;\">\r\n" +
                    "                            </div>\r\n\r\n                            ");
                // The related-assets tab, when present, is always first and always marked
                // "selectedtab", drawn with the white-bordered "w" images.
                if (dth.Rows.Count > 0)
                {
                    __w.Write("\r\n                                <div style=\"float: left; margin-bottom: 2px;\" id=\"userrelatedassets\" class=\"selectedtab\">\r\n" +
                        "                                    <div style=\"float: left; margin-left: 4px;\">\r\n" +
                        "                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n" +
                        "                                            width=\"3\"></div>\r\n" +
                        "                                    <div style=\"float: left; height: 18px; background-image: url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabbackw.png);\r\n                                        border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n" +
                        "                                        <a href=\"#\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/assetuserrelation.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                    __w.Write(LS.Tr.Do("User related assets"));
                    __w.Write("</a>\r\n                                    </div>\r\n" +
                        "                                    <div style=\"float: left;\">\r\n" +
                        "                                        <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n" +
                        "                                </div>\r\n                            ");
                }
                if (dta.Rows.Count > 0)
                {
                    __w.Write("\r\n                                <div style=\"float: left; margin-bottom: 2px;\" id=\"loggedonassets\" class=\"");
                    // The logged-on tab is selected only when no related-assets tab comes before
                    // it. Example: dth with 0 rows and dta with 3 gives "selectedtab"; dth with 2
                    // rows gives "unselectedtab".
                    __w.Write(dth.Rows.Count == 0 ? "selectedtab" : "unselectedtab");
                    __w.Write("\">\r\n                                    ");
                    // The same test picks the border images. It uses the white "w" set when this
                    // tab is the selected one, and the grey-bordered set otherwise.
                    if (dth.Rows.Count == 0)
                    {
                        __w.Write("\r\n                                            <div style=\"float: left; margin-left: 4px;\">\r\n" +
                            "                                                <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n" +
                            "                                                    width=\"3\"></div>\r\n" +
                            "                                            <div style=\"float: left; height: 18px; background-image: url(");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tabbackw.png);\r\n                                                border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n" +
                            "                                                <a href=\"#\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                        __w.Write(LS.Tr.Do("User logged on assets"));
                        __w.Write("</a>\r\n                                            </div>\r\n" +
                            "                                            <div style=\"float: left;\">\r\n" +
                            "                                                <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n                                    ");
                    }
                    else
                    {
                        __w.Write("\r\n                                        <div style=\"float: left; margin-left: 4px;\">\r\n" +
                            "                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n" +
                            "                                                width=\"3\"></div>\r\n" +
                            "                                        <div style=\"float: left; height: 18px; background-image: url(");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tabback.png);\r\n                                            border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n" +
                            "                                            <a href=\"#\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/status_online.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                        __w.Write(LS.Tr.Do("User logged on assets"));
                        __w.Write("</a>\r\n                                        </div>\r\n" +
                            "                                        <div style=\"float: left;\">\r\n" +
                            "                                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div> \r\n                                    ");
                    }
                    __w.Write("\r\n                                </div>\r\n                            ");
                }
                // The "All assets" tab is written whenever this block runs, and it always starts
                // unselected.
                __w.Write("\r\n\r\n                            <div style=\"float: left; margin-bottom: 2px;\" id=\"allassets\" class=\"unselectedtab\">\r\n" +
                    "                                <div style=\"float: left; margin-left: 4px;\">\r\n" +
                    "                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n" +
                    "                                        width=\"3\"></div>\r\n" +
                    "                                <div style=\"float: left; height: 18px; background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabback.png);\r\n                                    border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n" +
                    "                                    <a href=\"#\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/block.png\" width=\"16\" height=\"16\" align=\"absbottom\">&nbsp;");
                __w.Write(LS.Tr.Do("All assets"));
                __w.Write("</a>\r\n                                </div>\r\n" +
                    "                                <div style=\"float: left;\">\r\n" +
                    "                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n" +
                    "                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n" +
                    "                    <div class=\"clearall\">\r\n                    </div>\r\n                </div>\r\n" +
                    "            </div>\r\n        </div>\r\n    </div>\r\n    <br />\r\n" +
                    "    <div id=\"allloggedonassets\" style=\"width: 440px; float: left;");
                // The logged-on panel starts visible only when it has rows and there are no
                // related assets. Because the related panel below is visible whenever dth has
                // rows, exactly one of the two list panels starts visible, matching the selected
                // tab.
                if (dta.Rows.Count == 0 || dth.Rows.Count > 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n" +
                    "            <input id=\"loggedonassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n" +
                    "        </div>\r\n        <dl id=\"selectloggedon\">\r\n            ");
                // Each asset becomes a dd carrying its id in data-aid. The "popup" class and rel
                // id are added only for users holding the ViewAssets permission.
                foreach (DataRow row in dta.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewAssets))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(row["icon"]);
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n" +
                        "                    <span style=\"margin-top: 15px;\">");
                    // Asset name and domain are HTML-encoded before they are written.
                    __w.Write(HttpUtility.HtmlEncode(row["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; float: left;");
                // Hidden only when there are no related assets, which in this block means the
                // logged-on panel is the visible one.
                if (dth.Rows.Count == 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n" +
                    "            <input id=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n" +
                    "        </div>\r\n        <dl id=\"selectuserasset\">\r\n            ");
                // Each related asset shows the relation's icon and ReverseName first, then the
                // asset's type icon, name and domain. The same permission rule as the logged-on
                // list decides the popup attributes.
                foreach (DataRow row in dth.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewAssets))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\">\r\n                    <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(row["ricon"]);
                    __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n" +
                        "                    <span style=\"margin-top: 15px;\">");
                    // ReverseName is HTML-encoded like the asset name and domain.
                    __w.Write(HttpUtility.HtmlEncode(row["ReverseName"]));
                    __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n" +
                        "                    <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(row["icon"]);
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n" +
                        "                    <span style=\"margin-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(row["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }

        
        #line default
        #line hidden
            // The all-possible-assets panel is written on every call, whether or not the block
            // above ran.
            __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");

        
        #line 399 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
 // This panel starts hidden whenever either list has rows, so one of the tab lists is shown first.
 // With no related or logged-on assets, it is the only visible panel.
 if (dth.Rows.Count > 0 || dta.Rows.Count > 0)
{ 
            
        
        #line default
        #line hidden
        
        #line 400 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                  __w.Write("display: none;"); 
            
        
        #line default
        #line hidden
        
        #line 400 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                                                  } 
        
        #line default
        #line hidden
            // Writes the filter box, the Previous and Next links and an empty "assetfrmtotals"
            // span. No counts or page state are filled in here.
            __w.Write("\">\r\n    <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n        <input" +
                    " id=\"assetfilter\" type=\"text\" style=\"width: 430px;\" /><br />\r\n        <div style" +
                    "=\"float: left; margin-top: 10px; width: 380px; padding-right: 5px; position: re" +
                    "lative;\">\r\n            <a href=\"#\" id=\"prevpa\" style=\"float: left;\" class=\"prevb" +
                    "tn\"><img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");

        
        #line 404 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                                                                                                                          // PathPrefix is also put in front of the css/images
                                                                                                                          // paths used by the paging buttons, just as it is
                                                                                                                          // for the images/ paths above.
                                                                                                                          __w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nb" +
                    "sp;");

        
        #line 404 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                                                                                                                                                                       // The paging captions go through LS.Tr.Do, as the
                                                                                                                                                                       // tab captions do.
                                                                                                                                                                       __w.Write(LS.Tr.Do("Previous"));
        
        #line default
        #line hidden
            __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150px; t" +
                    "op: 0px;\"></span>\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: right;\" clas" +
                    "s=\"nextbtn\">");

        
        #line 406 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                                            __w.Write(LS.Tr.Do("Next"));
        
        #line default
        #line hidden
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");

        
        #line 406 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
                                                                                                                      __w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
            // The "selectagent" list is closed with no items, and the hidden "agentid" input is
            // written with no value.
            __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/" +
                    "></a>\r\n        </div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>" +
                    "\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");

        
        #line 414 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
            

        
        #line default
        #line hidden
        }
        
        #line hidden
        
        #line 1828 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
        
        
        /// <summary>
        /// Creates the ticket-editing form control and returns it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControledittickfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();

        
        #line default
        #line hidden
            
            #line 1828 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
            
                // Stores the new form in edittickfrm before configuring it, so page code can reach
                // the form through that field.
                this.edittickfrm = @__ctrl;
                @__ctrl.ID = "edittickfrm";
                // Posts as multipart/form-data, the encoding browsers need in order to send file
                // inputs along with the fields.
                @__ctrl.Method = "post";
                ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
                @__ctrl.Enctype = "multipart/form-data";
                ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 100%; white-space: nowrap");
                // With this delegate set, the framework calls __Renderedittickfrm to write the
                // form's inner content instead of rendering its child controls the usual way.
                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderedittickfrm));
            
            #line default
            #line hidden
            // The form is returned configured but is not added to any parent control here.
            return @__ctrl;
        }

        
        #line 2131 "C:\b\NetworkInventoryAdvanced_0JPUFo\Web\helpdeskactions.aspx"
    }
}
