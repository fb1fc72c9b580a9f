/*
 * Builds the Scanning section's nested master layout, which sits inside main.master.
 * FrameworkInitialize calls __BuildControlTree, which sets MasterPageFile to main.master and
 * registers two content templates. Each template's builder method wraps one content-page
 * placeholder and installs a custom render delegate. The head delegate writes no-cache headers,
 * styles, script references and hover-popup script, then the content page's head markup. The main
 * delegate writes a permission-dependent left menu, optional per-server popups, then the content
 * page's main markup. Menu choices read the user's roles, the request URL and "det" value, and the
 * outer master's ScanServers table and reportamounts counts on every render.
 */
namespace ASP {
    
    
    /// <summary>
    /// scanning_scanning_master 的类。
    /// </summary>
    public class scanning_scanning_master : global::Scanning_Scanning {
        
        /// <summary>
        /// Holds the template a content page supplies for HeadContent. __BuildControlHeadContent
        /// overwrites it from ContentTemplates whenever that dictionary is non-null, so a value set
        /// earlier through Template_HeadContent does not survive the build in that case.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Holds the template for MainContent and is read by __BuildControlMainContent. When it is
        /// still null after the ContentTemplates lookup, the MainContent placeholder is left with
        /// no children at all.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_MainContent;
        
        /// <summary>
        /// Static, so every instance in the application domain shares one value. The first
        /// constructor call sets it to true, and later calls find it already true and leave it
        /// unchanged.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Runs before FrameworkInitialize. The virtual path and the placeholder name list are
        /// therefore in place before __BuildControlTree registers templates and sets the outer
        /// master file.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_scanning_master() {
            this.AppRelativeVirtualPath = "~/Scanning/Scanning.master";
            if ((global::ASP.scanning_scanning_master.@__initialized == false)) {
                global::ASP.scanning_scanning_master.@__initialized = true;
            }
            // Each name added here has a matching placeholder built below, with IDs "HeadContent"
            // and "MainContent". Adding a placeholder to the layout means adding its name here as
            // well as a builder and render method for it.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }
        
