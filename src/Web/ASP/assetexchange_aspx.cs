/*
 * Renders the Exchange section of an asset page: a row of sub-tab links with item counts, the last
 * scan summary, and either a property grid for the server tab or an iframe report for the other
 * tabs. Nearly everything reads ExchangeServerData from the assetmaster master page; when it is
 * null the links, grid and iframe are omitted and only the scan summary remains. The page extends
 * AssetExchange, fills the assethead placeholder with a style and resize script, and renders
 * assetdetail through a delegate. Without feature access, FeatureError.aspx is executed in place
 * of the tab content.
 */
using System;
using System.Linq;
using System.Web;

namespace ASP {
    
    
    /// <summary>
    /// Extends AssetExchange rather than Page directly; the render code casts Master to assetmaster
    /// and calls License.HasAccessToFeatures, so it relies on the master page set in the control
    /// tree.
    /// </summary>
    public class assetexchange_aspx : global::AssetExchange, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared by all instances, false until the first constructor has stored the
        /// dependency list; the check and the set are not locked.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped list of the six dependency paths, attached to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetexchange_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetExchange.aspx";
            if ((global::ASP.assetexchange_aspx.@__initialized == false)) {
                // Besides the markup and both master pages with their code files, the list
                // includes AssetExchange.aspx.cs, which makes six entries.
                dependencies = new string[6];
                dependencies[0] = "~/AssetExchange.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/AssetExchange.aspx.cs";
                global::ASP.assetexchange_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assetexchange_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Head content: the CSS gives iframes under #exchangedata full width and no border,
            // and the script resizes them to the window height minus 202 pixels, minus 2 more when
            // either IE check matches; e.g. a 900px window gives 698px, or 696px in IE. Clicks on
            // #organizationtabs cells other than .last-child trigger a resize so the height is
            // recomputed.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">\r\n        #exchangedata iframe {\r\n            wi" +
                    "dth: 100%;\r\n            height: 500px;\r\n            border: none;\r\n        }\r\n" +
                    "    </style>\r\n    \r\n    <script type=\"text/javascript\">\r\n        $(document).o" +
                    "n(\'click\', \'#organizationtabs  td:not(.last-child)\', function() {\r\n            $(" +
                    "window).trigger(\'resize\');\r\n        });\r\n        $(window).resize(function () {" +
                    "\r\n            var isie = $.browser.msie || !!navigator.userAgent.match(/Trident" +
                    "\\/7\\./);\r\n            $(\'#exchangedata iframe\').css(\'height\', (parseInt($(window" +
                    ").height()) - 202 - (isie ? 2 : 0)) + \'px\');\r\n        });\r\n    </script>\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Attaches a render delegate so the queries and markup run only when assetdetail
            // renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the assetdetail content in order: tab links, scan summary, then either the
        /// feature error or the selected tab's content; parameterContainer is not used.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            #line 105 "AssetExchange.aspx"
            
#line default
#line hidden
            // The outer table's id exchangedata is what the head CSS and resize script select on.
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"exchangedata" +
                    "\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=" +
                    "\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px so" +
                    "lid #CCCCCC;\">\r\n                    <tr>\r\n                        <td>\r\n            " +
                    "                <table>\r\n                                \r\n                    " +
                    "            ");
            
            #line 115 "AssetExchange.aspx"
                                 // The cast throws InvalidCastException if the master is not an
                                 // assetmaster; when ExchangeServerData is null the whole row of
                                 // tab links is skipped, and the count properties are read only
                                 // inside this block.
                                 if (((global::assetmaster)Master).ExchangeServerData != null)
                                {
                            
#line default
#line hidden
            // One row holds six cells, one per tab (server, groups, cals, users, mailboxes and
            // activesyncdevices), each pairing an icon with a link back to this page.
            @__w.Write("\r\n                                <tr>\r\n                                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n                                            <img src=\"");
            
            #line 119 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/exchange16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n " +
                    "                                       </span>\r\n                                   " +
                    "     <a href=\"");
            
            #line 121 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 121 "AssetExchange.aspx"
                                                                                                           // Each link repeats the assetid URL-encoded so the
                                                                                                           // value cannot break out of the query string. The
                                                                                                           // separators are written as &amp; because they sit
                                                                                                           // inside an HTML attribute.
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            // Every link also carries maindet=exchange and its own subdet; the subdet is what
            // selects the grid or the iframe report further down.
            @__w.Write("&amp;maindet=exchange&amp;subdet=server\" class=\"");
            
