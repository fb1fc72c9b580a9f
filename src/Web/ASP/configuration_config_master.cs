/*
 * Builds the configuration area's shared layout as a master page that itself sits inside
 * main.master. It fills the parent's HeadContent and MainContent slots, and it offers slots with
 * the same names to the configuration pages below it. FrameworkInitialize runs __BuildControlTree,
 * which only registers two content templates. When the parent instantiates them,
 * __BuildControlContent1 and __BuildControlContent2 create the inner placeholders and attach the
 * render delegates __RenderContent1 and __RenderContent2. Those delegates write the head styles
 * and scripts and the left navigation, and each renders its own placeholder at a fixed point in
 * that markup. Menu sections depend on the current user's roles, and the per-server flyout menus
 * appear only when main_master reports more than one scan server row.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    using System.Xml.XPath;

    public class configuration_config_master : System.Web.UI.MasterPage {

        private static bool @__initialized;

        /// <summary>
        /// Assigned by __BuildControlHeadContent each time the HeadContent template is
        /// instantiated. It stays null until then, so code that reads it earlier in the request
        /// gets null.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        /// <summary>
        /// Holds the template a child page supplies for HeadContent. __BuildControlHeadContent
        /// reloads it from ContentTemplates whenever that dictionary is present, which overwrites
        /// any value assigned through Template_HeadContent.
        /// </summary>
        private global::System.Web.UI.ITemplate @__Template_HeadContent;

        /// <summary>
        /// Assigned by __BuildControlMainContent on each instantiation of the MainContent template,
        /// and null before that.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

        /// <summary>
        /// Template supplied by the child page for MainContent. Like the head template, it is
        /// replaced from ContentTemplates when that dictionary is present.
        /// </summary>
        private global::System.Web.UI.ITemplate @__Template_MainContent;

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Uses an explicit cast, so a profile object of another type raises
                // InvalidCastException rather than yielding null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false turns off automatic wiring of handlers such as Page_Load by method name.
        /// Any such method on this class would only run if it were subscribed explicitly.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        protected global_asax ApplicationInstance {
            get {
                // Types the running HttpApplication as global_asax. The explicit cast throws
                // InvalidCastException if the application object is of another class.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// TemplateInstance.Single lets controls inside the supplied template be reached as fields
        /// once they are instantiated. TemplateContainer names MasterPage as the container type for
        /// binding expressions. A value set through this property lasts only until
        /// __BuildControlHeadContent runs with ContentTemplates present.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_HeadContent {
            get {
                return @__Template_HeadContent;
            }
            set {
                @__Template_HeadContent = value;
            }
        }

        /// <summary>
        /// Same attributes and the same overwrite rule as Template_HeadContent, applied to the
        /// MainContent template.
        /// </summary>
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_MainContent {
            get {
                return @__Template_MainContent;
            }
            set {
                @__Template_MainContent = value;
            }
        }

        /// <summary>
        /// Hides MasterPage.Master behind a typed view of the parent layout, so the render code can
        /// read main_master members such as ScanServers. The cast throws if MasterPageFile ever
        /// names a master of another class.
        /// </summary>
        public global::ASP.main_master Master {
            get {
                return ((global::ASP.main_master)(base.Master));
            }
        }

        /// <summary>
        /// Records the layout's virtual path, then lists the placeholder names that child pages may
        /// target. A child page's Content control whose placeholder ID is not in
        /// ContentPlaceHolders is rejected when the page is built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_config_master() {
            this.AppRelativeVirtualPath = "~/configuration/Config.master";
            if ((global::ASP.configuration_config_master.@__initialized == false)) {
                global::ASP.configuration_config_master.@__initialized = true;
            }
            // The two names are added in lowercase. They match the IDs "HeadContent" and
            // "MainContent" that the placeholders receive later.
            global::System.Collections.IList __parserList = this.ContentPlaceHolders;
            __parserList.Add("headcontent");
            __parserList.Add("maincontent");
        }

        /// <summary>
        /// Creates the HeadContent placeholder, publishes it through the HeadContent field and
        /// fills it. It uses the child page's HeadContent template when one exists, and otherwise
        /// adds a whitespace literal as default content. __BuildControlContent1 calls it once per
        /// instantiation, so each call replaces the field with a new control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.HeadContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "HeadContent";
            // When ContentTemplates is null, the field keeps whatever Template_HeadContent last
            // held. When the dictionary is present but has no HeadContent key, the lookup reads as
            // null and the default literal below is used.
            if ((this.ContentTemplates != null)) {
                this.@__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.@__Template_HeadContent != null)) {
                // Builds the child page's head controls into this placeholder, so they render
                // wherever __RenderContent1 later renders Controls[0].
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_HeadContent);
            }
            else {
                global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                // Default content for a child page that leaves HeadContent out: only a line break
                // and indentation.
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }

        /// <summary>
        /// Template build method for the parent's HeadContent slot, called with the container that
        /// the parent's placeholder supplies. The placeholder is the only child added here, which
        /// is why __RenderContent1 can reach it as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.@__BuildControlHeadContent();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Once the render delegate is set, the container renders by calling __RenderContent1
            // instead of its normal child rendering. The placeholder therefore appears only where
            // that method renders it explicitly.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head section in a fixed order: cache headers and the Configure check first,
        /// then styles, script includes, inline scripts and the optional flyout handlers. The child
        /// page's head content comes last, so its markup follows every shared include.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");

    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;

                // Runs the Configure permission check for the current user before anything beyond
                // a line break has been written. Whatever the check does to the response therefore
                // happens before the stylesheet output.
                LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure);
            
            // #navigationLeft is fixed 70px from the top and is 185px wide, and #contentSite keeps
            // margin-left: 185px to clear it. The two widths must change together, or content
            // slides under the menu. The three flyout containers start hidden at left -999px, and
            // the hover scripts below show and position them.
            @__w.Write("\r\n\r\n    <style type=\"text/css\">\r\n\r\n        body {\r\n             \r\n        font-family: Arial, sans-serif;\r\n        font-size: 12px;\r\n        margin: 1px 0px 20px 0px;\r\n        color: #333333;\r\n        min-width: 1000px;\r\n        padding: 0;\r\n        margin: 0;\r\n        }\r\n        html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n\r\n       /* MENU LEFT */\r\n        #navigationLeft {\r\n            position: fixed;\r\n        \ttop:70px;\r\n            left: 0px;\r\n            width: 185px;                       /*EDITED*/\r\n\t\t\theight:100%;\r\n\t\t\tborder-right: 1px solid #B6B6B6;\r\n\t\t\tbackground-color: white;\r\n\t\t\tz-index: 10;\r\n        }\r\n        \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: static;\r\n            left: auto;\r\n            top: auto;\r\n            padding: 0px;\r\n            margin: 0px;\r\n                  \r\n            margin-left: 185px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            min-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-left: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            width: auto;\r\n        }\r\n\r\n       h3{ \r\n    \r\n          \r\n            color: black;          \r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n            text-align: left;\r\n            width: 100%;\r\n        }\r\n       \r\n\r\n        \r\n        /* PAGE TEST */\r\n        .content \r\n        {\r\n             float: left;\r\n            width: 100%;\r\n        }\r\n\r\n        .yourlicensetable {\r\n            float: left;\r\n        }\r\n\r\n        \r\n        .configcell {\r\n            background-color: white;\r\n           border-bottom: 1px dotted #E1E1E1;\r\n        }\r\n        .configblock {\r\n                width: 100%;\r\n            float: left;\r\n            padding: 0px;\r\n            margin-top: -13px;\r\n            padding-bottom: 10px;\r\n        \r\n}\r\n\r\n.btn img {\r\n    float: left;\r\n}\r\n.showdetails img {\r\n    float: left;\r\n}\r\na.scannow {\r\n    width: 75px;\r\n}\r\n#navigationLeft {\r\n    overflow-y: auto;\r\n    \r\n}\r\n#navigationLeft a.active{ color: #FF6600;} \r\n\r\n\r\n\r\n\r\n\r\n/* UI SPINNER TIME */\r\n\r\n\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: middle; \r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;\r\n    vertical-align: middle;\r\n}\r\n.ui-spinner-button {\r\n    cursor: default;\r\n    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n.ui-spinner a.ui-spinner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    border-top: medium none;\r\n}\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top: -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\nspan.ui-spinner {\r\n    background: none repeat scroll 0 0 transparent;\r\n}\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-position: -65px -16px;\r\n}    \r\n\r\n#actworkscan h5\r\n{\r\n    margin-top: 5px;    \r\n}\r\n\r\n#serverlogstblleft, #serveroptionstblleft, #Emailalertstblleft {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    border: 1px solid #888;\r\n    border-left: none;\r\n    background-color: #ffffff;\r\n    padding: 5px 5px 5px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-top-left-radius: 5px;\r\n    border-bottom-right-radius: 5px;\r\n    box-shadow: 3px 0px 6px #999;\r\n    z-index: 100;\r\n}\r\n#serverlogstblleft div, #serveroptionstblleft div, #Emailalertstblleft div {\r\n    margin-top: -5px;\r\n    border-left: solid 1px #000000;\r\n    float: left;\r\n    border-top-left-radius: 5px;\r\n}\r\n\r\n.dottedCheckbox {\r\n    border-bottom: dotted 2px #FF6600;\r\n    cursor: help;\r\n}\r\n\r\n#categoriesBlock {\r\n    margin: 24px 0 0 0;\r\n}\r\n\r\n#categoryTitle {\r\n    margin: 0 0 12px 0;\r\n}\r\n\r\n    </style>\r\n    <script src=\"");
            
                                            // Each include URL is the path prefix, then the file
                                            // path, then "?" and the HTML-encoded web version, for
                                            // example the prefix followed by
                                            // js/globalize.js?<version>. A new version value
                                            // changes the URL, so browsers fetch the file again
                                            // instead of reusing a cached copy.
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
             
            // On document ready the script turns off jQuery AJAX caching for all later requests.
            // It stores the initial left offset of .configheader and shifts it by the horizontal
            // scroll; for example, a start of 200 with scrollLeft 50 gives a left of 150. If
            // #contentSite minus 50px is narrower than .configtable, #contentSite is floated left.
            // The click handler is bound on document, so language links inserted later also open
            // the dialog.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n            var confhleft = parseInt($('.configheader').css('left'));\r\n\r\n            $(window).scroll(function () {\r\n                $('.configheader').css({ 'left': confhleft - $(this).scrollLeft() });\r\n            });\r\n\r\n            var w = $(\"#contentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width());\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let's float...\r\n        });\r\n\r\n        $(document).on('click', '.alteritemlanguages, .altertextlanguages', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
                               @__w.Write(LS.General.PathPrefix());
                            
            // The dialog URL carries the link's whole class attribute as action, plus its
            // data-type and data-id. If the JSON reply has Error set, any old .verror is removed,
            // Emsg is prepended in the button pane and false is returned. Otherwise, unless
            // data-type is autoclosemessage, AddedRows[0][0] goes into the first cell in the row
            // that has no img or select and no dummy class. For a row of [img cell, dummy cell, A,
            // B], A gets [0][0] and, if [0][1] is non-empty, B gets [0][1].
            @__w.Write("configuration/HdConfigActions.aspx?action=' + $(this).attr('class') + '&type=' + $(this).attr('data-type') + '&id=' + $(this).attr('data-id'), 'Alter language data', function (data) {\r\n                var data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror'>  <span class='rred'>\" + data.Emsg + \"</span><br></div>\");\r\n\r\n                        return false;\r\n                    }\r\n                else {\r\n                    if (element.attr('data-type') != 'autoclosemessage') {\r\n                        var first = element.closest('tr').find('> td:first-child');\r\n                        while (first.find('img').length > 0 || first.hasClass('dummy') || first.find('select').length > 0) {\r\n                            first = first.next();\r\n                        }\r\n                        first.html(data.AddedRows[0][0]);\r\n                        if (data.AddedRows[0][1] != '') {\r\n                            first = first.next();\r\n                            while (first.hasClass('dummy')) first = first.next();\r\n                            first.html(data.AddedRows[0][1]);\r\n                        }\r\n                    }\r\n                }\r\n            });\r\n        });\r\n\r\n        ");
            
                // The hover scripts are written only when main_master lists more than one scan
                // server, the same condition that writes the flyout markup and arrow icons in
                // __RenderContent2. Leaving a menu row or its flyout starts a hide timer stored on
                // window: 200ms for server logs and 100ms for the others. Entering the flyout or
                // the row clears that timer, so the pointer can cross between them without the
                // flyout closing.
                if (Master.ScanServers.Rows.Count > 1) {
                    
            // The flyouts are fixed-positioned, so the row's page top is turned into a viewport
            // top by subtracting scrollTop, then raised by the flyout's height less 12px. For
            // example, a row at page top 400 with scrollTop 100 and a 150px flyout gives
            // 400-2-100-150+12 = 160. If left + width + 5 passes the window width, the flyout
            // moves to the left of the row and its connector div is hidden. Showing one flyout
            // hides the other two.
            @__w.Write("\r\n            $(document).on('mouseover', '.serverlogmenuleft', function (e) {\r\n                clearTimeout(window.serverlogtimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#serveroptionstblleft').hide();\r\n                $('#Emailalertstblleft').hide();\r\n                $('#serverlogstblleft').show();\r\n                $('#serverlogstblleft').removeClass();\r\n                $('#serverlogstblleft').css({ 'left': left + 'px', 'top': (top - $('#serverlogstblleft').height() + 12) + 'px' });\r\n                $('#serverlogstblleft div').css('height', ($('#serverlogstblleft table').height() - 11) + 'px');\r\n                if (left + $('#serverlogstblleft').width() + 5 > $(window).width()) {\r\n                    $('#serverlogstblleft').css({ 'left': $(this).offset().left - $('#serverlogstblleft').width() - 5 + 'px' });\r\n                    $('#serverlogstblleft div').hide();\r\n                } else {\r\n                    $('#serverlogstblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseout', '.serverlogmenuleft', function (e) {\r\n                window.serverlogtimeout = setTimeout(function () {\r\n                    $('#serverlogstblleft').hide();\r\n                    $('#serverlogstblleft').css('left', '-999px;');\r\n                }, 200);\r\n            });\r\n            $(document).on('mouseover', '#serverlogstblleft', function (e) {\r\n                clearTimeout(window.serverlogtimeout);\r\n                $('#serverlogstblleft').show();\r\n            });\r\n            $(document).on('mouseout', '#serverlogstblleft', function (e) {\r\n                window.serverlogtimeout = setTimeout(function () {\r\n                    $('#serverlogstblleft').hide();\r\n                    $('#serverlogstblleft').css('left', '-999px;');\r\n                }, 200);\r\n            });\r\n\r\n            $(document).on('mouseover', '.serveroptionsmenuleft', function (e) {\r\n                clearTimeout(window.serveroptionstimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#serverlogstblleft').hide();\r\n                $('#Emailalertstblleft').hide();\r\n                $('#serveroptionstblleft').show();\r\n                $('#serveroptionstblleft').removeClass();\r\n                $('#serveroptionstblleft').css({ 'left': left + 'px', 'top': (top - $('#serveroptionstblleft').height() + 12) + 'px' });\r\n                $('#serveroptionstblleft div').css('height', ($('#serveroptionstblleft table').height() - 11) + 'px');\r\n                if (left + $('#serverlogstblleft').width() + 5 > $(window).width()) {\r\n                    $('#serveroptionstblleft').css({ 'left': $(this).offset().left - $('#serveroptionstblleft').width() - 5 + 'px' });\r\n                    $('#serveroptionstblleft div').hide();\r\n                } else {\r\n                    $('#serveroptionstblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseout', '.serveroptionsmenuleft', function (e) {\r\n                window.serveroptionstimeout = setTimeout(function () {\r\n                    $('#serveroptionstblleft').hide();\r\n                    $('#serveroptionstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n            $(document).on('mouseover', '#serveroptionstblleft', function (e) {\r\n                clearTimeout(window.serveroptionstimeout);\r\n                $('#serveroptionstblleft').show();\r\n            });\r\n            $(document).on('mouseout', '#serveroptionstblleft', function (e) {\r\n                window.serveroptionstimeout = setTimeout(function () {\r\n                    $('#serveroptionstblleft').hide();\r\n                    $('#serveroptionstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n\r\n            $(document).on('mouseover', '.Emailalertsmenuleft', function (e) {\r\n                clearTimeout(window.serveroptionstimeout);\r\n                var left = $(this).offset().left + $(this).width();\r\n                var top = $(this).offset().top - 2 - $(window).scrollTop();\r\n                $('#serverlogstblleft').hide();\r\n                $('#serveroptionstblleft').hide();\r\n                $('#Emailalertstblleft').show();\r\n                $('#Emailalertstblleft').removeClass();\r\n                $('#Emailalertstblleft').css({ 'left': left + 'px', 'top': (top - $('#Emailalertstblleft').height() + 12) + 'px' });\r\n                $('#Emailalertstblleft div').css('height', ($('#Emailalertstblleft table').height() - 11) + 'px');\r\n                if (left + $('#Emailalertstblleft').width() + 5 > $(window).width()) {\r\n                    $('#Emailalertstblleft').css({ 'left': $(this).offset().left - $('#Emailalertstblleft').width() - 5 + 'px' });\r\n                    $('#Emailalertstblleft div').hide();\r\n                } else {\r\n                    $('#Emailalertstblleft div').show();\r\n                }\r\n            });\r\n            $(document).on('mouseleave', '.Emailalertsmenuleft', function (e) {\r\n                window.Emailalertstimeout = setTimeout(function () {\r\n                    $('#Emailalertstblleft').hide();\r\n                    $('#Emailalertstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n            $(document).on('mouseover', '#Emailalertstblleft', function (e) {\r\n                clearTimeout(window.Emailalertstimeout);\r\n                $('#Emailalertstblleft').show();\r\n            });\r\n            $(document).on('mouseleave', '#Emailalertstblleft', function (e) {\r\n                window.Emailalertstimeout = setTimeout(function () {\r\n                    $('#Emailalertstblleft').hide();\r\n                    $('#Emailalertstblleft').css('left', '-999px;');\r\n                }, 100);\r\n            });\r\n        ");
            
                }
            
            @__w.Write("\r\n    </script>\r\n    ");
            
                // Controls[0] is the HeadContent placeholder that __BuildControlContent1 added.
                // Rendering it here places the child page's head markup after every shared style
                // and script.
                parameterContainer.Controls[0].RenderControl(@__w);
            
            @__w.Write("\r\n    \r\n\r\n    \r\n\r\n");

        }

        /// <summary>
        /// Works like __BuildControlHeadContent for MainContent, except that it has no default
        /// content. Without a supplied template the placeholder stays empty and the content area
        /// renders blank.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            if ((this.ContentTemplates != null)) {
                this.@__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.@__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_MainContent);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Template build method for the parent's MainContent slot. It adds the MainContent
        /// placeholder as the container's only child and routes the container's rendering through
        /// __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.@__BuildControlMainContent();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the left navigation table, then, when there is more than one scan server, the
        /// three hidden flyout lists, then the #contentSite wrapper around the child page's main
        /// content. Menu sections are written only when IsInRole passes for the listed permission.
        /// The spacer row and the content wrapper are written for every user.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n      <div id=\"navigationLeft\" >\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n            ");
            
                // The same Configure check also guards the Helpdesk block and the block that runs
                // from Security Settings through Reports & Alerts. A user without Configure
                // therefore gets a navigation table that holds only the spacer row.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Configure)) {
                    
            @__w.Write("\r\n            <tr>\r\n                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">\r\n                    Installation Settings\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                <tr>\r\n                    <td width=\"16\"><img src=\"");
            
                                            @__w.Write(LS.General.PathPrefix());
                                        
            @__w.Write("images/license_key.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                    <td class=\"stippel\"><a href=\"");
            
                                                @__w.Write(LS.General.PathPrefix());
                                            
            @__w.Write("Configuration/\" id=\"license\">Your Ralvorix License</a></td>\r\n                </tr>\r\n                ");
            
                    // Application["HideCloudTab"] must hold a boolean, because the unboxing cast
                    // has no fallback for a missing entry. When the value is true, the cloud
                    // platform link is left out of Installation Settings.
                    if (!(bool)Application["HideCloudTab"])
                    {
                
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                @__w.Write(LS.General.PathPrefix());
                                            
            @__w.Write("images/Cloud-Scanning-Icon-48x48.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                @__w.Write(LS.General.PathPrefix());
                                            
            @__w.Write("Configuration/ITAssetDataPlatform\" id=\"inventoryHost\">");
            
                                                         // The link text comes from a constant and is
                                                         // HTML-encoded like the other dynamic text in this
                                                         // method.
                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
                                                     
            @__w.Write("</a></td>\r\n                    </tr>\r\n                ");
            
                    }
                
            @__w.Write("\r\n                </table></td>\r\n            </tr>\r\n            ");
            
                }
            
            @__w.Write("\r\n            ");
            
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Configure)) {
                    
            @__w.Write("\r\n             <tr>\r\n                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                    Helpdesk Settings\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                    <tr>\r\n                      <td width=\"16\"><img src=\"");
            
                                              @__w.Write(LS.General.PathPrefix());
                                          
            @__w.Write("images/bank--pencil.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/MainPage\" id=\"hdmainpage\">News Page</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img src=\"");
            
                                              @__w.Write(LS.General.PathPrefix());
                                          
            @__w.Write("images/setup.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/HelpdeskSetup\" id=\"hdsetup\">General Settings</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img src=\"");
            
                                              @__w.Write(LS.General.PathPrefix());
                                          
            @__w.Write("images/email_edit.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/HelpdeskEmail\" id=\"hdemail\">E-mail Settings</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img src=\"");
            
                                              @__w.Write(LS.General.PathPrefix());
                                          
            @__w.Write("images/layout.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/TicketContent\" id=\"hdcontent\">Ticket Content</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img width=\"16\" height=\"16\" src=\"");
            
                                                       @__w.Write(LS.General.PathPrefix());
                                                   
            @__w.Write("images/palette.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/HelpdeskLook\" id=\"hdlook\">Look &amp; Feel</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img width=\"16\" height=\"16\" src=\"");
            
                                                       @__w.Write(LS.General.PathPrefix());
                                                   
            @__w.Write("images/multigear.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/Api/HelpdeskApi.aspx\" id=\"hdapi\">Ticket API</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img width=\"16\" height=\"16\" src=\"");
            
                                                       @__w.Write(LS.General.PathPrefix());
                                                   
            @__w.Write("images/link-comp.png\"/></td>\r\n                      <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/TicketTransfer/TicketTransfer.aspx\" id=\"tickettransfer\">Import Tickets</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td width=\"16\"><img width=\"16\" height=\"16\" src=\"");
            
                                                       @__w.Write(LS.General.PathPrefix());
                                                   
            @__w.Write("images/translate.png\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                     @__w.Write(LS.General.PathPrefix());
                                                 
            @__w.Write("configuration/Translations/Translations.aspx\" id=\"translations\">Translations</a></td>\r\n                    </tr>\r\n                </table></td>\r\n                </tr>\r\n                ");
            
                }
            
            @__w.Write("\r\n                ");
            
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Configure))
                    {
                
            @__w.Write("\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Security Settings\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                        <tr>\r\n                          <td><img width=\"16\" height=\"16\" src=\"");
            
                                                 @__w.Write(LS.General.PathPrefix());
                                             
            @__w.Write("images/user2.png\"/></td>\r\n                          <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/HelpdeskUsers\" id=\"hdusers\">User Access &amp; Roles</a></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td class=\"stippel\"><a href=\"");
            
                                                      @__w.Write(LS.General.PathPrefix());
                                                  
            @__w.Write("configuration/WebUsers/\" id=\"webaccess\">Website Settings</a></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/shield.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td class=\"stippel\"><a href=\"");
            
                                                      @__w.Write(LS.General.PathPrefix());
                                                  
            // The Server Options, Server Log and Email Alerts rows carry the classes
            // serveroptionsmenuleft, serverlogmenuleft and Emailalertsmenuleft that the head
            // scripts hover on. Those scripts also target the flyout ids written further down.
            // Renaming a class or an id on only one side stops that flyout from opening.
            @__w.Write("configuration/PrivacyOptions/\" id=\"privacyoptions\">Privacy Settings</a></td>\r\n                        </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Scanning Setup\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    <tr class=\"serveroptionsmenuleft\">\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/server.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td class=\"stippel\"><a style=\"float: left;\" href=\"");
            
                                                            @__w.Write(LS.General.PathPrefix());
                                                        
            @__w.Write("Configuration/ServerOptions/\" id=\"serveroptions\">Server Options</a>");
            
                                                                                        // The arrow icon marks a row that opens a flyout. It
                                                                                        // uses the same more-than-one-server condition as
                                                                                        // the flyout markup and scripts, so the icon never
                                                                                        // appears without a flyout behind it.
                                                                                        if (Master.ScanServers.Rows.Count > 1) { 
            @__w.Write("<img alt=\"\" src=\"");
            
                                                                                                         @__w.Write(LS.General.PathPrefix());
                                                                                                     
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
                                                                                        } 
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr class=\"serverlogmenuleft\">\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td class=\"stippel\"><a style=\" float: left;\" href=\"");
            
                                                           @__w.Write(LS.General.PathPrefix());
                                                       
            @__w.Write("Configuration/ServerLog/\" id=\"serverlog\">Server Log</a>");
            
                                                                                   if (Master.ScanServers.Rows.Count > 1) { 
            @__w.Write("<img alt=\"\" src=\"");
            
                                                                                                @__w.Write(LS.General.PathPrefix());
                                                                                            
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
                                                                                   } 
            @__w.Write("</td>\r\n                    </tr>\r\n                    ");
            
                        // Database Tables needs AddRemovePermittedAssets on top of Configure,
                        // because this check sits inside the Configure block.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AddRemovePermittedAssets))
                        {
                    
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/database.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td><a href=\"");
            
                                               @__w.Write(LS.General.PathPrefix());
                                           
            @__w.Write("Configuration/DatabaseOptions/\" id=\"scripts\">Database Tables</a></td>\r\n                    </tr>\r\n                    ");
            
                        }
                    
            @__w.Write("\r\n                    </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Asset Management\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td ><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/AssetGroups/\" id=\"assetgroups\">Asset Groups</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/page_white_wrench.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("Configuration/AssetPages/\" id=\"assetpages\">Asset Pages</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/user.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("Configuration/UserPages/\" id=\"userpages\">User Pages</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/mapping.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("Configuration/AssetMapping/\" id=\"assetmap\">Asset Mapping</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/relationalmapping.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("Configuration/RelationalMapping/\" id=\"relationalmap\">Relational Mapping</a></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/widget.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td ><a href=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("Configuration/Widgets/\" id=\"widgets\">Widgets</a></td>\r\n                    </tr>\r\n                    </table></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;border-top:1px solid #b6b6b6;\">\r\n                        Reports &amp; Alerts\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                    <tr>\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/alertreport.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a href=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
                                               
            @__w.Write("configuration/Reports/\" id=\"dashboardrep\">Report Options</a></td>\r\n                    </tr>\r\n                    <tr class=\"Emailalertsmenuleft\">\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/email_error.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a style=\"float: left;\" href=\"");
            
                                                           @__w.Write(LS.General.PathPrefix());
                                                       
            @__w.Write("Configuration/Emailalerts/\" id=\"emailalerts\">Email Alerts</a>");
            
                                                                         if (Master.ScanServers.Rows.Count > 1) { 
            @__w.Write("<img alt=\"\" src=\"");
            
                                                                                        @__w.Write(LS.General.PathPrefix());
                                                                                    
            @__w.Write("images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            
                                                                         } 
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr class=\"Notificationsmenuleft\">\r\n                        <td width=\"16\"><img src=\"");
            
                                                  @__w.Write(LS.General.PathPrefix());
                                              
            @__w.Write("images/bell_bright.png\" width=\"16\" height=\"16\"/></td>\r\n                        <td class=\"stippel\"><a style=\"float: left;\" href=\"");
            
                                                          @__w.Write(LS.General.PathPrefix());
                                                      
            @__w.Write("Configuration/Notifications/\" id=\"notifications\">In-app Notifications</a></td>\r\n                    </tr>\r\n                    </table></td>\r\n                </tr>\r\n                ");
            
                }
            
            @__w.Write("\r\n                <tr style=\"height: 62px;\">\r\n                    <td></td>   \r\n                </tr>\r\n        \r\n            </table>\r\n        </div>\r\n        \r\n        ");
            
            // The flyout markup depends only on the server count and not on the Configure role, so
            // it is written even when the menu rows that open it are not.
            if (Master.ScanServers.Rows.Count > 1) {
            
            @__w.Write("\r\n                        <div id=\"serverlogstblleft\">\r\n                            <div>&nbsp;</div>\r\n                            <table style=\"background-color: #ffffff; float: left;\">\r\n                                ");
                                     // Each flyout lists one row per scan server, seven rows to a
                                     // table. When the counter reaches 7, 14 and so on, the
                                     // current table is closed and a new left-floated one is
                                     // opened, so long lists become side-by-side columns. For
                                     // example, 15 servers give tables of 7, 7 and 1 rows. The
                                     // counter != 0 test stops an empty table from being closed
                                     // before the first row.
                                     int counter = 0; foreach (DataRow dr in Master.ScanServers.Rows) {
                                         if (counter != 0 && counter % 7 == 0) { 
            @__w.Write("\r\n                                        </table>\r\n                                        <table style=\"background-color: #ffffff; float: left;\">\r\n                                    ");
                                        }
                                    
            @__w.Write("\r\n                                    <tr>\r\n                                        <td>&nbsp;</td>\r\n                                        <td width=\"16\"><img src=\"");
            
                                                                      @__w.Write(LS.General.PathPrefix());
                                                                  
            @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                                        <td class=\"stippel\"><a href=\"");
            
                                                                                       @__w.Write(LS.General.PathPrefix());
                                                                                   
            @__w.Write("Configuration/ServerLog/Default.aspx?server=");
            
                                                                                                                               // Servername is URL-encoded for the query string and
                                                                                                                               // then HTML-encoded for the attribute, so a name
                                                                                                                               // containing "&" becomes %26 instead of splitting
                                                                                                                               // the query. Each row must have a Servername column
                                                                                                                               // for these lookups.
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
                                                                                                                           
            @__w.Write("\">");
            
                                                                                                                                                             // The visible link text is only HTML-encoded, so
                                                                                                                                                             // markup characters in a server name show as text.
                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
                                                                                                                                                         
            @__w.Write("</a></td>\r\n                                    </tr> \r\n                                ");
                                     // The counter increments after each row, so the test at the
                                     // top of the next pass sees how many rows are already
                                     // written.
                                     counter++; } 
            @__w.Write("\r\n                            </table> \r\n                        </div> \r\n                        <div id=\"serveroptionstblleft\">\r\n                            <div>&nbsp;</div>\r\n                            <table style=\"background-color: #ffffff; float: left;\">\r\n                                ");
                                         // Same loop and seven-row column rule for the Server
                                         // Options flyout. It keeps its own counter, so its
                                         // columns break at the same rows as the log list.
                                         int optionsCounter = 0; foreach (DataRow dr in Master.ScanServers.Rows) {
                                             if (optionsCounter != 0 && optionsCounter % 7 == 0) { 
            @__w.Write("\r\n                                        </table>\r\n                                        <table style=\"background-color: #ffffff; float: left;\">\r\n                                    ");
                                            }
                                        
            @__w.Write("\r\n                                    <tr>\r\n                                        <td>&nbsp;</td>\r\n                                        <td width=\"16\"><img src=\"");
            
                                                                      @__w.Write(LS.General.PathPrefix());
                                                                  
            @__w.Write("images/server.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                                        <td class=\"stippel\"><a href=\"");
            
                                                                                       @__w.Write(LS.General.PathPrefix());
                                                                                   
            @__w.Write("Configuration/ServerOptions/Default.aspx?server=");
            
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
                                                                                                                           
            @__w.Write("\">");
            
                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
                                                                                                                                                         
            @__w.Write("</a></td>\r\n                                    </tr> \r\n                                ");
                                         optionsCounter++; } 
            @__w.Write("\r\n                            </table> \r\n                        </div>\r\n                        <div id=\"Emailalertstblleft\">\r\n                            <div>&nbsp;</div>\r\n                            <table style=\"background-color: #ffffff; float: left;\">\r\n                                ");
                                         // Same loop again for the Email Alerts flyout, with links
                                         // to Configuration/Emailalerts and its own counter.
                                         int alertsCounter = 0; foreach (DataRow dr in Master.ScanServers.Rows) {
                                             if (alertsCounter != 0 && alertsCounter % 7 == 0) { 
            @__w.Write("\r\n                                        </table>\r\n                                        <table style=\"background-color: #ffffff; float: left;\">\r\n                                    ");
                                            }
                                        
            @__w.Write("\r\n                                    <tr>\r\n                                        <td>&nbsp;</td>\r\n                                        <td width=\"16\"><img src=\"");
            
                                                                      @__w.Write(LS.General.PathPrefix());
                                                                  
            @__w.Write("images/email_error.png\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n                                        <td class=\"stippel\"><a href=\"");
            
                                                                                       @__w.Write(LS.General.PathPrefix());
                                                                                   
            @__w.Write("Configuration/Emailalerts/Default.aspx?server=");
            
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString())));
                                                                                                                           
            @__w.Write("\">");
            
                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
                                                                                                                                                         
            @__w.Write("</a></td>\r\n                                    </tr> \r\n                                ");
                                             alertsCounter++; } 
            @__w.Write("\r\n                            </table> \r\n                        </div> \r\n                    ");
            
                                                                }
            
            @__w.Write("\r\n        \r\n             \r\n        \r\n        <div id=\"contentSite\">\r\n          \r\n            ");
            
                // Controls[0] is the MainContent placeholder added by __BuildControlContent2.
                // Rendering it inside #contentSite places the child page's main markup to the
                // right of the fixed navigation.
                parameterContainer.Controls[0].RenderControl(@__w);
            
            @__w.Write("\r\n         <div class=\"clear\"></div>    \r\n         </div>\r\n    \r\n");

        }

        /// <summary>
        /// Sets up this layout's links to main.master: MasterPageFile names the parent, and each
        /// AddContentTemplate pairs a parent slot name with a template whose build method is
        /// __BuildControlContent1 or __BuildControlContent2. The templates are only stored here.
        /// Their controls are created later, when the parent's placeholders instantiate them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_config_master @__ctrl) {
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));


            @__ctrl.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Only line breaks go into this master's own control collection. Every visible element
            // comes from the two registered templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        /// <summary>
        /// Runs base initialization first and then __BuildControlTree. This way MasterPageFile and
        /// both content templates are in place before the master pages are applied to the request
        /// later in the lifecycle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