        /// <summary>
        /// TemplateInstance.Single marks the template as instantiated once, which lets controls
        /// inside it be referenced directly. TemplateContainer names MasterPage as the container
        /// type for binding expressions in the template. The getter and setter only pass through to
        /// __Template_HeadContent.
        /// </summary>
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Same shape as Template_HeadContent, backed by __Template_MainContent. A value set here
        /// is replaced during the build whenever ContentTemplates is non-null.
        /// </summary>
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        /// <summary>
        /// Creates this master's HeadContent placeholder, stores it in the HeadContent member and
        /// fills it. A supplied "HeadContent" template is instantiated into it. When the template
        /// is null, a single whitespace literal is added instead, so the placeholder always has at
        /// least one child. The returned control becomes child 0 of the container in
        /// __BuildControlContent1, and __RenderContent1 renders that index.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlHeadContent() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.HeadContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "HeadContent";
            // The null check guards the indexer. If ContentTemplates is null, the field keeps its
            // current value, which may be one assigned through Template_HeadContent.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null)) {
                // Runs the content page's template with this placeholder as the target, so the
                // content page's head controls become the placeholder's children and render where
                // the placeholder renders.
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            else {
                // Fallback used only when no template is available. It contributes nothing but a
                // line break and spaces to the output.
                global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    "));
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builder for the template that __BuildControlTree registers as "HeadContent". It receives
        /// the container created for that slot in main.master. It adds only the HeadContent
        /// placeholder as a parsed child, then replaces the container's normal child rendering with
        /// __RenderContent1. That delegate renders Controls[0] itself, so the placeholder must stay
        /// the first child. Adding another sub-object ahead of it would make index 0 point at the
        /// wrong control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            // Building the placeholder here, rather than in the constructor, means the content
            // page's head template is instantiated each time this builder runs for a container.
            @__ctrl1 = this.@__BuildControlHeadContent();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // With a render delegate set, the container's markup comes entirely from
            // __RenderContent1. That method writes the literal text and chooses where the child
            // placeholder appears, so child order alone no longer decides the output.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head output in a fixed order: cache headers, inline CSS, five versioned
        /// script references, the inline script, then the content page's head controls. The content
        /// page's markup comes last, so its scripts run after the files referenced here. The inline
        /// script uses $ without loading jQuery here, so jQuery must already be defined on the page
        /// when this markup executes.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
 
 // Ugly header fix
 Response.CacheControl = "no-cache";
 Response.AddHeader("Pragma", "no-cache");
 Response.Expires = -1;

            // The layout depends on matching widths. #navigationLeft is fixed 70px from the top,
            // 210px wide and 100% high. #contentSite has margin-left 210px plus 10px padding, so
            // page content starts at 220px, just right of the menu. Changing the menu width means
            // changing that margin too. The three popup blocks start with display none at left
            // -999px, and the inline script moves them into view on hover.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n                body {\r\n             \r\n                font-family: Arial, sans-serif;\r\n                font-size: 12px;\r\n                margin: 1px 0px 20px 0px;\r\n                color: #333333;\r\n                min-width: 1000px;\r\n                padding: 0;\r\n                margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n\r\n       /* MENU LEFT */\r\n        #navigationLeft {\r\n            position: fixed;\r\n        \ttop:70px;\r\n            left: 0px;\r\n            width: 210px;                       /*EDITED*/\r\n\t\t\theight:100%;\r\n\t\t\tborder-right: 1px solid #B6B6B6;\r\n\t\t\tbackground-color: white;\r\n\t\t\tz-index: 10;\r\n        }\r\n        #navigationLeft a \r\n        {\r\n            width: 170px;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n            white-space: nowrap;\r\n            word-break: break-all;\r\n            display: block;\r\n            float: left;\r\n        }\r\n        \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n            left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  \r\n            margin-left: 210px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-left: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n    \r\n          \r\n            color: black;          \r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n            width: 100%;\r\n        }\r\n       \r\n\r\n        \r\n        /* PAGE TEST */\r\n        .content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r\n\r\n        \r\n        .configcell {\r\n            background-color: white;\r\n           border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n                width: 100%;\r\n            float: left;\r\n            padding: 0px;\r\n            margin-top: -13px;\r\n            padding-bottom: 10px;\r\n        \r\n}\r\n\r\n.btn img {\r\n    float: left;\r\n}\r\n.showdetails img {\r\n    float: left;\r\n}\r\na.scannow {\r\n    width: 75px;\r\n}\r\n#navigationLeft {\r\n    overflow-y: auto;\r\n    \r\n}\r\n#navigationLeft a.active{ color: #FF6600;} \r\n\r\n\r\n\r\n\r\n\r\n/* UI SPINNER TIME */\r\n\r\n\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: middle; \r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;\r\n    vertical-align: middle;\r\n}\r\n.ui-spinner-button {\r\n    cursor: default;\r\n    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n.ui-spinner a.ui-spinner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    border-top: medium none;\r\n}\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top: -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\nspan.ui-spinner {\r\n    background: none repeat scroll 0 0 transparent;\r\n}\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-position: -65px -16px;\r\n}    \r\n\r\n#actworkscan h5\r\n{\r\n    margin-top: 5px;    \r\n}\r\n\r\n#scanningtargetstblleft, #assetradartblleft, #assetradarlogtblleft {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    border: 1px solid #888;\r\n    border-left: none;\r\n    background-color: #ffffff;\r\n    padding: 5px 5px 0px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-bottom-right-radius: 5px;\r\n    border-bottom-left-radius: 5px;\r\n    box-shadow: 3px 0px 6px #999;\r\n    z-index: 100;\r\n}\r\n</style>\r\n    <script src=\"");
            // Every script URL starts with LS.General.PathPrefix() and ends with a query string
            // holding the HTML-encoded result of LS.General.GetWebversion(false). Each web version
            // therefore produces a distinct URL, so caches holding an older copy of the file are
            // not reused.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/globalize.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.jeditable.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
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
            // On ready, the script turns off AJAX caching, keeps .configheader aligned during
            // horizontal scroll, and floats #contentSite left when .configtable is wider than
            // #contentSite minus 50px. It also copies each menu link's text into its title.
            // Hovering a menu row places its popup at the row's right edge. If the popup would
            // pass the window's right edge, it moves to the row's left instead and its connector
            // div is hidden. Leaving the row or popup hides it after 100ms, and entering either
            // one clears that timer. Example: left 200, popup 300 wide, window 480 gives 505 >
            // 480, so it flips.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n            var confhleft = parseInt($('.configheader').css('left'));\r\n\r\n            $(window).scroll(function () {\r\n                $('.configheader').css({ 'left': confhleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#contentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width());\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let's float...\r\n\r\n            $('#navigationLeft a').each(function() { $(this).attr('title', $(this).text()); });\r\n        });\r\n\r\n        $(document).on('mouseover', '.scanningtargetsmenuleft', function (e) {\r\n            clearTimeout(window.serveroptionstimeout);\r\n            var left = $(this).offset().left + $(this).width();\r\n            var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n            $('#scanningtargetstblleft').hide();\r\n            $('#scanningtargetstblleft').show();\r\n            $('#scanningtargetstblleft').removeClass();\r\n            $('#scanningtargetstblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n            $('#scanningtargetstblleft div').css('height', ($('#scanningtargetstblleft').height() - 15) + 'px');\r\n            if (left + $('#scanningtargetstblleft').width() + 5 > $(window).width()) {\r\n                $('#scanningtargetstblleft').css({ 'left': $(this).offset().left - $('#scanningtargetstblleft').width() - 5 + 'px' });\r\n                $('#scanningtargetstblleft div').hide();\r\n            } else {\r\n                $('#scanningtargetstblleft div').show();\r\n            }\r\n        });\r\n        $(document).on('mouseout', '.scanningtargetsmenuleft', function (e) {\r\n            window.serveroptionstimeout = setTimeout(function () {\r\n                $('#scanningtargetstblleft').hide();\r\n                $('#scanningtargetstblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });\r\n        $(document).on('mouseover', '#scanningtargetstblleft', function (e) {\r\n            clearTimeout(window.serveroptionstimeout);\r\n            $('#scanningtargetstblleft').show();\r\n        });\r\n        $(document).on('mouseout', '#scanningtargetstblleft', function (e) {\r\n            window.serveroptionstimeout = setTimeout(function () {\r\n                $('#scanningtargetstblleft').hide();\r\n                $('#scanningtargetstblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });   \r\n\r\n        $(document).on('mouseover', '.assetradarmenuleft', function (e) {\r\n            clearTimeout(window.assetradartimeout);\r\n            var left = $(this).offset().left + $(this).width();\r\n            var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n            $('#assetradartblleft').hide();\r\n            $('#assetradartblleft').show();\r\n            $('#assetradartblleft').removeClass();\r\n            $('#assetradartblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n            $('#assetradartblleft div').css('height', ($('#assetradartblleft').height() - 15) + 'px');\r\n            if (left + $('#assetradartblleft').width() + 5 > $(window).width()) {\r\n                $('#assetradartblleft').css({ 'left': $(this).offset().left - $('#assetradartblleft').width() - 5 + 'px' });\r\n                $('#assetradartblleft div').hide();\r\n            } else {\r\n                $('#assetradartblleft div').show();\r\n            }\r\n        });\r\n        $(document).on('mouseout', '.assetradarmenuleft', function (e) {\r\n            window.assetradartimeout = setTimeout(function () {\r\n                $('#assetradartblleft').hide();\r\n                $('#assetradartblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });\r\n        $(document).on('mouseover', '#assetradartblleft', function (e) {\r\n            clearTimeout(window.assetradartimeout);\r\n            $('#assetradartblleft').show();\r\n        });\r\n        $(document).on('mouseout', '#assetradartblleft', function (e) {\r\n            window.assetradartimeout = setTimeout(function () {\r\n                $('#assetradartblleft').hide();\r\n                $('#assetradartblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });   \r\n\r\n        $(document).on('mouseover', '.assetradarlogmenuleft', function (e) {\r\n            clearTimeout(window.assetradarlogtimeout);\r\n            var left = $(this).offset().left + $(this).width();\r\n            var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n            $('#assetradarlogtblleft').hide();\r\n            $('#assetradarlogtblleft').show();\r\n            $('#assetradarlogtblleft').removeClass();\r\n            $('#assetradarlogtblleft').css({ 'left': left + 'px', 'top': top + 'px' });\r\n            $('#assetradarlogtblleft div').css('height', ($('#assetradarlogtblleft').height() - 15) + 'px');\r\n            if (left + $('#assetradarlogtblleft').width() + 5 > $(window).width()) {\r\n                $('#assetradarlogtblleft').css({ 'left': $(this).offset().left - $('#assetradarlogtblleft').width() - 5 + 'px' });\r\n                $('#assetradarlogtblleft div').hide();\r\n            } else {\r\n                $('#assetradarlogtblleft div').show();\r\n            }\r\n        });\r\n        $(document).on('mouseout', '.assetradarlogmenuleft', function (e) {\r\n            window.assetradarlogtimeout = setTimeout(function () {\r\n                $('#assetradarlogtblleft').hide();\r\n                $('#assetradarlogtblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });\r\n        $(document).on('mouseover', '#assetradarlogtblleft', function (e) {\r\n            clearTimeout(window.assetradarlogtimeout);\r\n            $('#assetradarlogtblleft').show();\r\n        });\r\n        $(document).on('mouseout', '#assetradarlogtblleft', function (e) {\r\n            window.assetradarlogtimeout = setTimeout(function () {\r\n                $('#assetradarlogtblleft').hide();\r\n                $('#assetradarlogtblleft').css('left', '-999px;');\r\n            }, 100);\r\n        });\r\n    </script>\r\n    ");
 // Controls[0] is the HeadContent placeholder added by __BuildControlContent1. Rendering it here
 // puts the content page's head markup after this master's scripts and styles.
 parameterContainer.Controls[0].RenderControl(__w); 
            @__w.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }
        
