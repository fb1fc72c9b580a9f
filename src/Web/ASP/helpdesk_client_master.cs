/*
 * Renders the shared page frame for the help desk client screens: the document head with its style
 * and script includes, a configurable top bar, a server form that hosts the content page, and the
 * agent pop-up panels. FrameworkInitialize calls __BuildControlTree, which builds a fixed control
 * tree (head, body, form and two content placeholders). Each container then gets a render delegate
 * that writes its markup and picks its own children by index. At render time the delegates read
 * the current user, Session and Application entries, and the inherited hdheader, hdSettings,
 * hdcache, hdshortcuts, user and hdlogo members, which must be populated by then.
 */
namespace ASP {
	using System;
	using System.Collections.Generic;
	using System.Linq;

    /// <summary>
    /// Master page class built on helpdesk_Client. Members such as hdheader, hdcache, HeadContent,
    /// Head1, serverform and Body1 are used here without being declared, so they come from that
    /// base type. The constructor registers the placeholder names, and FrameworkInitialize
    /// assembles the controls that the render delegates below rely on.
    /// </summary>
    public class helpdesk_client_master : global::helpdesk_Client {
        
        #line hidden
        /// <summary>
        /// Template a content page supplies for the "HeadContent" placeholder.
        /// __BuildControlHeadContent fills it from ContentTemplates. It stays null when no content
        /// is supplied, and the head placeholder then renders nothing.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        #line hidden
        /// <summary>
        /// Template for the "MainContent" placeholder, filled by __BuildControlMainContent in the
        /// same way. When it is null the form renders only its own fixed markup around an empty
        /// placeholder.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;
        
        #line hidden
        /// <summary>
        /// Static flag shared by every instance in the application domain. The constructor sets it
        /// on the first construction and never clears it.
        /// </summary>
        private static bool __initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_client_master() {
            // Application-relative path of the master file this class renders. The framework uses
            // it to resolve relative paths for this control.
            this.AppRelativeVirtualPath = "~/helpdesk/Client.master";
            // The guard runs only for the first instance created in the application domain. Its
            // block does nothing beyond setting the flag, so later constructions skip straight to
            // registering the placeholders.
            if ((ASP.helpdesk_client_master.__initialized == false)) {
                ASP.helpdesk_client_master.__initialized = true;
            }
            // Registers the placeholder names that content pages may target, in lower case. Both
            // registered names must match the two ContentPlaceHolder controls built in
            // __BuildControlHeadContent and __BuildControlMainContent. A content region aimed at
            // any other name has nowhere to go.
            ContentPlaceHolders.Add(@"headcontent");
            ContentPlaceHolders.Add(@"maincontent");
        }
        
        /// <summary>
        /// TemplateInstance.Single tells the framework that the template is instantiated only once,
        /// so controls declared in it can be reached as page fields. TemplateContainer names
        /// MasterPage as the container type for data-binding expressions inside the template.
        /// </summary>
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Asks Internet Explorer for its newest document mode, and for Chrome Frame where that
            // plug-in is installed.
            @__ctrl.Content = "IE=edge,chrome=1";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;

            #line 2 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            
            #line default
            #line hidden

            #line 2 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            
            #line default
            #line hidden

            #line 2 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.Content = "text/html; charset=utf-8";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControl__control4() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;

            #line 3 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            
            #line default
            #line hidden

            #line 3 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Once a render delegate is set, the control writes only what the delegate writes and
            // does not render children by itself. This placeholder has no children anyway.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control4));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the favicon, stylesheet and script tags shared by every client page. Each URL
        /// starts with PathPrefix(), so that value must end with a path separator. For example, a
        /// prefix of "../" gives "../favicon.ico". Several URLs also carry the HTML-encoded
        /// GetWebversion(false) value as a query string, so the URL changes when that value
        /// changes. The tags are written in a fixed order that later scripts depend on.
        /// </summary>
        private void __Render__control4(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");

            #line 4 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // PathPrefix() is written without encoding and the file name is appended directly
            // after it. A prefix without a trailing slash would glue the two into one path
            // segment.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link rel=\"stylesheet\" type=\"text/c" +
                    "ss\" href=\"");

            #line 5 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("cleditor/jquery.cleditor.css\" /> \r\n        <link rel=\"stylesheet\" type=\"text/c" +
                    "ss\" href=\"");

            #line 6 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/bootstrap-select.css?");

            #line 6 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The version string is HTML-encoded because it lands inside a double-quoted href
            // attribute. The same call is repeated for every versioned include in this method.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 7 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/style.aspx?");

            #line 7 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 8 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/ralvorix/jquery-ui-1.10.1.custom.css?");

            #line 8 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        <link href=\"");

