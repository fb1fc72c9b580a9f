/*
 * Builds a nested master page for the report screens. It declares MasterPageFile so it sits inside
 * main.master, and it fills that outer master's HeadContent and MainContent regions with its own
 * markup, while offering placeholders of the same names to child pages. FrameworkInitialize calls
 * BuildControlTree, which registers two template builders. When the outer master instantiates
 * them, BuildHeadContent and BuildMainContent each create a placeholder, fill it from the child
 * page's content template, add it as the container's first child and install a render delegate. At
 * render time RenderHeadContent and RenderMainContent write fixed markup around that first child.
 * The main side picks menus and links from the "det" request value and the current user's
 * permissions.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Reports_Reports : System.Web.UI.MasterPage
{
}

namespace ASP
{
    /// <summary>
    /// Typed master page class that wires the Reports.master markup into the control tree and
    /// renders it through the delegates set in its build methods.
    /// </summary>
    public class report_reports_master : global::Reports_Reports
    {
        /// <summary>
        /// Holds the child page's template for the HeadContent region. BuildHeadContent refreshes
        /// it from ContentTemplates each time that region is built, and it stays null when no child
        /// page supplies content.
        /// </summary>
        private ITemplate headContentTemplate;
        /// <summary>
        /// Holds the child page's template for the MainContent region. BuildMainContent fills it
        /// the same way.
        /// </summary>
        private ITemplate mainContentTemplate;

        /// <summary>
        /// Records the virtual path this class answers to and the two placeholder names that child
        /// pages can target with their Content controls.
        /// </summary>
        public report_reports_master()
        {
            AppRelativeVirtualPath = "~/Report/Reports.master";
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// TemplateContainer names MasterPage as the naming and binding container.
        /// TemplateInstance.Single tells ASP.NET that the template is instantiated only once per
        /// page.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_HeadContent
        {
            get { return headContentTemplate; }
            set { headContentTemplate = value; }
        }

        /// <summary>
        /// Same attributes and storage pattern as Template_HeadContent, but backed by
        /// mainContentTemplate.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_MainContent
        {
            get { return mainContentTemplate; }
            set { mainContentTemplate = value; }
        }

        /// <summary>
        /// The control tree is built during framework initialization, after the base class has set
        /// itself up, so the content templates are registered before the outer master looks for
        /// them.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Setting MasterPageFile here makes this page a child of main.master. The two
        /// AddContentTemplate calls then supply content for that outer master's HeadContent and
        /// MainContent placeholders. Each builder delays its Build method until the outer master
        /// instantiates the region.
        /// </summary>
        private void BuildControlTree()
        {
            MasterPageFile = "~/main.master";
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            // The literal controls hold the whitespace that lies outside the Content regions in
            // the markup.
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n"));
        }

        /// <summary>
        /// Creates a placeholder with the given ID and looks up a matching template in
        /// ContentTemplates. Through the ref parameter it writes that template back into the
        /// caller's variable, and it instantiates the template when one is present. If
        /// ContentTemplates is null, the caller's existing template is used unchanged.
        /// </summary>
        private ContentPlaceHolder CreatePlaceHolder(string id, ref ITemplate template)
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            placeHolder.TemplateControl = this;
            placeHolder.ID = id;
            if (ContentTemplates != null)
            {
                template = (ITemplate)ContentTemplates[id];
            }
            if (template != null)
            {
                InstantiateInContentPlaceHolder(placeHolder, template);
            }
            return placeHolder;
        }

        /// <summary>
        /// Runs when the outer master instantiates its HeadContent region into container. The new
        /// placeholder is stored in HeadContent and given the ID "HeadContent", so a child page's
        /// Content control with that ID lands in it. When the child page supplies nothing, the
        /// placeholder stays empty. The placeholder is the first control parsed into the container,
        /// which is what RenderHeadContent relies on when it renders Controls[0].
        /// SetRenderMethodDelegate then replaces the container's normal child rendering with
        /// RenderHeadContent.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            HeadContent = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "HeadContent";
            // ContentTemplates is only filled when a child page supplies Content controls, so the
            // lookup is skipped when it is null.
            if (ContentTemplates != null)
            {
                headContentTemplate = (ITemplate)ContentTemplates["HeadContent"];
            }
            if (headContentTemplate != null)
            {
                InstantiateInContentPlaceHolder(placeHolder, headContentTemplate);
            }
            IParserAccessor parser = container;
            parser.AddParsedSubObject(placeHolder);
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        /// <summary>
        /// Mirrors BuildHeadContent for the main region. It stores the placeholder in MainContent,
        /// fills it from the child's "MainContent" template and makes RenderMainContent the
        /// container's renderer. The placeholder again ends up as Controls[0] of the container.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            ContentPlaceHolder placeHolder = new ContentPlaceHolder();
            MainContent = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "MainContent";
            if (ContentTemplates != null)
            {
                mainContentTemplate = (ITemplate)ContentTemplates["MainContent"];
            }
            if (mainContentTemplate != null)
            {
                InstantiateInContentPlaceHolder(placeHolder, mainContentTemplate);
            }
            IParserAccessor parser = container;
            parser.AddParsedSubObject(placeHolder);
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Writes an inline style block and a ready handler, then the child page's head content, so
        /// child styles come after these rules in the document. Each relative image URL in the CSS
        /// is preceded by the value PathPrefix returns. The script acts only when
        /// #reportOptionsExtraItems exists, which RenderChangesList emits. It resets the scroll of
        /// the changes list. If an entry is marked active, it waits 100 ms and then scrolls so that
        /// entry comes into view, subtracting one of two fixed offsets chosen from jQuery's browser
        /// flags.
        /// </summary>
        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    <style type=\"text/css\">\r\n        #prevp, #nextp\r\n        {\r\n            margin-top: 1px;\r\n        }\r\n        .menuleft\r\n        {\r\n            width: 170px;\r\n            position: fixed;\r\n            height: 100%;\r\n            border-right: 1px solid #B6B6B6;\r\n            background-color: white;\r\n        }\r\n        a.active {\r\n             color: #FF6600;\r\n        }\r\n        #reptitle\r\n        {\r\n            width: 100%;\r\n            position: fixed;\r\n            background-image: url(\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/topbar.png\");\r\n            background-repeat: repeat-x;\r\n            border-bottom: 1px solid #B6B6B6;\r\n            border-left: 1px solid #B6B6B6;\r\n            border-right: 1px solid #B6B6B6;\r\n            color: #333333;\r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            height: 16px;\r\n            padding: 6px 5px;\r\n            text-align: left;\r\n            margin: 0px;\r\n            margin-left: 170px;\r\n            float: left;\r\n        }\r\n        #reptablewrapper\r\n        {\r\n            float: left;\r\n            margin-top: 28px;\r\n            width: 100%;\r\n        }\r\n        #reptablefixedhead th\r\n        {\r\n            text-align: left;\r\n            white-space: nowrap;\r\n        }\r\n        #reptablefixedhead th:first-letter\r\n        {\r\n            text-transform: uppercase;\r\n        }\r\n        #reptable th:first-letter\r\n        {\r\n            text-transform: uppercase;\r\n        }\r\n        \r\n        \r\n        #reptable th, #reptablefixedhead th\r\n        {\r\n            color: #000000;\r\n            font-size: 11px;\r\n            padding-right: 2px;\r\n            text-align: left;\r\n            cursor: pointer;\r\n            height: 18px;\r\n            padding-right: 3px;\r\n            padding-left: 3px;\r\n            padding-top: 2px;\r\n            padding-bottom: 2px;\r\n        }\r\n        #reptable\r\n        {\r\n            white-space: nowrap;\r\n        }\r\n        #reptable td\r\n        {\r\n            padding-right: 5px;\r\n            padding-left: 5px;\r\n            padding-top: 2px;\r\n            padding-bottom: 2px;\r\n        }\r\n        #reptable\r\n        {\r\n            empty-cells: show;\r\n            float: left;\r\n            margin-left: 170px;\r\n            border-left: 1px solid #B6B6B6;\r\n        }\r\n        #reptable td\r\n        {\r\n            border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        #reptable tr:nth-child(odd)\r\n        {\r\n            background-color: #F6F6F6;\r\n        }\r\n        .filtercol\r\n        {\r\n            width: 100%;\r\n            font-size: 10px;\r\n            border: #CCC solid 1px;\r\n            background: #FFF url(\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/search.png\") no-repeat right;\r\n        }\r\n        a.disabled\r\n        {\r\n            color: grey;\r\n        }\r\n        a.disabled:hover\r\n        {\r\n            text-decoration: none;\r\n        }\r\n        .sorting_asc\r\n        {\r\n            background: url(\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n        }\r\n        .sorting_desc\r\n        {\r\n            background: url(\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n        }\r\n        \r\n        tr.lgr a\r\n        {\r\n            color: #5E5E5E;\r\n        }\r\n        tr.lgr\r\n        {\r\n            color: #5E5E5E;\r\n        }\r\n        tr.rred a\r\n        {\r\n            color: #FF0000;\r\n        }\r\n        #titletext\r\n        {\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n        }\r\n        .uneven\r\n        {\r\n            background-color: #f6f6f6;\r\n        }\r\n\r\n        .ui-spinner {\r\n            display: inline-block;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: relative;\r\n            vertical-align: middle;\r\n        }\r\n        .ui-spinner-input {\r\n            background: none repeat scroll 0 0 transparent;\r\n            border: medium none;\r\n            margin: 0.2em 22px 0.2em 0.4em;\r\n            padding: 0;\r\n            vertical-align: middle;\r\n        }\r\n        .ui-spinner-button {\r\n            cursor: default;\r\n            display: block;\r\n            font-size: 0.5em;\r\n            height: 50%;\r\n            margin: 0;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: absolute;\r\n            right: 0;\r\n            text-align: center;\r\n            width: 16px;\r\n            z-index: 100;\r\n        }\r\n        .ui-spinner a.ui-spinner-button {\r\n            border-bottom: medium none;\r\n            border-right: medium none;\r\n            border-top: medium none;\r\n        }\r\n        .ui-spinner .ui-icon {\r\n            left: 0;\r\n            margin-top: -8px;\r\n            position: absolute;\r\n            top: 50%;\r\n        }\r\n        .ui-spinner-up {\r\n            top: 0;\r\n        }\r\n        .ui-spinner-down {\r\n            bottom: 0;\r\n        }\r\n        span.ui-spinner {\r\n            background: none repeat scroll 0 0 transparent;\r\n            background: white;   \r\n        }\r\n        .ui-spinner .ui-icon-triangle-1-s {\r\n            background-position: -65px -16px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            if ($('#reportOptionsExtraItems').html() != undefined) {\r\n                $('#reportOptionsExtraItemsContent').scrollTop(0);\r\n                if ($('#reportOptionsExtraItemsContent .active').html() != undefined) {\r\n                    setTimeout(function () {\r\n                        $('#reportOptionsExtraItemsContent').scrollTop(parseInt($('#reportOptionsExtraItemsContent .active').parent().parent().offset().top) - ($.browser.chrome || $.browser.msie || $.browser.version === 'X' ? 408 : 316));\r\n                    }, 100);\r\n                }\r\n            }\r\n        });\r\n    </script>\r\n    ");
            // Controls[0] is the placeholder added by BuildHeadContent. Rendering it here places
            // the child page's head markup after the inline style and script.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n");
        }

        /// <summary>
        /// Produces the left-hand menu and then the child page's main content. The value of det
        /// decides which menus and links appear. It is read through the Request indexer, so it may
        /// come from the query string, the form or cookies, and it is null when absent.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            string det = Request["det"];

            writer.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            if ('");
            // HtmlTextWriter writes a bool as "True" or "False", and the script compares that text
            // with "True". For det equal to "changes" it emits 'True' == "True" and shows the
            // changes list. For any other value, including null, it emits 'False' and the list
            // stays hidden.
            writer.Write(det == "changes");
            writer.Write("' == \"True\") {\r\n                $(\"#reportOptionsExtraItems\").show();\r\n            }\r\n        })\r\n        \r\n    </script>\r\n    <div id='loadingDialog' class='ui-widget-overlay' style='position: fixed; text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>\r\n    <div id='loadingDialog2' style='padding: 5px; border: 1px solid black; background-color: white; color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 1009; display: none;'>\r\n        <img style='float: left; margin-right: 5px;' src='../images/loading.gif' /><div style='float: left;'>\r\n            Processing ...</div>\r\n    </div>\r\n    <div class=\"menuleft\" id=\"menuleft\">\r\n        <table id=\"menuTable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n            \r\n            ");

            // These checks compare det case-sensitively and also require a permission, so at most
            // one of the two menus is written. A det of "dynamicGroup" without the AssetGroups
            // role gets neither.
            if (det == "web50deploymentLogs" && LS.User.Current().IsInRole(LS.Enums.Permission.Deployment))
            {
                RenderDeploymentMenu(writer);
            }
            else if (det == "dynamicGroup" && LS.User.Current().IsInRole(LS.Enums.Permission.AssetGroups))
            {
                RenderDynamicGroupMenu(writer);
            }

            // The deploymentMenu rows are written on every request but carry an inline
            // display:none, and no code here removes it.
            writer.Write("  \r\n            <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                <td class=\"tabheader\" style=\"border-top:1px solid #b6b6b6;\">\r\n                    Deployment\r\n                </td>\r\n            </tr>\r\n            <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                <td>\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy Package</a></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"tabheader\" >\r\n                    Report options\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                        ");

            // RenderReportOptions writes rows into the inner table opened just above. That table
            // is closed right after the call, so it must write only table rows.
            RenderReportOptions(writer, det);

            writer.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        ");

            // dschanges decides whether the changes list is emitted at all. Even when emitted, the
            // list starts hidden and is revealed only by the script written near the top when det
            // is "changes".
            if (dschanges != null)
            {
                RenderChangesList(writer);
            }

            writer.Write("\r\n    </div>\r\n\r\n    ");
            // Controls[0] is the placeholder added by BuildMainContent, so the child page's main
            // content renders after the closing tag of the menu div.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n");
        }

        private void RenderDeploymentMenu(HtmlTextWriter writer)
        {
            writer.Write("\r\n                    <script type=\"text/javascript\">\r\n                        $(document).ready(function () {\r\n                            $('#");
            writer.Write(HttpUtility.HtmlEncode(Request["@ServerName"].Replace(' ', '_')));
            writer.Write("logs').addClass(\"active\");\r\n                        });                        \r\n                    </script>\r\n                    <tr>\r\n                        <td class=\"tabheader\">\r\n                            Deployment\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("deployment\" id=\"installLink\">Installer Packages</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/clock_yellow.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("deployment/deploymentSchedules.aspx\" id=\"schedulesLink\">Scheduled Deployments</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                   <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/lock.png\" width=\"16\" height=\"16\"/></td>\r\n                                   <td class=\"stippel\"><a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("deployment/packageShares.aspx\" id=\"sharesLink\">Security Options</a></td>\r\n                                </tr>\r\n                                ");

            // When ScanServers has any count other than one, each row becomes a link labelled with
            // its server name. With zero rows the loop writes nothing. With exactly one row a
            // single link labelled "Installer Logs" is written instead. For example, three servers
            // give three named links, and one server gives one generic link.
            if (ScanServers.Rows.Count != 1)
            {
                foreach (DataRow server in ScanServers.Rows)
                {
                    writer.Write("\r\n                                    <tr>\r\n                                        <td width=\"16\" style=\"vertical-align: top;\"><img src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/serverlog.png\" width=\"16\" height=\"16\"/></td>\r\n                                        <td class=\"stippel\" style=\"max-width: 120px;overflow: hidden;text-overflow: ellipsis\"><a href=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("Report/report.aspx?det=web50deploymentLogs&title=");
                    // The title and server name are URL-encoded because they go into a query
                    // string; the ID below only swaps spaces for underscores. "ServerName" and
                    // "Servername" both index the row; DataRow lookups by column name fall back to
                    // a case-insensitive match, so both resolve to the same column.
                    writer.Write(HttpUtility.UrlEncode("Installer Logs: " + server["ServerName"]));
                    writer.Write("&@Servername=");
                    writer.Write(HttpUtility.UrlEncode(server["ServerName"].ToString()));
                    writer.Write("\" id=\"");
                    writer.Write(server["Servername"].ToString().Replace(' ', '_'));
                    writer.Write("logs\">");
                    writer.Write(server["ServerName"]);
                    writer.Write("</a></td>\r\n                                    </tr>\r\n                                ");
                }
            }
            else
            {
                // Only reached when exactly one row exists, so Rows[0] is that row.
                DataRow server = ScanServers.Rows[0];
                writer.Write("\r\n                                    <tr>\r\n                                        <td width=\"16\" style=\"vertical-align: top;\"><img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/serverlog.png\" width=\"16\" height=\"16\"/></td>\r\n                                        <td class=\"stippel\"><a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/report.aspx?det=web50deploymentLogs&title=");
                writer.Write(HttpUtility.UrlEncode("Installer Logs: " + server["ServerName"]));
                writer.Write("&@Servername=");
                writer.Write(HttpUtility.UrlEncode(server["ServerName"].ToString()));
                writer.Write("\" id=\"");
                writer.Write(server["Servername"].ToString().Replace(' ', '_'));
                writer.Write("logs\">Installer Logs</a></td>\r\n                                    </tr>\r\n                                ");
            }

            writer.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n              ");
        }

        private void RenderDynamicGroupMenu(HtmlTextWriter writer)
        {
            writer.Write("\r\n                    <tr>\r\n                        <td class=\"tabheader\">\r\n                            Dynamic Assetgroups\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/edit.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("configuration/AssetGroups/Default.aspx?dynGroupID=");
            writer.Write(HttpUtility.HtmlEncode(Request["@assetgroupid"]));
            writer.Write("\">Edit Dynamic Group</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n            ");
        }

        /// <summary>
        /// Writes the "Report options" rows in a fixed order. Each row is gated by a permission of
        /// the current user, by det, or by the requested path. The rescan, wake-on-LAN and export
        /// links append the url member as their query string. Rows written with display:none start
        /// hidden.
        /// </summary>
        private void RenderReportOptions(HtmlTextWriter writer, string det)
        {
            // det is checked for null before ToLower, so a request without det skips this row
            // instead of calling ToLower on null. The row is left out for the changes and
            // deployment-log views, compared case-insensitively. An empty det still passes,
            // because it is not null and matches neither name.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Rescan) && det != null && det.ToLower() != "changes" && det.ToLower() != "web50deploymentlogs")
            {
                writer.Write("\r\n                            <tr id=\"rescanrow\" style=\"display: none;\">\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("actions/fullscan.png\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a class=\"clickrescan clicklink\" href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("rescan.aspx?");
                writer.Write(url);
                writer.Write("&amp;full=1\"\r\n                                        target=\"frmrescan\">Rescan Assets</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            // Unlike the rescan row, this one still appears for det "changes"; only the
            // deployment-log view and a missing det exclude it. Its link adds wol=1 to the same
            // rescan query.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.WakeOnLan) && det != null && det.ToLower() != "web50deploymentlogs")
            {
                writer.Write("\r\n                            <tr id=\"wolrow\" style=\"display: none;\">\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a class=\"clickwol clicklink\" href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("rescan.aspx?");
                writer.Write(url);
                writer.Write("&amp;full=1&amp;wol=1\"\r\n                                        target=\"frmrescan\">Wake On Lan Assets</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            // The ping row is written for every request with no permission check, hidden by its
            // inline style.
            writer.Write("\r\n                        <tr id=\"pingassetrow\" style=\"display: none;\">\r\n                            <td width=\"16\" align=\"left\">\r\n                                <img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("actions/tester.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td class=\"stippel\">\r\n                                <a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pingassets()\">Ping Assets </a>\r\n                            </td>\r\n                        </tr>\r\n                        ");

            // The export links need a non-empty det, so both null and "" leave out all three. With
            // det "" the rescan row above can still appear while the exports do not. The CSV and
            // XML links add type=2, and the Excel link does not.
            if (!string.IsNullOrEmpty(det))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a class=\"clicklink exportlink\" href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("export.aspx?export=xls&amp;");
                writer.Write(url);
                writer.Write("\"id=\"exportxls\">Export to Excel</a>\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a class=\"clicklink exportlink\" href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("export.aspx?export=csv&amp;type=2&amp;");
                writer.Write(url);
                writer.Write("\">Export to CSV</a>\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a class=\"clicklink exportlink\" href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("export.aspx?export=xml&amp;type=2&amp;");
                writer.Write(url);
                writer.Write("\">Export to XML</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/report.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                            <td align=\"left\" class=\"stippel\"><a class=\"clicklink");
            // Marks the "View All Reports" link active only when det is exactly "all".
            if (det == "all")
            {
                writer.Write(" active");
            }
            writer.Write("\" href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Report/report.aspx?det=all\">View All Reports</a></td>\r\n                        </tr>\r\n                        ");

            if (LS.User.Current().IsInRole(LS.Enums.Permission.Reports))
            {
                writer.Write(" \r\n                            <tr>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/report_add.png\" />\r\n                                </td>\r\n                                <td align=\"left\" class=\"stippel\">\r\n                                    <a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/editreport.aspx\" class=\"clicklink\">Create New Report</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            // Editing and deleting need both the Reports role and a false isreadonly. Creating a
            // report above needs only the role.
            if (!isreadonly && LS.User.Current().IsInRole(LS.Enums.Permission.Reports))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/report_edit.png\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/editreport.aspx?");
                // url is HTML-encoded here because it is placed inside an attribute, turning each
                // & into &amp;.
                writer.Write(HttpUtility.HtmlEncode(url));
                writer.Write("\" id=\"editreportlink\" class=\"clicklink\">Edit Report</a>\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/report_delete.png\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a id=\"");
                // The delete anchor carries the report name as its ID, URL-encoded and then
                // HTML-encoded. A det of "my report" becomes the id "my+report". The anchor's href
                // is "#".
                writer.Write(HttpUtility.HtmlEncode(Server.UrlEncode(det)));
                writer.Write("\" class=\"delreport clicklink\" title=\"delete report\" href=\"#\">Delete Report</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            writer.Write("\r\n                        <tr>\r\n                            <td align=\"center\">\r\n                                <img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/Download-icon.png\" width=\"16\" height=\"16\" alt=\"\"/>\r\n                            </td>\r\n                            <td align=\"left\" class=\"stippel\" style=\"width: 100%;\">\r\n                                <a href=\"http://www.inventory-vendor.example/forum/yaf_topics27.aspx\" target=\"_blank\" class=\"clicklink\">Download More Reports</a>\r\n                            </td>\r\n                        </tr>\r\n                        ");

            if (LS.User.Current().IsInRole(LS.Enums.Permission.Reports))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/database-info.png\" width=\"16\" height=\"16\" alt=\"\"/>\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/DatabaseDocumentation.aspx\" class=\"clicklink");
                // The active class is chosen by a case-insensitive substring test on the request
                // path, so it applies on any path ending in report/databasedocumentation.aspx,
                // whatever its prefix.
                if (Request.Url.AbsolutePath.ToLower().Contains("report/databasedocumentation.aspx"))
                {
                    writer.Write(" active");
                }
                writer.Write("\">Database Documentation</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }

            writer.Write("\r\n                        <tr>\r\n                            <td align=\"left\">\r\n                                <img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/history.png\" width=\"16\" height=\"16\" alt=\"\"/>\r\n                            </td>\r\n                            <td class=\"stippel\">\r\n                                <a class=\"clicklink");
            // Same path test as above, for the configuration history page.
            if (Request.Url.AbsolutePath.ToLower().Contains("report/history.aspx"))
            {
                writer.Write(" active");
            }
            writer.Write("\" href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Report/history.aspx\">Configuration History</a>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"left\">\r\n                                <img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/clock.png\" width=\"16\" height=\"16\" alt=\"\"/>\r\n                            </td>\r\n                            <td class=\"stippel\" >\r\n                                <a class=\"clicklink");
            // Marks the "Changes By Type" link active only when det is exactly "changes".
            if (det == "changes")
            {
                writer.Write(" active");
            }
            writer.Write("\" href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Report/report.aspx?det=changes&amp;page=");
            // Keeps the current page when already on the changes view, and otherwise defaults to
            // "software". det "changes" with page "hardware" links back to page=hardware. det
            // "all", or det "changes" with no page, links to page=software.
            writer.Write(HttpUtility.HtmlEncode(det == "changes" && !string.IsNullOrEmpty(Request["page"]) ? Request["page"] : "software"));
            writer.Write("\" >Changes By Type</a>\r\n                            </td>\r\n                        </tr>\r\n                        ");

            // Same case-sensitive det test and Deployment permission as the menu choice in
            // RenderMainContent, so the clear link appears only alongside the deployment menu.
            if (det == "web50deploymentLogs" && LS.User.Current().IsInRole(LS.Enums.Permission.Deployment))
            {
                writer.Write("\r\n                            <tr>\r\n                                <td width=\"16\" align=\"left\">\r\n                                    <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/sweep.png\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"stippel\">\r\n                                    <a id=\"clearDeploymentLogs\" class=\"clicklink\" title=\"Clear Installer Logs\" href=\"#\">Clear Installer Logs</a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }
        }

        /// <summary>
        /// Writes the hidden "Changes By Type" list as a 500-pixel scrolling div. This is the
        /// element that the head script scrolls and that the main script reveals. Each row of
        /// dschanges gives one link whose page parameter and text both come from its "display"
        /// column, HTML-encoded. A trailing row of non-breaking spaces closes the table.
        /// </summary>
        private void RenderChangesList(HtmlTextWriter writer)
        {
            writer.Write("\r\n            <div id=\"reportOptionsExtraItems\" style=\"display: none;\">\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"width: 100%;border-top: solid 1px #ccc;\">\r\n                    <tr>\r\n                        <td class=\"tabheader\">\r\n                            Changes By Type\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <div id=\"reportOptionsExtraItemsContent\" style=\"height: 500px; overflow-x: hidden; overflow-y: scroll;\">\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                        ");

            foreach (DataRow change in dschanges.Rows)
            {
                string display = change["display"].ToString();
                writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\">\r\n                                <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/report.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n                            <td class=\"stippel\">\r\n                                <a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("Report/report.aspx?det=changes&page=");
                writer.Write(HttpUtility.HtmlEncode(display));
                writer.Write("\" class=\"clicklink");
                // A link is marked active when the request's page equals its display value
                // exactly, case included. The empty check means an empty display value is never
                // marked, even when page is empty too.
                if (!string.IsNullOrEmpty(Request["page"]) && Request["page"] == display)
                {
                    writer.Write(" active");
                }
                writer.Write("\">\r\n                                    ");
                writer.Write(HttpUtility.HtmlEncode(display));
                writer.Write("</a>\r\n                            </td>\r\n                        </tr>\r\n                        ");
            }

            writer.Write("\r\n                        <tr>\r\n                            <td width=\"16\">&nbsp;</td>\r\n                            <td class=\"stippel\">&nbsp;</td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </div>\r\n        ");
        }
    }
}