        /// <summary>
        /// Builds the MainContent placeholder the same way as HeadContent. It stores the
        /// placeholder in the MainContent member and instantiates the content page's "MainContent"
        /// template when one is found. It returns the placeholder for __BuildControlContent2 to add
        /// as the container's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlMainContent() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            // Unlike the head placeholder, there is no default content here. When no template is
            // supplied, the placeholder stays empty and renders nothing inside #contentSite.
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builder for the template registered as "MainContent". It adds the MainContent
        /// placeholder as the only parsed child and installs __RenderContent2 as the renderer. That
        /// method renders Controls[0] inside #contentSite, so the placeholder must remain the first
        /// child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            @__ctrl1 = this.@__BuildControlMainContent();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the left menu table, the optional server popups and the #contentSite wrapper
        /// around the content page's main markup. Sections appear in this order: report options
        /// (report pages only), scanning options, data selection and OID scanning, asset radar, the
        /// agent section, status counts, then errors. Each section is gated by the current user's
        /// roles. LS.User.Current() is called again for every check rather than cached. The method
        /// reads the outer master, cast to main, for ScanServers and reportamounts.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n      <div id=\"navigationLeft\" >\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n            ");

                // The test uses the whole URL text, query string included. Any request whose URL
                // contains "report.aspx" gets the report option sections, and the rest of the menu
                // follows them.
                if (Request.Url.ToString().Contains("report.aspx"))
                {
                        // On asset radar report pages, an Actions section comes first with three
                        // links. Their href is "#", so clicking them does nothing by itself; their
                        // behavior depends on script bound to the ids assetRadarAddToQueue,
                        // assetRadarDelete and assetRadarDeleteAll.
                        if (IsAssetRadar)
                        {

            @__w.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">\r\n                                Actions\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/fullscan.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"assetRadarAddToQueue\" href=\"#\">Add To Scanning Queue</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"assetRadarDelete\" href=\"#\">Delete Logs</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sweep.png\" border=\"0\" align=\"absbottom\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a id=\"assetRadarDeleteAll\" href=\"#\">Delete All Logs</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
 }
            @__w.Write("\r\n\r\n                    <tr>\r\n                        <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; ");
 // The top border is added only when the Actions section was written just above. A border
 // therefore separates the two sections without doubling up when Report Options comes first.
 if (IsAssetRadar) { @__w.Write("border-top: 1px solid #b6b6b6;"); }
            @__w.Write("\">\r\n                            Report Options\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n \r\n                                ");
 // The rescan, wake-on-LAN and ping rows are written with display none. They stay invisible unless
 // page script changes their style. They are written only on report pages that are not asset radar
 // pages.
 if (IsAssetRadar == false)
                                {
                                    // The null test on Request["det"] runs first, and &&
                                    // short-circuits, so ToLower is never called on a missing
                                    // value. The comparisons are case-insensitive through ToLower.
                                    // Example: det=Changes lowercases to "changes", so the rescan
                                    // row is omitted even with the Scansourcescanning permission.
                                    // A missing det also omits it.
                                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Scansourcescanning) && Request["det"] != null && Request["det"].ToLower() != "changes" && Request["det"].ToLower() != "web50deploymentlogs")
                                    {

            @__w.Write("\r\n                                        <tr id=\"rescanrow\" style=\"display: none;\">\r\n                                            <td width=\"16\" align=\"left\">\r\n                                                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("actions/fullscan.png\" width=\"16\" height=\"16\" />\r\n                                            </td>\r\n                                            <td class=\"stippel\">\r\n                                                <a class=\"clickrescan clicklink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("rescan.aspx?");
            // The url member is written without encoding and placed after "rescan.aspx?". It must
            // already be a valid query string fragment. The link targets the frame named frmrescan
            // instead of the current window.
            @__w.Write(url);
            @__w.Write("&amp;full=1\"\r\n                                                    target=\"frmrescan\">Rescan Assets</a>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
 }
                                    // The wake-on-LAN row needs the
                                    // ScanspecialcredentialstaskTrigger permission and a det value
                                    // other than "web50deploymentlogs". Unlike the rescan row,
                                    // det=changes still shows it. It uses the same rescan.aspx URL
                                    // with wol=1 added.
                                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ScanspecialcredentialstaskTrigger) && Request["det"] != null && Request["det"].ToLower() != "web50deploymentlogs")
                                    {

            @__w.Write("\r\n                                        <tr id=\"wolrow\" style=\"display: none;\">\r\n                                            <td width=\"16\" align=\"left\">\r\n                                                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                                            </td>\r\n                                            <td class=\"stippel\">\r\n                                                <a class=\"clickwol clicklink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("rescan.aspx?");
            @__w.Write(url);
            @__w.Write("&amp;full=1&amp;wol=1\"\r\n                                                   target=\"frmrescan\">Wake On Lan Assets</a>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
 }
            // The ping row has no permission check. It appears, hidden, on every non-asset-radar
            // report page and calls the page function pingassets() when clicked.
            @__w.Write("\r\n                                    <tr id=\"pingassetrow\" style=\"display: none;\">\r\n                                        <td width=\"16\" align=\"left\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("actions/tester.png\" width=\"16\" height=\"16\" />\r\n                                        </td>\r\n                                        <td class=\"stippel\">\r\n                                            <a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pingassets()\">Ping Assets </a>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                                }

            // The three export links are written on all report pages, asset radar included. Excel
            // uses export=xls with no type parameter, while CSV and XML both add type=2. Each
            // appends the url member so the export receives the current report's query.
            @__w.Write("\r\n\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xls&amp;");
            @__w.Write(url);
            @__w.Write("\" id=\"exportxls\">Export to Excel</a>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=csv&amp;type=2&amp;");
            @__w.Write(url);
            @__w.Write("\">Export to CSV</a>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\" align=\"left\">\r\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n                                    </td>\r\n                                    <td class=\"stippel\">\r\n                                        <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xml&amp;type=2&amp;");
            @__w.Write(url);
            @__w.Write("\">Export to XML</a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n            ");
 // The Deployment section is written hidden with class deploymentMenu on non-asset-radar report
 // pages. Its single link has href "#" and class executeNow, so it acts only through script bound
 // to that class.
 if (IsAssetRadar == false)
                            {

            @__w.Write("\r\n                <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                    <td class=\"tabheader\" style=\"border-top:1px solid #b6b6b6;\">\r\n                        Deployment\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"deploymentMenu\" style=\"display: none\">\r\n                    <td>\r\n                        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy Package</a></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            ");
 }
 }
 // The Scanning Options section appears when the user has either EditsettingsServers or
 // Neverscanedrules. On report pages it gains a top border because report sections precede it. On
 // other pages it is the first section, so no top border is drawn.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditsettingsServers) || LS.User.Current().IsInRole(LS.Enums.Permission.Neverscanedrules))
                    { 

            @__w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; ");
 if (Request.Url.ToString().Contains("report.aspx")) { @__w.Write("border-top:1px solid #b6b6b6;"); }
            @__w.Write("\">\r\n                                Scanning Options\r\n                            </td>\r\n                        </tr> \r\n                        <tr>\r\n                          <td>\r\n                              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                              ");
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditsettingsServers))
                                 {

            @__w.Write("\r\n                                 <tr class=\"scanningtargetsmenuleft\">\r\n                                   <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/setup.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                     <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/ScanningMethods/\" id=\"scanningtargets\">Scanning Targets</a>");
 // The right arrow is drawn only when ScanServers has more than one row. This matches the check at
 // 421 that decides whether the #scanningtargetstblleft popup exists for the hover script to show.
 if (((global::main)this.Master).ScanServers.Rows.Count > 1)
                                                { 
            @__w.Write("<img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
 } 
            @__w.Write("</td>\r\n                                 </tr>\r\n                              ");
 } 
                              // The credentials link is checked separately from the section gate.
                              // A user with only EditsettingsServers gets a section containing
                              // just Scanning Targets.
                              if (LS.User.Current().IsInRole(LS.Enums.Permission.Neverscanedrules))
                                 {

            @__w.Write("\r\n                                 <tr>\r\n                                   <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/key.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                     <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Credentials/\" id=\"credentials\">Scanning Credentials</a></td>\r\n                                 </tr>\r\n                              ");
 } 
            @__w.Write("\r\n                              </table>\r\n                          </td>\r\n                        </tr> \r\n                    ");
 } 
 // Configwizard alone controls two sections: Data Selection, with file and registry, interval and
 // performance links, and Custom OID Scanning, with targets, importer and library links.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.Configwizard))
                    { 

            @__w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Data Selection\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                            <tr>\r\n                               <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/magnifier_zoom_in.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/CustomScanning\" id=\"customscan\">File &amp; Registry Scanning</a></td>\r\n                             </tr>\r\n                             <tr>\r\n                               <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lastseen.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Itemwaittime\" id=\"waittime\">Scanned Item Interval</a></td>\r\n                             </tr>\r\n                            <tr>\r\n                                <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/performance.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/PerformanceScanning\" id=\"PerformanceScanning\">Performance Scanning</a></td>\r\n                            </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n            \r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Custom OID Scanning\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td>\r\n                              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/node-design.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/CustomOidScanning/\" id=\"CustomOidScanning\">OID Scanning Targets</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/node.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/CustomOidScanning/MibBrowser.aspx\" id=\"MibBrowser\">MIB Importer</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/nodes.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/CustomOidScanning/OidExplorer.aspx\" id=\"OidExplorer\">MIB Library</a></td>\r\n                                </tr>\r\n                              </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
 }
 // The Asset Radar section uses the same EditsettingsServers permission as Scanning Targets and
 // the Scanning Queue link. Revoking that one permission removes all three together.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditsettingsServers))
                            { 

            @__w.Write("\r\n                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                    Asset Radar\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                        <tr class=\"assetradarmenuleft\">\r\n                                            <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/magnifier.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/\" id=\"assetradar\">Compatibility &amp; Settings</a>");
 // The arrow here marks that the #assetradartblleft popup is written below, which again happens
 // only with more than one scan server.
 if (((global::main)this.Master).ScanServers.Rows.Count > 1)
                                                {
            @__w.Write("<img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
 } 
            @__w.Write("</td>\r\n                                        </tr>\r\n                                        <tr class=\"assetradarlogmenuleft\">\r\n                                            <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a id=\"assetradarlogs\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The log link changes with the server count. With more than one row, it gives det
            // suffix AllServers, title All Servers and server All Scanservers. Otherwise it reads
            // Rows[0], so the table must hold at least one row here. Example: a single server
            // named "SRV 1" yields
            // det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+SRV+1+&@server=SRV+1,
            // because UrlEncode turns the space into +.
            @__w.Write("Scanning/report.aspx?det=web50AssetRadarLogFor");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::main)this.Master).ScanServers.Rows.Count > 1 ? "AllServers" : "Server"));
            @__w.Write("&title=Asset+Radar+Log+For+");
            @__w.Write(((global::main)this.Master).ScanServers.Rows.Count > 1 ? "All+Servers" : "Server+" + System.Web.HttpUtility.UrlEncode(((global::main)this.Master).ScanServers.Rows[0]["Servername"].ToString()) + "+");
            @__w.Write("&@server=");
            @__w.Write(((global::main)this.Master).ScanServers.Rows.Count > 1 ? "All+Scanservers" : System.Web.HttpUtility.UrlEncode(((global::main)this.Master).ScanServers.Rows[0]["Servername"].ToString()));
            @__w.Write("\" style=\"float:left\">Asset Radar Logs</a>");
 // This arrow pairs with #assetradarlogtblleft, whose rows are built in the third loop below.
 if (((global::main)this.Master).ScanServers.Rows.Count > 1)
                                                {
            @__w.Write("<img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
 } 
            @__w.Write("</td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        ");
 } 
 // The agent section with the scanning and cloud relay configuration links appears only with the
 // ScanspecialcredentialsViewecho permission.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.ScanspecialcredentialsViewecho))
                        {

            @__w.Write("\r\n                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                    LsAgent\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                        <tr>\r\n                                            <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lsagent16.png\" width=\"16\" height=\"16\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo\" id=\"echogroups\">LsAgent Scanning</a></td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lsagent_gear16.png\" width=\"16\" height=\"16\"/></td>\r\n                                            <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/CloudRelayConfiguration.aspx\" id=\"echoremoteconfig\">Cloud Relay Configuration</a></td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        ");
 } 
            // The Scanning Status section is always written. Only its queue link needs
            // EditsettingsServers, while the two count rows below show for every user.
            @__w.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Scanning Status\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                            ");
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditsettingsServers))
                              {

            @__w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/queue.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/ScanningQueue\" id=\"scanqueue\">Scanning Queue</a></td>\r\n                            </tr>\r\n                            ");
 } 
            @__w.Write("\r\n                           <tr>\r\n                           <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                           <td class=\"stippel\">\r\n                            ");
 // reportamounts must hold at least seven entries, indexed 0 to 6 in menu order: last 7 days, last
 // 24 hours, never scanned OS, DNS, access denied, offline or firewall, and other errors. A zero
 // count shows grey text with no link. Any other value links to report.aspx with the count in the
 // label. Example: reportamounts[1] = 12 gives the link "Scanned in last 24 hours (12)".
 if (((global::main)this.Master).reportamounts[0] == 0)
                              {
            @__w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 7 days (0)</span>\r\n                            ");
 } else { 
            @__w.Write("\r\n                                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days\" class=\"scannedin7days\">Scanned in last 7 days (");
            @__w.Write(((global::main)this.Master).reportamounts[0]);
            @__w.Write(")</a>\r\n                            ");
 } 
            @__w.Write("\r\n                           </td>\r\n                         </tr>\r\n                         <tr>\r\n                           <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                           <td class=\"stippel\">\r\n                            ");
 // Index 1 holds the 24-hour count and follows the same zero-or-link rule as index 0, with the
 // grey style written inline.
 if (((global::main)this.Master).reportamounts[1] == 0)
                              {
            @__w.Write("\r\n                                <span style=\"color: #999;\">Scanned in last 24 hours (0)</span>\r\n                            ");
 } else { 
            @__w.Write("\r\n                                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50scannedinlast24hours&title=Scanned+in+last+24+hours\" class=\"scannedin24hours\">Scanned in last 24 hours (");
            @__w.Write(((global::main)this.Master).reportamounts[1]);
            @__w.Write(")</a>\r\n                            ");
 } 
            @__w.Write("\r\n                           </td>\r\n                         </tr>\r\n                          </table></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                                Scanning Errors\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                            <tr>\r\n                               <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                               <td class=\"stippel\">\r\n                                ");
 // From here on, the error rows use the lgr class for the zero case instead of an inline colour.
 // Index 2 feeds the never-scanned-OS row.
 if (((global::main)this.Master).reportamounts[2] == 0)
                                {
            @__w.Write("\r\n                                    <span class=\"lgr\">Never scanned OS (0)</span>\r\n                                ");
 } else { 
            @__w.Write("\r\n                                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50neverscannedOS&title=Never+scanned+OS\" class=\"neverscannedos\">Never scanned OS (");
            @__w.Write(((global::main)this.Master).reportamounts[2]);
            @__w.Write(")</a>\r\n                                ");
 } 
            @__w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
 // Index 3 is the DNS error count and uses the same zero-or-link pattern.
 if (((global::main)this.Master).reportamounts[3] == 0)
                                {
            @__w.Write("\r\n                                    <span class=\"lgr\">DNS errors (0)</span>\r\n                                ");
 } else { 
            @__w.Write("\r\n                                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50dnserrors&title=DNS+errors\" class=\"dnserrors\">DNS errors (");
            @__w.Write(((global::main)this.Master).reportamounts[3]);
            @__w.Write(")</a>\r\n                                ");
 } 
            @__w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
 // Index 4 is the access-denied count.
 if (((global::main)this.Master).reportamounts[4] == 0)
                                {
            @__w.Write("\r\n                                    <span class=\"lgr\">Access denied errors (0)</span>\r\n                                ");
 } else { 
            @__w.Write("\r\n                                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50accessdeniederrors&title=Access+denied+errors\" class=\"accessdeniederrors\">Access denied errors (");
            @__w.Write(((global::main)this.Master).reportamounts[4]);
            @__w.Write(")</a>\r\n                                ");
 } 
            @__w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                                <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
 // Index 5 is the offline-or-firewall count.
 if (((global::main)this.Master).reportamounts[5] == 0)
                                {
            @__w.Write("\r\n                                    <span class=\"lgr\">Offline or firewall errors (0)</span>\r\n                                ");
 } else { 
            @__w.Write("\r\n                                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50offlineorfirewalled&title=RPC+Server+unavailable\" class=\"offlineerrors\">Offline or firewall errors (");
            @__w.Write(((global::main)this.Master).reportamounts[5]);
            @__w.Write(")</a>\r\n                                ");
 } 
            @__w.Write("\r\n                                </td>\r\n                             </tr>\r\n                             <tr>\r\n                               <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bugsmall.png\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                <td class=\"stippel\">\r\n                                ");
 // Index 6 is the remaining error count, the last row of the menu.
 if (((global::main)this.Master).reportamounts[6] == 0)
                                {
            @__w.Write("\r\n                                    <span class=\"lgr\">Other scanning errors (0)</span>\r\n                                ");
 } else { 
            @__w.Write("\r\n                                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50otherscanningerrors&title=Other+scanning+errors\" class=\"otherscanningerrors\">Other scanning errors (");
            @__w.Write(((global::main)this.Master).reportamounts[6]);
            @__w.Write(")</a>\r\n                                ");
 } 
            // The menu is fixed 70px from the top at 100% height, so its lower part extends past
            // the viewport. The empty 62px row at the end adds scrollable space beneath the last
            // entries, and overflow-y auto supplies the scrollbar.
            @__w.Write("\r\n                                </td>\r\n                             </tr>\r\n                          </table></td>\r\n                        </tr>\r\n                        <tr style=\"height: 62px;\">\r\n                            <td></td>   \r\n                        </tr>\r\n            </table>\r\n        </div>\r\n        \r\n        ");
 // The three popup blocks are written only when there is more than one scan server. With one
 // server, the hover handlers' selectors find no popup, and jQuery calls on an empty set do
 // nothing.
 if (((global::main)this.Master).ScanServers.Rows.Count > 1) { 
            @__w.Write("\r\n            <div id=\"scanningtargetstblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");

                        // The counter i starts a new floating table every seven rows, spreading
                        // the popup into side-by-side columns. Example with 10 servers: the break
                        // fires before i = 7, giving columns of 7 and 3. i is reused by the two
                        // loops below.
                        int i = 0;
                        foreach (System.Data.DataRow scanServer in ((global::main)this.Master).ScanServers.Rows) 
                        { 
                            // The i != 0 test stops a break before the first row. Without it, 0 %
                            // 7 would be 0 and the first column would be opened and then
                            // immediately closed empty.
                            if (i != 0 && (i % 7) == 0) 
                            { 

            @__w.Write("\r\n                            </table>\r\n                            <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                        ");
 }

            @__w.Write("\r\n                        <tr>\r\n                            <td>&nbsp;</td>\r\n                            <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                            <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/ScanningMethods/Default.aspx?server=");
            // The server name is HTML-encoded both in the link's query value and in its text. A
            // name containing markup characters therefore cannot break the attribute or the
            // element.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("</a></td>\r\n                        </tr> \r\n                    ");
 i += 1; } 
            @__w.Write("\r\n                </table> \r\n            </div> \r\n\r\n            <div id=\"assetradartblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/Default.aspx\">All Scanservers</a></td>\r\n                    </tr> \r\n                    ");
 // Starting at 1 counts the fixed "All Scanservers" row as the first slot. Example with 10
 // servers: the first column holds All plus servers at i = 1 to 6, seven rows in total. The break
 // before i = 7 leaves servers 7 to 10 for the second column.
 i = 1;
                        foreach (System.Data.DataRow scanServer in ((global::main)this.Master).ScanServers.Rows) 
                        { 
                            if (i != 0 && (i % 7) == 0) 
                            { 

            @__w.Write("\r\n                        </table>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");
 }

            @__w.Write("\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/magnifier.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/Default.aspx?server=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("</a></td>\r\n                    </tr> \r\n                    ");
 i += 1; } 
            @__w.Write("\r\n                </table> \r\n            </div>\r\n    \r\n            <div id=\"assetradarlogtblleft\">\r\n                <div style=\"float: left; border-left: solid 1px #000000; margin-top: 15px; border-bottom-left-radius: 5px;\">&nbsp;</div>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar%3a+Log+For+All+Servers&@server=All+Scanservers\" style=\"float:left\">All Scanservers</a></td>\r\n                    </tr> \r\n                    ");
 // Reset to 1 for the same reason, because the log popup also begins with a fixed "All
 // Scanservers" row.
 i = 1;
                        foreach (System.Data.DataRow scanServer in ((global::main)this.Master).ScanServers.Rows) 
                        { 
                            if (i != 0 && (i % 7) == 0) 
                            { 

            @__w.Write("\r\n                        </table>\r\n                <table style=\"background-color: #ffffff; float: left; margin-bottom: 5px;\">\r\n                    ");
 }

            @__w.Write("\r\n                    <tr>\r\n                        <td>&nbsp;</td>\r\n                        <td width=\"16\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // Each per-server log link repeats the single-server format used in the menu link
            // above, including the trailing + after the name in the title. Different servers
            // differ only by name in det's target and in @server.
            @__w.Write("Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar%3a+Log+For+Server+");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("+&@server=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("\" style=\"float:left\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(scanServer["Servername"]));
            @__w.Write("</a></td>\r\n                    </tr> \r\n                    ");
 i += 1; } 
            @__w.Write("\r\n                </table> \r\n            </div>\r\n        ");
 } 
            // #contentSite is the wrapper the CSS offsets by the menu width. The script floats it
            // left when the config table is wider than the available area.
            @__w.Write("\r\n\r\n        <div id=\"contentSite\">\r\n            ");
 // Controls[0] is the MainContent placeholder added by __BuildControlContent2. Rendering it here
 // places the content page's main markup inside #contentSite after the whole menu.
 parameterContainer.Controls[0].RenderControl(__w); 
            // The clear div ends floats inside #contentSite, so the wrapper's height includes
            // floated children such as .content and .configblock.
            @__w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n\r\n");
        }
        
        /// <summary>
        /// Makes this master a nested master and hands its content to the outer one. Setting
        /// MasterPageFile to main.master puts this layout inside that master. The two
        /// AddContentTemplate calls register builders under "HeadContent" and "MainContent". The
        /// outer master's placeholders with those keys are filled by running __BuildControlContent1
        /// and __BuildControlContent2. The builders run only when the templates are instantiated,
        /// not during this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_scanning_master @__ctrl) {
            @__ctrl.MasterPageFile = "~/main.master";
            // CompiledTemplateBuilder wraps the builder method so it runs against whatever
            // container the outer master provides. The key strings must match the outer master's
            // placeholder IDs for the content to appear.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // The two whitespace literals become direct children of this master. They only
            // reproduce line breaks, and all visible markup comes from the templates above.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

"));
        }
        
        /// <summary>
        /// Called by the page framework during setup. The base implementation runs first, then
        /// __BuildControlTree creates the template registrations and the outer master link before
        /// any later lifecycle step needs them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