            #line 121 "AssetExchange.aspx"
                                                                                                                                                                               // The class attribute comes from
                                                                                                                                                                               // LS.General.getSubclass, called with the same value
                                                                                                                                                                               // as this link's subdet.
                                                                                                                                                                               @__w.Write(LS.General.getSubclass("server"));
            
#line default
#line hidden
            @__w.Write("\">Server</a>\r\n                                    </td>\r\n                         " +
                    "           <td valign=\"middle\">\r\n                                        <spa" +
                    "n class=\"small\">\r\n                                            <img src=\"");
            
            #line 124 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n      " +
                    "                                  </span>\r\n                                        " +
                    "<a href=\"");
            
            #line 126 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 126 "AssetExchange.aspx"
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            // Each link differs only in subdet and the count it shows: groups with GroupCount,
            // cals with CalCount, users with UserCount, mailboxes with MailboxCount,
            // activesyncdevices with DeviceCount. These subdet values must match the switch cases
            // further down, or the tab opens an iframe with an empty det.
            @__w.Write("&amp;maindet=exchange&amp;subdet=groups\" class=\"");
            
            #line 126 "AssetExchange.aspx"
                                                                                                                                                                              @__w.Write(LS.General.getSubclass("groups"));
            
#line default
#line hidden
            @__w.Write("\">Groups (");
            
            #line 126 "AssetExchange.aspx"
                                                                                                                                                                                                              // Counts go through the object overload of
                                                                                                                                                                                                              // HtmlEncode, which encodes their string form; a
                                                                                                                                                                                                              // null count writes nothing between the parentheses.
                                                                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.GroupCount));
            
#line default
#line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                               " +
                    "     <td valign=\"middle\">\r\n                                        <span class" +
                    "=\"small\">\r\n                                            <img src=\"");
            
            #line 129 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/license.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n    " +
                    "                                    </span>\r\n                                     " +
                    "   <a href=\"");
            
            #line 131 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 131 "AssetExchange.aspx"
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=cals\" class=\"");
            
            #line 131 "AssetExchange.aspx"
                                                                                                                                                                           @__w.Write(LS.General.getSubclass("cals"));
            
#line default
#line hidden
            @__w.Write("\">CALs (");
            
            #line 131 "AssetExchange.aspx"
                                                                                                                                                                                                       // The cals tab label shows CalCount; the iframe
                                                                                                                                                                                                       // title for this tab is spelled CALs by a special
                                                                                                                                                                                                       // case further down.
                                                                                                                                                                                                       @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.CalCount));
            
#line default
#line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                             " +
                    "       <td valign=\"middle\">\r\n                                        <span cl" +
                    "ass=\"small\">\r\n                                            <img src=\"");
            
            #line 134 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n        " +
                    "                                </span>\r\n                                        " +
                    "<a href=\"");
            
            #line 136 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 136 "AssetExchange.aspx"
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=users\" class=\"");
            
            #line 136 "AssetExchange.aspx"
                                                                                                                                                                               @__w.Write(LS.General.getSubclass("users"));
            
#line default
#line hidden
            @__w.Write("\">Users (");
            
            #line 136 "AssetExchange.aspx"
                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.UserCount));
            
#line default
#line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                               " +
                    "     <td valign=\"middle\">\r\n                                        <span class" +
                    "=\"small\">\r\n                                            <img src=\"");
            
            #line 139 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/mail.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                        </span>\r\n                                        <a href=\"");
            
            #line 141 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 141 "AssetExchange.aspx"
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=mailboxes\" class=\"");
            
            #line 141 "AssetExchange.aspx"
                                                                                                                                                                                   @__w.Write(LS.General.getSubclass("mailboxes"));
            
#line default
#line hidden
            @__w.Write("\">Mailboxes (");
            
            #line 141 "AssetExchange.aspx"
                                                                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.MailboxCount));
            
#line default
#line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                               " +
                    "     <td valign=\"middle\">\r\n                                        <span class" +
                    "=\"small\">\r\n                                            <img src=\"");
            
            #line 144 "AssetExchange.aspx"
                                                                @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/arrow_refresh.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
                    "\r\n                                        </span>\r\n      " +
                    "                                  <a href=\"");
            
            #line 146 "AssetExchange.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 146 "AssetExchange.aspx"
                                                                                                           @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
#line default
#line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=activesyncdevices\" class=\"");
            
            #line 146 "AssetExchange.aspx"
                                                                                                                                                                                              @__w.Write(LS.General.getSubclass("activesyncdevices"));
            
#line default
#line hidden
            @__w.Write("\">Active Sync Devices (");
            
            #line 146 "AssetExchange.aspx"
                                                                                                                                                                                                                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.DeviceCount));
            
