/*
 * Builds a nested ASP.NET master page that sits inside ~/main.master and offers its own
 * HeadContent and MainContent placeholders to content pages. FrameworkInitialize calls
 * __BuildControlTree, which sets the outer master file and registers two content templates under
 * the outer master's HeadContent and MainContent names. When the outer master instantiates those
 * templates, __BuildControlContent1 and __BuildControlContent2 each create a ContentPlaceHolder,
 * fill it with the content page's matching template if there is one, and attach a render delegate.
 * __RenderContent1 then writes no-cache headers, inline CSS and script tags around the head
 * placeholder. __RenderContent2 writes a permission-filtered left navigation menu, and after it a
 * content div that holds the main placeholder.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Script.Serialization;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page type for ~/Software/Software.master. HeadContent, MainContent and url are used here
    /// without being declared in this class, so by C# rules they are inherited from
    /// Software_Software.
    /// </summary>
    public class software_software_master : global::Software_Software {
        
        /// <summary>
        /// Holds the content page's HeadContent template. It is refilled from ContentTemplates each
        /// time __BuildControlHeadContent runs, and it stays null when the content page supplies
        /// nothing for that region.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Holds the content page's MainContent template, loaded the same way as the head template
        /// but by __BuildControlMainContent.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;
        
        /// <summary>
        /// Static flag shared by all instances of this type. The constructor sets it when the first
        /// instance is created, and nothing else in this class reads it.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public software_software_master() {
            // Gives the page its app-relative location.
            this.AppRelativeVirtualPath = "~/Software/Software.master";
            // Only the first construction in the AppDomain flips the flag. Later instances see
            // true and skip the assignment.
            if ((global::ASP.software_software_master.__initialized == false)) {
                global::ASP.software_software_master.__initialized = true;
            }
            // Registers the head placeholder name. Content controls on a content page must target
            // one of the names in this list.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// TemplateInstance.Single means the template is instantiated at most once, so controls
        /// declared in it can be reached directly as members.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            // A value set here before __BuildControlHeadContent runs is replaced whenever
            // ContentTemplates is non-null, because that method reloads the field from the
            // dictionary.
            set {
                this.__Template_HeadContent = value;
            }
        }

        /// <summary>
        /// Same single-instance template contract as Template_HeadContent, but for the main region.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            // As with the head template, this value is overwritten when __BuildControlMainContent
            // finds ContentTemplates non-null.
            set {
                this.__Template_MainContent = value;
            }
        }

        /// <summary>
        /// Creates the HeadContent placeholder and fills it with either the content page's template
        /// or a whitespace literal as default content. Example: a content page with no HeadContent
        /// region ends up with a placeholder that holds only the "\r\n    " literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Stores the placeholder in the inherited HeadContent member, so other code can reach
            // the same control instance.
            this.HeadContent = @__ctrl;
            // Binds the placeholder to this master as its template control, so relative paths and
            // resources inside it resolve against this master.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "HeadContent";
            // ContentTemplates is null when no content page supplied templates. In that case the
            // field keeps whatever value it already held.
            if ((this.ContentTemplates != null)) {
                // The lookup uses the mixed-case "HeadContent" key. A missing key yields null,
                // which sends control to the default-content branch below.
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            // When a template exists, it is instantiated inside the placeholder and the default
            // literal is never added.
            if ((this.__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            else {
                // Falls back to the master's own default markup through the parser interface, the
                // same way markup-declared children are added.
                System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }

        /// <summary>
        /// Called with a container control when the outer master instantiates the HeadContent
        /// template registered in __BuildControlTree. It makes the placeholder the container's only
        /// child, so __RenderContent1 can reach it as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.@__BuildControlHeadContent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The placeholder must be added before rendering, because __RenderContent1 indexes
            // Controls[0] and would fail on an empty collection.
            @__parser.AddParsedSubObject(@__ctrl1);
            // Replaces the container's normal child rendering. Without this delegate, only the
            // placeholder would be rendered, and the headers, CSS and scripts below would never be
            // written.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head region in a fixed order: response cache headers, an inline style block,
        /// five script tags, a document-ready script, and finally the content page's head controls.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            // These three settings together tell browsers and proxies not to reuse the page. They
            // are applied while rendering, so they only reach the client if headers have not been
            // flushed yet.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            // HttpResponse.Expires is measured in minutes. A value of -1 gives an expiry time that
            // has already passed.
            Response.Expires = -1;
            // #navigationLeft is fixed at 160px wide, and #contentSite has margin-left: 160px, so
            // the content starts exactly at the menu's right edge. Changing one of these widths
            // without the other makes the two areas overlap or leaves a gap.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        body {\r\n            font-family: Arial, sans-s" +
                    "erif;\r\n            font-size: 12px;\r\n            margin: 1px 0px 20px 0px;\r\n         " +
                    "   color: #333333;\r\n            min-width: 1000px;\r\n            padding: 0;\r\n        " +
                    "    margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             " +
                    "margin: 0;\r\n        }\r\n\r\n       /* MENU LEFT */\r\n        #navigationLeft {\r\n    " +
                    "        position: fixed;\r\n        \ttop:70px;\r\n            left: 0px;\r\n            wid" +
                    "th: 160px;                       /*EDITED*/\r\n\t\t\theight:100%;\r\n\t\t\tborder-right: 1" +
                    "px solid #B6B6B6;\r\n\t\t\tbackground-color: white;\r\n\t\t\tz-index: 10;\r\n        }\r\n        \r\n " +
                    "       /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n    " +
                    "        left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            ma" +
                    "rgin: 0px;\r\n                  \r\n            margin-left: 160px;\r\n            margin-bo" +
                    "ttom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n            " +
                    "             /*EDITTED*/\r\n            padding-left: 10px;\r\n            padding-bottom:" +
                    " 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n " +
                    "           color: black;          \r\n            font-size: 12px;\r\n            font-we" +
                    "ight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n         " +
                    "   text-align: left;\r\n            width: 100%;\r\n        }\r\n\r\n        /* PAGE TEST */\r\n" +
                    "        .content \r\n        {\r\n             float: left;\r\n            width: 100%;" +
                    "\r\n        }\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r" +
                    "\n\r\n        \r\n        .configcell {\r\n            background-color: white;\r\n          " +
                    " border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n            " +
                    "    width: 100%;\r\n            float: left;\r\n            padding: 0px;\r\n            ma" +
                    "rgin-top: -13px;\r\n            padding-bottom: 10px;\r\n        }\r\n\r\n        .btn img {" +
                    "\r\n            float: left;\r\n        }\r\n        .showdetails img {\r\n            float" +
                    ": left;\r\n        }\r\n        a.scannow {\r\n            width: 75px;\r\n        }\r\n     " +
                    "   #navigationLeft {\r\n            overflow-y: auto;\r\n    \r\n        }\r\n        #navigati" +
                    "onLeft a.active{ color: #FF6600;}\r\n\r\n        /* UI SPINNER TIME */\r\n        .ui-spinner" +
                    " {\r\n            display: inline-block;\r\n            overflow: hidden;\r\n            padd" +
                    "ing: 0;\r\n            position: relative;\r\n            vertical-align: middle; \r\n       " +
                    " }\r\n\r\n        .ui-spinner-input {\r\n            background: none repeat scroll 0 0 transpa" +
                    "rent;\r\n            border: medium none;\r\n            margin: 0.2em 22px 0.2em 0.4em;\r\n  " +
                    "          padding: 0;\r\n            vertical-align: middle;\r\n        }\r\n        .ui-spin" +
                    "ner-button {\r\n            cursor: default;\r\n            display: block;\r\n            fon" +
                    "t-size: 0.5em;\r\n            height: 50%;\r\n            margin: 0;\r\n            overflow:" +
                    " hidden;\r\n            padding: 0;\r\n            position: absolute;\r\n            right: 0" +
                    ";\r\n            text-align: center;\r\n            width: 16px;\r\n            z-index: 100;\r" +
                    "\n        }\r\n        .ui-spinner a.ui-spinner-button {\r\n            border-bottom: me" +
                    "dium none;\r\n            border-right: medium none;\r\n            border-top: medium non" +
                    "e;\r\n        }\r\n        .ui-spinner .ui-icon {\r\n            left: 0;\r\n            margi" +
                    "n-top: -8px;\r\n            position: absolute;\r\n            top: 50%;\r\n        }\r\n        " +
                    ".ui-spinner-up {\r\n            top: 0;\r\n        }\r\n        .ui-spinner-down {\r\n        " +
                    "    bottom: 0;\r\n        }\r\n        span.ui-spinner {\r\n            background: none rep" +
                    "eat scroll 0 0 transparent;\r\n        }\r\n        .ui-spinner .ui-icon-triangle-1-s {\r\n  " +
                    "          background-position: -65px -16px;\r\n        }    \r\n\r\n        #actworkscan h5" +
                    "\r\n        {\r\n            margin-top: 5px;    \r\n        }\r\n    </style>\r\n    <script s" +
                    "rc=\"");
            // Each script URL is built as PathPrefix() + relative path + "?" + the HTML-encoded
            // value from GetWebversion(false). The query string therefore changes whenever that
            // value changes.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/globalize.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.jeditable.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            // This script is requested from an .aspx endpoint rather than a static .js file, but
            // it is still loaded as text/javascript.
            @__w.Write("js/ConfigTable.js.aspx?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.dataTables.Tomextensions.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/JSON2.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // On document ready, the script turns off jQuery ajax caching and records the initial
            // left position of .configheader. On scroll it sets left = initial - scrollLeft; for
            // example, an initial 170 with a 30px scroll gives 140. It also floats #contentSite
            // left when its width minus 50 is less than .configtable's width; for example, 900 -
            // 50 = 850 < 1000 floats it. Math.max with one argument simply returns that width.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n   " +
                    "     $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r" +
                    "\n            var confhleft = parseInt($(\'.configheader\').css(\'left\'));\r\n\r\n           " +
                    " $(window).scroll(function () {\r\n                $(\'.configheader\').css({ \'left\': conf" +
                    "hleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#contentS" +
                    "ite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width());\r\n      " +
                    "      if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let\'s float...\r\n   " +
                    "     });\r\n      \r\n\r\n\r\n    </script>\r\n    ");
            // Controls[0] is the HeadContent placeholder added in __BuildControlContent1. It is
            // rendered after the script tags, so head content from the content page follows the
            // libraries loaded above.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }

        /// <summary>
        /// Builds the MainContent placeholder the same way as the head one. The difference is that
        /// there is no default content, so without a content page template the placeholder renders
        /// nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Stores the placeholder in the inherited MainContent member.
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            // If ContentTemplates is null, the field keeps its previous value. That value may be
            // one set through Template_MainContent.
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Called by the outer master for the MainContent template. It mirrors
        /// __BuildControlContent1, so __RenderContent2 can rely on Controls[0] being this
        /// placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.@__BuildControlMainContent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Hands all rendering of the container to __RenderContent2, which writes the menu
            // around the placeholder.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the left menu as one table inside #navigationLeft. The menu has a report-actions
        /// block on report pages, then Windows, Linux, Apple Mac, License keys, Anti-Virus,
        /// Operating systems and SQL Servers sections, then Office 365 and Exchange sections only
        /// when they have entries. The content page's main controls are written after the menu,
        /// inside #contentSite.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n      <div id=\"navigationLeft\">\r\n        <table width=\"100%\" border=\"0\" c" +
                    "ellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n                 ");
            // String.Contains is an ordinal, case-sensitive check against the whole URL, query
            // string included. For example, ".../Software/report.aspx?det=x" matches, but
            // ".../Software/Report.aspx" does not.
            if (Request.Url.ToString().Contains("report.aspx")) {
            @__w.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory\" " +
                    "style=\"border-bottom:1px solid #b6b6b6;\">\r\n                            Report options" +
                    "\r\n                        </td>\r\n                    </tr>\r\n                    <t" +
                    "r>\r\n                        <td>\r\n                            <table border=\"0\" cell" +
                    "padding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                            \r\n               " +
                    "                     ");
                // A missing det parameter becomes "" through ??, and ToLower makes the comparison
                // case-insensitive. Example: det=Changes hides the rescan row even for a user
                // holding the Rescan permission.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Rescan) && (Request["det"] ?? "").ToLower() != "changes" && (Request["det"] ?? "").ToLower() != "web50deploymentlogs") {
            // The row is written with display: none. Nothing in this class makes it visible.
            @__w.Write("\r\n                                        <tr id=\"rescanrow\" style=\"display: none" +
                    ";\">\r\n                                            <td width=\"16\" align=\"left\">\r\n     " +
                    "                                           <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("actions/fullscan.png\" width=\"16\" height=\"16\" />\r\n                                " +
                    "            </td>\r\n                                            <td class=\"stippel" +
                    "\">\r\n                                                <a class=\"clickrescan clicklink\" h" +
                    "ref=\"");
            @__w.Write(LS.General.PathPrefix());
            // The query starts with the inherited url value and then adds full=1 as an extra
            // parameter.
            @__w.Write("rescan.aspx?");
            // The value of url is written as-is, with no encoding, between "rescan.aspx?" and
            // "&amp;full=1". It therefore has to be an already-escaped query fragment, or the href
            // attribute breaks.
            @__w.Write(url);
            @__w.Write("&amp;full=1\"\r\n                                                    target=\"frmr" +
                    "escan\">Rescan Assets</a>\r\n                                            </td>\r\n      " +
                    "                                  </tr>\r\n                                    ");
                }
                // The Wake On Lan row is excluded only for web50deploymentlogs. So with
                // det=changes, a user with the Manipulate permission sees it even though the
                // rescan row is suppressed.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Manipulate) && (Request["det"] ?? "").ToLower() != "web50deploymentlogs") {
            @__w.Write("\r\n                                <tr id=\"wolrow\" style=\"display: none;\">\r\n      " +
                    "                              <td width=\"16\" align=\"left\">\r\n                         " +
                    "               <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                                " +
                    "    </td>\r\n                                    <td class=\"stippel\">\r\n              " +
                    "                          <a class=\"clickwol clicklink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("rescan.aspx?");
            // Same url fragment as the rescan link, with both full=1 and wol=1 added after it.
            @__w.Write(url);
            @__w.Write("&amp;full=1&amp;wol=1\"\r\n                                            target=\"fr" +
                    "mrescan\">Wake On Lan Assets</a>\r\n                                    </td>\r\n       " +
                    "                         </tr>\r\n                                ");
                }
            // The ping row is always emitted on report pages, regardless of permissions, but it
            // starts hidden. Its link only calls the client-side function pingassets().
            @__w.Write("\r\n                                <tr id=\"pingassetrow\" style=\"display: none;\">" +
                    "\r\n                                    <td width=\"16\" align=\"left\">\r\n               " +
                    "                         <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("actions/tester.png\" width=\"16\" height=\"16\" />\r\n                                " +
                    "    </td>\r\n                                    <td class=\"stippel\">\r\n              " +
                    "                          <a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pinga" +
                    "ssets()\">Ping Assets </a>\r\n                                    </td>\r\n              " +
                    "                  </tr>\r\n                                <tr>\r\n                       " +
                    "             <td width=\"16\" align=\"left\">\r\n                                        " +
                    "<img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The Excel, CSV and XML export rows are written for every user who reaches a report
            // page. No permission check wraps them.
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n     " +
                    "                               </td>\r\n                                    <td class=\"" +
                    "stippel\">\r\n                                        <a class=\"clicklink exportlink\" " +
                    "href=\"");
            @__w.Write(LS.General.PathPrefix());
            // Example href: PathPrefix() followed by "export.aspx?export=xls&amp;" and then url,
            // so url supplies every remaining query parameter.
            @__w.Write("export.aspx?export=xls&amp;");
            @__w.Write(url);
            @__w.Write("\" id=\"exportxls\">Export to Excel</a>\r\n                                    </td>\r\n " +
                    "                               </tr>\r\n                                <tr>\r\n      " +
                    "                              <td width=\"16\" align=\"left\">\r\n                         " +
                    "               <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n         " +
                    "                           </td>\r\n                                    <td class=\"st" +
                    "ippel\">\r\n                                        <a class=\"clicklink exportlink\" hre" +
                    "f=\"");
            @__w.Write(LS.General.PathPrefix());
            // CSV and XML exports add type=2 before url; the Excel export does not.
            @__w.Write("export.aspx?export=csv&amp;type=2&amp;");
            @__w.Write(url);
            @__w.Write("\">Export to CSV</a>\r\n                                    </td>\r\n                " +
                    "               </tr>\r\n                                <tr>\r\n                           " +
                    "         <td width=\"16\" align=\"left\">\r\n                                        <img" +
                    " src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n         " +
                    "                           </td>\r\n                                    <td class=\"st" +
                    "ippel\">\r\n                                        <a class=\"clicklink exportlink\" hre" +
                    "f=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xml&amp;type=2&amp;");
            @__w.Write(url);
            // Closes the report-actions table and writes the Deployment header and its row with
            // the deploymentMenu class, both hidden with display: none.
            @__w.Write("\">Export to XML</a>\r\n                                    </td>\r\n                " +
                    "               </tr>\r\n                            </table>\r\n                        <" +
                    "/td>\r\n                    </tr>\r\n                    <tr class=\"deploymentMenu\" s" +
                    "tyle=\"display: none\">\r\n                        <td class=\"tabheader\" style=\"border-" +
                    "top:1px solid #b6b6b6;\">\r\n                            Deployment\r\n                   " +
                    "     </td>\r\n                    </tr>\r\n                    <tr class=\"deploymentMenu" +
                    "\" style=\"display: none\">\r\n                        <td>\r\n                            <t" +
                    "able border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                " +
                    "                <tr>\r\n                                    <td width=\"16\"><img src=\"" +
                    "");
            @__w.Write(LS.General.PathPrefix());
            // The Deploy Package link points to "#", so clicking it does not navigate anywhere by
            // itself.
            @__w.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                            " +
                    "        <td class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy Packag" +
                    "e</a></td>\r\n                                </tr>\r\n                            </tab" +
                    "le>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // This begins the Windows section, which is written on every page.
            @__w.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" styl" +
                    "e=\"border-bottom:1px solid #b6b6b6; ");
            // Adds a top border to the Windows header only on report pages, where the report block
            // sits directly above it. On other pages Windows is the first row and has no line
            // above it.
            if (Request.Url.ToString().Contains("report.aspx")) {
            @__w.Write("border-top:1px solid #b6b6b6;");
            }
            @__w.Write("\">\r\n                        Windows\r\n                    </td>\r\n               " +
                    " </tr>\r\n                <tr>\r\n                    <td>\r\n                        " +
                    "<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                " +
                    "            <tr>\r\n                                <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/software.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r" +
                    "\n                                <td class=\"stippel\"><a class=\"windowsreport\" hre" +
                    "f=\"");
            @__w.Write(LS.General.PathPrefix());
            // Report links pass the report through det and a URL-escaped display title through
            // title. Here %20 stands for a space, giving "Windows Software".
            @__w.Write("Software/report.aspx?det=web50windowssoftware&title=Windows%20Software\">Windows So" +
                    "ftware</a></td>\r\n                            </tr>\r\n                            ");
            // The Possession permission adds an Edit Purchased Licenses link. The same check is
            // repeated in the OS and SQL sections with different target pages.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Possession)) {
            @__w.Write("\r\n                                <tr>\r\n                                    <td w" +
                    "idth=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n               " +
                    "                     <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/SoftwareLicenses.aspx\" class=\"licensetrackSoftware\">Edit Purcha" +
                    "sed Licenses</a></td>\r\n                                </tr>\r\n                       " +
                    "     ");
            }
            // The LicenseAccess permission adds the License Compliance link. The OS and SQL
            // sections repeat this check for their own calculators.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.LicenseAccess)) {
            @__w.Write("\r\n                                <tr>\r\n                                    <td w" +
                    "idth=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                    " +
                    "                <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/licensecalc.aspx\" id=\"licenseRegular\">License Compliance</a></" +
                    "td>\r\n                                </tr>\r\n                            \r\n         " +
                    "                   ");
            }
            // The Authorization link is shown only to the Admin role.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) {
            @__w.Write("\r\n                            <tr>\r\n                                <td width=\"1" +
                    "6\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/activexsoft.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                 " +
                    "               <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/Authorization\" id=\"author\">Authorization</a></td>\r\n                     " +
                    "       </tr>\r\n                            ");
            }
            // The Linux and Apple Mac sections that follow have no permission checks. Each one
            // writes a single report link.
            @__w.Write("\r\n                        </table>\r\n                    </td>\r\n                <" +
                    "/tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" styl" +
                    "e=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                " +
                    "        Linux\r\n                    </td>\r\n                </tr>\r\n                <" +
                    "tr>\r\n                    <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellsp" +
                    "acing=\"0\">\r\n                    <tr>\r\n                        <td width=\"16\"><img s" +
                    "rc=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/disc-blue-linux.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></" +
                    "td>\r\n                        <td class=\"stippel\"><a class=\"linuxreport\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software\">Linux Sof" +
                    "tware</a></td>\r\n                    </tr>\r\n                    </table></td>\r\n  " +
                    "              </tr>\r\n                <tr>\r\n                    <td class=\"config" +
                    "category\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n   " +
                    "                     Apple Mac\r\n                    </td>\r\n                </tr>\r\n" +
                    "                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellsp" +
                    "acing=\"0\" cellpadding=\"2\">\r\n                    <tr>\r\n                        <t" +
                    "d width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/disc-blue-mac.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td" +
                    ">\r\n                        <td class=\"stippel\"><a class=\"macreport\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software\">Macint" +
                    "osh Software</a></td>\r\n                    </tr>\r\n                    </table><" +
                    "/td>\r\n                </tr>\r\n                <tr>\r\n                    <td class" +
                    "=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;" +
                    "\">\r\n                        License keys\r\n                    </td>\r\n              " +
                    "  </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=" +
                    "\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        ");
            // Scanned license keys needs the Licenses permission. The License Key Settings row
            // below needs ProductKeysView instead, so a user may see either row, both, or neither.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Licenses)) {
            @__w.Write("\r\n                        <tr>\r\n                            <td width=\"16\"><im" +
                    "g src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                         " +
                    "   <td class=\"stippel\"><a class=\"licensereport\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50scannedlicensekeys&title=License%3a+Software+license" +
                    "key+summary\">Scanned license keys</a></td>\r\n                        </tr>\r\n        " +
                    "                ");
            }
            // If both checks fail, the License keys header is still written, but its table has no
            // rows.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ProductKeysView)) {
            @__w.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/application_key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n            " +
                    "                <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/ProductKeys\" id=\"productkeys\">License Key Settings</a></td>\r\n            " +
                    "            </tr>\r\n                        ");
            }
            // This starts the Anti-Virus section. The scanned report row is unconditional; the
            // settings row is for Admin only.
            @__w.Write("\r\n                    </table></td>\r\n                </tr>\r\n                <tr>" +
                    "\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #" +
                    "b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Anti-Virus\r\n      " +
                    "              </td>\r\n                </tr>\r\n                <tr>\r\n            " +
                    "        <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n       " +
                    "                 <tr>\r\n                            <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tick-shield.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td" +
                    ">\r\n                            <td class=\"stippel\"><a class=\"antivirusreport\" href" +
                    "=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50scannedantivirus&amp;title=Scanned Anti-virus\">Scanne" +
                    "d Anti-virus</a></td>\r\n                        </tr>\r\n                        ");
            // Anti-Virus Settings uses the same Admin check as the Authorization link.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) {
            @__w.Write("\r\n                            <tr>\r\n                                <td width=\"1" +
                    "6\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/shield.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                       " +
                    "         <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/Antivirus\" id=\"antivir\">Anti-Virus Settings</a></td>\r\n                  " +
                    "      </tr>\r\n                        ");
            }
            // The Operating systems section follows the Windows pattern: an unconditional report
            // link, then the Possession and LicenseAccess rows.
            @__w.Write("\r\n                    </table></td>\r\n                </tr>\r\n                <tr>" +
                    "\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #" +
                    "b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Operating systems\r\n" +
                    "                    </td>\r\n                </tr>\r\n                <tr>\r\n      " +
                    "              <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">" +
                    "\r\n                        <tr>\r\n                            <td width=\"16\"><img sr" +
                    "c=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/Windows16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                    "\r\n                            <td class=\"stippel\"><a class=\"osreport\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50scannedos&title=Scanned%20OS\">Scanned OS</a></td>\r\n " +
                    "                       </tr>\r\n                        ");
            // Possession check for the OS purchased-licenses page.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Possession)) {
            @__w.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                  " +
                    "          <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/WindowsLicenses.aspx\" class=\"licensetrackOS\">Edit Purchased Lice" +
                    "nses</a></td>\r\n                        </tr>\r\n                        ");
            }
            // LicenseAccess check for the OS compliance page.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.LicenseAccess)) {
            @__w.Write("\r\n                        <tr>\r\n                            <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                    " +
                    "        <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/licensecalcOS.aspx\" id=\"licenseOS\">License Compliance</a></td>\r" +
                    "\n                        </tr>\r\n                        ");
            }
            // The SQL Servers section repeats the same three-row pattern.
            @__w.Write("\r\n                    </table></td>\r\n                </tr>\r\n                <tr>" +
                    "\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #" +
                    "b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        SQL Servers\r\n         " +
                    "           </td>\r\n                </tr>\r\n                <tr>\r\n                  " +
                    "  <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n           " +
                    "             <tr>\r\n                            <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sqlserver16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td" +
                    ">\r\n                            <td class=\"stippel\"><a class=\"sqlreport\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers\">Scan" +
                    "ned SQL Servers</a></td>\r\n                        </tr>\r\n                        " +
                    "");
            // Possession check for the SQL purchased-licenses page.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Possession)) {
            @__w.Write("\r\n                            <tr>\r\n                                <td><img src" +
                    "=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/editlicense.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n               " +
                    "                 <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/SQLLicenses.aspx\" class=\"licensetrackSQL\">Edit Purchased Licens" +
                    "es</a></td>\r\n                            </tr>\r\n                        ");
            }
            // LicenseAccess check for the SQL compliance page.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.LicenseAccess)) {
            @__w.Write("\r\n                            <tr>\r\n                                <td><img src" +
                    "=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/license.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                    " +
                    "            <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/licenses/licensecalcSQL.aspx\" id=\"licenseSQL\">License Compliance</a></td" +
                    ">\r\n                            </tr>\r\n                        ");
            }
            @__w.Write("\r\n                    </table></td>\r\n                </tr>\r\n                ");
            // Master is cast to main. If the outer master is not of that type, the cast throws
            // InvalidCastException, and a null Office365Organizations collection would throw at
            // .Count. With zero organizations, the whole section, header included, is left out.
            if (((main)Master).Office365Organizations.Count > 0) {
            @__w.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory" +
                    "\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n           " +
                    "                 Office 365 Organizations\r\n                        </td>\r\n         " +
                    "           </tr>\r\n                    <tr>\r\n                        <td>\r\n       " +
                    "                     <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpaddi" +
                    "ng=\"2\">\r\n                                ");
                // Writes one menu row for each organization, in the order the collection
                // enumerates them.
                foreach (LS.Models.Office365.Office365Organization om365Org in ((main)Master).Office365Organizations) {
            @__w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/office365_16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td" +
                    ">\r\n                                        <td class=\"stippel\">\r\n                 " +
                    "                           <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Software/OrganizationOffice365.aspx?tenantid=");
            // The tenant id is URL-encoded inside the href query. The HtmlEncode on the next lines
            // protects the id attribute and the visible link text.
            @__w.Write(System.Web.HttpUtility.UrlEncode(om365Org.TenantId.ToString()));
            @__w.Write("\" id=\"office365organization");
            // The element id is "office365organization" followed by the tenant id. Two
            // organizations with the same tenant id would therefore produce duplicate element ids.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(om365Org.TenantId));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(om365Org.Displayname));
            @__w.Write("</a>\r\n                                        </td>\r\n                          " +
                    "          </tr>\r\n                                ");
                }
            @__w.Write("\r\n                            </table>\r\n                        </td>\r\n           " +
                    "         </tr>\r\n                ");
            }
            // Same rule as the Office 365 section: the Exchange Servers header appears only when
            // at least one server is listed.
            if (((main)Master).ExchangeServers.Count > 0) {
            @__w.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory" +
                    "\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n           " +
                    "                 Exchange Servers\r\n                        </td>\r\n                " +
                    "    </tr>\r\n                    <tr>\r\n                        <td>\r\n                " +
                    "            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n  " +
                    "                              ");
                // Writes one row per Exchange server. Each link carries the server's asset id
                // together with fixed maindet and subdet values.
                foreach (LS.Models.Exchange.ExchangeServer exchangeServer in ((main)Master).ExchangeServers) {
            @__w.Write("\r\n                                    <tr>\r\n                                     " +
                    "   <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/exchange16.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                    "\r\n                                        <td class=\"stippel\">\r\n                     " +
                    "                       <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetExchange.aspx?assetid=");
            // The asset id is HTML-encoded, not URL-encoded, even though it is a query value. The
            // literal "&" separators that follow are not written as &amp;.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(exchangeServer.AssetId));
            @__w.Write("&maindet=exchange&subdet=server\">");
            // The server name is HTML-encoded before being written as link text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(exchangeServer.Name));
            @__w.Write("</a>\r\n                                        </td>\r\n                          " +
                    "          </tr>\r\n                                ");
                }
            @__w.Write("\r\n                            </table>\r\n                        </td>\r\n           " +
                    "         </tr>\r\n                ");
            }
            // #navigationLeft is fixed at top: 70px with height: 100%, so its lowest 70px extend
            // past the window's bottom edge. This empty 62px row pads the end of the scrollable
            // menu.
            @__w.Write("\r\n                <tr style=\"height: 62px;\">\r\n                    <td></td>   \r\n  " +
                    "              </tr>\r\n            </table>\r\n        </div>\r\n\r\n        <div id=\"co" +
                    "ntentSite\">\r\n            ");
            // Controls[0] is the MainContent placeholder from __BuildControlContent2. It renders
            // inside #contentSite, which the CSS shifts right past the fixed menu.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n\r\n");
        }

        /// <summary>
        /// Wires this master into the outer master. The two build methods are only wrapped in
        /// template builders here; they run later, when the outer master instantiates its
        /// placeholders with the matching names.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.software_software_master @__ctrl) {
            // The outer master is set during framework initialization, before the master chain is
            // applied.
            @__ctrl.MasterPageFile = "~/main.master";
            // "HeadContent" must match a placeholder ID in ~/main.master for
            // __BuildControlContent1 to be invoked.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            // The same matching rule applies to "MainContent" and __BuildControlContent2.
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master's own control tree gets only a newline literal. All visible markup comes
            // through the two content templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