            #line 9 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <script src=" +
                    "\"");

            #line 10 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // jQuery is emitted before every jQuery plugin below, such as browser, jQuery UI,
            // dataTables, form, validate and MultiFile. Those plugins attach to the jQuery object
            // when they load, so moving this tag further down would break them.
            __w.Write("js/jquery-1.9.1.min.js\" type=\"text/javascript\" language=\"javascript\"></script>\r\n  " +
                    "      <script src=\"");

            #line 11 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"" +
                    "");

            #line 12 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");

            #line 12 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" ></script>\r\n        <script src=\"");

            #line 13 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 14 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.MultiFile.js.aspx?");

            #line 14 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 15 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/ralvorix.js.aspx?");

            #line 15 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("&lang=");

            #line 15 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Casting Lang to int puts the enum's numeric value in the URL rather than its name.
            // Together with the date format, this makes the script URL differ for each user
            // setting.
            __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().Lang));
            
            #line default
            #line hidden
            __w.Write("&dateformat=");

            #line 15 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The user's date format is appended as the dateformat query value. It is HTML-encoded
            // for the attribute, not URL-encoded.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 16 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery-ui-1.10.1.custom.min.js\" type=\"text/javascript\" language=\"javascript\"><" +
                    "/script>\r\n        <script src=\"");

            #line 17 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.dataTables.js\" type=\"text/javascript\" language=\"javascript\"></script>" +
                    " \r\n        <script src=\"");

            #line 18 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 19 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 20 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The bootstrap-select script follows the jQuery include, like the other plugins, and
            // carries the version query string.
            __w.Write("js/bootstrap-select.js.aspx?");

            #line 20 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 21 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n        <script src" +
                    "=\"");

            #line 22 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 23 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n        <script src=\"" +
                    "");

            #line 24 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 25 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=\"" +
                    "");

            #line 26 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 27 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 28 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The validate plugin is loaded before the additional-methods script on the next tag,
            // which extends it.
            __w.Write("js/jquery.validate_1-11-1.js.aspx?");

            #line 28 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");

            #line 29 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/Validate-additional-methods-v6.js?");

            #line 29 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");

            #line 30 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // enums.js is the last include in this block. It closes the set that __RenderHead1
            // emits through Controls[2].
            __w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            #line 32 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line default
            #line hidden

            #line 32 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Stores the placeholder in the inherited HeadContent member so other code can reach
            // it by name.
            this.HeadContent = @__ctrl;
            
            #line default
            #line hidden

            #line 32 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.ID = "HeadContent";
            
            #line default
            #line hidden

            #line 32 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Reads the content page's template only when the collection exists. Without the
            // collection, the field keeps whatever was assigned through Template_HeadContent.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }

            #line default
            #line hidden

            #line default
            #line hidden
            // A null template means no HeadContent was supplied, and the placeholder stays
            // childless.
            if ((this.__Template_HeadContent != null)) {

                #line 32 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Creates the content page's controls from its template as children of this
                // placeholder. They render where __RenderHead1 calls Controls[3].
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The tag name passed here is what the head control writes as its element name.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Stores the head in the inherited Head1 member before its children are attached.
            this.Head1 = @__ctrl;
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.ID = "Head1";
            
            #line default
            #line hidden
            // Each child is built and added right away. The add order fixes the index
            // __RenderHead1 uses: meta 0, meta 1, includes 2, HeadContent 3.
            System.Web.UI.HtmlControls.HtmlMeta __ctrl1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.PlaceHolder __ctrl3 = this.__BuildControl__control4();
            @__parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl4 = this.__BuildControlHeadContent();
            @__parser.AddParsedSubObject(__ctrl4);

            #line 31 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // With this delegate in place, a head child appears only where __RenderHead1
            // explicitly renders it. Inline script and styles are interleaved between those calls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHead1));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head contents in this order: the two meta tags, the shared includes, an
        /// inline script with window.dateFormat and window.maxFileSize, the content page's head
        /// content, the header stylesheet, optional custom header CSS, and the master script
        /// include. It ends with an inline script that shows the session banner, binds keyboard
        /// shortcuts and defines notificationsInit. Every branch reads row 0 of hdheader or
        /// hdSettings, so those tables must each hold at least one row.
        /// </summary>
        private void __RenderHead1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            #line 31 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Controls[0] is the X-UA-Compatible meta, written first inside the head.
            parameterContainer.Controls[0].RenderControl(__w);

            #line default
            #line hidden

            #line 31 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            parameterContainer.Controls[1].RenderControl(__w);

            #line default
            #line hidden

            #line 31 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Controls[2] is the placeholder whose delegate writes all the shared link and script
            // tags.
            parameterContainer.Controls[2].RenderControl(__w);

            #line default
            #line hidden
            // Publishes the user's date format as a global JavaScript string. HTML encoding is
            // applied to it before it is placed between the double quotes.
            __w.Write("\r\n\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"");

            #line 35 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
            
            #line default
            #line hidden
            __w.Write("\";\r\n        window.maxFileSize = \'");

            #line 36 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // maxRequestLength from the httpRuntime section is written into the script as a quoted
            // number. The framework counts it in kilobytes, for example '4096'. If GetSection
            // returns null, the "as" cast yields null and reading MaxRequestLength throws. The
            // empty catch swallows that, and window.maxFileSize becomes the empty string ''.
            try {__w.Write((System.Configuration.ConfigurationManager.GetSection("system.web/httpRuntime") as System.Web.Configuration.HttpRuntimeSection).MaxRequestLength);
            
            #line default
            #line hidden
            }
            catch { }
            __w.Write("\';\r\n    </script>\r\n    ");

            #line 38 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Controls[3] is the HeadContent placeholder. The content page's head markup therefore
            // comes after window.dateFormat and window.maxFileSize are defined and before the
            // header stylesheet.
            parameterContainer.Controls[3].RenderControl(__w);

            #line default
            #line hidden
            __w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            #line 39 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/Client.master.css.aspx?customheader=");

            #line 39 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The stored value is turned into text and parsed with bool.Parse, so it must read
            // "True" or "False" in any letter case. A DBNull gives "", which throws
            // FormatException, and an empty hdheader table throws on Rows[0]. The result becomes
            // customheader=1 or 0 in the stylesheet URL.
            __w.Write(bool.Parse(hdheader.Rows[0]["customheader"].ToString()) ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&webversion=");

            #line 39 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        ");

            #line 40 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // With a custom header, an inline style block follows the stylesheet. It overrides the
            // .grtop background and the #hdtitle text using colours and the font from row 0 of
            // hdheader.
            if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) {
                __w.Write("\r\n            <style type=\"text/css\">\r\n                .grtop \r\n                {" +
                        "\r\n                    ");

                #line 44 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // When singlebg is true, only colorbg is used as a flat background. Otherwise a
                // vertical gradient from colorgradient1 to colorgradient2 is written once for each
                // browser syntax.
                if (bool.Parse(hdheader.Rows[0]["singlebg"].ToString())) {
                    __w.Write("\r\n                        background-color: ");

                    #line 46 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // A colour value such as "#336699" has no characters that HtmlEncode changes,
                    // so it passes through as written.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorbg"]));
                    
                    #line default
                    #line hidden
                    __w.Write(";\r\n                    ");

                    #line 47 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }
                else {
                    __w.Write("\r\n                        background-color: ");

                    #line 49 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // colorgradient1 is also the plain background-color, so browsers that
                    // understand none of the gradient lines still show the start colour. With
                    // "#ffffff" and "#000000", the standard line reads "linear-gradient(to bottom,
                    // #ffffff, #000000)".
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(";\r\n                        background-image: -webkit-gradient(linear, left to" +
                            "p, left bottom, from(");

                    #line 50 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write("), to(");

                    #line 50 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write(")); /* Chrome, Safari 4+ */\r\n                        background-image: -web" +
                            "kit-linear-gradient(top, ");

                    #line 51 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");

                    #line 51 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* Chrome 10-25, iOS 5+, Safari 5.1+ */\r\n                        background" +
                            "-image:    -moz-linear-gradient(top, ");

                    #line 52 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");

                    #line 52 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* Firefox 3.6-15 */\r\n                        background-image:         " +
                            "linear-gradient(to bottom, ");

                    #line 53 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");

                    #line 53 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* Chrome 26, Firefox 16+, IE 10+, Opera 12.10+ */  \r\n                        fil" +
                            "ter:  progid:DXImageTransform.Microsoft.gradient(GradientType=0,startColorstr=" +
                            "");

                    #line 54 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // The legacy Internet Explorer filter lines take the same two values as
                    // startColorstr and endColorstr.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", endColorstr=");

                    #line 54 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* IE6 & IE7 */\r\n\t                    -ms-filter: \"progid:DXImageTransform.Mi" +
                            "crosoft.gradient(GradientType=0,startColorstr=");

                    #line 55 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", endColorstr=");

                    #line 55 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write(")\"; /* IE8 */\r\n                    ");

                    #line 56 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n                }\r\n            \r\n                #hdtitle \r\n                {\r" +
                        "\n                    color: ");

                #line 61 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // #hdtitle takes its colour from colortext. The same value colours the display
                // name in the custom top bar.
                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
                
                #line default
                #line hidden
                __w.Write(";\r\n                    text-shadow: ");

                #line 62 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // When nameshadow is false, the output is "text-shadow: ;". That is an empty
                // declaration, which browsers discard, so the title has no shadow.
                __w.Write(System.Web.HttpUtility.HtmlEncode(bool.Parse(hdheader.Rows[0]["nameshadow"].ToString()) ? "2px 1px #888888" : ""));
                
                #line default
                #line hidden
                __w.Write(";\r\n                    font-family: ");

                #line 63 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // font is written as the title's font-family as stored, after HTML encoding.
                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]));
                
                #line default
                #line hidden
                __w.Write("; \r\n                }\r\n            </style>\r\n        ");

                #line 66 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden
            __w.Write("\r\n    <script src=\"");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The master script URL carries the user context. A non-agent with customheader on,
            // uid 42 and format "dd-MM-yyyy HH:mm" gets
            // customheader=1&agent=0&uid=42&dt=dd-MM-yyyy+HH%3amm, followed by lang, langupdate
            // and webversion. The dt value is URL-encoded, so a space becomes "+" and a colon
            // "%3a".
            __w.Write("js/Client.master.js.aspx?customheader=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(bool.Parse(hdheader.Rows[0]["customheader"].ToString()) ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&agent=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.User.Current().IsAgent() ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&uid=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.User.Current().UserId);
            
            #line default
            #line hidden
            __w.Write("&dt=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            __w.Write("&lang=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The language enum is written as its number, matching the lang value given to the
            // earlier script include.
            __w.Write((int)LS.User.Current().Lang);
            
            #line default
            #line hidden
            __w.Write("&langupdate=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Application["LanguageUpdate"] must exist. Calling ToString on a missing entry throws
            // NullReferenceException and aborts the head render.
            __w.Write(this.Application["LanguageUpdate"].ToString());
            
            #line default
            #line hidden
            __w.Write("&webversion=");

            #line 67 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        $(d" +
                    "ocument).ready(function() {\r\n            ");

            #line 69 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The banner script is emitted only while the session has no "bannershown" entry and
            // the Application "banner" name is not empty. The Application entry itself must exist,
            // or ToString throws. When the confirm dialog is accepted, the browser posts
            // action=bannershown. When it is refused, the browser navigates to login.aspx?lo=1.
            if (this.Session["bannershown"] == null && this.Application["banner"].ToString() != "") {
                __w.Write("\r\n                $.get(\'");

                #line 71 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("customdata/");

                #line 71 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // The banner name is appended to "customdata/" as a file name, and that file's
                // content becomes the dialog body.
                __w.Write(this.Application["banner"].ToString());
                
                #line default
                #line hidden
                __w.Write("\', function(data) {\r\n                    CustomConfirmdialog(data, function(conf" +
                        ") {\r\n                        if (conf) {\r\n                            $.post(\'" +
                        "");

                #line 73 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("helpdesk/HelpdeskActions2.aspx?action=bannershown\');\r\n                        } " +
                        "else window.location = \'");

                #line 74 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("login.aspx?lo=1\';\r\n                    }, ");

                #line 75 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // CustomConfirmdialog receives "3" as its third argument for users with
                // CustomAuth, and "2" for everyone else.
                __w.Write(LS.User.Current().CustomAuth ? "3" : "2");
                
                #line default
                #line hidden
                __w.Write(");\r\n                });\r\n            ");

                #line 77 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden
            __w.Write("\r\n        });\r\n\r\n        ");

            #line 81 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Shortcuts are written only when the global shortcuts setting in hdSettings row 0 is
            // true.
            if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) {

                #line default
                #line hidden

                #line 81 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Non-agents get shortcuts whenever they are on globally. Agents also need
                // "shortcuts" true in row 0 of the DataTable stored in Session["agentconfig"].
                // Short-circuit evaluation means non-agents never touch that session entry. For an
                // agent without it, the null cast succeeds but reading Rows throws
                // NullReferenceException.
                if (!LS.User.Current().IsAgent() || (LS.User.Current().IsAgent() && bool.Parse(((System.Data.DataTable)Session["agentconfig"]).Rows[0]["shortcuts"].ToString()))) {
                    // Pressing Shift, Ctrl, Alt or Meta, by flag or by key code 16, 17, 18 or 91,
                    // sets the global shorcutignore, used as spelled. A shortcut fires on key-up
                    // only when no input, textarea or select has focus, no bootstrap-select is
                    // open, no #DialogLoader exists, and shorcutignore is false. So in Ctrl+H, the
                    // H key-up is ignored.
                    __w.Write("\r\n            $(document).on(\'keydown\', \'body\', function(e) {\r\n         " +
                            "       if (e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 |" +
                            "| e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;\r\n     " +
                            "       });\r\n            $(document).on(\'keyup\', \'body\', function(e) {\r\n " +
                            "               if(e.shiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which " +
                            "== 16 || e.which == 17 || e.which == 18 || e.which == 91) shorcutignore = true;" +
                            "\r\n                if(!$(\"input,textarea,select\").is(\":focus\") && $(\'.boots" +
                            "trap-select.open\').length == 0 && $(\'#DialogLoader\').length == 0 && !shorcut" +
                            "ignore) {\r\n                    ");

                    #line 86 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // One JavaScript if block is written per entry in hdshortcuts. Each compares
                    // e.which to the quoted key code. JavaScript's loose == converts the string,
                    // so a Code of 72 produces "if (e.which == '72')", which matches the H key.
                    foreach (LS.Models.Helpdesk.HDShortcut shortcut in hdshortcuts.Values) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                        if (e.which == \'");

                        #line 88 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(shortcut.Code);
                        
                        #line default
                        #line hidden
                        __w.Write("\') {\r\n                            ");

                        #line 89 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // ShortcutID picks the action written inside that shortcut's if block. An
                        // ID without a case produces an if block with an empty body.
                        switch (shortcut.ShortcutID) {
                        // Shortcut 1 goes to the help desk start page.
                        case 1:

                        #line default
                        #line hidden
                        __w.Write("window.location = \'");

                        #line 90 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/Default.aspx\';");

                        #line 90 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 2 opens the ticket list, with the first entry returned by
                        // GetPrevTabs() as the fid value.
                        case 2:

                        #line default
                        #line hidden
                        __w.Write("window.location = \'");

                        #line 93 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/Tickets.aspx?fid=");

                        #line 93 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.WS.HelpdeskActions2.GetPrevTabs()[0]);
                        
                        #line default
                        #line hidden
                        __w.Write("\';");

                        #line 93 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 3 goes to the schedule page for agents only. For other users
                        // its if block stays empty.
                        case 3:

                        #line default
                        #line hidden

                        #line 95 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (LS.User.Current().IsAgent()) {
                            __w.Write("\r\n                                                    window.locatio" +
                                    "n = \'");

                            #line 97 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(LS.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/schedule.aspx\';\r\n                                   " +
                                    "             ");

                            #line 98 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 98 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 4 is written only when the knowledge base is enabled and is
                        // either open to everyone or the user is an agent. It goes to the same
                        // page as shortcut 1.
                        case 4:

                        #line default
                        #line hidden

                        #line 100 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (bool.Parse(hdSettings.Rows[0]["kbenabled"].ToString())) {

                            #line default
                            #line hidden

                            #line 100 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            if (!bool.Parse(hdSettings.Rows[0]["kbagentonly"].ToString()) || LS.User.Current().IsAgent()) {
                                __w.Write("\r\n                                                    window.loc" +
                                        "ation = \'");

                                #line 102 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                                __w.Write(LS.General.PathPrefix());
                                
                                #line default
                                #line hidden
                                __w.Write("helpdesk/Default.aspx\';\r\n                                   " +
                                        "             ");

                                #line 103 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            }

                            #line default
                            #line hidden

                            #line 103 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 103 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 5 opens a new ticket whose id is unboxed from
                        // SessionObjects["newticket"] while the page renders. A missing entry
                        // throws NullReferenceException, and a non-int value throws
                        // InvalidCastException. Since this runs on every render while the shortcut
                        // is in the list, the entry must always be present.
                        case 5:

                        #line default
                        #line hidden
                        __w.Write("window.location = \'");

                        #line 104 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/NewTicket.aspx?tid=");

                        #line 104 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write((int)LS.User.Current().SessionObjects["newticket"]);
                        
                        #line default
                        #line hidden
                        __w.Write("\';");

                        #line 104 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 6 opens the shortcut overview dialog. Its title is translated
                        // with JavaScript encoding, because it sits inside a single-quoted script
                        // string.
                        case 6:

                        #line default
                        #line hidden
                        __w.Write("StandardDialog(\'");

                        #line 105 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("GlobalActions.aspx?action=shortcutinfo\', \'");

                        #line 105 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.JavaScript));
                        
                        #line default
                        #line hidden
                        __w.Write("\');");

                        #line 105 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 7 moves to the previous filter tab. With the AdvancedFilters
                        // permission, each tab sits inside its own wrapper, so the script steps to
                        // the wrapper's previous sibling and searches it. Without the permission,
                        // it steps to the previous tab directly. Either way it follows the href of
                        // that tab's first anchor.
                        case 7:

                        #line default
                        #line hidden

                        #line 107 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AdvancedFilters)) {
                            __w.Write("if($(\'.selectedtab\').parent().prev().find(\'.notselectedtab\').l" +
                                    "ength > 0) { window.location = $(\'.selectedtab\').parent().prev().find" +
                                    "(\'a:first-child\').attr(\'href\'); } ");

                            #line 113 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }
                        else {
                            __w.Write("if($(\'.selectedtab\').prev().hasClass(\'notselectedtab\')) { window" +
                                    ".location = $(\'.selectedtab\').prev().find(\'a:first-child\').attr(\'href" +
                                    "\'); } ");

                            #line 119 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 119 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 8 mirrors shortcut 7 toward the next tab, using the same two
                        // structures chosen by the AdvancedFilters permission.
                        case 8:

                        #line default
                        #line hidden

                        #line 121 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AdvancedFilters)) {
                            __w.Write("if($(\'.selectedtab\').parent().next().find(\'.notselectedtab\').le" +
                                    "ngth > 0) { window.location = $(\'.selectedtab\').parent().next().find(" +
                                    "\'a:first-child\').attr(\'href\'); } ");

                            #line 127 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }
                        else {
                            __w.Write("if($(\'.selectedtab\').next().hasClass(\'notselectedtab\')) { window" +
                                    ".location = $(\'.selectedtab\').next().find(\'a:first-child\').attr(\'href" +
                                    "\'); } ");

                            #line 133 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 133 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 9 clicks #closeticket2. On pages without that element, jQuery's
                        // trigger acts on an empty set and nothing happens.
                        case 9:

                        #line default
                        #line hidden
                        __w.Write("$(\'#closeticket2\').trigger(\'click\');");

                        #line 135 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 10 clicks #editticketdetails, which does nothing on pages
                        // without it.
                        case 10:

                        #line default
                        #line hidden
                        __w.Write("$(\'#editticketdetails\').trigger(\'click\');");

                        #line 136 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        // Shortcut 11 opens a jump-to-ticket dialog. The callback parses the reply
                        // as JSON with Error and Emsg. On success, Emsg is taken as the ticket id
                        // for ticket.aspx. On failure, Emsg is shown in red in the dialog's button
                        // pane, appended to an existing .verror block or prepended as a new one.
                        case 11:

                        #line default
                        #line hidden
                        __w.Write("\r\n                                                StandardDialog(\'");

                        #line 138 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");

                        #line 138 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("Go to ticket nr", LS.Tr.TranslationEncoding.JavaScript));
                        
                        #line default
                        #line hidden
                        __w.Write(@"', function (data) {
                                                    var dat = JSON.parse(data);
                                                    if (!dat.Error) {
                                                        window.location = '");

                        #line 141 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write(@"helpdesk/ticket.aspx?tid=' + dat.Emsg;
                                                    }  
                                                    else {
                                                        $('.verror').html('');
                                                        if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=""rred"">' + dat.Emsg + '</span>');
                                                        else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=""verror"" style=""float: left;""><span class=""rred"">' + dat.Emsg + '</span><br></div>');
                                                        return false;
                                                    }
                                                });
                                            ");

                        #line 148 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        break;
                        }

                        #line default
                        #line hidden
                        // Closes the per-shortcut if block opened before the switch.
                        __w.Write("\r\n                        }\r\n                    ");

                        #line 151 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    // After all shortcut checks, a one-second timer clears shorcutignore. Any
                    // key-up therefore blocks shortcuts for a second when a modifier was involved.
                    __w.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore = fal" +
                            "se; }, 1000);\r\n            });\r\n        ");

                    #line 154 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }
            }

            #line default
            #line hidden
            // Starts the JavaScript function notificationsInit. Its body is filled in only for
            // agents, with notification rows and tab count updates. For other users the function
            // is written with an empty body.
            __w.Write("\r\n\r\n\r\n        function notificationsInit() {");

            #line 159 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Notification rows are written only for an agent with at least one cached
            // notification.
            if (LS.User.Current().IsAgent() && hdcache.Notifications.Count > 0) {

                #line default
                #line hidden
                __w.Write("\r\n                var text;\r\n                ");

                #line 161 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // filtered collects ticket ids already handled, and amount counts rows written,
                // starting at 1. dateString stays empty in this method, so each row shows its own
                // formatted Date.
                List<int> filtered = new List<int>();
                string dateString = "";
                int amount = 1;
                // Sorting newest first means the first notification seen for a ticket is its
                // latest one. Later, older ones for that ticket are skipped by the filtered check.
                List<LS.Models.Helpdesk.Notification> notifications = hdcache.Notifications.Values.ToList().OrderByDescending(x => x.Date).ToList();

                #line default
                #line hidden

                #line 165 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                foreach (LS.Models.Helpdesk.Notification notification in notifications) {

                    #line default
                    #line hidden

                    #line 166 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // amount starts at 1 and grows after each written row. Once 200 rows exist it
                    // is 201, and every later notification is skipped. Each ticket contributes at
                    // most one row.
                    if (amount <= 200 && !filtered.Contains(notification.TicketID)) {

                        #line default
                        #line hidden

                        #line 168 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // A notification caused by the current user is not shown, but its ticket
                        // is still marked as filtered. If the newest event on ticket 5 is the
                        // user's own, older notifications from colleagues on ticket 5 are hidden
                        // too.
                        if (notification.UserID == LS.User.Current().UserId) {

                            #line default
                            #line hidden

                            #line 170 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            filtered.Add(notification.TicketID);
                            
                            #line default
                            #line hidden

                            #line 171 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        } else {
                            __w.Write("\r\n                    var noti = JSON.parse(\"");

                            #line 173 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            // The whole notification is serialised to JSON and then escaped for a
                            // double-quoted JavaScript string. JSON.parse rebuilds it in the
                            // browser, and makeTicketHistoryItem reads its TypeID, Action,
                            // ActionName, Type, IconColor and RuleName fields.
                            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Newtonsoft.Json.JsonConvert.SerializeObject(notification)));
                            
                            #line default
                            #line hidden
                            // Each row is a jQuery element with rel "hdi||<ticket id>" and
                            // data-tid. It is appended to the #notificationsdiv table body after
                            // the server writes the panel.
                            __w.Write("\");\r\n                    var tr = $(\'<tr class=\"popup\" rel=\"hdi||");

                            #line 174 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(notification.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\" data-tid=\"");

                            #line 174 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(notification.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\"><td valign=\"top\"><img alt=\"\" src=\"");

                            #line 174 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(LS.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("images/bell\' + (\'");

                            #line 174 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(notification.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\' == \'1\' ? \'\' : \'_grey\') + \'.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibi" +
                                    "lity: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");

                            #line 174 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(LS.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            // The tick image with class notificationcheck sits in the first cell,
                            // under the bell image.
                            __w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px" +
                                    " 7px;\"\\/><\\/td><\\/tr>\');\r\n                    text = \'<td width=\"100%\">" +
                                    "<a class=\"stoppropagation\" style=\"display: block;\" href=\"");

                            #line 175 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(LS.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/Ticket.aspx?tid=");

                            #line 175 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(notification.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\"><div><b class=\"notificationtitle\" style=\"margin-bottom: 4px;\"\">#");

                            #line 175 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(notification.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write(": ");

                            #line 175 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            // The subject is HTML-encoded for the markup first, then escaped for
                            // the single-quoted script string, so quotes and angle brackets in it
                            // cannot end the string.
                            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(notification.Subject)));
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/b><\\/div><div>\';\r\n                    text += makeTicketHistoryItem(noti.Ty" +
                                    "peID, noti.Action, noti.ActionName, noti.Type, noti.IconColor, \'\', \'\', n" +
                                    "oti.RuleName);\r\n                    text += \'<\\/div><div class=\"" +
                                    "notificationhistoryid\">");

                            #line 176 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            // The history id is written into a div with class
                            // notificationhistoryid beneath the change description.
                            __w.Write(notification.HistoryID);
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/div>\';            \r\n                    tr.append(text + \'<di" +
                                    "v>\' + ((");

                            #line 177 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            // In the browser, entries whose TypeID equals
                            // historyType.DispatcherRuleApplied get no "by <name>" suffix. All
                            // others show the translated "by" and the HTML-encoded name in bold.
                            __w.Write(notification.TypeID);
                            
                            #line default
                            #line hidden
                            __w.Write(" == historyType.DispatcherRuleApplied ? \'\' : \' \' + htmlEncode(\'");

                            #line 177 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript));
                            
                            #line default
                            #line hidden
                            __w.Write("\') + \' <b>");

                            #line 177 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(notification.Name)));
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/b>\') + \'<\\/div><div style=\"font-size: 11px;\">@");

                            #line 177 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            // The date uses the user's DateTimeFormat with the invariant culture.
                            // Month or day names from patterns such as "MMM" therefore come out in
                            // English whatever the server culture.
                            __w.Write(dateString == "" ? notification.Date.ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture) : dateString);
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/div><\\/a><\\/td>\') + \'<\\/div>\');\r\n                    $(\'#notificati" +
                                    "onsdiv table tbody\').append(tr);\r\n                ");
                            // Marks the ticket as shown and counts the row toward the 200 limit.
                            filtered.Add(notification.TicketID);
                            amount++;

                            #line 178 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 178 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden

                    #line 178 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden

                #line 179 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden

            #line 179 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // For agents, one script block is written per entry in TabTicketCount. Each updates an
            // unselected tab whose id is #filtertab plus the key.
            if (LS.User.Current().IsAgent()) {

                #line default
                #line hidden

                #line 181 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                foreach (System.Collections.Generic.KeyValuePair<string, int> pair in hdcache.TabTicketCount) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                if($(\'#filtertab");

                    #line 183 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    // The first time round, an unselected tab gets " (count)". On later runs the
                    // script reads the old count back and shows only the difference. For example,
                    // "(10)" with a new count of 12 adds " +2", 8 adds " -2", and 10 adds nothing.
                    // The " (count)" text itself is not updated on later runs.
                    __w.Write("\').length > 0) if(!$(\'#filtertab");

                    #line 183 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    __w.Write("\').parent().hasClass(\'selectedtab\')) {\r\n                    if ($(\'#filter" +
                            "tab");

                    #line 184 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    __w.Write(" .otherfilteramount\').length === 0) {\r\n                        if(!$(\'#filter" +
                            "tab");

                    #line 185 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    __w.Write("\').parent().hasClass(\'selectedtab\')) $(\'#filtertab");

                    #line 185 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    __w.Write("\').append(\'<span class=\"otherfilteramount\"> (");

                    #line 185 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Value);
                    
                    #line default
                    #line hidden
                    __w.Write(")</span>\');\r\n                    }\r\n                    else {\r\n   " +
                            "                     var total = parseInt($(\'#filtertab");

                    #line 188 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    // The existing text " (10)" loses its brackets to give " 10", which parseInt
                    // reads as 10.
                    __w.Write(" .otherfilteramount\').html().replace(\'(\', \'\').replace(\')\', \'\'));\r\n        " +
                            "                $(\'#filtertab");

                    #line 189 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    // Any earlier change marker is removed first, so only one +/- span exists per
                    // tab.
                    __w.Write(" .otherfilteramountchange\').remove();\r\n                        var addage = " +
                            "parseInt(\'");

                    #line 190 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Value);
                    
                    #line default
                    #line hidden
                    __w.Write("\') - total;\r\n                        if (addage != 0) $(\'#filtertab");

                    #line 191 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(pair.Key);
                    
                    #line default
                    #line hidden
                    __w.Write("\').append(\'<span class=\"otherfilteramountchange\"> \' + (addage > 0 ? \'+\' : " +
                            "\'\') + addage + \'</span>\');\r\n                    }\r\n                }\r\n     " +
                            "   ");

                    #line 193 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden

                #line 194 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden
            // Closes notificationsInit and the inline script block.
            __w.Write("\r\n    }\r\n    </script>\r\n    ");

            #line 197 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            #line 200 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line default
            #line hidden

            #line 200 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            this.MainContent = @__ctrl;
            
            #line default
            #line hidden

            #line 200 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.ID = "MainContent";
            
            #line default
            #line hidden

            #line 200 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The field is refreshed from ContentTemplates only when that collection exists, as
            // for the head placeholder.
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }

            #line default
            #line hidden

            #line default
            #line hidden
            // Without a template the placeholder stays empty, and only the form's fixed markup
            // renders around it.
            if ((this.__Template_MainContent != null)) {

                #line 200 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlserverform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            #line 199 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line default
            #line hidden

            #line 199 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            this.serverform = @__ctrl;
            
            #line default
            #line hidden

            #line 199 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.ID = "serverform";
            
            #line default
            #line hidden

            #line 199 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.Name = "serverform";
            
            #line default
            #line hidden
            // MainContent is the only child added, so it is Controls[0] in the render delegate.
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = this.__BuildControlMainContent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);

            #line 203 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderserverform));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the markup from GetCsrfHtml() first inside the form, so it sits in the same form
        /// as the page content posted back. The content page follows, and then the #load element
        /// with its arrow and ac children.
        /// </summary>
        private void __Renderserverform(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");

            #line 201 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            __w.Write(LS.General.GetCsrfHtml());
            
            #line default
            #line hidden
            __w.Write("\r\n    ");

            #line 202 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            parameterContainer.Controls[0].RenderControl(__w);

            #line default
            #line hidden
            __w.Write(@"

    <div id=""load"">
        <div id=""arrow""></div>
        <div id=""ac""></div>
    </div>
");

            #line 207 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlBody1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            this.Body1 = @__ctrl;
            
            #line default
            #line hidden

            #line 1 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.ID = "Body1";
            
            #line default
            #line hidden
            // The form is the body's only child, which is why __RenderBody1 renders it as
            // Controls[0].
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.__BuildControlserverform();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);

            #line 198 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderBody1));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the body: a top bar in one of two layouts chosen by customheader, then the form
        /// with the page, then hidden balloon and user detail containers. Agents also get the
        /// unassigned, notification, mail server and event panels, and an inactive agent may get a
        /// warning box.
        /// </summary>
        private void __RenderBody1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"minwidth\">\r\n<div class=\"grtop\">\r\n    ");

            #line 209 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // A custom header gives a 71px bar with the configured logo, the optional name and
            // inline icons. Otherwise a 38px bar shows the stock logo image with icons floated
            // right.
            if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) {
                __w.Write("\r\n        <div class=\"topbar\" style=\"background-repeat: repeat-x; height: 71px" +
                        ";\">\r\n            <div style=\"float:left;\" class=\"hidem\">\r\n                <a" +
                        " id=\"hdlogo\" href=\"");

                #line 212 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("helpdesk/Default.aspx\">\r\n                    ");

                #line 213 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // With an empty hdlogo the logo link has no image inside. Otherwise the image path
                // is relative, not based on PathPrefix(): hdlogo "logo.png" gives
                // "../helpdesk/logo/logo.png".
                if (hdlogo != "") {
                    __w.Write("\r\n                        <img src=\"");

                    #line 215 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode("../helpdesk/logo/" + hdlogo));
                    
                    #line default
                    #line hidden
                    __w.Write("\" alt=\"\"/>\r\n                    ");

                    #line 216 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n                </a>\r\n                ");

                #line 218 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // The help desk name link appears only when showname is true. Its colour, shadow
                // and font come from the #hdtitle style written in the head.
                if (bool.Parse(hdheader.Rows[0]["showname"].ToString())) {
                    __w.Write("\r\n                    <a id=\"hdtitle\" href=\"");

                    #line 220 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                    
                    #line default
                    #line hidden
                    __w.Write("helpdesk/\">");

                    #line 220 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]));
                    
                    #line default
                    #line hidden
                    __w.Write("</a>\r\n                ");

                    #line 221 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n            </div>\r\n        \r\n            <div style=\"position: a" +
                        "bsolute; right: 5px; top: 0px; padding-top:6px;padding-right:5px;\">\r\n          " +
                        "      ");

                #line 225 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Agents get four status icons in this order: mail server errors, unassigned
                // tickets, notifications and event reminders.
                if (LS.User.Current().IsAgent()) {
                    __w.Write("\r\n                        <div style=\"margin-top: 8px; margin-right: 1" +
                            "0px; width: 20px; ");

                    #line 228 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // mailserveractive becomes true when any mail server entry has a status other
                    // than "0" at index 1. Statuses {"0","2"} show the icon, while all "0" or an
                    // empty list hide it with display: none.
                    bool mailserveractive = false;
                    if (hdcache.Mailservers.Count > 0) {
                        foreach (string[] mailserver in hdcache.Mailservers) {

                            #line default
                            #line hidden

                            #line 231 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            if (mailserver[1] != "0") { mailserveractive = true; }
                        }

                        #line default
                        #line hidden

                        #line 232 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden

                    #line 232 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (!mailserveractive) {
                        __w.Write("display: none; ");

                        #line 233 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else {
                        __w.Write("display: inline-block;");

                        #line 233 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\" id=\"mailservererrors\">\r\n                            <a href=\"#\" styl" +
                            "e=\"color: #ffffff; padding-top: 2px;\"><img src=\"");

                    #line 234 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/globe--exclamation.png\" align=\"absbottom\" width=\"16\" height=\"16\"/><sp" +
                            "an></span></a>\r\n                        </div>\r\n                        <" +
                            "div style=\"display: inline-block; margin-top: 8px; margin-right: 25px; width" +
                            ": 20px;\" id=\"unassignedtickets\">\r\n                            <a href=\"#\" c" +
                            "lass=\"unassignedtickets\" style=\"opacity: 0.7; color: #ffffff;\"><img alt=\"u" +
                            "nassignedtickets\" src=\"");

                    #line 237 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/star");

                    #line 237 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // The star is coloured when unassigned tickets exist and grey
                    // ("star_grey.png") when there are none. The count span is hidden at zero and
                    // shows the number otherwise.
                    __w.Write(hdcache.Unassigned.Count > 0 ? "" : "_grey");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");

                    #line 237 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (hdcache.Unassigned.Count == 0) {
                        __w.Write("style=\"display: none;\"");

                        #line 237 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">");

                    #line 237 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Unassigned.Count > 0 ? hdcache.Unassigned.Count.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write(@"</span></a>
                        </div>
                        <div style=""display: inline-block; margin-top: 8px; margin-right: 25px; width: 20px;"" id=""notifications"">
                            <a href=""#"" class=""notifications"" style=""opacity: 0.7;""><img alt=""notifications"" src=""");

                    #line 239 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/bell");

                    #line 239 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // The bell works the other way round in code but means the same thing: "_grey"
                    // is appended only when there are no notifications.
                    __w.Write(hdcache.Notifications.Count == 0 ? "_grey" : "");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");

                    #line 239 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (hdcache.Notifications.Count == 0) {
                        __w.Write("style=\"display: none;\"");

                        #line 239 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">");

                    #line 239 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Notifications.Count > 0 ? hdcache.Notifications.Count.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                        </div>\r\n                        ");

                    #line 241 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // With the EventReminders permission, a visible reminder icon with a count is
                    // written. Without it, an empty div with the same id and size keeps the layout
                    // the same.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EventReminders)) {
                        __w.Write("\r\n                            <div style=\"display: inline-block; margi" +
                                "n-top: 8px; margin-right: 9px; width: 20px; ");

                        #line 244 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // With no reminders the icon is set to visibility: hidden, which still
                        // takes up its width, so the neighbouring icons do not shift.
                        if (hdcache.EventReminders.Count == 0) {
                            __w.Write("visibility: hidden;");

                            #line 244 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        __w.Write("\" id=\"eventreminders\">\r\n                                <a href=\"#\" c" +
                                "lass=\"eventreminders\" style=\"opacity: 1; color: #ffffff;\"><img alt=\"tasks" +
                                "\" src=\"");

                        #line 245 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/date.png\" align=\"absbottom\"/><span>");

                        #line 245 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(hdcache.EventReminders.Count > 0 ? hdcache.EventReminders.Count.ToString() : "");
                        
                        #line default
                        #line hidden
                        __w.Write("</span></a>\r\n                            </div>\r\n                       " +
                                " ");

                        #line 247 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else {
                        __w.Write("\r\n                            <div style=\"display: inline-block; margi" +
                                "n-top: 8px; margin-right: 9px; width: 20px; visibility: hidden;\" id=\"event" +
                                "reminders\"></div>\r\n                        ");

                        #line 249 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }
                }

                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"display: inline-block;\">\r\n             " +
                        "       <img src=\"");

                #line 252 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Thumbnail.aspx?user=");

                #line 252 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // The avatar URL URL-encodes the user name and domain from row 0 of user. The
                // separators are written as &amp; because they sit in an HTML attribute. The
                // result of GetUserImageVersion is appended as the last query part.
                __w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("&amp;domain=");

                #line 252 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["userdomain"].ToString()));
                
                #line default
                #line hidden
                __w.Write("&amp;size=22&amp;");

                #line 252 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n           " +
                        "         ");

                #line 253 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // The Application "hdsetup" table's disablehelpdesk value is unboxed straight to
                // bool, so it must be stored as a boolean. When the help desk is enabled and the
                // user is inactive, a red cross image is overlaid 24px to the left, over the
                // avatar.
                if (!(bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive) {
                    __w.Write("\r\n                        <span style=\"position: relative; float: left" +
                            ";\"><img alt=\"I\" title=\"");

                    #line 254 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.Tr.Do("Inactive helpdesk agent", LS.Tr.TranslationEncoding.Html));
                    
                    #line default
                    #line hidden
                    __w.Write("\" src=\"");

                    #line 254 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;" +
                            "\" width=\"24\" height=\"24\"/></span>    \r\n                    ");

                    #line 255 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-to" +
                        "p:6px;\"> \r\n                        <span style=\"color: ");

                #line 257 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // In the custom layout the user's display name is coloured with the header's
                // colortext value.
                __w.Write(System.Web.HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
                
                #line default
                #line hidden
                __w.Write("; float: left;\"><b>");

                #line 257 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));
                
                #line default
                #line hidden
                __w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=" +
                        "\"#\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");

                #line 258 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE" +
                        ";</span></a>\r\n                    </div>\r\n                </div>\r\n       " +
                        "     </div>\r\n        </div>\r\n    ");

                #line 263 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }
            else {
                // In the default layout, bar1.png is the background and the stock logo links to
                // Default.aspx at the prefix root rather than to the help desk page.
                __w.Write("\r\n        <div class=\"topbar\" style=\"background-image: url(");

                #line 265 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/bar1.png);background-repeat: repeat-x; height: 38px;\">\r\n            <d" +
                        "iv style=\"float:left;width:174px;\" class=\"hidem\"><a href=\"");

                #line 266 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Default.aspx\"><img src=\"");

                #line 266 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/logo.png\" alt=\"\" width=\"165\" height=\"38\" border=\"0\" style=\"padding-lef" +
                        "t:0px;padding-top:0px;\" /></a></div>\r\n            <div style=\"float:right;p" +
                        "adding-top:6px;padding-right:5px;\">\r\n                <div style=\"float: ri" +
                        "ght; position: relative;\">\r\n                    <img src=\"");

                #line 268 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Thumbnail.aspx?user=");

                #line 268 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("&amp;domain=");

                #line 268 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(System.Web.HttpUtility.UrlEncode(user.Rows[0]["userdomain"].ToString()));
                
                #line default
                #line hidden
                __w.Write("&amp;size=22&amp;");

                #line 268 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("\" alt=\"\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n   " +
                        "                 ");

                #line 269 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Same inactive-agent overlay as in the custom layout, with the tooltip text
                // "Inactive agent".
                if (!(bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive) {
                    __w.Write("\r\n                        <span style=\"position: relative; float: left" +
                            ";\"><img alt=\"I\" title=\"");

                    #line 270 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.Tr.Do("Inactive agent", LS.Tr.TranslationEncoding.Html));
                    
                    #line default
                    #line hidden
                    __w.Write("\" src=\"");

                    #line 270 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;" +
                            "\" width=\"24\" height=\"24\"/></span>    \r\n                    ");

                    #line 271 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-to" +
                        "p:6px;\"> \r\n                        <span style=\"color: #cccccc; float: left;" +
                        "\"><b>");

                #line 273 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // In this layout the displayed name comes from row 0 of user, not from the current
                // user's display name.
                __w.Write(System.Web.HttpUtility.HtmlEncode(user.Rows[0]["name"]));
                
                #line default
                #line hidden
                __w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=" +
                        "\"#\"><img width=\"18\" height=\"18\" alt=\"\" src=\"");

                #line 274 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE" +
                        ";</span></a>\r\n                    </div>\r\n                </div>\r\n       " +
                        "         ");

                #line 277 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Agent icons here are floated right, so the first one written ends up rightmost.
                // The visual order is the reverse of the writing order: event reminders,
                // notifications, unassigned tickets, mail server errors.
                if (LS.User.Current().IsAgent()) {
                    #line default
                    #line hidden

                    #line 279 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EventReminders)) {
                        __w.Write("\r\n                        <div style=\"float: right; margin-top: 8px; margin-right: 2" +
                             "0px; width: 20px; ");

                    #line 282 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (hdcache.EventReminders.Count == 0) {
                        	__w.Write("visibility: hidden; ");

                    #line 282 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                    #line default
                    #line hidden

                    #line 282 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (!LS.User.Current().IsInRole(LS.Enums.Permission.EventReminders)) {
                        	__w.Write("margin-top: -50px;");

                    #line 282 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                    #line default
                    #line hidden
                    __w.Write("\" id=\"eventreminders\">\r\n                            <a href=\"#\" cl" +
                            "ass=\"eventreminders\" style=\"float: right; color: #ffffff;\"><img alt=\"tas" +
                            "ks\" src=\"");

                    #line 283 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/date.png\" align=\"absbottom\"/><span>");

                    #line 283 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.EventReminders.Count > 0 ? hdcache.EventReminders.Count.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                        </div>\r\n                    ");

                    #line 285 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else {

                    #line default
                    #line hidden
                    // Without the EventReminders permission, an invisible spacer of the same width
                    // keeps the other floated icons in place.
                    __w.Write("\r\n                    \r\n                        <div style=\"margin-t" +
                            "op: 8px; margin-right: 20px; width: 20px; visibility: hidden; float: righ" +
                            "t;\"></div>\r\n                    ");

                    #line 290 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\r\n                    <div style=\"float: right; margin-top: 8px; ma" +
                            "rgin-right: 20px; width: 20px;\" id=\"notifications\">\r\n                     " +
                            "   <a href=\"#\" class=\"notifications\" style=\"float: right; opacity: 1; " +
                            "color: #ffffff;\"><img alt=\"notifications\" src=\"");

                    #line 291 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/bell");

                    #line 291 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Notifications.Count == 0 ? "_grey" : "");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\"width=\"16\" height=\"16\"/><span ");

                    #line 291 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (hdcache.Notifications.Count == 0) {
                        __w.Write("style=\"display: none;\"");

                    #line 291 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">");

                    #line 291 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Notifications.Count > 0 ? hdcache.Notifications.Count.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                    </div>\r\n                    <div s" +
                            "tyle=\"float: right; margin-top: 8px; margin-right: 15px; width: 20px;\" id" +
                            "=\"unassignedtickets\">\r\n                        <a href=\"#\" class=\"unas" +
                            "signedtickets\" style=\"float: right; opacity: 1; color: #ffffff;\"><img alt" +
                            "=\"unassignedtickets\" src=\"");

                    #line 293 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/star");

                    #line 293 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Unassigned.Count > 0 ? "" : "_grey");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");

                    #line 293 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (hdcache.Unassigned.Count == 0) {
                        __w.Write("style=\"display: none;\"");

                    #line 293 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">");

                    #line 293 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hdcache.Unassigned.Count > 0 ? hdcache.Unassigned.Count.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                    </div> \r\n                    ");

                    #line 295 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Same mail server check as in the custom layout: any status other than "0"
                    // makes the error icon visible.
                    bool mailserveractive = false;
                    if (hdcache.Mailservers.Count > 0) {
                        foreach (string[] mailserver in hdcache.Mailservers) {

                            #line default
                            #line hidden

                            #line 298 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                            if (mailserver[1] != "0") { mailserveractive = true; }
                        }

                    #line default
                    #line hidden

                    #line 299 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(" \r\n                    <div style=\"float: right; margin-top: 8px; ma" +
                            "rgin-right: 10px; width: 20px; ");

                    #line 300 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Only the hidden case writes a display rule. An active server leaves the div
                    // at its default display.
                    if (!mailserveractive) {
                        __w.Write("display: none; ");

                    #line 300 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\" id=\"mailservererrors\">\r\n                        <a href=\"#\" style=" +
                            "\"float: right; color: #ffffff; padding-top: 2px;\"><img src=\"");

                    #line 301 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write(@"images/globe--exclamation.png"" align=""absbottom"" width=""16"" height=""16""/><span></span></a>
                        <div style=""display: none; width: 450px;"">
                        </div>
                    </div>
                   ");

                    #line 304 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n            </div>\r\n        </div>\r\n    ");

                #line 307 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden
            __w.Write("\r\n</div>\r\n\r\n");

            #line 310 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // Controls[0] is the server form holding the page content. It is rendered after the
            // top bar and before the shared pop-up containers.
            parameterContainer.Controls[0].RenderControl(__w);

            #line default
            #line hidden
            __w.Write(@"
  
  
  

    </div>
    <div id=""infoBalloon"" style=""display: none;"">
        <div style=""width: 16px; height: 16px; position: fixed""></div>
        <p style=""padding: 0px 10px; *padding: 10px; font-family: Helvetica;""></p>
    </div>
    <div id=""userdetailsdiv"" style=""display: none; position: fixed; top: 43px; right: 0px; z-index: 999;""></div>
    ");

            #line 321 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The pop-up panels and the snooze template are written for agents only. Other users
            // get only the balloon and user detail containers.
            if (LS.User.Current().IsAgent()) {
                __w.Write("\r\n        <div style=\"display: none; position: fixed; z-index: 999;border-radius" +
                        ":5px\" id=\"unassignedticketsdiv\">\r\n            <p class=\"rightmenuitemarrow\" s" +
                        "tyle=\"background-image: url(");

                #line 323 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
                        "p:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>" +
                        "\r\n            <p>");

                #line 324 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("Unassigned tickets", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write(":</p>\r\n            <div>\r\n                <table cellpadding=\"1\" style=\"wi" +
                        "dth: 100%;\">\r\n                    <tbody>\r\n                        ");

                #line 328 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Unassigned tickets are listed newest first, with no row limit, unlike the
                // 200-row limit in notificationsInit. An empty list shows "No new tickets."
                if (hdcache.Unassigned.Count > 0) {
                    List<LS.Models.Helpdesk.UnassignedNotification> notifications = hdcache.Unassigned.Values.ToList().OrderByDescending(x => x.Date).ToList();

                    #line default
                    #line hidden

                    #line 330 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    foreach (LS.Models.Helpdesk.UnassignedNotification notification in notifications) {
                        __w.Write("\r\n                                <tr class=\"popup\" rel=\"hdi||");

                        #line 332 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" data-tid=\"");

                        #line 332 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\">\r\n                                    <td valign=\"top\"><img style" +
                                "=\"margin: 1px 7px 7px;\" src=\"");

                        #line 333 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/star.png\" alt=\"New\"/></td>\r\n\t                                <td " +
                                "width=\"100%\">\r\n\t                                    <a class=\"stoppropag" +
                                "ation\" style=\"display: block;\" href=\"");

                        #line 335 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/Ticket.aspx?tid=");

                        #line 335 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\"><b style=\"width: 100%;\">#");

                        #line 335 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write(": ");

                        #line 335 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(notification.Subject));
                        
                        #line default
                        #line hidden
                        __w.Write(@"</b>
	                                        <div style=""margin-top: 5px; color:");

                        #line 336 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // The ticket type's colour styles its line, and its icon file and name
                        // come from the notification's type data.
                        __w.Write(notification.TicketType.Color);
                        
                        #line default
                        #line hidden
                        __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");

                        #line 336 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/icons/");

                        #line 336 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Icon);
                        
                        #line default
                        #line hidden
                        __w.Write("\"/>&nbsp;");

                        #line 336 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.TicketType.Name);
                        
                        #line default
                        #line hidden
                        __w.Write("</div>\r\n\t                                        <div style=\"font-size:" +
                                " 11px; margin-top: 5px;\">@");

                        #line 337 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // This date uses the user's format with the current culture, unlike the
                        // invariant culture in notificationsInit.
                        __w.Write(notification.Date.ToString(LS.User.Current().DateTimeFormat));
                        
                        #line default
                        #line hidden
                        __w.Write(@"</div>
                                        </a>
	                                </td>
	                                <td height=""100%""><div style=""min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ");

                        #line 339 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // A 5px stripe in the priority colour fills the last cell. Its "." is
                        // drawn in the same colour as the background, so it does not show.
                        __w.Write(notification.Priority.Color);
                        
                        #line default
                        #line hidden
                        __w.Write("; color: ");

                        #line 339 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Priority.Color);
                        
                        #line default
                        #line hidden
                        __w.Write("; margin: 0px;\">.</div></td>\r\n                                </tr>\r\n                " +
                                "            ");

                        #line 341 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden

                    #line 342 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }
                else {
                    __w.Write("\r\n                                <tr><td>");

                    #line 344 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.Tr.Do("No new tickets", LS.Tr.TranslationEncoding.Html));
                    
                    #line default
                    #line hidden
                    __w.Write(".</td></tr>\r\n                            ");

                    #line 345 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write(" \r\n                    </tbody>\r\n                </table>\r\n            </div>" +
                        "\r\n        </div>\r\n        <div style=\"display: none; position: fixed; z-index:" +
                        " 999;border-radius:5px\" id=\"notificationsdiv\">\r\n            <p class=\"rightmenu" +
                        "itemarrow\" style=\"background-image: url(");

                #line 350 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
                        "p:28px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>\r\n           " +
                        " <p>");

                #line 351 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("Notifications", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write(": <a style=\"float: right; margin-right: 10px; font-size: 12px; margin-top: -5px; " +
                        "color: #000000;\" href=\"#\" id=\"clearallnotifications\" class=\"btn\"" +
                        ">");

                #line 351 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("Clear all", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write("</a></p>\r\n            <div>\r\n                <table cellpadding=\"0\" style=\"widt" +
                        "h:100%; border-collapse: collapse;\">\r\n                    <tbody>\r\n                 " +
                        "       ");

                #line 355 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // The server writes a row only when there are no notifications. Otherwise the
                // table body starts empty, and notificationsInit appends rows to
                // '#notificationsdiv table tbody' in the browser.
                if (hdcache.Notifications.Count == 0) {
                    __w.Write("\r\n                            <tr><td style=\"padding-left: 5px\">");

                    #line 357 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.Html));
                    
                    #line default
                    #line hidden
                    __w.Write("</td></tr>  \r\n                        ");

                    #line 358 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </di" +
                        "v>\r\n        </div>\r\n        <div style=\"position: fixed; z-index: 999; border" +
                        "-radius: 5px;display: none;\" id=\"emailservererrorsdiv\">\r\n            <p class=\"" +
                        "rightmenuitemarrow\" style=\"background-image: url(");

                #line 362 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write(@"images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;""></p>
            <p>Helpdesk E-mail accounts:</p>
            <article style=""max-height: 430px; overflow-x: hidden; overflow-y: auto;"">
                <table style=""border-collapse: collapse; white-space: nowrap;"">
                    <tbody>
                        ");

                #line 366 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // i counts mail servers from 0. Even rows (0, 2, 4 …) get the #f6f6f6 background,
                // which stripes the table.
                int i = 0; foreach (string[] mailserver in hdcache.Mailservers) {
                    __w.Write("\r\n\t\t                    <tr ");

                    #line 367 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (i % 2 == 0) {
                        __w.Write("style=\"background-color: #f6f6f6;\"");

                        #line 367 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">\r\n                                <td>\r\n                                   " +
                            " <img src=\"");

                    #line 369 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/globe-green.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"paddi" +
                            "ng-top: 1px;\"/>&nbsp;\r\n                                    <b style=\"white" +
                            "-space: nowrap;\">");

                    #line 370 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Index 3 is shown in bold as the account label, and index 2 follows in
                    // brackets.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(mailserver[3]));
                    
                    #line default
                    #line hidden
                    __w.Write("</b>&nbsp;(");

                    #line 370 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(mailserver[2]));
                    
                    #line default
                    #line hidden
                    __w.Write(")\r\n                                    <br />\r\n                            " +
                            "        ");

                    #line 372 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Status "1" shows up to two error lines, from index 4 and index 5, each
                    // followed by index 6 as the last attempt. Status "2" shows a missing-server
                    // message, "3" a scan server message and "4" a spinner. "0" or any other value
                    // shows only the name line.
                    if (mailserver[1] == "1") {
                        #line default
                        #line hidden

                        #line 374 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // An empty string at index 4 or 5 skips that error line, so a status "1"
                        // server with no messages shows only its name.
                        if (mailserver[4] != "") {
                            __w.Write("\r\n                                            <span style=\"color:" +
                                    " red; float: left;\"><img src=\"");

                        #line 375 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Incomin" +
                                "g mail error: ");

                        #line 375 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(mailserver[4]));
                        
                        #line default
                        #line hidden
                        __w.Write("<br/>(Last tried:&nbsp;");

                        #line 375 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(mailserver[6]);
                        
                        #line default
                        #line hidden
                        __w.Write(")</span>\r\n                                        ");

                        #line 376 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 377 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (mailserver[5] != "") {
                            __w.Write("\r\n                                            <span style=\"color:" +
                                    " red; float: left;\"><img src=\"");

                        #line 378 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Incomin" +
                                "g mail error: ");

                        #line 378 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(mailserver[5]));
                        
                        #line default
                        #line hidden
                        __w.Write("<br/>(Last tried:&nbsp;");

                        #line 378 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(mailserver[6]);
                        
                        #line default
                        #line hidden
                        __w.Write(")</span>\r\n                                        ");

                        #line 379 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden

                        #line 380 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }
                    else if (mailserver[1] == "2") {
                        #line default
                        #line hidden
                        __w.Write("\r\n                                        <span style=\"color: red; f" +
                                "loat: left;\"><img src=\"");

                        #line 382 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;No m" +
                                "ailing server selected.</span>\r\n                                    ");

                        #line 383 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }
                    else if (mailserver[1] == "3") {
                        #line default
                        #line hidden
                        __w.Write("\r\n                                        <span style=\"color: red; f" +
                                "loat: left;\"><img src=\"");

                        #line 385 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Scanse" +
                                "rver down.</span>\r\n                                    ");

                        #line 386 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else if (mailserver[1] == "4") {
                        #line default
                        #line hidden
                        __w.Write("\r\n                                        <span style=\"color: red; f" +
                                "loat: left;\"><img src=\"");

                        #line 388 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;</s" +
                                "pan>\r\n                                    ");

                        #line 389 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n\t                    ");

                    #line 392 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // i is incremented at the end of each loop pass, driving the even/odd row
                    // striping.
                    i++; }

                    #line default
                    #line hidden
                    __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            <" +
                            "/article>\r\n        </div>\r\n        \r\n\r\n        <div style=\"display: none" +
                            "; position: fixed; z-index: 999; border-radius: 5px;\" id=\"eventremindersdiv" +
                            "\">\r\n            <p class=\"rightmenuitemarrow\" style=\"background-image: url(");

                #line 397 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; to" +
                        "p:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>\r" +
                        "\n            <p>");

                #line 398 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("Events", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write(":</p>\r\n            <div>\r\n                <table cellpadding=\"0\" style=\"widt" +
                        "h: 100%;\">\r\n                    <tbody>\r\n                        ");

                #line 402 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // One row is written per event reminder. Reminder entries get the class
                // "reminder", and change notices get "eventInfo". Events marked Delete or
                // DismissedDelete get "removedevent" with a default cursor, and have no popup
                // class, data-id, rel or calendar link.
                foreach (LS.Models.Helpdesk.EventNotification notification in hdcache.EventReminders) {
                    
                    #line default
                    #line hidden

                    #line 404 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    string cssClass = notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? "reminder"  : "eventInfo";
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n\t                        <tr  title=\"");

                    #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(notification.Event.Title));
                    
                    #line default
                    #line hidden
                    __w.Write("\" ");

                    #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.DismissedDelete)) {
                        __w.Write("class=\"popup eventRow ");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(cssClass));
                        
                        #line default
                        #line hidden
                        __w.Write("\" data-id=\"");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" rel=\"cal||");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("\"");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else {
                        __w.Write("class=\"removedevent eventRow ");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(cssClass));
                        
                        #line default
                        #line hidden
                        __w.Write("\" style=\"cursor: default; background-color: #ffffff;\"");

                        #line 405 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write(">\r\n                                <td valign=\"top\"><img src=\"");

                    #line 406 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/date");

                    #line 406 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Icon choice, traced: a change notice with Delete gives date_delete.png, and
                    // any other change notice, including DismissedDelete alone, gives
                    // date_edit.png. A reminder for a repeating event gives date_repeat.png, and
                    // any other reminder gives date.png.
                    __w.Write(!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) ? "_delete" : "_edit" : notification.Event.IsRepeating ? "_repeat" : "");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td>" +
                            "\r\n                                <td style=\"padding-right: 7px;white-space" +
                            ": nowrap;\">\r\n                                    ");

                    #line 407 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // For events that are not deleted, the row content opens a link to the
                    // calendar with reid set to the event id and edit=1.
                    if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.DismissedDelete)) {
                        __w.Write("\r\n                                        <a class=\"stoppropagation" +
                                "\" style=\"display: inline-block; vertical-align: middle; width: 307px;\" hr" +
                                "ef=\"");

                        #line 409 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("Calendar/Default.aspx?reid=");

                        #line 409 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("&edit=1\">\r\n                                    ");

                        #line 410 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden

                    #line 411 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    // Change notices show the title, the start, an optional repeat summary and the
                    // change text with who made it and when. They end with a tick button carrying
                    // data-id (event id) and data-info (reminder id).
                    if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder)) {
                        __w.Write("\r\n                                        <div style=\"display: inlin" +
                                "e-block; max-width: 307px;width: 307px;vertical-align: middle\">\r\n            " +
                                "                                <div> \r\n                                  " +
                                "                  <b style=\"white-space: nowrap;text-overflow: ellipsis;ma" +
                                "x-width: 310px;overflow: hidden;display: inline-block;\">");

                        #line 415 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(notification.Event.Title));
                        
                        #line default
                        #line hidden
                        __w.Write("</b>\r\n                                            </div>\r\n       " +
                                "                                     <div style=\"max-width: 307px;\">");

                        #line 417 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // All-day events show only the date in DateFormat followed by the
                        // translated "(all day)". Others use the full DateTimeFormat. Both use the
                        // current culture.
                        __w.Write(notification.Event.IsAllDay ? notification.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day", LS.Tr.TranslationEncoding.Html) + ")" : notification.Event.Start.ToString(LS.User.Current().DateTimeFormat));
                        
                        #line default
                        #line hidden
                        __w.Write("");

                        #line 417 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.IsRepeating ? ", " + notification.Event.GetRepeatSummary() : "");
                        
                        #line default
                        #line hidden
                        __w.Write(" </div>\r\n                                            <div style=\"max-" +
                                "width: 307px;white-space: normal\">\r\n                                   " +
                                "             <b style=\"color: #334499; font-weight: normal;\">\r\n        " +
                                "                                            ");

                        #line 421 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // Returns nothing, so it is called only for its effect on the
                        // notification, right before ReminderTypeString is read and written out.
                        notification.TranslateReminderTypes();
                        
                        #line default
                        #line hidden
                        __w.Write("");

                        #line 421 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(notification.ReminderTypeString));
                        
                        #line default
                        #line hidden
                        __w.Write(" ");

                        #line 421 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.Html));
                        
                        #line default
                        #line hidden
                        __w.Write(" ");

                        #line 421 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // When the notification has no user, the translated word "unknown" stands
                        // in for the name.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(notification.User != null ? notification.User.Name : LS.Tr.Do("unknown", LS.Tr.TranslationEncoding.Html)));
                        
                        #line default
                        #line hidden
                        __w.Write(".       \r\n                                                </b>\r\n  " +
                                "                                              <b style=\"color: #334499; font-" +
                                "weight: normal; font-size: 11px;\">\r\n                                  " +
                                "                  @");

                        #line 424 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.ChangeDate.ToString(LS.User.Current().DateTimeFormat));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                                </b>\r\n            " +
                                "                                </div>\r\n                                    " +
                                "    </div>\r\n                                        ");

                        #line 428 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.DismissedDelete)) {
                        	__w.Write("\r\n                                            </a>\r\n                 " +
                                     "                       ");

                        #line 429 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        __w.Write("\r\n                                        <div style=\"text-align: r" +
                                "ight; width: 70px; vertical-align: middle; display: inline-block\">\r\n      " +
                                "                                      <b class=\"btn checkevent\" styl" +
                                "e=\"display:inline-block;\" data-id=\"");

                        #line 431 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" data-info=\"");

                        #line 431 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.ReminderID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" title=\"clear\"><img alt=\"\" src=\"");

                        #line 431 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/tick.png\"/></b>\r\n                                        </div>" +
                                "\r\n                                    ");

                        #line 433 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    } else {
                        #line default
                        #line hidden
                        // Reminders show the title, the start, the due text and a snooze selector
                        // with Snooze and Dismiss buttons, all keyed by the event id through rel.
                        __w.Write("\r\n                                        <b style=\"white-space: nowr" +
                                "ap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inlin" +
                                "e-block;\">");

                        #line 434 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(notification.Event.Title));
                        
                        #line default
                        #line hidden
                        __w.Write("</b>\r\n                                        <div style=\"max-width:" +
                                " 300px;\">");

                        #line 435 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.IsAllDay ? notification.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day", LS.Tr.TranslationEncoding.Html) + ")" : notification.Event.Start.ToString(LS.User.Current().DateTimeFormat));
                        
                        #line default
                        #line hidden
                        __w.Write("");

                        #line 435 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.IsRepeating ? ", " + notification.Event.GetRepeatSummary() : "");
                        
                        #line default
                        #line hidden
                        __w.Write(" </div>\r\n                                        <div style=\"max-widt" +
                                "h: 300px; ");

                        #line 436 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // The due text turns red once the start is earlier than the server's local
                        // DateTime.Now.
                        if (notification.Event.Start < DateTime.Now) {
                        	__w.Write("color: red;");

                        #line 436 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        __w.Write("\">");

                        #line 436 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.DueString);
                        
                        #line default
                        #line hidden
                        __w.Write("</div>\r\n                                        ");

                        #line 437 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.DismissedDelete)) {
                        	__w.Write("\r\n                                            </a>\r\n                 " +
                                     "                       ");

                        #line 438 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        __w.Write("\r\n                                        <div style=\"width: 380px;" +
                                "\">\r\n                                            <select class=\"snoozeze" +
                                "lect stylish\" style=\"width: 175px; float: left;\">\r\n                     " +
                                "                           ");

                        #line 440 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // The "before start" options are offered only while the event has not
                        // started. They use negative minute values, -5 and -10, to tell them apart
                        // from the positive snooze delays.
                        if (notification.Event.Start > DateTime.Now) {
                            __w.Write("\r\n                                                    <optgroup c" +
                                    "lass=\"removableoptgroup\">\r\n                                       " +
                                    "                 <option value=\"-5\">5 ");

                        #line 442 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write(" ");

                        #line 442 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                        <opt" +
                                "ion value=\"-10\">10 ");

                        #line 443 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write(" ");

                        #line 443 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    </optgrou" +
                                "p>\r\n                                                ");

                        #line 445 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        __w.Write("\r\n                                                <optgroup label=\"----" +
                                "----------------\">\r\n                                                  " +
                                "  <option value=\"5\">5 ");

                        #line 447 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"10\">10 ");

                        #line 448 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"15\">15 ");

                        #line 449 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"30\">30 ");

                        #line 450 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                </optgroup>" +
                                "\r\n                                                <optgroup label=\"----" +
                                "----------------\">\r\n                                                  " +
                                "  ");

                        #line 452 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // j doubles from 1, giving 1, 2, 4 and 8, and stops at 16. The options
                        // have the values 60, 120, 240 and 480 minutes, labelled with the
                        // lowercased translated "hours".
                        for (int j = 1; j < 9; j = j * 2) {
                            #line default
                            #line hidden
                            __w.Write("\r\n                                                        <option" +
                                    " value=\"");

                        #line 454 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(j * 60);
                        
                        #line default
                        #line hidden
                        __w.Write("\">");

                        #line 454 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(j);
                        
                        #line default
                        #line hidden
                        __w.Write(" ");

                        #line 454 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>    \r\n                                                    ");

                        #line 455 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        }

                        #line default
                        #line hidden
                        // All option values are minutes: 720 is half a day, 1440 to 5760 are one
                        // to four days, 10080 is one week and 20160 is two weeks.
                        __w.Write("\r\n                                                    <option value=\"72" +
                                "0\">0.5 ");

                        #line 456 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                </optgroup>" +
                                "\r\n                                                <optgroup label=\"----" +
                                "----------------\">\r\n                                                  " +
                                "  <option value=\"1440\">1 ");

                        #line 458 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("day", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"2880\">2 ");

                        #line 459 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"4320\">3 ");

                        #line 460 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"5760\">4 ");

                        #line 461 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                </optgroup>" +
                                " \r\n                                                <optgroup label=\"----" +
                                "----------------\">\r\n                                                  " +
                                "  <option value=\"10080\">1 ");

                        #line 463 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("week", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write("</option>\r\n                                                    <option va" +
                                "lue=\"20160\">2 ");

                        #line 464 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.Html).ToLower());
                        
                        #line default
                        #line hidden
                        __w.Write(@"</option>
                                                </optgroup>
                                            </select>
                                            <div style=""margin-left: 5px; float: left;"" href=""#"" rel=""");

                        #line 466 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        // The Snooze and Dismiss controls carry the event id in rel, which
                        // identifies the event they act on.
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");

                        #line 466 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("Snooze", LS.Tr.TranslationEncoding.Html));
                        
                        #line default
                        #line hidden
                        __w.Write(@"</b></div>
                                            <div style=""text-align: right; float: right;"">
                                                <div href=""#"" rel=""");

                        #line 468 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(notification.Event.EventID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" class=\"dismissevent btn\">\r\n                                           " +
                                "         <b style=\"font-weight: normal;\">");

                        #line 469 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                        __w.Write(LS.Tr.Do("Dismiss", LS.Tr.TranslationEncoding.Html));
                        
                        #line default
                        #line hidden
                        __w.Write("</b>\r\n                                                </div>\r\n         " +
                                "                                   </div>\r\n                             " +
                                "           </div>\r\n                                    ");

                        #line 473 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\r\n                                    ");

                    #line 474 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Delete) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.DismissedDelete)) {
                    	__w.Write("\r\n                                    </a>\r\n                                " +
                                "    ");

                        #line 475 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    }

                    #line default
                    #line hidden
                    __w.Write("\r\n                                </td>\r\n                               " +
                            " <td><div style=\"width: 10px;\">&nbsp;</div></td>\r\n                          " +
                            "  </tr>\r\n                        ");

                    #line 478 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                // A hidden #snoozeselect holds the same minute values as the per-row selectors. It
                // always includes the "before start" group, marked removableoptgroup. Its hour
                // labels are not lowercased.
                __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </di" +
                        "v>\r\n        </div>\r\n        <select id=\"snoozeselect\" style=\"display: none;" +
                        "\">\r\n            <optgroup class=\"removableoptgroup\">\r\n                <optio" +
                        "n value=\"-5\">5 ");

                #line 482 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write(" ");

                #line 482 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"-10\">10 ");

                #line 483 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write(" ");

                #line 483 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"----------" +
                        "----------\">\r\n                <option value=\"5\">5 ");

                #line 485 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"10\">10 ");

                #line 486 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"15\">15 ");

                #line 487 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"30\">30 ");

                #line 488 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"------------" +
                        "--------\">\r\n                ");

                #line 490 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                // Same 1, 2, 4, 8 doubling as the per-row selectors, giving option values of 60,
                // 120, 240 and 480.
                for (int hours = 1; hours < 9; hours = hours * 2) {
                    #line default
                    #line hidden
                    __w.Write("\r\n                    <option value=\"");

                    #line 492 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hours * 60);
                    
                    #line default
                    #line hidden
                    __w.Write("\">");

                    #line 492 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(hours);
                    
                    #line default
                    #line hidden
                    __w.Write(" ");

                    #line 492 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                    __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.Html));
                    
                    #line default
                    #line hidden
                    __w.Write("</option>    \r\n                ");

                    #line 493 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                }

                #line default
                #line hidden
                __w.Write("\r\n                <option value=\"720\">0.5 ");

                #line 494 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"-------------" +
                        "-------\">\r\n                <option value=\"1440\">1 ");

                #line 496 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("day", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"2880\">2 ");

                #line 497 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"4320\">3 ");

                #line 498 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"5760\">4 ");

                #line 499 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup> \r\n            <optgroup label=\"-------------" +
                        "-------\">\r\n                <option value=\"10080\">1 ");

                #line 501 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("week", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"20160\">2 ");

                #line 502 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.Html).ToLower());
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n        </select>\r\n    ");

                #line 504 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

            #line default
            #line hidden
            #line 505 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            // The inactive agent warning is shown when the help desk is enabled, the user is
            // inactive and the session has no "inactiveagenterror" entry. The session entry must
            // be set elsewhere to hide the warning for the rest of the session.
            if (!(bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive && Session["inactiveagenterror"] == null) {
                __w.Write("\r\n        <div id=\"inactiveagenterror\" style=\"position: fixed; top: 40px; rig" +
                        "ht:10px; padding: 10px; border-radius: 3px; background-color: #ffffff; color: #" +
                        "ff0000; cursor: pointer; box-shadow: 0 4px 8px #888888; border: 1px solid #b6b6b" +
                        "6; z-index: 1001;\">\r\n            \r\n            <span style=\"float: left; mar" +
                        "gin-left: 4px;\">");

                #line 507 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("You are currently an inactive helpdesk agent", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write(".</span><br class=\"clear\"/>\r\n            <table>\r\n                <tr>\r\n      " +
                        "              <td><img width=\"16\" height=\"16\" src=\"");

                #line 510 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/evinformation.png\" alt=\"\" align=\"absbottom\" style=\"float: left; margin-" +
                        "top: 2px;\"></td>\r\n                    <td><span style=\"color: #000000; float" +
                        ": left; margin-top: 2px;\"><a href=\"http://www.vendor.example/kb/204/you-are-cur" +
                        "rently-an-inactive-helpdesk-agent.html\" target=\"_blank\">");

                #line 511 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("Click here", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write("</a> ");

                #line 511 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("to resolve this notification", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write(".</span></td>\r\n                </tr>\r\n            </table>\r\n            <br" +
                        " class=\"clear\"/>\r\n            <a href=\"#\" class=\"btn\" style=\"margin-left: 3px;" +
                        "\">");

                #line 514 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
                __w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.Html));
                
                #line default
                #line hidden
                __w.Write("</a>\r\n        </div>\r\n    ");

                #line 515 "C:\\Source\\RalvorixWeb\\helpdesk\\Client.master"
            }

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(helpdesk_client_master __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The doctype and html opening tag are plain literal text, so the head and body
            // controls render between fixed strings.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" >

    "));
            // The head is built, with all four of its children, before it is added.
            System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The body is built, with its form and MainContent placeholder, before it is added.
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2 = this.__BuildControlBody1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
</html>
"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