#line default
#line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                </tr>\r\n                                ");
            
            #line 151 "AssetExchange.aspx"
                                }
                            
#line default
#line hidden
            // Closes the tab-link tables whether or not links were written, so the layout is the
            // same with or without Exchange data.
            @__w.Write("\r\n                            </table>\r\n                        </td>\r\n            " +
                    "        </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n  " +
                    "      ");
            
            #line 158 "AssetExchange.aspx"
            // Reads the last scan of this asset for CFGcode 82. Request["AssetID"] finds the same
            // value as the assetid used in the links because the request collection lookup ignores
            // case, and the raw string is bound as a parameter.
            System.Data.DataTable scannedDate =
                LS.DB.ExecuteDataset("SELECT Lasttime, Scantime FROM TsysLastscan WHERE AssetID = @assetId AND CFGcode = @cfgCode",
                    LS.DB.NewDBParameter("@assetId", Request["AssetID"]),
                    LS.DB.NewDBParameter("@cfgCode", 82));	// Powershell

            // The wait time depends only on the configuration code, not on the asset, so the same
            // value is shown for every asset.
            System.Data.DataTable waitTime = LS.DB.ExecuteDataset("SELECT Waitdays FROM TsysWaittime WHERE CFGCode = @powershell",
                LS.DB.NewDBParameter("@powershell", 82)); //Powershell
            
#line default
#line hidden
            @__w.Write("\r\n        <tr>\r\n            <td class=\"mhead\">\r\n                <table width=\"100%" +
                    "\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\r\n                    <tbody>\r\n" +
                    "                    <tr>\r\n                        <td>\r\n                         " +
                    "   ");
            
            #line 168 "AssetExchange.aspx"
                             // Only the first row is used; with no scan row the Last scan at text
                             // is omitted entirely.
                             if (scannedDate.Rows.Count > 0) {
                            
#line default
#line hidden
            @__w.Write("\r\n                                Last scan at ");
            
            #line 169 "AssetExchange.aspx"
                                        @__w.Write(((DateTime)scannedDate.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            
#line default
#line hidden
            @__w.Write(" took \r\n                                ");
            
            #line 170 "AssetExchange.aspx"
                           // N2 rounds to two decimals with group separators from the current
                           // culture; e.g. 1234.5 prints as 1,234.50 under an English culture.
                           @__w.Write(Convert.ToDouble(scannedDate.Rows[0]["Scantime"]).ToString("N2"));
            
#line default
#line hidden
            @__w.Write(" seconds\r\n                            ");
            
            #line 171 "AssetExchange.aspx"
                             }
                            // Independent of the scan row, so with a wait time but no scan the
                            // line starts with the comma.
                            if (waitTime.Rows.Count > 0) {
                            
#line default
#line hidden
            @__w.Write("\r\n                                , ");
            
            #line 173 "AssetExchange.aspx"
                                // Compared as text: a Waitdays of -1 prints the disabled notice,
                                // while e.g. 7 prints waittime is 7 days.
                                if (waitTime.Rows[0]["Waitdays"].ToString() == "-1") {
                            
#line default
#line hidden
            @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            
            #line 173 "AssetExchange.aspx"
                                                                                     }else{
                            
#line default
#line hidden
            @__w.Write("waittime is ");
            
            #line 173 "AssetExchange.aspx"
                                                                                                                 @__w.Write(waitTime.Rows[0]["Waitdays"]);
            
#line default
#line hidden
            @__w.Write(" days.");
            
            #line 173 "AssetExchange.aspx"
                                                                                                                                                  }
                            
#line default
#line hidden
            @__w.Write("<br />\r\n                            ");
            
            #line 174 "AssetExchange.aspx"
                                }
                            
#line default
#line hidden
            // Closes the scan-summary row; the summary is written before the license check, so it
            // appears even without feature access.
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                 " +
                    "   </tbody>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n     " +
                    "   ");
            
            #line 181 "AssetExchange.aspx"
             // When HasAccessToFeatures is false the feature error page replaces the tab content,
             // and neither the grid nor the iframe is written.
             if (!License.HasAccessToFeatures())
            { 
            
#line default
#line hidden
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    <div>\r\n            " +
                    "            ");
            
            #line 186 "AssetExchange.aspx"
                        // Server.Execute runs FeatureError.aspx within the current request, with
                        // feature=5 and assetpage=1 after the path prefix.
                        Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 5 + "&assetpage=1");
            
