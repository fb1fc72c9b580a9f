/*
 * Renders a paged table of scan servers and marks the one named as the cloud sync server. The
 * constructor registers the page's markup and code-behind paths as file dependencies once per
 * type. FrameworkInitialize then hands all output to __Render__control1. That method writes a
 * jQuery block that enables, dims or hides the paging controls from Page, Top, Amount and the
 * current ScanServers list, then writes one table row per server. Sync interval, batch and queue
 * figures come from CloudConfig and fill only the sync server's row. When CloudConfig is null
 * nothing is written.
 */
using LS.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Utility;

namespace ASP
{
    /// <summary>
    /// Reads CloudConfig, ScanServers, Page, Top, Amount, ServerErrors, MinVersion and DbDateTime,
    /// none of which it declares, through its base class, and serves requests through IHttpHandler.
    /// </summary>
    public class configuration_itassetdataplatform_scanservers_aspx : global::configuration_ITAssetDataPlatform_Scanservers, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static, so it is shared by every instance; once the first constructor has built the
        /// dependency list, later constructions skip that block.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object built from both paths; FrameworkInitialize attaches
        /// this same object to every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_itassetdataplatform_scanservers_aspx()
        {
            string[] dependencies;
            // Set on every instance rather than only the first, because each page object needs its
            // own virtual path.
            this.AppRelativeVirtualPath = "~/configuration/ITAssetDataPlatform/Scanservers.aspx";
            if ((global::ASP.configuration_itassetdataplatform_scanservers_aspx.@__initialized == false))
            {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/ITAssetDataPlatform/Scanservers.aspx";
                dependencies[1] = "~/configuration/ITAssetDataPlatform/Scanservers.aspx.cs";
                // Wraps the markup and code-behind paths so that a change to either file
                // invalidates the compiled page.
                global::ASP.configuration_itassetdataplatform_scanservers_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_itassetdataplatform_scanservers_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_itassetdataplatform_scanservers_aspx __ctrl)
        {
            // Culture is initialised before the render delegate is set, so numbers written later
            // are formatted under the page's culture.
            this.InitializeCulture();
            // No child controls are added; all output comes from this delegate, so rendering the
            // page means running __Render__control1 against the writer.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes inline script and the table straight to the writer, mixing literal markup with
        /// computed values; every dynamic value placed in table cells or attributes goes through
        /// HtmlEncode.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            
                    // Everything below depends on CloudConfig, including the per-row sync
                    // comparison, so a null config yields an empty render.
                    if(CloudConfig != null)
                    {
                
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #tblscanservers tbody tr:nth-child(2n) {\r\n" +
                    "            background: #f0f0f0 none repeat scroll 0 0;\r\n        }\r\n    </style>\r\n" +
                    "\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n" +
                    "            ");
            
                // Page is zero-based: on page 0 the previous button is dimmed and disabled, and on
                // any later page it is enabled.
                if (Page > 0)
                {
                
            __w.Write("\r\n                $(\'.prevtargetpage\').removeClass(\'lowopacity\').removeAttr(\'disabled" +
                    "\');\r\n            ");
            
                }
                else
                {
                
            __w.Write("\r\n                $(\'.prevtargetpage\').addClass(\'lowopacity\').attr(\'disabled\', \'disabled" +
                    "\');\r\n            ");
            
                }
                
            __w.Write("\r\n\r\n            $(\'.scanserversshown\').html(\'");
            
                // The counter shows a one-based range. For Page 2, Top 20, 7 servers in this batch
                // and Amount 47 it writes "41 - 47 of 47 shown".
                __w.Write(Page * Top + 1);
            
            __w.Write(" - ");
            
                __w.Write(Page * Top + ScanServers.Count);
            
            __w.Write(" of ");
            
                __w.Write(Amount);
            
            __w.Write(" shown\');\r\n\r\n            ");
            
                // Next stays enabled only while rows remain beyond this page; with the numbers
                // above, 47 > 47 is false, so it is disabled.
                if (Amount > Page * Top + ScanServers.Count)
                {
                
            __w.Write("\r\n                $(\'.nexttargettpage\').removeClass(\'lowopacity\').removeAttr(\'disabled" +
                    "\');\r\n            ");
            
                }
                else
                {
                
            __w.Write("\r\n                $(\'.nexttargettpage\').addClass(\'lowopacity\').attr(\'disabled\', \'disable" +
                    "d\');\r\n            ");
            
                }
                // If everything fits on one page (Amount at most Top), the counter's parent and
                // the element after it are hidden. Otherwise they are shown and notshown is
                // removed from both paging buttons. With Top 20, an Amount of 20 hides them and 21
                // shows them.
                if (Amount < Top + 1)
                {
                
            __w.Write("\r\n                $(\'.scanserversshown\').parent().hide();\r\n                $(\'.sca" +
                    "nserversshown\').parent().next().hide();\r\n            ");
            
                }
                else
                {
                
            __w.Write("\r\n                $(\'.scanserversshown\').parent().show();\r\n                $(\'.sca" +
                    "nserversshown\').parent().next().show();\r\n                $(\'.prevtargetpage\').remo" +
                    "veClass(\'notshown\');\r\n                $(\'.nexttargettpage\').removeClass(\'notshown\')" +
                    ";\r\n            ");
            
                }
                
            __w.Write(@"
        });
    </script>

    <table class=""configtable"" id=""tblscanservers"">
        <thead>
            <tr>
                <th></th>
                <th>Scanserver</th>
                <th>Status</th>
                <th>Current version</th>
                <th>Minimum version&nbsp;<img class=""infoImageBalloon"" style=""cursor: help;"" src=""");

                // Each header image URL is PathPrefix() followed by a path under images/.
                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is the minimum Ralvorix version a server sho" +
                        "uld be on to successfully sync to the ");

                // The platform name is HTML-encoded because it lands inside the rel attribute that
                // carries the tooltip text.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(". Older versions are not supported.\" width=\"14\" height=\"14\" align=\"absbottom" +
                        "\"></th>\r\n                <th>Interval&nbsp;<img class=\"infoImageBalloon\" style=\"cu" +
                        "rsor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is how often your sync server will check for d" +
                        "ata to send to the ");

                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(".\" width=\"14\" height=\"14\" align=\"absbottom\"></th>\r\n                <th>Batch" +
                        " size&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is the number of database records your sync ser" +
                        "ver will send to the ");

                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(" in a single batch. Your sync server sends batches until everything\'s been synced" +
                        ".\" width=\"14\" height=\"14\" align=\"absbottom\"></th>\r\n                <th>Last ba" +
                        "tch&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is the number of database records your sync ser" +
                        "ver sent to the ");

                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(" during the last sync batch. Your sync server sends batches until everything\'s b" +
                        "een synced.\" width=\"14\" height=\"14\" align=\"absbottom\"></th>\r\n                <t" +
                        "h>Queue size&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is the number of database records currently que" +
                        "ued for sending to the ");

                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(". Your sync server sends queued records in batches until everything\'s been synced" +
                        ".\" width=\"14\" height=\"14\" align=\"absbottom\"></th>\r\n                <th>Queue " +
                        "estimate&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/unknown16.png\" rel=\"1This is the minimum amount of time it will take to " +
                        "send queued database records to the ");

                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));

                __w.Write(". This is an estimate based on the number of queued records, your sync interval " +
                        "and your batch size setting.\" width=\"14\" height=\"14\" align=\"absbottom\"></th>" +
                        "\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
                
                            bool isSyncServer;
                            bool isOk;
                            // Rows follow the order of ScanServers, and the counter above treats
                            // its Count as the number of rows on this page.
                            foreach (ScanServer scanServer in ScanServers)
                            {
                                // Both names are lowered with ToLowerInvariant, so a sync server
                                // name that differs only in case still matches.
                                isSyncServer = CloudConfig.ScanningServerName.ToLowerInvariant(
                                    ) == scanServer.ServerName.ToLowerInvariant();
                                var checkServerError = ServerErrors.FirstOrDefault(
                                    x => x.Servername.ToLowerInvariant() == scanServer.ServerName.ToLowerInvariant());
                                // A server counts as OK when its last poll is less than 90 seconds
                                // before DbDateTime, or after it. Polled 60 s earlier gives -60 s,
                                // above -90 s, so ok.png is shown; polled 120 s earlier gives -120
                                // s, so nok.png is shown; exactly 90 s earlier is not OK.
                                isOk = scanServer.ServiceLastPolled - DbDateTime > new TimeSpan(0, 0, -90);
                
                __w.Write("\r\n                <tr>\r\n                    <td><img alt=\"\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/server");

                // The sync server gets server_sync.png; every other server gets server.png.
                __w.Write(System.Web.HttpUtility.HtmlEncode(isSyncServer ? "_sync" : ""));

                __w.Write(".png\" width=\"16\" height=\"16\"/></td>\r\n                    <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));

                __w.Write("</td>\r\n                    <td><center><img alt=\"\" src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/");

                __w.Write(System.Web.HttpUtility.HtmlEncode(isOk ? "" : "n"));

                __w.Write("ok.png\" width=\"10\" height=\"10\"/></center></td>\r\n                    <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(scanServer.Version));

                __w.Write("</td>\r\n                    <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(MinVersion));

                __w.Write("</td>\r\n                    ");

                                    // Only the sync server's row carries sync settings, and both
                                    // branches must emit exactly five cells to match the headers
                                    // from Interval to Queue estimate.
                                    if(isSyncServer)
                                    {
                                        
                
                __w.Write("\r\n                        <td>");

                // A null interval or batch renders as an empty cell; an interval of 30 shows as
                // "30s", while the batch size has no unit.
                __w.Write(System.Web.HttpUtility.HtmlEncode(CloudConfig.JournalSyncInterval.HasValue ? CloudConfig.JournalSyncInterval.Value.ToString() + "s" : ""));

                __w.Write("</td>\r\n                        <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(CloudConfig.JournalSyncBatch.HasValue ? CloudConfig.JournalSyncBatch.Value.ToString() : ""));

                __w.Write("</td>\r\n                        <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(CloudConfig.NumberOfLastSyncedRecords));

                __w.Write("</td>\r\n                        <td>");

                __w.Write(System.Web.HttpUtility.HtmlEncode(CloudConfig.NumberOfRecordsInQueue));

                __w.Write("</td>\r\n                        <td>");

                // The queue estimate cell takes the string from ConvertSecondsToDHM and encodes it
                // like the other cells.
                __w.Write(System.Web.HttpUtility.HtmlEncode(ConvertSecondsToDHM()));

                __w.Write("</td>\r\n                    ");

                                    }
                                    else
                                    {
                                        
                
                // Five blank cells keep rows for other servers aligned with the five sync columns.
                __w.Write("\r\n                        <td>&nbsp;</td>\r\n                        <td>&nbsp;</td>" +
                        "\r\n                        <td>&nbsp;</td>\r\n                        <td>&nbsp;</td>" +
                        "\r\n                        <td>&nbsp;</td>\r\n                    ");

                                    }
                                    
                
                __w.Write("\r\n                </tr>\r\n            ");

                            }
                            
                
                // Closes the table opened before the loop; it is written only inside the
                // CloudConfig check, so markup stays balanced.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

                    }
                    
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // Order matters: base setup runs first, then the render delegate is attached, then the
            // shared dependencies are added. ValidateInput turns on request validation, so form,
            // query string and cookie values are checked when they are read.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_itassetdataplatform_scanservers_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed number, so every instance reports the same type hash.
            return 1235320391;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Hands the request to the base page pipeline, which runs FrameworkInitialize and
            // later the render delegate.
            base.ProcessRequest(context);
        }
    }
}
