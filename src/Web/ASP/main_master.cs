/*
 * Builds the shared page shell: a head holding two meta tags, a placeholder that writes every
 * stylesheet and script link, and a content placeholder for each page's own head markup, followed
 * by a server form that wraps the main content placeholder. Each builder method creates one
 * control, stores it in its field and attaches its children with AddParsedSubObject in a fixed
 * order. Render delegates then write literal markup around those children, which they reach by
 * index. The head delegate also writes inline script that copies session, application, license and
 * current-user values into window globals, and for agents it adds notification rows, tab counts
 * and keyboard shortcuts. The order of AddParsedSubObject calls must match the Controls indexes
 * the delegates use.
 */
using System;
using System.Data;
using Newtonsoft.Json;
using LS;
using System.Collections.Generic;
using System.Web.Configuration;
using System.Configuration;
using System.Web.Profile;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq;
using LS.Enums;
using LS.WS;

namespace ASP
{
    public partial class main_master : global::main
    {
        /// <summary>
        /// Backing field for Template_HeadContent. __BuildControlHeadContent fills it from the
        /// "HeadContent" entry of ContentTemplates. It stays null when no content region is
        /// supplied for that placeholder.
        /// </summary>
        private global::System.Web.UI.ITemplate @__Template_HeadContent;

        private global::System.Web.UI.ITemplate @__Template_MainContent;

        /// <summary>
        /// Shared by every instance of this class. The constructor sets it the first time any
        /// instance is built, and it stays true afterwards.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public main_master()
        {
            // App-relative path of the master file. Relative URLs in the master's markup resolve
            // against it.
            this.AppRelativeVirtualPath = "~/main.master";
            if ((global::ASP.main_master.@__initialized == false))
            {
                global::ASP.main_master.@__initialized = true;
            }
            // These names are registered in lower case, while the placeholders built below use the
            // mixed-case IDs "HeadContent" and "MainContent". Any new placeholder needs an entry
            // in this list as well as a builder.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// With TemplateInstance.Single the template is instantiated once, so the controls inside
        /// it can be reached as single instances rather than once per repeat.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_HeadContent
        {
            get { return this.__Template_HeadContent; }
            set { this.__Template_HeadContent = value; }
        }
        
        /// <summary>
        /// Same arrangement as Template_HeadContent, but for the MainContent placeholder inside the
        /// server form.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_MainContent
        {
            get { return this.__Template_MainContent; }
            set { this.__Template_MainContent = value; }
        }
        

        /// <summary>
        /// Builds the first child of the head, which becomes index 0 in __Rendermaster_Head. The
        /// control is kept in master_xuaCompatibleMeta so other code can change or hide it at
        /// runtime.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControlmaster_xuaCompatibleMeta()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this.master_xuaCompatibleMeta = @__ctrl;
            @__ctrl.ID = "master_xuaCompatibleMeta";
            // Name is given the same value as ID, so the rendered meta carries both attributes
            // with identical text.
            @__ctrl.Name = "master_xuaCompatibleMeta";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // The content value is written verbatim after the http-equiv attribute set above.
            @__ctrl.Content = "IE=edge,chrome=1";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the charset meta, which becomes index 1 in the head. No field holds it, so it can
        /// be reached only through the head's Controls collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a placeholder with no child controls. All of its output comes from
        /// __Render__control3, so the asset links are computed at render time instead of being
        /// parsed as markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControl__control3()
        {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control3));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the favicon, stylesheet and script tags in order. Every URL begins with
        /// PathPrefix(), so the links resolve the same from pages at any folder depth. Most URLs
        /// end with the value of GetWebversion(false) as their query string, so a change in that
        /// value gives the browser a new URL to fetch instead of a cached copy.
        /// </summary>
        private void __Render__control3(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("css/style.aspx?");
            // The version text is HTML-encoded because it is written inside a double-quoted href
            // attribute.
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("css/ralvorix/jquery-ui-1.10.1.custom.css?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" />\r\n    <link href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n    <link href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("css/bootstrap-select.css?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" rel=\"stylesheet\" type=\"text/css\"/> \r\n    <link href=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery-1.9.1.min.js?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.browser.min.js?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.MultiFile.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n    \r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            // This script URL also carries the current user's language as its integer enum value
            // and the user's date format. Both are HTML-encoded for the attribute.
            __w.Write("js/ralvorix.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("&lang=");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().Lang));
            __w.Write("&dateformat=");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery-ui-1.10.1.custom.min.js?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.dataTables.js?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.validate_1-11-1.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            // window.dateFormat is assigned here, before the timepicker, date-format and
            // datepicker scripts that follow, so it is already set when those later scripts run.
            __w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"");
            // JavaScriptStringEncode is used here rather than HtmlEncode because the value goes
            // inside a double-quoted JavaScript string literal, not an HTML attribute.
            __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(LS.User.Current().DateFormat));
            __w.Write("\";\r\n    </script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery-ui-timepicker-addon.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/bootstrap-select.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n    <script src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/Validate-additional-methods-v6.js?");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(global::LS.General.PathPrefix());
            // This stylesheet is the last asset written, so its rules follow all earlier sheets in
            // the cascade and win ties of equal specificity. Its version uses a named webversion
            // parameter, unlike the bare query strings above.
            __w.Write("css/main.master.css.aspx?webversion=");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"/>\r\n    ");
        }