#line default
#line hidden
            @__w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n      " +
                    "  ");
            
            #line 189 "AssetExchange.aspx"
             }
            else
            {
                  
            
#line default
#line hidden
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                     ");
            
            #line 195 "AssetExchange.aspx"
                     // The server grid needs both subdet=server and non-null data; any other
                     // combination, including server with null data, falls to the else branch.
                     if (Request["subdet"] == "server" && ((global::assetmaster)Master).ExchangeServerData != null)
                    {                       
            
#line default
#line hidden
            
            #line 196 "AssetExchange.aspx"
         // Reflection lists the public properties of the runtime type of ExchangeServerData sorted
         // by name, so a property added to that type appears in the grid without changes here
         // unless it is excluded below.
         var items = ((global::assetmaster)Master).ExchangeServerData.GetType().GetProperties()
                                .OrderBy(x => x.Name)
                                .ToList();
                    // Counts properties actually written; it drives the column breaks every twenty
                    // entries.
                    int j = 0;
            
#line default
#line hidden
            // Opens the first column cell with an inner table that stays empty, because the loop
            // closes it at the first property before writing any row.
            @__w.Write("\r\n                        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                            <tr>\r\n                                <td valign=\"top\">\r\n                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                                        ");
            
            #line 202 "AssetExchange.aspx"
                          foreach(System.Reflection.PropertyInfo prop in items)
                                        {
                                            // GetValue with a null index fits non-indexed
                                            // properties only; an indexed public property would
                                            // throw here.
                                            var val = prop.GetValue(((global::assetmaster)Master).ExchangeServerData, null);
                                            var name = prop.Name;
                                            // Skips null values, values whose text is empty, and
                                            // the listed names, which cover the counts already
                                            // shown on the tab links, the identifiers, LastScanned
                                            // and the Groups, Licenses and Mailboxes properties.
                                            if (val != null && !string.IsNullOrEmpty(val.ToString()) && name != "Groups" && name != "Licenses" && name != "Mailboxes"  
                                            && name != "ServerId" && name != "AssetId" && name != "LastScanned" && name != "GroupCount" && name != "DeviceCount" && name != "UserCount" && name != "MailboxCount" && name != "CalCount")
                                            {
                                                // j++%20==0 tests j before incrementing, so it is
                                                // true for the 1st, 21st and 41st written property;
                                                // each time the current inner table is closed and a
                                                // new column opened. With 45 properties that gives
                                                // an empty first column, then columns of 20, 20 and
                                                // 5.
                                                if(j++%20==0)
                                                {
            
#line default
#line hidden
            @__w.Write("\r\n                                    </table>\r\n                                </td>\r\n                                <td valign=\"top\" class=\"stipleft\">\r\n                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n                                            ");
            
            #line 215 "AssetExchange.aspx"
                   }
            
#line default
#line hidden
            // Each property becomes one row: a right-aligned bold label and a value cell that
            // wraps at 500px.
            @__w.Write("\r\n                                            <tr>\r\n                            " +
                    "                    <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-sp" +
                    "ace: nowrap;\">\r\n                                                    <strong>");
            
            #line 218 "AssetExchange.aspx"
                                                // Property names are split by
                                                // LS.Strings.CamelCaseSplit and encoded before
                                                // becoming the row label.
                                                @__w.Write(Server.HtmlEncode(LS.Strings.CamelCaseSplit(name)));
            
#line default
#line hidden
            @__w.Write(":</strong>&nbsp;\r\n                                                </td>\r\n         " +
                    "                                       <td align=\"left\" class=\"stippel\" style=\"wh" +
                    "ite-space: normal; max-width: 500px; word-wrap: break-word;\">  \r\n                 " +
                    "                                   ");
            
            #line 221 "AssetExchange.aspx"
                                                   // val is non-null here, and a Nullable<bool> with a
                                                   // value boxes as a plain bool, so the unboxing cast
                                                   // works for both bool and bool?.
                                                   if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool))
                                                        {
            
#line default
#line hidden
            
            #line 222 "AssetExchange.aspx"
                                                         @__w.Write(Server.HtmlEncode(((bool)val) ? "yes" : "no"));
            
#line default
#line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 223 "AssetExchange.aspx"
                                                        }
                                                        else if (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime))
                                                        {
            
#line default
#line hidden
            
            #line 225 "AssetExchange.aspx"
                                                         // The same unboxing rule covers DateTime and
                                                         // DateTime?; the value is formatted with the current
                                                         // user's DateTimeFormat.
                                                         @__w.Write(Server.HtmlEncode(((DateTime)val).ToString(LS.User.Current().DateTimeFormat)));
            
#line default
#line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 226 "AssetExchange.aspx"
                                                        }
                                                        else
                                                        {
            
#line default
#line hidden
            
            #line 228 "AssetExchange.aspx"
                                                         // Any other type is written through the object
                                                         // overload of HtmlEncode, using its string form.
                                                         @__w.Write(HttpUtility.HtmlEncode(val));
            
#line default
#line hidden
            @__w.Write("    \r\n                                                    ");
            
            #line 229 "AssetExchange.aspx"
                                                        }
            
#line default
#line hidden
            @__w.Write("\r\n                                                </td>\r\n                     " +
                    "                       </tr>\r\n                                        ");
            
            #line 233 "AssetExchange.aspx"
                                            }
                                        }
            
