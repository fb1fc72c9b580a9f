/*
 * Builds and renders the helpdesk dashboard page at ~/helpdesk/Default.aspx inside the helpdesk
 * master page, and fills two of the master's content regions: a head region and a body region.
 * FrameworkInitialize builds the control tree. That registers both region templates; the body
 * template also constructs a hidden page header, holding a layout radio list and a bound widget
 * list, plus a widget body container. At render time each region branches on
 * LS.User.Current().IsAgent(). When it returns false, the region writes a fixed layout of styles,
 * news, ticket links and a knowledgebase search. When it returns true, the region writes widget
 * scripts and renders the header and body controls. A static flag and a static dependency list are
 * filled by the first instance constructed and reused by every later one.
 */
namespace ASP {
    using System;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Linq;
    using System.Web.Configuration;
    using System.Diagnostics;
    using System.Data;
    using System.Web;
    using System.Collections.Generic;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    
    
    /// <summary>
    /// Derives from helpdesk_Default, which supplies the members read here but never declared, such
    /// as kbenabled, mytickets, clienttickettypes, lastkb, tabID, NumberOfWidgets and Loadertext.
    /// It also implements IHttpHandler, so requests reach ProcessRequest directly; the debugger
    /// attribute makes debuggers step over these methods by default.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_default_aspx : global::helpdesk_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; once true,
        /// constructors skip building the dependency list and reuse the stored one.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the six virtual paths listed in the constructor;
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on every request, so it must
        /// be set before the first FrameworkInitialize runs.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/helpdesk/Default.aspx";
            if ((global::ASP.helpdesk_default_aspx.@__initialized == false)) {
                // Six paths: the page markup, the helpdesk master and its code file, main.master
                // and its code file, and this page's code file; the array size must grow with any
                // path added below.
                dependencies = new string[6];
                dependencies[0] = "~/helpdesk/Default.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/default.aspx.cs";
                // GetWrappedFileDependencies converts the plain path array into the opaque form
                // that AddWrappedFileDependencies accepts later.
                global::ASP.helpdesk_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is raised only after the list is stored, so if the wrapping call
                // throws, the flag stays false and the next construction tries again.
                global::ASP.helpdesk_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head region. Every request gets the icon and title tags. After that, a
        /// non-agent request gets inline CSS and the knowledgebase search script and returns early.
        /// An agent request gets stylesheet and script includes plus the widget dashboard script.
        /// The parameterContainer argument is never read because the head region has no children.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
            // Every asset URL on the page is built as PathPrefix plus a relative path; if it
            // returns "/app/", the icon resolves to "/app/images/widget.png".
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/widget.png\" type=\"image/png\" />\r\n    <title>");
            @__w.Write(LS.Tr.Do("Dashboard", LS.Tr.TranslationEncoding.Html));
            @__w.Write("</title>\r\n    ");
            // This branch must stay consistent with the same IsAgent() test in __RenderContent2,
            // since the CSS written here targets elements (#news, #hdclientmain, #kbsearchmain)
            // that only that branch emits.
            if (!LS.User.Current().IsAgent()) {
                @__w.Write("\r\n        <style type=\"text/css\">\r\n            \r\n            #ticketsummary\r\n            {\r\n" +
                        "                border: solid 1px lightgrey; \r\n                box-shadow: 5px 5px 10px #DDDDDD; \r\n" +
                        "                border-radius: 4px;\r\n                float: left;\r\n                margin-right: 30px;\r\n" +
                        "            }\r\n            #news \r\n            {\r\n                width: 1000px;\r\n" +
                        "                margin: auto;\r\n                background-color: #ffffff;\r\n" +
                        "                border: 1px solid #ccc;\r\n                border-radius: 10px;\r\n" +
                        "                box-shadow: 1px 1px 1px #eee;\r\n                ");
                // Reads the customheader column of the first row of the application-wide hdlook
                // table, so that row must exist and the column must hold a bool; a custom header
                // pushes the news box down to 120px instead of 100px.
                if ((bool)((System.Data.DataTable)this.Application["hdlook"]).Rows[0]["customheader"]) {
                    @__w.Write("\r\n                    margin-top: 120px;\r\n\t\t\t    ");
                }
                else {
                    @__w.Write("\r\n                    margin-top: 100px;\r\n                ");
                }
                @__w.Write("\r\n            }\r\n            #news > p {\r\n                background-color: #edf1f7;\r\n" +
                        "                background-image: linear-gradient(to bottom, #ffffff, #eef1f7);\r\n" +
                        "                border-top-left-radius: 10px;\r\n                border-top-right-radius: 10px;\r\n" +
                        "            }\r\n            #ticketsummary \r\n            {\r\n                margin-bottom: 15px;   \r\n" +
                        "            }\r\n            #news > div, #ticketsummary > div\r\n            {\r\n" +
                        "                max-height: 200px;\r\n                *height: 200px;\r\n                overflow-y: auto;\r\n" +
                        "                overflow-x: hidden;   \r\n            }\r\n            \r\n" +
                        "            #news > p, #ticketsummary > p\r\n            {\r\n                border-bottom: 1px solid #D3D3D3;\r\n" +
                        "                font-size: 13px;\r\n                font-weight: bold;\r\n                margin: 0;\r\n" +
                        "                padding: 5px;\r\n            }\r\n            \r\n            #news table\r\n            {\r\n" +
                        "                margin-left: 10px;   \r\n            }\r\n            #ticketsummary table \r\n            {\r\n" +
                        "                width: 100%;   \r\n            }\r\n            #ticketsummarytbl1 a \r\n            {\r\n" +
                        "                color: black; \r\n            }\r\n            #ticketsummary table a > span:first-child\r\n" +
                        "            {\r\n                padding-top: 5px;\r\n                padding-bottom: 10px;\r\n" +
                        "                width: 140px;\r\n            }\r\n            #ticketsummarytbl1 a:hover\r\n            {\r\n" +
                        "                background-color: whitesmoke;   \r\n            }\r\n" +
                        "            #news table tbody tr td:first-child img, #ticketsummary table tbody tr td:first-child img\r\n" +
                        "            {\r\n                margin-right: 6px;\r\n            }\r\n            #news table tbody tr > td\r\n" +
                        "            {\r\n                padding-top: 5px;\r\n                padding-bottom: 10px;\r\n            }\r\n" +
                        "            #defnewtick \r\n            {\r\n                float: left;\r\n                width: 145px;\r\n" +
                        "            }\r\n            #defnewtick a\r\n            {\r\n                margin-left: 20px; \r\n" +
                        "                width: 85px;\r\n            }\r\n            #ticketsummary a:hover\r\n            {\r\n" +
                        "                text-decoration: none;\r\n                -webkit-user-select: none;\r\n" +
                        "                -khtml-user-select: none;\r\n                -moz-user-select: none;\r\n" +
                        "                -o-user-select: none;\r\n                user-select: none;\r\n            }\r\n" +
                        "            #fastactionsbar \r\n            {\r\n                height: 10px;\r\n" +
                        "                box-shadow: none;\r\n                border-bottom: none;\r\n            }\r\n" +
                        "            #hdcontent \r\n            {\r\n                margin-left: auto;\r\n                width: 100%;\r\n" +
                        "                margin-top: 0px;\r\n            }\r\n            #hdclientmain > div {\r\n" +
                        "                border: solid 1px #ccc;\r\n                border-radius: 10px;\r\n" +
                        "                box-shadow: 1px 1px 1px #cfeeee;\r\n                ");
                // The same test decides in __RenderContent2 whether a third knowledgebase box is
                // written. With three boxes, 300 + 47 + 300 + 47 + 300 = 994px fits the 1000px
                // #hdclientmain container. With two, 473 + 47 + 473 = 993px does. Both places must
                // change together.
                if (kbenabled && ((System.Collections.Generic.Dictionary<int, bool>)this.Session["kbcategories"]).Count > 0) {
                    @__w.Write("\r\n                    width: 300px;\r\n                ");
                }
                else {
                    @__w.Write("\r\n                     width: 473px;      \r\n                ");
                }
                @__w.Write("\r\n                height: 370px;\r\n                float: left;\r\n                background-color: #EDF1F7;\r\n" +
                        "                background-image: -webkit-gradient(linear, left top, left bottom, from(#FFFFFF), to(#EEF1F7)); /* Chrome, Safari 4+ */\r\n" +
                        "                background-image: -webkit-linear-gradient(top, #FFFFFF, #EEF1F7); /* Chrome 10-25, iOS 5+, Safari 5.1+ */\r\n" +
                        "                background-image:    -moz-linear-gradient(top, #FFFFFF, #EEF1F7); /* Firefox 3.6-15 */\r\n" +
                        "                background-image:         linear-gradient(to bottom, #FFFFFF, #EEF1F7); /* Chrome 26, Firefox 16+, IE 10+, Opera 12.10+ */  \r\n" +
                        "                filter:  progid:DXImageTransform.Microsoft.gradient(GradientType=0,startColorstr=#FFFFFF, endColorstr=#EEF1F7); /* IE6 & IE7 */\r\n" +
                        "\t            -ms-filter: \"progid:DXImageTransform.Microsoft.gradient(GradientType=0,startColorstr=#FFFFFF, endColorstr=#EEF1F7)\"; /* IE8 */\r\n" +
                        "            }\r\n\r\n            #hdclientmain > div > img {\r\n                float: left;\r\n" +
                        "                margin-top: 10px;\r\n            }\r\n            #hdclientmain > div > span {\r\n" +
                        "                float: left;\r\n                margin-left: 10px;\r\n                margin-top: 33px;\r\n" +
                        "                font-size: 18px;\r\n            }\r\n            #hdclientmain span {\r\n" +
                        "                font-weight: bold;\r\n            }\r\n            #hdclientmain > div .devider {\r\n" +
                        "                margin-left: 15px;\r\n                ");
                // The divider line sits 15px in from the box edge and is kept narrower than its
                // box: 270px inside a 300px box, 420px inside a 473px box.
                if (kbenabled && ((System.Collections.Generic.Dictionary<int, bool>)this.Session["kbcategories"]).Count > 0) {
                    @__w.Write("\r\n                    width: 270px;\r\n                ");
                }
                else {
                    @__w.Write("\r\n                     width: 420px;      \r\n                ");
                }
                // The resize handler lets the news list grow on wide screens. With #hdcontent
                // wider than 1660px and a 900px-high window, max-height becomes 900 - 200 = 700px;
                // otherwise it is reset to 300px. The ready handler fires resize once, so the
                // 200px CSS cap applies only until then.
                @__w.Write("\r\n                margin-top: 15px;\r\n                margin-bottom: 15px;\r\n" +
                        "                border-top: solid 1px #ddd;\r\n            }\r\n            #hdclientmain > div table {\r\n" +
                        "                list-style: none;\r\n                font-size: 15px;\r\n                margin-bottom: 15px;\r\n" +
                        "                margin-left: 30px;\r\n            }\r\n            #hdclientmain > div table tr {\r\n" +
                        "                margin-bottom: 10px;\r\n            }\r\n            #hdclientmain > div table a, #hdclientmain > div table {\r\n" +
                        "                color: #555555;\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n" +
                        "            $(window).resize(function () {\r\n                if ($('#hdcontent').width() > 1660) {\r\n" +
                        "                    $('#news > div').css({ 'max-height': $(window).height() - 200 + 'px' });    \r\n" +
                        "                    if ($.browser.msie && $.browser.version <= 7) {\r\n" +
                        "                        $('#news > div').css({ 'height': $(window).height() - 205 + 'px' });\r\n" +
                        "                    }\r\n                }\r\n                else {\r\n" +
                        "                    $('#news > div').css({ 'max-height': '300px' });\r\n" +
                        "                    if ($.browser.msie && $.browser.version <= 7) {\r\n" +
                        "                        $('#news > div').css({ 'height': '300px' });\r\n                    }\r\n" +
                        "                }\r\n            });\r\n            $(document).ready(function () {\r\n" +
                        "                $(window).trigger('resize');\r\n            });\r\n\r\n" +
                        "            $(document).on('click', '#kbsearchbtnmain', function (e) {\r\n                e.preventDefault();\r\n" +
                        "                doSearch();\r\n            });\r\n\r\n            $(document).on('keypress', '#kbsearchmain', function(e) {\r\n" +
                        "                if (e.which == 13) {\r\n                    e.preventDefault();\r\n                    doSearch();\r\n" +
                        "                }\r\n            });\r\n        \r\n            function doSearch() {\r\n" +
                        "                if($('#kbsearchmain').val().length < 3) {\r\n                    $('#kbsearcherrmain').text('");
                // Uses the JavaScript encoding value because the text lands inside a single-quoted
                // script string. The same label text in the markup of __RenderContent2 uses the
                // Html value instead.
                @__w.Write(LS.Tr.Do("Too short", LS.Tr.TranslationEncoding.JavaScript));
                // doSearch rejects input under three characters, so "ab" shows the label and fades
                // it over 5000 ms. Anything longer, such as "abc", is HTML-escaped through a
                // detached div, then URI-encoded and posted to setkbsearch. On success the browser
                // moves to the knowledgebase page with srch=1; on failure the response text goes
                // to CustomAlert.
                @__w.Write("!');\r\n                    $('#kbsearcherrmain').css('visibility', '');\r\n" +
                        "                    $('#kbsearcherrmain').fadeOut(5000, function () {$('#kbsearcherrmain').css('display', ''); $('#kbsearcherrmain').css('visibility', 'hidden');});\r\n" +
                        "                }\r\n                else {\r\n                    $.post('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch', \r\n                    {\r\n" +
                        "                        search: encodeURIComponent($('<div/>').text($('#kbsearchmain').val()).html())\r\n" +
                        "                    }).done( function(msg) { \r\n                        window.location = '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/Default.aspx?srch=1';\r\n                    }).fail( function(xhr, textStatus, errorThrown) {\r\n" +
                        "                        CustomAlert(xhr.responseText, 'Error', 'error');\r\n                    });\r\n" +
                        "                }\r\n            }\r\n        </script>\r\n    ");
                // Stops here for non-agents; without the return, the jqPlot includes and widget
                // script below would also be written into their head.
                return;
            }
            // Each include carries whatever GetWebversion(false) returns as its query string, so
            // the URL changes whenever that value changes and browsers fetch a new copy instead of
            // reusing a cached one.
            @__w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/jquery.jqplot.min.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n        <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.textarea-expander.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The conditional comment is honoured only by Internet Explorer versions below 9, so
            // excanvas is loaded only there and other browsers ignore the tag.
            @__w.Write("\" type=\"text/javascript\"></script> \r\n        <!--[if lt IE 9]><script language=\"javascript\" type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/excanvas.js\"></script><![endif]-->\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.jqplot.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.pieRenderer.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.barRenderer.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.categoryAxisRenderer.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.pointLabels.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.canvasAxisTickRenderer.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.canvasTextRenderer.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/sorttable.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jqplot.highlighter.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/xml2json.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/ConfigTable.js.aspx?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/JSON2.js?");
            @__w.Write(LS.General.GetWebversion(false));
            // These rules override the non-agent layout: #hdcontent spans full width with no left
            // margin, and the fast actions bar is fixed at 26px so the page header can be moved
            // into it.
            @__w.Write("\"  language=\"javascript\"></script>\r\n\r\n        <style type=\"text/css\">\r\n            #hdcontent \r\n" +
                    "            {\r\n                margin-left: 0px;\r\n                width: 100%;\r\n            }\r\n" +
                    "            .menubar \r\n            {\r\n                height: 22px;   \r\n            }\r\n" +
                    "            #fastactionsbar \r\n            {\r\n                position: fixed;\r\n" +
                    "                height: 26px;\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n" +
                    "            var widCount = ");
            // Seeds the client-side widget counter from the server. The script adds one when a new
            // widget is dropped and subtracts one on delete. At zero or below, the page header is
            // opened so an empty dashboard shows the widget picker.
            @__w.Write(NumberOfWidgets);
            // Turning off the jQuery cache makes GET requests carry a timestamp, and the explicit
            // _: $.now() parameters below do the same for each widget call, so no widget response
            // is served from browser cache.
            @__w.Write(";\r\n            var widgetLoadedCount = 0;\r\n            $.ajaxSetup({ cache: false });\r\n        \r\n" +
                    "            $(document).ready(function() {\r\n                window.WidgetIntervals = new Object();\r\n\r\n" +
                    "                //TODO: improve, no querystring\r\n               ");
            // After a layout is picked, the script reloads this page with save=1. The emitted
            // trigger clicks #addc on load. The #addc handler is bound outside the ready callback,
            // so it already exists when the click fires. Because the header starts hidden, that
            // click reopens it and the user stays in the editor.
            if (this.Request.QueryString["save"] == "1") {
                @__w.Write("$('#addc').trigger('click');");
            }
            // A radio change posts savetemplate with the selected value (1 to 8 from the template
            // list) and the server-side tabID, then reloads with save=1.
            @__w.Write("\r\n                $(\".templatelist input\").on(\"change\", function(event) {\r\n" +
                    "                    event.preventDefault();\r\n                    $.post(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("usersettings.aspx?action=savetemplate&tabID=");
            @__w.Write(tabID);
            @__w.Write("&template=\"+$(this).val(), \"\", function(data) {\r\n\r\n                        window.togglehead = true;\r\n" +
                    "                        window.location =\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/default.aspx?save=1\";\r\n                    });\r\n                });\r\n                \r\n" +
                    "                $('#fastactionsbar').append($('.pageHeader'));\r\n                \r\n" +
                    "                if(widCount == 0) {\r\n                    ShowPageHeader(true);\r\n" +
                    "                    $('#fastactionsbar').css('box-shadow', 'none');\r\n                }\r\n\r\n" +
                    "                $(\".deleteTab\").on(\"click\", function(event) {\r\n                    event.preventDefault();\r\n" +
                    "                });\r\n\r\n                $('.column').sortable({\r\n                    connectWith: '.column',\r\n" +
                    "                    handle: '.arrow-4',\r\n                    cursor: 'move',\r\n" +
                    "                   // cursorAt: {top: 0, right: 0},\r\n                    tolerance: 'pointer',\r\n" +
                    "                    placeholder: 'placeholder',\r\n                    forcePlaceholderSize: true,\r\n" +
                    "                    opacity: 0.8,\r\n                    stop: function(event, ui) {\r\n" +
                    "                        //Add new widget from drag\r\n                    \r\n" +
                    "                        var divID = $(ui.item).parent().attr(\"id\");\r\n" +
                    "                        if ($(ui.item).has('.widgetLnk').length > 0) {\r\n\r\n" +
                    "                            widCount++; //add Widget to counter\r\n" +
                    "                            var id = $(ui.item).attr('xml:lang');\r\n" +
                    "                            $(ui.item).replaceWith(\"<div class='ui-widget msg'><div class='ui-state-highlight ui-corner-all' style='padding: 0pt 0.7em; margin-top: 20px;'> <p><span class='ui-icon ui-icon-info' style='float: left; margin-right: 0.3em;'><\\/span><strong>Adding widget<\\/strong> ...<\\/p><\\/div><\\/div>\");\r\n" +
                    "                        \r\n                            jQuery.post('");
            @__w.Write(LS.General.PathPrefix());
            // Runs when a widget link is dropped into a column. The dropped item's xml:lang
            // supplies the widget ID, the receiving column's xml:lang supplies the column, and
            // tabID is written from the server. The pipe-separated reply is used field by field:
            // index 0 as the box ID, 1 as the title, 2 as the icon path, 3 as the edit flag and 4
            // as the content URL.
            @__w.Write("WidgetHandler.ashx', { MethodName: 'GetWidgets', ID: id, column: $(this).attr(\"xml:lang\"), tabID: \"");
            @__w.Write(tabID);
            @__w.Write("\", _: $.now() }, function(data) {\r\n\r\n                               if (data != \"error\") {\r\n" +
                    "                                    var txt = data.split('|');\r\n" +
                    "                                    if (txt[3] == 'true') { //check on edit-capabilities\r\n" +
                    "                                        $('.msg').replaceWith($(\"<div class='dragbox drbox' xml:lang='\" + txt[0] + \"'><div class='box_top' style='padding-left:4px;'> <div><img id='WIcon\" + txt[0] + \"' src='\" + (\"");
            @__w.Write(LS.General.PathPrefix());
            // Builds the icon URL from field 2. With PathPrefix "/app/" and field 2
            // "/app/img/x.png", the prefix matches, so the result is "/" + "app/img/x.png". With
            // field 2 "img/x.png", it becomes "/app/" + "img/x.png". Either way the leading slash
            // is stripped before joining.
            @__w.Write("\" == txt[2].substring(0, \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("\".length) ? \"/\" : \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("\") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + \"' style='margin-bottom:-4px;' height='16' width='16'\\/><\\/div><span id='WTitle\" + txt[0] + \"'> \" + txt[1] + \" <\\/span><img class='DeleteWidget' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/close.png'  height='16' width='16' title='");
            // The text sits inside a double-quoted script string that itself builds a
            // single-quoted HTML attribute, so the Html-mode result is further escaped with
            // JavaScriptStringEncode to keep the script string intact.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.Html)));
            @__w.Write("' onclick='DeleteWidget(this)'\\/><img class='arrow-4' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/move.png' height='16' width='16' title='");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.Html)));
            @__w.Write("'\\/><img class='editb' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/edit.png' title='");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.Html)));
            @__w.Write("' onclick='EditWidget(this)'\\/><\\/div><\\/div>\").append(\"<div id='drbox\" + txt[0] + \"' class='box_main'><div style='text-align:center'><img src='");
            @__w.Write(LS.General.PathPrefix());
            // Both branches insert a box_main div whose ID is "drbox" plus field 0 and which shows
            // a loading image; later calls find the box by that ID to fill its content.
            @__w.Write("images/loading.gif' width='32' height='32'\\/><\\/div><\\/div>\"));\r\n" +
                    "                                    } else {\r\n" +
                    "                                        $('.msg').replaceWith($(\"<div class='dragbox drbox' xml:lang='\" + txt[0] + \"'><div class='box_top' style='padding-left:4px;'> <div><img id='WIcon\" + txt[0] + \"' src='\" + (\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("\" == txt[2].substring(0, \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("\".length) ? \"/\" : \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("\") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + \"' style='margin-bottom:-4px;' height='16' width='16'\\/><\\/div><span id='WTitle\" + txt[0] + \"'> \" + txt[1] + \" <\\/span><img class='DeleteWidget' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/close.png' height='16' width='16'  title='");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.Html)));
            @__w.Write("' onclick='DeleteWidget(this)'\\/><img class='arrow-4' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/move.png' height='16' width='16' title='");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.Html)));
            @__w.Write("'\\/><\\/div><\\/div>\").append(\"<div id='drbox\" + txt[0] + \"' class='box_main'><div style='text-align:center'><img src='");
            @__w.Write(LS.General.PathPrefix());
            // The branch without the edit button; apart from dropping that image, the markup and
            // its ID scheme match the branch above, so changes to one usually need the other.
            @__w.Write("images/loading.gif' width='32' height='32'\\/><\\/div><\\/div>\"));\r\n                                    }\r\n" +
                    "                                    $(ui.draggable).addClass(\"drag\");\r\n\r\n" +
                    "                                   $('#' + divID).each(function() {\r\n" +
                    "                                        jQuery(this).find('.dragbox').each(function(index) {\r\n" +
                    "                                            jQuery.get('");
            // Renumbers every box in the receiving column with a 1-based row, so three boxes send
            // rows 1, 2 and 3. Only the receiving column is sent, not the column the item came
            // from.
            @__w.Write(LS.General.PathPrefix());
            // Field 4 is fetched with the box ID as TabControlID. Its HTML replaces the loading
            // image, and EditWidget then opens the new widget's settings. An "error" reply instead
            // shows an alert and removes the placeholder.
            @__w.Write("WidgetHandler.ashx', { MethodName: 'Sort', ID: $(this).attr('xml:lang'), row: index + 1, column: $(this).parent().attr('xml:lang'), _: $.now() }, function(data) { \r\n" +
                    "                                        });\r\n\r\n                                        });\r\n\r\n" +
                    "                                    });\r\n                               \r\n" +
                    "                                    $.get(txt[4], { TabControlID: txt[0], _: $.now() }, function(data) {\r\n" +
                    "                                        $('#drbox' + txt[0]).html(\"\");\r\n" +
                    "                                        $('#drbox' + txt[0]).append(data);\r\n" +
                    "                                        EditWidget($('#drbox' + txt[0]));//open edit\r\n" +
                    "                                    });\r\n\r\n                                } else {\r\n" +
                    "                                    alert('error in control');\r\n" +
                    "                                    $('.msg').replaceWith('');\r\n                                }\r\n" +
                    "                            });\r\n\r\n                        } else {\r\n                        \r\n" +
                    "                            $('.searchReportWidget').each(function() {\r\n" +
                    "                                getReports($(this).attr('rel'));\r\n                            });\r\n\r\n" +
                    " \t\t\t\t\t\t    $(ui.item).trigger(\"resize\"); //trigger resize event drbox\r\n" +
                    "                            $('#' + divID).each(function() {\r\n" +
                    "                                jQuery(this).find('.dragbox').each(function(index) {\r\n" +
                    "                                    jQuery.get('");
            // Reached when an existing box is moved rather than a new link dropped. Report search
            // widgets reload through getReports, a resize is fired on the moved item, and the
            // receiving column's rows are sent again in their new 1-based order.
            @__w.Write(LS.General.PathPrefix());
            // Also wired here: edit buttons toggle the box's editpanel and focus its first input.
            // Column mousedown stops propagating. Items with class drag become cloneable
            // draggables that can connect into the columns and menu header.
            @__w.Write("WidgetHandler.ashx', { MethodName: 'Sort', ID: $(this).attr('xml:lang'), row: index + 1, column: $(this).parent().attr('xml:lang'), _: $.now() }, function(data) {\r\n\r\n" +
                    "                                    });\r\n                                });\r\n\r\n" +
                    "                            });\r\n                        }\r\n" +
                    "                        /*Pass sortorder variable to server using ajax to save state*/\r\n" +
                    "                    }\r\n                });\r\n           \r\n" +
                    "                //makes the edit panel visible inside a widget when clicking on \"edit\" \r\n" +
                    "                  $('.editb').click(function(event) {\r\n                    event.preventDefault();\r\n" +
                    "                    $(this).parents(\".dragbox:first\").find(\".editpanel\").toggle();\r\n" +
                    "                    $(this).parents('.dragbox').find('.editpanel').find('input').first().focus();\r\n" +
                    "                });\r\n\r\n                $('.column').bind('mousedown', function(e) {\r\n" +
                    "                    e.stopPropagation();\r\n                });\r\n                $(\".drag\").draggable({\r\n" +
                    "                    distance:0,\r\n                    connectToSortable: '.column, #menuheader ul li',\r\n" +
                    "                    revert: \"false\",\r\n                    helper: \"clone\",\r\n" +
                    "                    appendTo: \"body\",\r\n                    cancel: '.close, .minimize, input'\r\n" +
                    "                });\r\n\r\n                $(document).on('click', '.DeleteWidget', function(event) {\r\n" +
                    "                    event.preventDefault();\r\n                    var element = $(this);\r\n" +
                    "                    CustomConfirmdialog('");
            // Deleting asks for confirmation first. On yes, DeleteWidgets is posted with the box's
            // xml:lang. When the reply arrives, any timer stored under that ID in
            // window.WidgetIntervals is cleared and the box removed. The counter drops right away,
            // without waiting for the post.
            @__w.Write(LS.Tr.Do("Are you sure you want to delete this widget?", LS.Tr.TranslationEncoding.Html));
            @__w.Write("', function(data) {\r\n                        if (data) {\r\n" +
                    "                            var $portlet = element.parents('.dragbox');\r\n                            $.post('");
            @__w.Write(LS.General.PathPrefix());
            // The save button validates its form. Errors are gathered into a div.verror with
            // duplicates dropped by substring search, so two "Required" messages produce one line.
            // A valid form is posted to its action URL and the reply replaces the box content.
            // Returning false stops the browser's own submit.
            @__w.Write("WidgetHandler.ashx', { MethodName: 'DeleteWidgets', ID: $portlet.attr('xml:lang'), _: $.now() }, function(data2) {\r\n" +
                    "                            clearInterval(window.WidgetIntervals[$portlet.attr('xml:lang')]);\r\n" +
                    "                              $portlet.remove();\r\n                            });\r\n" +
                    "                            widCount--;\r\n" +
                    "                            if(widCount <= 0 && $('.pageHeader').css('display') != 'none') {\r\n" +
                    "                                ShowPageHeader(true);\r\n" +
                    "                                $('#fastactionsbar').css('box-shadow', 'none');\r\n" +
                    "                            }\r\n                        }\r\n                    });\r\n                });\r\n" +
                    "            \r\n                if (widCount <= 0) {\r\n" +
                    "                    if (!$('.pageHeader').is(\":visible\")) ShowPageHeader(true);\r\n" +
                    "                    $('#fastactionsbar').css('box-shadow', 'none');\r\n                }\r\n            \r\n" +
                    "                $(\"body\").on(\"click\", \".drbox form .widgetssavebutton\",function(event) {\r\n" +
                    "                    var from = this;\r\n                    var form = $(this).closest(\"form\");\r\n" +
                    "                    form.validate({\r\n                        errorPlacement: function (error, element) {\r\n" +
                    "                        },\r\n                        invalidHandler: function (e, validator) {\r\n" +
                    "                            var errors = validator.numberOfInvalids();\r\n" +
                    "                            if (errors) {\r\n" +
                    "                               $(form).find(\"div.verror\").remove();\r\n" +
                    "                                $(form).find(\".editpanel\").append(\"<div class='verror' \\/>\");\r\n" +
                    "                                var message = \"\";\r\n" +
                    "                                $(validator.errorList).each(function (key, val) {\r\n" +
                    "                                    //only add unique errors\r\n" +
                    "                                    if (message.indexOf(val.message) == -1) message += \"<span class='rred'>* \" + val.message + \"<\\/span><br \\/>\";\r\n" +
                    "                                });\r\n" +
                    "                                $(form).find(\"div.verror\").html(message);\r\n" +
                    "                                $(form).find(\"div.verror\").show();\r\n" +
                    "                            } else {\r\n" +
                    "                                $(form).find(\"div.verror\").hide();\r\n" +
                    "                            }\r\n                        }\r\n                    });\r\n" +
                    "                    var isValid = form.valid();\r\n\r\n\r\n                    if (isValid) {\r\n                \r\n" +
                    "                        var portlet = $(from).closest(\".dragbox\");\r\n" +
                    "                        $.post(form.attr(\"action\"), form.serialize(), function(result) {\r\n" +
                    "                            $('#drbox' + portlet.attr(\"xml:lang\")).html(result);\r\n" +
                    "                        });\r\n                    }\r\n\r\n                    return false; \r\n          \r\n\r\n" +
                    "                });\r\n                ");
            // Loadertext is written raw as the last statement of the ready callback, followed by a
            // semicolon, so it must be valid script (an empty value just leaves a lone semicolon)
            // and it runs after every handler above is bound.
            @__w.Write(Loadertext);
            // ShowPageHeader shifts #hdcontent by the header's height. With margin-top 26px and a
            // 120px header, showing gives 146px and hiding gives back 26px. Showing sets display
            // before measuring and hiding measures before hiding, so the amount added matches the
            // amount removed.
            @__w.Write(";\r\n            });\r\n    // end document ready\r\n\r\n" +
                    "            $(document).on('click', '#addc', function (event) {\r\n                event.preventDefault();\r\n" +
                    "                if ($('.pageHeader').css('display') == 'none') {\r\n" +
                    "                    $('#fastactionsbar').css('box-shadow', 'none');\r\n                    ShowPageHeader(true);\r\n" +
                    "                }\r\n                else {\r\n                    ShowPageHeader(false);\r\n" +
                    "                    $('#fastactionsbar').css('box-shadow', '-1px 1px 2px 0 #CCCCCC');\r\n                }\r\n" +
                    "            });\r\n            \r\n            function ShowPageHeader(doit) {\r\n                if(doit) {\r\n" +
                    "                    $('.pageHeader').css('display', 'block');\r\n" +
                    "                    $('#hdcontent').css('margin-top', (parseInt($('#hdcontent').css('margin-top')) + parseInt($('.pageHeader').height())) + 'px');\r\n" +
                    "                }\r\n                else {\r\n" +
                    "                    $('#hdcontent').css('margin-top', (parseInt($('#hdcontent').css('margin-top')) - parseInt($('.pageHeader').height())) + 'px');\r\n" +
                    "                    $('.pageHeader').css('display', 'none');\r\n                }\r\n            }\r\n" +
                    "        </script>\r\n    ");
        }
        
        /// <summary>
        /// Each of the eight layout options carries its number as the value that the change handler
        /// posts as the template. The image path is relative to the page URL, so "../images" climbs
        /// out of /helpdesk/ to the site's images folder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Text = "<img src=\"../images/template1.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "<img src=\"../images/template2.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "<img src=\"../images/template3.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            @__ctrl.Text = "<img src=\"../images/template4.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            @__ctrl.Text = "<img src=\"../images/template5.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "6";
            @__ctrl.Text = "<img src=\"../images/template6.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "7";
            @__ctrl.Text = "<img src=\"../images/template7.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "8";
            @__ctrl.Text = "<img src=\"../images/template8.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            @__ctrl.Add(this.@__BuildControl__control3());
            @__ctrl.Add(this.@__BuildControl__control4());
            @__ctrl.Add(this.@__BuildControl__control5());
            @__ctrl.Add(this.@__BuildControl__control6());
            @__ctrl.Add(this.@__BuildControl__control7());
            @__ctrl.Add(this.@__BuildControl__control8());
            @__ctrl.Add(this.@__BuildControl__control9());
            @__ctrl.Add(this.@__BuildControl__control10());
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RadioButtonList @__BuildControltemplate() {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            this.template = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "template";
            @__ctrl.CssClass = "templatelist";
            @__ctrl.AutoPostBack = false;
            @__ctrl.RepeatColumns = 2;
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\r\n                                    <div xml:lang=\"");
            @__ctrl.SetStaticString(1, "\" class=\"drag\">\r\n                                        <img style=\"margin-bottom: -5px;\" sr" +
                    "c=\"../");
            @__ctrl.SetStaticString(2, "\" width=\"16\" height=\"16\"/>\r\n                                        <a class=\"widgetLnk\" title" +
                    "=\"");
            // The bound strings are filled only when DataBinding fires, which happens when the
            // owning list is data-bound; until then only the fixed strings are rendered.
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control12);
            return @__ctrl;
        }
        
        /// <summary>
        /// Reads ControlID and Icon from the current data item through Eval and converts them with
        /// the current culture; Convert.ToString turns a null result into an empty string, so a
        /// missing icon yields src="../".
        /// </summary>
        public void @__DataBind__control12(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem Container;
            Container = ((System.Web.UI.WebControls.DataListItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("ControlID"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.Eval("Icon"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control13() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\" href=\"#1\">\r\n                                            ");
            @__ctrl.SetStaticString(1, "</a>\r\n                                    </div>\r\n                                ");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control13);
            return @__ctrl;
        }
        
        /// <summary>
        /// Binds only Controlname, the visible link text; it comes from the same data item as the
        /// ControlID and Icon bound into the preceding literal.
        /// </summary>
        public void @__DataBind__control13(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem Container;
            Container = ((System.Web.UI.WebControls.DataListItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("Controlname"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control11(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control12();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.DataBoundLiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control13();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control11));
        }
        
        /// <summary>
        /// The LS.Tr.Do result is written between the two literals, so it becomes the value of the
        /// link's title attribute, as in title="..." href="#1"&gt;Name&lt;/a&gt;.
        /// </summary>
        private void @__Render__control11(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write(LS.Tr.Do("Drag and drop this widget below", LS.Tr.TranslationEncoding.Html));
            parameterContainer.Controls[1].RenderControl(@__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DataList @__BuildControllistDiv() {
            System.Web.UI.WebControls.DataList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DataList();
            this.listDiv = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control11));
            @__ctrl.ID = "listDiv";
            @__ctrl.RepeatColumns = 4;
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpageHeader() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.pageHeader = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "pageHeader";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pageHeader");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;float:left; box-shadow: -1px 3px 3px 0 #CCCCCC; width: 100%; back" +
                    "ground-color: #FFFFFF;");
            System.Web.UI.WebControls.RadioButtonList @__ctrl1;
            @__ctrl1 = this.@__BuildControltemplate();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.DataList @__ctrl2;
            @__ctrl2 = this.@__BuildControllistDiv();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderpageHeader));
            return @__ctrl;
        }
        
        /// <summary>
        /// Places the layout list, then the widget list, then a drag-and-drop hint image in one
        /// table row; the parameterContainer indexes must follow the order the children were added
        /// in __BuildControlpageHeader.
        /// </summary>
        private void @__RenderpageHeader(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <table>\r\n                <tr>\r\n                    <td width=\"200" +
                    "\" valign=\"top\">\r\n                        ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                        <td alig" +
                    "n=\"left\" valign=\"top\">\r\n                            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                        </td>\r\n                        <td align=\"left\" va" +
                    "lign=\"bottom\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/dragdrop.png\" width=\"65\" height=\"70\" title=\"");
            @__w.Write(LS.Tr.Do("Drag & Drop Widgets to customize your page", LS.Tr.TranslationEncoding.Html));
            @__w.Write("\"/></td>\r\n                </tr>\r\n            </table>\r\n            <div class=\"blu" +
                    "el\">\r\n            </div>\r\n        ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmainWidgets() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.mainWidgets = @__ctrl;
            @__ctrl.ID = "mainWidgets";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlbody() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.body = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "body";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlmainWidgets();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div id=\"MessageDialog\" title=\"Loading\" class=\"hide\">\r\n" +
                    "                <div class=\"ajaxLoading\">\r\n                </div>\r\n            </div>\r\n" +
                    "            <iframe name=\"frmwidget\" style=\"display: none\"></iframe>\r\n        "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlpageHeader();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.@__BuildControlbody();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body region. Non-agent requests get the news box and the Helpdesk and My
        /// Tickets boxes, plus a knowledgebase box when enabled; their child controls are built but
        /// never rendered. Agent requests render only the header and body controls.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            if (!LS.User.Current().IsAgent()) {
                global::helpdesk_helpdesk master = (global::helpdesk_helpdesk)(this.Master);
                // The box appears only when the master's news dictionary holds an enabled entry.
                // The rows, however, come from a separate copy returned by GetClonedCachedNews, so
                // the newsCount check below covers a copy with nothing enabled.
                if (master.news.Values.Count > 0 && master.news.Where(x => x.Value.Enabled).Count() > 0) {
                    @__w.Write("\r\n            <div id=\"news\">\r\n                <p><b>");
                    @__w.Write(LS.Tr.Do("News", LS.Tr.TranslationEncoding.Html));
                    @__w.Write(":</b></p>\r\n                <div>\r\n                    <table>\r\n                        <tbody>\r\n" +
                            "                            ");
                    int newsCount = 0;
                    foreach (LS.Models.Helpdesk.News current in LS.Controllers.Helpdesk.NewsController.GetClonedCachedNews().Values) {
                        if (current.Enabled) {
                            @__w.Write("\r\n                                        <tr>\r\n" +
                                    "                                            <td valign=\"top\">");
                            // Type 5 entries get no icon; any other type picks an image named
                            // after its number, so type 2 shows images/p2.png.
                            if (current.Type != 5) {
                                @__w.Write("<img alt=\"\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/p");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(current.Type));
                                @__w.Write(".png\" width=\"32\" height=\"32\"/>");
                            }
                            @__w.Write("</td>\r\n                                            <td width=\"100%\">");
                            // The news text goes through HtmlSanitizer rather than HtmlEncode, so
                            // the markup it keeps is rendered as HTML.
                            @__w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(current.GetTextTranslation(LS.User.Current().Lang)));
                            @__w.Write("</td>\r\n                                        </tr>\r\n                                    ");
                            newsCount++;
                        }
                    }
                    // Catches a cached copy with no enabled entries even though the master's
                    // dictionary had one, writing a single "No news" row instead of an empty
                    // table.
                    if (newsCount == 0) {
                        @__w.Write("\r\n                                <tr><td>&nbsp;</td><td>");
                        @__w.Write(LS.Tr.Do("No news", LS.Tr.TranslationEncoding.Html));
                        @__w.Write("</td></tr>\r\n                            ");
                    }
                    @__w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n" +
                            "            </div>  \r\n        ");
                }
                else {
                    // Without news, a 100px spacer stands in for the news box; the CSS in the head
                    // also places the news box 100px down unless a custom header raises it to
                    // 120px.
                    @__w.Write("\r\n            <div style=\"margin-top: 100px;\">&nbsp;</div>\r\n        ");
                }
                @__w.Write("\r\n\r\n        <div style=\"margin: auto; width: 1000px; margin-bottom: 15px; margin-top: ");
                // Tests only whether any news entries exist, not whether any are enabled. A
                // dictionary with entries but none enabled therefore gets both the 100px spacer
                // and the 20px margin.
                @__w.Write(master.news.Values.Count > 0 ? "20" : "45");
                @__w.Write("px;\" id=\"hdclientmain\">\r\n            <div>\r\n                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/voice-support.png\" width=\"71\" height=\"71\"/>\r\n                <span>");
                @__w.Write(LS.Tr.Do("Helpdesk", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n" +
                        "                <table id=\"clientmainlinks\">\r\n                    <tr>\r\n" +
                        "                        <td><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n" +
                        "                        <td><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/NewTicket.aspx?tid=");
                // The session value under "newticket" is unboxed to int, so it must be stored as
                // an int; that number becomes the tid of the new-ticket link.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.User.Current().SessionObjects["newticket"]));
                @__w.Write("\">");
                @__w.Write(LS.Tr.Do("New ticket", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                    <tr>\r\n" +
                        "                        <td><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/layers-stack.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n" +
                        "                        <td><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/Tickets.aspx?tst=-1\">");
                @__w.Write(LS.Tr.Do("My open tickets", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</a></td>\r\n                        <td>(");
                // Open tickets come from column 1 of the first added row and closed tickets from
                // column 0. A row of "4", "7" shows 7 open and 4 closed. Both fall back to 0 when
                // no row was added, and int.Parse requires numeric text.
                @__w.Write(mytickets.AddedRows.Count > 0 ? int.Parse(mytickets.AddedRows[0][1]) : 0);
                @__w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tick.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n" +
                        "                        <td><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/Tickets.aspx?tst=1\">");
                @__w.Write(LS.Tr.Do("My closed tickets", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</a></td>\r\n                        <td>(");
                @__w.Write(mytickets.AddedRows.Count > 0 ? int.Parse(mytickets.AddedRows[0][0]) : 0);
                @__w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/layout--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/></td>\r\n" +
                        "                        <td><a id=\"gototicket\" href=\"#\" title=\"");
                @__w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.Html));
                @__w.Write("\">");
                @__w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                </table>\r\n" +
                        "            </div>\r\n            <div style=\"margin-left: 47px;\">\r\n                <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/layers_big.png\" width=\"75\" height=\"71\" style=\"margin-left: 5px;\"/>\r\n                <span>");
                @__w.Write(LS.Tr.Do("My Tickets", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n" +
                        "                <table>\r\n                    ");
                // i counts the rows actually written and listTypes holds the type IDs already
                // shown; together they cap the list at ten distinct types.
                int i = 0;
                System.Collections.Generic.List<string> listTypes = new System.Collections.Generic.List<string>();
                foreach (System.Data.DataRow ticketType in clienttickettypes.Rows) {
                    // A type is listed if it has tickets or its cached definition is enabled, so a
                    // disabled type with tickets still appears while an empty disabled one is
                    // hidden.
                    if ((int)ticketType["total"] != 0 || LS.Controllers.Helpdesk.TicketTypeController.GetCachedTicketType((int)ticketType["tid"]).Enabled) {
                        if (!listTypes.Contains(ticketType["tid"].ToString())) {
                            // With eleven qualifying distinct types, the first ten are written and
                            // the loop breaks on the eleventh before adding it; repeated tid
                            // values are skipped without counting toward the ten.
                            if (i >= 10) {
                                break;
                            }
                            listTypes.Add(ticketType["tid"].ToString());
                            @__w.Write("\r\n                            <tr>\r\n                                <td><img alt=\"\" src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("helpdesk/icons/");
                            @__w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TICKET_TYPE, LS.Enums.TranslationAttribute.Icon, ticketType["tid"].ToString()));
                            @__w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n" +
                                    "                                <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TICKET_TYPE, LS.Enums.TranslationAttribute.Name, ticketType["tid"].ToString())));
                            @__w.Write("&nbsp;");
                            // The count is appended only when the total's text is not "0", so a
                            // type with 3 tickets reads "Name (3)" and one with none reads just
                            // "Name".
                            if (ticketType["total"].ToString() != "0") {
                                @__w.Write("(");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(ticketType["total"]));
                                @__w.Write(")");
                            }
                            @__w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" style=\"white-space: nowrap; overflow: hidden; text" +
                                    "-overflow: ellipsis; width: 230px;\" href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("helpdesk/Tickets.aspx?type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(ticketType["tid"]));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TICKET_TYPE, LS.Enums.TranslationAttribute.Name, ticketType["tid"].ToString())));
                            @__w.Write("&nbsp;");
                            if (ticketType["total"].ToString() != "0") {
                                @__w.Write("(");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(ticketType["total"]));
                                @__w.Write(")");
                            }
                            @__w.Write("</a></td>\r\n                            </tr>\r\n                            ");
                            i++;
                        }
                    }
                }
                // Tests the raw row count, including skipped and repeated rows, so "..." can
                // appear even when ten or fewer types were listed.
                if (clienttickettypes.Rows.Count > 10) {
                    @__w.Write("<tr><td></td><td>...</td></tr>");
                }
                @__w.Write("\r\n                </table>\r\n            </div>\r\n            ");
                // Must match the width tests in the head CSS, where three boxes take 300px each
                // and two take 473px.
                if (kbenabled && ((System.Collections.Generic.Dictionary<int, bool>)this.Session["kbcategories"]).Count > 0) {
                    @__w.Write("\r\n                 <div style=\"margin-left: 47px;\">\r\n                    <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/info-blog.png\" width=\"71\" height=\"71\"/>\r\n                    <span>");
                    @__w.Write(LS.Tr.Do("Knowledgebase", LS.Tr.TranslationEncoding.Html));
                    @__w.Write("</span>\r\n                    <br class=\"clear\"/>\r\n                    <div class=\"devider\"></div>\r\n" +
                            "                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
                    @__w.Write(LS.Tr.Do("Knowledgebase Search", LS.Tr.TranslationEncoding.Html));
                    @__w.Write(":</span></div>\r\n                    <div style=\"padding:4px;\">\r\n" +
                            "                        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"margin-left: 28px;\">\r\n" +
                            "                            <tr>\r\n                                <td style=\"position: relative;\">\r\n" +
                            "                                    <input type=\"text\" id=\"kbsearchmain\" style=\"width: 150px; padding-right: 30px;\" class=\"stylish\"/>\r\n" +
                            "                                    <a id=\"kbsearchbtnmain\" style=\"float: right; margin-right: 7px; position: absolute; left: 175px; top: 6px; cursor: pointer;\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/searchicon.png\" alt=\"\"></a>\r\n" +
                            "                                    <label id=\"kbsearcherrmain\" style=\"display: none; padding: 3px 5px; color: #ff0000; position: absolute; top: 25px; left: 145px; background-color: #ffffff; border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;\">");
                    @__w.Write(LS.Tr.Do("Too short", LS.Tr.TranslationEncoding.Html));
                    @__w.Write("!</label>\r\n                                </td>\r\n                            </tr>\r\n" +
                            "                        </table>\r\n                    </div>\r\n" +
                            "                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
                    @__w.Write(LS.Tr.Do("Last added articles", LS.Tr.TranslationEncoding.Html));
                    @__w.Write(":</span></div>\r\n                    <table>\r\n                        ");
                    // Each entry in lastkb becomes a link built from KBArticleID, with its name
                    // HTML-encoded both in the title attribute and in the link text.
                    foreach (LS.Models.Helpdesk.KBArticle current in lastkb.Values) {
                        @__w.Write("\r\n                            <tr>\r\n                                <td valign=\"top\"><img alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/file.gif\" width=\"16\" height=\"16\" valign=\"absbottom\"/></td>\r\n" +
                                "                                <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(current.GetNameTranslation()));
                        @__w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Knowledgebase?kbid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(current.KBArticleID));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(current.GetNameTranslation()));
                        @__w.Write("</a></td>\r\n                            </tr>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </table>\r\n                </div>  \r\n            ");
                }
                @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <br class=\"clear\"/>\r\n    ");
            }
            else {
                // Agent branch: Controls[0] is the page header and Controls[1] the body, in the
                // order __BuildControlContent2 added them.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n\r\n        ");
                parameterContainer.Controls[1].RenderControl(@__w);
                @__w.Write("\r\n    ");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.helpdesk_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1554657756;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