        /// <summary>
        /// Builds the page-specific head region, which becomes index 3 in the head. When
        /// ContentTemplates has a "HeadContent" entry, that template is instantiated into the
        /// placeholder. When it is absent or ContentTemplates is null, the placeholder stays empty
        /// and renders nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.HeadContent = @__ctrl;
            @__ctrl.ID = "HeadContent";
            if ((this.ContentTemplates != null))
            {
                this.__Template_HeadContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head and adds four children in a fixed order: 0 is the compatibility meta, 1
        /// the charset meta, 2 the asset placeholder and 3 the HeadContent placeholder.
        /// __Rendermaster_Head renders them by these indexes, so adding or reordering a child here
        /// means changing that method too.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlmaster_Head()
        {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.master_Head = @__ctrl;
            @__ctrl.ID = "master_Head";
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl1 = this.__BuildControlmaster_xuaCompatibleMeta();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor __parser0 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser0.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.WebControls.PlaceHolder __ctrl3 = this.__BuildControl__control3();
            global::System.Web.UI.IParserAccessor __parser1 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser1.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl4 = this.__BuildControlHeadContent();
            global::System.Web.UI.IParserAccessor __parser2 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser2.AddParsedSubObject(__ctrl4);
            // With a render delegate set, the head's children are written only where the delegate
            // calls RenderControl. Any child the delegate does not render by index produces no
            // output.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Rendermaster_Head));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the four head children, then one inline script of window globals. It follows
        /// with a script tag for main.master.js.aspx, and a second script that defines
        /// notificationsInit, the optional shortcut handlers and the browser-version flags.
        /// </summary>
        private void __Rendermaster_Head(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n            //path prefix set globally for use through entire website\r\n            window.pathPrefix = \'");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("\';\r\n\r\n            window.bannershown = \'");
            // A C# bool is written as "True" or "False", and the browser compares that text with
            // 'True' to get a real boolean. The result is true only when the session has no
            // "bannershown" entry and the application "banner" value is not the empty string. For
            // example, banner "" gives 'False'.
            __w.Write(this.Session["bannershown"] == null && ((string)this.Application["banner"]) != "");
            __w.Write("\' === \'True\';\r\n            window.banner = \'");
            // The banner text is JavaScript-string-encoded and then HTML-encoded before it goes
            // into the single-quoted literal.
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.JavaScriptStringEncode(this.Application["banner"].ToString())));
            __w.Write("\';\r\n            window.updatecheck = \'");
            // Updatecheck, sendData, browsercheck and showrolechanges use the same 'True'
            // comparison as bannershown to turn into booleans in the browser.
            __w.Write(Updatecheck);
            __w.Write("\' === \'True\';\r\n            window.sendData = \'");
            __w.Write(sendData);
            __w.Write("\' === \'True\';\r\n            window.browsercheck = \'");
            __w.Write(browsercheck);
            __w.Write("\' === \'True\';\r\n            window.showrolechanges = \'");
            __w.Write(showrolechanges);
            __w.Write("\' === \'True\';\r\n            window.checkorder = \'");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(license.UpdateCheckOrderReference));
            __w.Write("\';\r\n            window.assetstate = \'");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.User.Current().AssetState));
            __w.Write("\';\r\n            window.maxFileSize = \'");
            // maxFileSize gets the httpRuntime maxRequestLength setting, which ASP.NET measures in
            // kilobytes. If reading the section throws, including when the cast yields null,
            // nothing is written and the script receives an empty string.
            try
			{
				__w.Write((ConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection).MaxRequestLength);
			}
			catch {}
            __w.Write("\';\r\n            ");
            // window.serviceversions is written only for users holding Maintenance_UpdateCheck, so
            // for everyone else it stays undefined. The serialized JSON is placed inside a
            // single-quoted literal for JSON.parse, and the browser uses '' instead whenever
            // window.updatecheck is false.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Maintenance_UpdateCheck))
            {
                __w.Write("\r\n            window.serviceversions = !window.updatecheck ? \'\' : JSON.parse(\'");
                __w.Write(JsonConvert.SerializeObject(this.serviceversions));
                __w.Write("\');\r\n            ");
            }
            __w.Write("\r\n            window.sqlv = \'");
            // The mapping is reversed: a true SQLServer writes '0' and false writes '1'. IISServer
            // is written to wserver the same way.
            __w.Write(SQLServer ? "0" : "1");
            __w.Write("\';\r\n            window.wserver = \'");
            __w.Write(IISServer ? "0" : "1");
            __w.Write("\';\r\n            window.OS = \'");
            __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(OS));
            __w.Write("\';\r\n            window.DotNetVersion = \'");
            __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(DotNetVersion));
            __w.Write("\';\r\n            \r\n        </script>\r\n        \r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(global::LS.General.PathPrefix());
            __w.Write("js/main.master.js.aspx?canconfigure=");
            // The query string passes the user's state as flags and numbers. For example, an agent
            // holding the update-check permission gets canconfigure=1&agent=1, followed by the
            // user id, the language enum as an integer, the URL-encoded date format, the row count
            // of ScanServers and the application's LanguageUpdate value.
            __w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.Maintenance_UpdateCheck)? "1" : "0");
            __w.Write("&agent=");
            __w.Write(LS.User.Current().IsAgent()? "1" : "0");
            __w.Write("&uid=");
            __w.Write(LS.User.Current().UserId);
            __w.Write("&lang=");
            __w.Write((int) LS.User.Current().Lang );
            __w.Write("&dt=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(LS.User.Current().DateFormat));
            __w.Write("&servers=");
            __w.Write(ScanServers.Rows.Count);
            __w.Write("&langupdate=");
            __w.Write(this.Application["LanguageUpdate"].ToString());
            __w.Write("&webversion=");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(webversion));
            // The body of notificationsInit is built on the server, one block of statements per
            // notification row. The browser runs none of it until the function is called.
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\">\r\n\r\n            function notificationsInit() {\r\n                ");
            // Rows are emitted only for agents, and only when the cache holds at least one
            // notification. Otherwise the notification part of the body is empty.
            if (LS.User.Current().IsAgent() && hdcache.Notifications.Count > 0)
            {
                __w.Write("\r\n                var text;\r\n                ");
                // addedNotis records ticket ids that are already handled, so each ticket produces
                // at most one row. bellI counts emitted rows, starting at 1.
                List<int> addedNotis = new List<int>();
                int bellI = 1;
                // Sorting newest first means the first notification seen for a ticket is its
                // latest one. For example, ticket 17 with notifications at 10:00 and 09:00 yields
                // only the 10:00 row.
                var hdNotis = hdcache.Notifications.Values.ToList().OrderByDescending(x => x.Date).ToList();
                foreach (LS.Models.Helpdesk.Notification noti in hdNotis)
                {
                    // Because bellI starts at 1 and grows only after an emitted row, at most 200
                    // rows are written. The loop still visits the remaining notifications but
                    // writes nothing for them.
                    if (bellI <= 200 && !addedNotis.Contains(noti.TicketID))
                    {
                        // A notification caused by the current user marks its ticket as handled
                        // without writing a row or advancing bellI. As a result, older
                        // notifications on that same ticket are suppressed too.
                        if (noti.UserID == LS.User.Current().UserId)
                        {
                            addedNotis.Add(noti.TicketID);
                            continue;
                        }
                        // The whole notification is serialized, string-encoded and parsed again in
                        // the browser as noti. makeTicketHistoryItem reads its fields from that
                        // object.
                        __w.Write("\r\n                var noti = JSON.parse(\"");
                        __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(noti)));
                        __w.Write("\");\r\n                var tr = $(\'<tr class=\"popup\" rel=\"hdi||");
                        __w.Write(noti.TicketID);
                        __w.Write("\" data-tid=\"");
                        __w.Write(noti.TicketID);
                        __w.Write("\"><td valign=\"top\"><img alt=\"\" src=\"");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write("images/bell\' + (\'");
                        // The browser compares the text of IsNew with '1'. Only that value selects
                        // bell.png, and anything else selects bell_grey.png.
                        __w.Write(noti.IsNew);
                        __w.Write("\' == \'1\' ? \'\' : \'_grey\') + \'.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>\');\r\n                text = \'<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                        __w.Write(global::LS.General.PathPrefix());
                        __w.Write("helpdesk/Ticket.aspx?tid=");
                        __w.Write(noti.TicketID);
                        __w.Write("\"><div><b class=\"notificationtitle\" style=\"margin-bottom: 4px;\">#");
                        __w.Write(noti.TicketID);
                        __w.Write(": ");
                        // Subject and Name come from free text, so they are HTML-encoded and then
                        // JavaScript-string-encoded before going inside single-quoted script
                        // literals.
                        __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(global::System.Web.HttpUtility.HtmlEncode(noti.Subject)));
                        __w.Write("<\\/b><\\/div><div>\';\r\n                text += makeTicketHistoryItem(noti.TypeID, noti.Action, noti.ActionName, noti.Type, noti.IconColor, \'\', \'\', noti.RuleName);\r\n                text += \'<\\/div><div class=\"notificationhistoryid\">");
                        __w.Write(noti.HistoryID);
                        __w.Write("<\\/div>\';         \r\n                tr.append(text + \'<div>\' + ((");
                        __w.Write(noti.TypeID);
                        // The browser compares TypeID with historyType.DispatcherRuleApplied, and
                        // for that type the "by <name>" suffix is left out of the row.
                        __w.Write(" == historyType.DispatcherRuleApplied ? \'\' : \' \' + htmlEncode(\'");
                        __w.Write(LS.Tr.Do("by"));
                        __w.Write("\') + \' <b>");
                        __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(global::System.Web.HttpUtility.HtmlEncode(noti.Name)));
                        __w.Write("<\\/b>\') + \'<\\/div><div style=\"font-size: 11px;\">@");
                        // The date uses the user's DateTimeFormat pattern with the invariant
                        // culture, so the server's culture never changes the month or day names.
                        __w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(noti.Date.ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture)));
                        __w.Write("<\\/div><\\/a><\\/td>\') + \'<\\/div>\');\r\n                $(\'#notificationsdiv table tbody\').append(tr);\r\n                ");
                        // Marking the ticket and advancing bellI happen only after a row is
                        // written, which keeps the deduplication and the 200-row cap in step.
                        addedNotis.Add(noti.TicketID);
                        bellI++;
                    }
                }
            }
            // For every TabTicketCount entry, the script updates the tab #filtertab plus its key,
            // but only when that tab exists and is not the selected one. The first call appends
            // "(n)". Later calls leave that number as it is and show the difference from it. For
            // example, after (5), a count of 7 shows " +2", and a later count of 4 shows "-1".
            if (LS.User.Current().IsAgent())
            {
                foreach (var filtertab in hdcache.TabTicketCount)
                {
                    __w.Write("\r\n                if($(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write("\').length > 0) if(!$(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write("\').parent().hasClass(\'selectedtab\')) {\r\n                    if ($(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write(" .otherfilteramount\').length === 0) {\r\n                        $(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write("\').append(\'<span class=\"otherfilteramount\"> (");
                    __w.Write(filtertab.Value);
                    __w.Write(")</span>\');\r\n                    }\r\n                    else {\r\n                        var total = parseInt($(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write(" .otherfilteramount\').html().replace(\'(\', \'\').replace(\')\', \'\'));\r\n                        $(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write(" .otherfilteramountchange\').remove();\r\n                        var addage = parseInt(\'");
                    __w.Write(filtertab.Value);
                    __w.Write("\') - total;\r\n                        if (addage != 0) $(\'#filtertab");
                    __w.Write(filtertab.Key);
                    __w.Write("\').append(\'<span class=\"otherfilteramountchange\"> \' + (addage > 0 ? \'+\' : \'\') + addage + \'</span>\');\r\n                    }\r\n                }\r\n                ");
                }
            }
            __w.Write("\r\n            }\r\n\r\n            ");
            // Shortcut handlers are written only when the "shortcuts" column of the first
            // hdSettings row is true. Agents additionally need the same column true in their
            // session "agentconfig" table, while non-agents need only the global setting.
            // bool.Parse accepts only True or False text.
            if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString()))
            {
                if (!LS.User.Current().IsAgent() || (LS.User.Current().IsAgent() && bool.Parse(((DataTable)this.Session["agentconfig"]).Rows[0]["shortcuts"].ToString()))) {
                    // A key event with a modifier key set, or a modifier key code itself, sets
                    // shorcutignore. Shortcuts then fire only when no input, textarea or select
                    // has focus, no select dropdown is open and no #DialogLoader dialog is
                    // present.
                    __w.Write("\r\n            $(document).on(\'keydown\', \'body\', function(e) {\r\n                if (e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n            });\r\n            $(document).on(\'keyup\', \'body\', function(e) {\r\n                if(e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n                if(!$(\"input,textarea,select\").is(\":focus\") && $(\'.bootstrap-select.open\').length == 0 && $(\'#DialogLoader\').length == 0 && !shorcutignore) {\r\n                    ");
                    // Each configured shortcut becomes one if-block that compares e.which with its
                    // Code. The action inside the block depends on ShortcutID.
                    foreach (var h in hdshortcuts.Values) {
                        __w.Write("\r\n                    if (e.which == \'");
                        __w.Write(global::System.Web.HttpUtility.HtmlEncode(h.Code));
                        __w.Write("\') {\r\n                        ");
                        // IDs 1 to 11 each emit one action. Any other ID, and cases 3 and 4 when
                        // their permission or setting checks fail, leave the if-block empty, so
                        // that key does nothing.
                        switch (h.ShortcutID) {
                            case 1:
                                __w.Write("window.location = \'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("Default.aspx\';");
                                break;
                            case 2:
                                __w.Write("window.location = \'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("helpdesk/Tickets.aspx?fid=");
                                // The tickets shortcut opens the first entry returned by
                                // GetPrevTabs as the fid parameter.
                                __w.Write(LS.WS.HelpdeskActions2.GetPrevTabs()[0]);
                                __w.Write("\';");
                                break;
                            case 3:
                                if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(Permission.Helpdesk_CalendarOpen)) {
                                    __w.Write("\r\n                        window.location = \'");
                                    __w.Write(global::LS.General.PathPrefix());
                                    __w.Write("Calendar/Default.aspx\';\r\n                        ");
                                }
                                break;
                            case 4:
                                // The knowledge-base shortcut needs kbenabled. It also needs
                                // either kbagentonly to be false or the current user to be an
                                // agent.
                                if (bool.Parse(hdSettings.Rows[0]["kbenabled"].ToString())) {
                                    if (!bool.Parse(hdSettings.Rows[0]["kbagentonly"].ToString()) || LS.User.Current().IsAgent()) {
                                        __w.Write("\r\n                        window.location = \'");
                                        __w.Write(global::LS.General.PathPrefix());
                                        __w.Write("Knowledgebase/Default.aspx\';\r\n                        ");
                                    }
                                }
                                break;
                            case 5:
                                __w.Write("window.location = \'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("helpdesk/NewTicket.aspx?tid=");
                                // The new-ticket id is read from the user's session objects at
                                // render time and unboxed as an int.
                                __w.Write((int)LS.User.Current().SessionObjects["newticket"]);
                                __w.Write("\';");
                                break;
                            case 6:
                                __w.Write("StandardDialog(\'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("GlobalActions.aspx?action=shortcutinfo\', \'");
                                __w.Write(LS.Tr.Do("Helpdesk shortcuts info"));
                                __w.Write("\');");
                                break;
                            case 7:
                                // Holders of Helpdesk_Tabs have each tab wrapped in a parent
                                // element, so the previous tab is found through parent().prev().
                                // Other users step to the sibling directly. In both cases
                                // navigation happens only if a non-selected tab exists on that
                                // side.
                                if (LS.User.Current().IsInRole(Permission.Helpdesk_Tabs)){
                                    __w.Write("if($(\'.selectedtab\').parent().prev().find(\'.notselectedtab\').length > 0) { window.location = $(\'.selectedtab\').parent().prev().find(\'a:first-child\').attr(\'href\'); } "); }
                                else {
                                    __w.Write("if($(\'.selectedtab\').prev().hasClass(\'notselectedtab\')) { window.location = $(\'.selectedtab\').prev().find(\'a:first-child\').attr(\'href\'); } "); }
                                break;
                            case 8:
                                // This mirrors case 7, looking at the next tab instead of the
                                // previous one.
                                if (LS.User.Current().IsInRole(Permission.Helpdesk_Tabs)){
                                    __w.Write("if($(\'.selectedtab\').parent().next().find(\'.notselectedtab\').length > 0) { window.location = $(\'.selectedtab\').parent().next().find(\'a:first-child\').attr(\'href\'); } ");  }
                                else {
                                    __w.Write("if($(\'.selectedtab\').next().hasClass(\'notselectedtab\')) { window.location = $(\'.selectedtab\').next().find(\'a:first-child\').attr(\'href\'); } ");}
                                break;
                            case 9:
                                // These shortcuts click an element by id. On pages without that
                                // element the jQuery selection is empty and nothing happens.
                                __w.Write("$(\'#closeticket2\').trigger(\'click\');");
                                break;
                            case 10:
                                __w.Write("$(\'#editticketdetails\').trigger(\'click\');");
                                break;
                            case 11:
                                // The dialog callback parses the reply as JSON. When Error is
                                // false, Emsg holds the ticket id to open. Otherwise Emsg is shown
                                // in red in the dialog's button pane, appended to an existing
                                // .verror block or inside a new one, and the callback returns
                                // false.
                                __w.Write("\r\n                        StandardDialog(\'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
                                __w.Write(LS.Tr.Do("Go to ticket nr"));
                                __w.Write("\', function (data) {\r\n                            var dat = JSON.parse(data);\r\n                            if (!dat.Error) {\r\n                                window.location = \'");
                                __w.Write(global::LS.General.PathPrefix());
                                __w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg;\r\n                            }  \r\n                            else {\r\n                                $(\'.verror\').html(\'\');\r\n                                if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n                                else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">\' + dat.Emsg + \'</span><br></div>\');\r\n                                return false;\r\n                            }\r\n                        });\r\n                        ");
                                break;
                        }
                        __w.Write("\r\n                    }\r\n                    ");
                    }
                    // shorcutignore is cleared one second after every keyup, so a modifier key
                    // blocks shortcuts only for about that long.
                    __w.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore = false; }, 1000);\r\n            });\r\n            ");
                }
            }
            // GetIEVersion reads the number after "MSIE " up to the next dot, returns 11 for a
            // Trident/7 agent and 0 otherwise. For example, "MSIE 9.0" gives 9, which shows the
            // warning for versions 9 and 10 only.
            __w.Write("\r\n\r\n            function GetIEVersion() {\r\n                var sAgent = window.navigator.userAgent;\r\n                var Idx = sAgent.indexOf(\"MSIE\");\r\n \r\n                // If IE, return version number.\r\n                if (Idx > 0)\r\n                    return parseInt(sAgent.substring(Idx+ 5, sAgent.indexOf(\".\", Idx)));\r\n \r\n                // If IE 11 then look for Updated user agent string.\r\n                else if (!!navigator.userAgent.match(/Trident\\/7\\./))\r\n                    return 11;\r\n \r\n                else\r\n                    return 0; //It is not IE\r\n            }\r\n\r\n            window.ShowDeprecatedBrowerWarning = GetIEVersion() > 8 && GetIEVersion() < 11 && ");
            // The negated session flag is serialized to the JavaScript literal true or false, so
            // the warning appears only while browserdeprecationshown is false.
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(!(bool)this.Session["browserdeprecationshown"])));
            // The error flag is set only when GetIEVersion returns exactly 8, and it does not
            // depend on the session flag.
            __w.Write(";\r\n            window.ShowDeprecatedBrowserError = GetIEVersion() === 8;\r\n        </script>\r\n    ");
        }
        
        /// <summary>
        /// Works like __BuildControlHeadContent, using the "MainContent" template. The placeholder
        /// becomes the form's only child, at index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent()
        {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null))
            {
                this.__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server form with autocomplete off and the MainContent placeholder as child 0.
        /// __Renderserverform renders that child by this index.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlserverform()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.serverform = @__ctrl;
            @__ctrl.ID = "serverform";
            @__ctrl.Name = "serverform";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = this.__BuildControlMainContent();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderserverform));
            return @__ctrl;
        }
        
        private void __Renderserverform(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    ");
            // The CSRF markup is written first inside the form, so it is part of every post made
            // by this form.
            __w.Write(global::LS.General.GetCsrfHtml());
            __w.Write("\r\n    ");
            // The license warning and notification pages run through Server.Execute before the
            // main content is rendered, each only when its flag is set.
            if (ShowLicenseWarning) {
                // The feature parameter carries LicenseIssue.ExplainState as its integer value.
                Server.Execute(global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LicenseIssue.ExplainState);
            }
            if (HasNotifications) {
                Server.Execute(global::LS.General.PathPrefix() + "Notification.aspx");
            }
            __w.Write("\r\n    <div id=\"Maincontent\">\r\n        ");
            // Index 0 is the MainContent placeholder added in __BuildControlserverform, wrapped
            // here in the Maincontent div.
            parameterContainer.Controls[0].RenderControl(__w);
            // The load container and its arrow and ac divs are written after the main content on
            // every page that uses this master.
            __w.Write("\r\n    </div>\r\n      <div id=\"load\">\r\n    <div id=\"arrow\"></div>\r\n    <div id=\"ac\"></div>\r\n  </div>\r\n");
        }
    }
}