#line default
#line hidden
            // Closes the last column's inner table, the column cell and the grid; with no
            // qualifying property only the empty first column is written.
            @__w.Write("\r\n                                    </table>\r\n                               " +
                    " </td>\r\n                            </tr>\r\n                        </table>\r\n  " +
                    "                  ");
            
            #line 239 "AssetExchange.aspx"
                     } else {
                        // Starts empty and stays empty for any subdet not listed below, so e.g.
                        // subdet=summary with data present yields an iframe whose det has no
                        // value.
                        string subCategory = String.Empty;
                        // Maps each tab's subdet value to a report name passed to
                        // ReportInsert.aspx; a null subdet matches no case and leaves subCategory
                        // empty.
                        switch(Request["subdet"])
                        {
                            case "groups":
                                subCategory = "web50ExchangeServerGroups";
                                break;
                            case "cals":
                                subCategory = "web50ExchangeServerLicenses";
                                break;
                            case "users":
                                subCategory = "web50ExchangeServerUsers";
                                break;
                            case "mailboxes":
                                subCategory = "web50ExchangeServerMailboxes";
                                break;
                            case "activesyncdevices":
                                subCategory = "web50ExchangeServerActiveSyncDevices";
                                break;
                        }
                    
#line default
#line hidden
            
            #line 262 "AssetExchange.aspx"
                 // Without ExchangeServerData no iframe is written, since the serverId parameter
                 // comes from it.
                 if (((global::assetmaster)Master).ExchangeServerData != null) { 
            
#line default
#line hidden
            // The src is built from the path prefix, the report name, the server id and the title;
            // the CSS starts the frame at 500px and the resize script adjusts it on window resize.
            @__w.Write("\r\n                                <iframe src=\"");
            
#line 263 "AssetExchange.aspx"
                              @__w.Write(LS.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("ReportInsert.aspx?det=");
            
#line 263 "AssetExchange.aspx"
                                                       @__w.Write(Server.HtmlEncode(subCategory));
            
#line default
#line hidden
            // The parameter name is written literally as @serverId in the query string, followed
            // by the server's ServerId.
            @__w.Write("&@serverId=");
            
#line 263 "AssetExchange.aspx"
                                                                                  @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ExchangeServerData.ServerId));
            
#line default
#line hidden
            @__w.Write("&title=");
            
#line 263 "AssetExchange.aspx"
                                                                                                                                  // The title is CALs for the cals tab and otherwise
                                                                                                                                  // the subdet value passed through
                                                                                                                                  // LS.Strings.UCaseFirst, then encoded.
                                                                                                                                  @__w.Write(Server.HtmlEncode(Request["subdet"]=="cals"? "CALs" : LS.Strings.UCaseFirst(Request["subdet"])));
            
#line default
#line hidden
            @__w.Write("\"></iframe>  \r\n                        ");
            
#line 264 "AssetExchange.aspx"
                                }
            
#line 265 "AssetExchange.aspx"
                    } 
            
#line default
#line hidden
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            
#line 268 "AssetExchange.aspx"
            } 
            
#line default
#line hidden
            // Closes the exchangedata table in every branch.
            @__w.Write("\r\n    </table>\r\n");
            
#line 270 "AssetExchange.aspx"
            
#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.assetexchange_aspx @__ctrl) {
            @__ctrl.Title = "";
            #line 69 "AssetExchange.aspx"
// The master page is set while the control tree is built, before PreInit ends; the render code's
// casts to assetmaster depend on it.
this.MasterPageFile = "~/asset.master";
            
            #line default
            #line hidden
            this.InitializeCulture();
            // Two templates: assethead gets the literal style and script from
            // __BuildControlContent1, assetdetail the render delegate; each name must match a
            // ContentPlaceHolder in the master.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Literal whitespace between the content blocks, added as direct children of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Runs the base initialization first, then builds the tree and attaches the shared
            // dependency list prepared by the constructor.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetexchange_aspx.@__fileDependencies);
            // Enables request validation, so assetid, subdet and the other request values are
            // validated when their collections are first read during rendering.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return -250588263;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
