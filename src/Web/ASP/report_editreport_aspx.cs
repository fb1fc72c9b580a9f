#pragma warning disable 1591



namespace ASP
{

    /// <summary>
    /// Page class for the report editor. It derives from qbtest, whose members (Reporttitle, QbId,
    /// DefaultSql, ShowTitle, Prevlink, Lastsaved, Lastsavedby) the render methods read. It also
    /// implements IHttpHandler, so ASP.NET can pass it a request directly through ProcessRequest.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class report_editreport_aspx : global::qbtest, global::System.Web.IHttpHandler
    {

        /// <summary>
        /// Static, so every instance in the application domain shares it. It becomes true only
        /// after a constructor has stored the dependency list, and constructors that run later then
        /// skip building the list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped list of the page's file dependencies. It is built once in the constructor and
        /// attached to each instance in FrameworkInitialize, and it stays null until the first
        /// constructor finishes that step.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Runs once per page instance. It always sets the app-relative path, but it fills the
        /// shared dependency fields only while they have not been filled yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public report_editreport_aspx()
        {
            string[] dependencies;
            // Set on every instance, including those that skip the dependency block, because this
            // path belongs to the instance while the static fields do not.
            this.AppRelativeVirtualPath = "~/Report/editreport.aspx";
            if ((global::ASP.report_editreport_aspx.@__initialized == false))
            {
                // Exactly two entries, the markup file and its code file, so a change to either
                // one counts as a change to this page.
                dependencies = new string[2];
                dependencies[0] = "~/Report/editreport.aspx";
                dependencies[1] = "~/Report/editreport.aspx.cs";
                global::ASP.report_editreport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after the list is stored. If wrapping the dependencies throws, the
                // flag stays false and the next instance builds the list again.
                global::ASP.report_editreport_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Creates the title element with no content and attaches __Render__control3 as its render
        /// delegate. The title text is therefore computed from Reporttitle when the page renders,
        /// not when the tree is built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3()
        {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control3));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the title text. A null or empty Reporttitle gives "Create new report"; any other
        /// title gives "Edit report: " followed by the title, so Monthly sales becomes "Edit
        /// report: Monthly sales". The whole string is HTML-encoded, so a title containing &lt; or
        /// &amp; shows as text inside the title element.
        /// </summary>
        private void @__Render__control3(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.String.IsNullOrEmpty(this.Reporttitle) == true) ? "Create new report" : ("Edit report: " + this.Reporttitle))));
        }

        /// <summary>
        /// Builds the X-UA-Compatible meta element and keeps a reference to it in the
        /// master_xuaCompatibleMeta field. The http-equiv attribute is set through
        /// IAttributeAccessor, which writes it onto the tag exactly as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControlmaster_xuaCompatibleMeta()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            this.master_xuaCompatibleMeta = @__ctrl;
            @__ctrl.ID = "master_xuaCompatibleMeta";
            @__ctrl.Name = "master_xuaCompatibleMeta";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // Asks the browser to render with its newest document mode rather than a compatibility
            // mode.
            @__ctrl.Content = "IE=edge,chrome=1";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the meta element that declares the page as UTF-8 HTML. It has no ID and no field,
        /// so code can reach it only through the head's Controls collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the head placeholder and keeps it in PlaceHolderHead. It gets a render delegate
        /// and no children, so everything it outputs comes from __RenderPlaceHolderHead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlPlaceHolderHead()
        {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolderHead = @__ctrl;
            @__ctrl.ID = "PlaceHolderHead";
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderPlaceHolderHead));
            return @__ctrl;
        }

        /// <summary>
        /// Writes every script and style the editor needs, then one inline script that holds all of
        /// its client behaviour. Most asset URLs end with the HTML-encoded GetWebversion(false) as
        /// their query string, so a new value produces URLs that browser caches have not stored.
        /// The splitters follow fixed formulas. In a 900px window, dragging the bottom bar to
        /// cursor Y 600 gives the SQL editor 900 - 600 = 300px (35 more when the user agent names
        /// mozilla but not webkit) and gives the upper panes floor((600 - 63) / 2) = 268. The
        /// middle bar sets the canvas to Y minus 80, never below 100.
        /// </summary>
        private void @__RenderPlaceHolderHead(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            // jQuery is written first because jQuery UI, the browser plugin and the inline script
            // further down all call $ and need it to be loaded already.
            @__w.Write("\r\n        \r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/aqb/jquery-3.3.1.min.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/aqb/jquery-ui.min.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/aqb/jquery-ui.min.css?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/aqb/theme.css?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/style.aspx?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n        <script src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/jquery.browser.min.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/ralvorix.js.aspx?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            // The user's language is cast to int and written as a number, and the date format is
            // HTML-encoded. Both go into the query string of this script URL, so the URL differs
            // for users with a different language or date format.
            @__w.Write("&lang=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((int)(global::LS.User.Current().Lang))));
            @__w.Write("&dateformat=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.User.Current().DateFormat));
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <link type=\"text/" +
                    "css\" rel=\"stylesheet\" href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/codemirror.css?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            // The SQL mode file has to come after codemirror.js, because it registers the
            // text/x-sql mode on the CodeMirror object that file defines. The inline script asks
            // for that mode when it creates the editor.
            @__w.Write("js/codemirror.js\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("js/mode/sql.min.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            // Custom.css is linked after the library and theme sheets, so its rules win over
            // theirs when selectors are equally specific. The inline style block that follows
            // comes later still and overrides both.
            @__w.Write("\"></script>\r\n        \r\n        <link type=\"text/css\" rel=\"stylesheet\" href=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css/aqb/Custom.css?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::LS.General.GetWebversion(false)));
            // Inline rules for the query builder panes. The layout is absolutely positioned 39px
            // from the top so it sits under the toolbar. The footer menu is fixed to the bottom
            // edge above other content with z-index 9900, and status bar messages are red. Pane
            // heights are left to the script further down, which sets them on every resize.
            @__w.Write("\" />\r\n        \r\n        <style type=\"text/css\">/* TODO: height calculation (ex" +
                    ". bookmarks bar & without)*/\r\n            .tabheader {\r\n                border-bottom:" +
                    " none;\r\n            }\r\n            .tabheader a, .tabheader table {\r\n                float" +
                    ": left;\r\n            }\r\n            .tabheader a {\r\n                margin-right: 5px;\r\n  " +
                    "          }\r\n             .qb-ui-layout .qb-ui-editor {\r\n                 overflow-x: " +
                    "hidden;\r\n             }\r\n            /*.qb-ui-layout__bottom .qb-ui-editor textarea {" +
                    "\r\n                height: 204px;\r\n            }\r\n            .qb-ui-layout__bottom .qb-" +
                    "ui-editor {\r\n                height: 206px;\r\n                padding-bottom: 25px;\r\n  " +
                    "          }*/\r\n            .qb-ui-layout {\r\n                position: absolute;\r\n        " +
                    "        top: 39px;\r\n            }\r\n            .compmenu {\r\n                position: f" +
                    "ixed;\r\n                bottom : 0px;\r\n                left: 0px;\r\n                z-index: " +
                    "9900;\r\n                width: 100%;\r\n            }\r\n            .properties__root .cle" +
                    "arfix {\r\n                height: auto;\r\n            }\r\n            .context-menu-item." +
                    "icon \r\n            {\r\n                padding: 2px 5px 2px 30px;\r\n                height: " +
                    "auto;\r\n                width: auto;\r\n            }\r\n            .properties__root input" +
                    ".properties__editor {\r\n                box-shadow: 1px 1px 2px rgb(175, 175, 175);\r\n      " +
                    "          border: 1px solid rgb(175, 175, 175);\r\n                border-radius: 4px;\r" +
                    "\n                padding: 2px 7px;\r\n                box-sizing: border-box;\r\n            }" +
                    "\r\n            .qb-ui-layout__right .qb-ui-editor-statusbar {\r\n                background-" +
                    "color: transparent;\r\n            }\r\n            .qb-ui-editor-statusbar .qb-ui-editor-sta" +
                    "tusbar-message {\r\n                color: #ff0000;\r\n                padding-top: 2px;\r\n     " +
                    "       }\r\n            .qb-ui-editor .error {\r\n                border: none;\r\n              " +
                    "  background: transparent;\r\n            }\r\n            .qb-ui-editor-refresh-button-co" +
                    "ntainer .qb-ui-editor-refresh-button {\r\n                bottom: 15px;\r\n            }\r\n   " +
                    "         .qb-ui-editor-refresh-button-container .ui-state-default {\r\n                cur" +
                    "sor: pointer;\r\n            }\r\n            .qb-ui-layout__right {\r\n                border-" +
                    "left: solid 1px #cccccc;\r\n            }\r\n            .ui-widget-overlay {\r\n              " +
                    "  opacity: 0.5 !important;\r\n                filter: Alpha(Opacity=50) !important;\r\n " +
                    "           }\r\n            .qb-ui-tree-items > ul > li.node-collapsed {\r\n                ba" +
                    "ckground: url(");
            // The spinner image for collapsed tree nodes is the only url() in the style block that
            // starts with PathPrefix. The splitter backgrounds further down use a fixed root path.
            @__w.Write(global::LS.General.PathPrefix());
            // On document ready the script creates CodeMirror on the body, binds resize, starts
            // the heartbeat and sets up the Save As dialog. onApplicationReady later hides the
            // loading overlay, swaps the builder's own resize handles for dragbarBottom and
            // dragbarMiddle, removes the disabled class from the toolbar links (save clicks do
            // nothing before this) and fires resize after 500 ms. Resize sizes every pane from
            // itemHeight = floor((windowHeight - 63) / 3), where windowHeight is innerHeight - 2
            // unless the user agent has Trident/7. For innerHeight 900 that is floor(835 / 3) =
            // 278, giving canvas 278, grid 233, left pane 561, editor text area 271 and layout
            // 856.
            @__w.Write("img/spinner.gif) no-repeat top 26px left 120px;\r\n            }\r\n            .breadc" +
                    "rumbs {\r\n                color: #ffffff;\r\n            }\r\n            .qb-ui-tree-item" +
                    "s {\r\n                overflow: hidden;\r\n            }\r\n            .qb-ui-overlay {\r" +
                    "\n                display: normal;\r\n                left: -9999px;\r\n                float:" +
                    " left;\r\n            }\r\n            #dragbarBottom {\r\n                cursor: s-resiz" +
                    "e;\r\n                background: url(/ActiveQueryBuilder/Handler/resources/svg/splitte" +
                    "r_h);\r\n                background-repeat: no-repeat;\r\n                background-po" +
                    "sition: center;\r\n                bottom: 1px;\r\n                height: 7px;\r\n        " +
                    "        width: 100%;\r\n                left: 0px;  \r\n            }\r\n            #dragb" +
                    "arMiddle {\r\n                cursor: s-resize;\r\n                background: url(/Act" +
                    "iveQueryBuilder/Handler/resources/svg/splitter_h);\r\n                background-repeat:" +
                    " no-repeat;\r\n                background-position: center;\r\n                bottom: 1px" +
                    ";\r\n                height: 7px;\r\n                width: 100%;\r\n                left: 0px;\r" +
                    "\n                position: relative;\r\n                z-index: 90;\r\n            }\r\n    " +
                    "        .qb-ui-layout__right > .qb-ui-canvas {\r\n                border-bottom: solid 1" +
                    "px #cccccc;\r\n            }\r\n            #sqlEditorFrm {\r\n                margin-top: -10px" +
                    ";\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n        " +
                    "    var draggingBottom = false;\r\n            var draggingMiddle = false;\r\n            " +
                    "var codeMirror;\r\n\r\n            $(document).ready(function () {\r\n\r\n                codeM" +
                    "irror = CodeMirror(document.body,\r\n                {\r\n                    mode: \'text/x-s" +
                    "ql\',\r\n                    indentWithTabs: true,\r\n                    smartIndent: true,\r" +
                    "\n                    lineNumbers: true,\r\n                    matchBrackets: true,\r\n     " +
                    "               lineWrapping: true\r\n                });\r\n\r\n                $(window).res" +
                    "ize(function () {\r\n                    var windowHeight = parseInt($(window).height());\r" +
                    "\n                    if (!navigator.userAgent.match(/Trident\\/7\\./)) {\r\n                   " +
                    "     windowHeight = parseInt(window.innerHeight) - 2;\r\n                    }\r\n\r\n                   " +
                    " $(\'.qb-ui-layout\').css(\'height\', windowHeight - 42 + \'px\');\r\n\r\n                    var itemH" +
                    "eight = parseInt((windowHeight - 63) / 3);\r\n                    $(\'.qb-ui-layout__right .q" +
                    "b-ui-canvas\').css({\'height\':itemHeight + \'px\', \'min-height\':\'100px\'});\r\n           " +
                    "         $(\'.qb-ui-layout__right .ui-qb-grid\').css({\'height\':(itemHeight - 45) + \'px\', " +
                    "\'box-shadow\':\'0px 3px 0px #ddd\'});\r\n                    $(\'.qb-ui-layout__right\').css(\'h" +
                    "eight\', itemHeight * 2 + \'px\');\r\n                    $(\'.qb-ui-layout__top\').css(\'height" +
                    "\', itemHeight * 2 + \'px\');\r\n                    $(\'.qb-ui-layout__left\').css(\'height\', i" +
                    "temHeight * 2 + 5 + \'px\');\r\n                    $(\'.qb-ui-structure-tabs__content\').css(\'" +
                    "height\', itemHeight * 2 -27 + \'px\');\r\n                    $(\'.qb-ui-tree-view\').css(\'he" +
                    "ight\', itemHeight * 2 - 38 + \'px\');\r\n                    $(\'.qb-ui-layout__bottom .qb-u" +
                    "i-editor\').css(\'height\', itemHeight + \'px\');\r\n                    $(\'.qb-ui-layout__bo" +
                    "ttom .qb-ui-editor textarea, .CodeMirror\').css(\'height\', itemHeight - 7 + \'px\');\r\n     " +
                    "               $(\'.qb-ui-layout__bottom\').css(\'height\', itemHeight + \'px\');\r\n\r\n         " +
                    "           $(\'.qb-ui-tree-item-block\').css(\'height\', itemHeight * 2 - 76 + \'px\');\r\n\r" +
                    "\n                    window.AQB.Web.QueryBuilder.refreshSql();\r\n\r\n                    " +
                    "$(\'#dragbarMiddle\').css(\'bottom\', \'1px\');\r\n\r\n                    setTimeout(function() {" +
                    "\r\n                        if (parseInt($(\'.ui-qb-grid-row-header\').width()) < parse" +
                    "Int($(\'.ui-qb-grid\').width())) {\r\n                            $(\'.ui-qb-grid\').css(\'over" +
                    "flow-x\', \'hidden\');\r\n                        }\r\n                    }, 1000);\r\n       " +
                    "         });\r\n\r\n                window.AQB.Web.onApplicationReady(function (qb) {\r" +
                    "\n                    $(\'.qb-ui-layout__bottom .ui-resizable-handle\').remove();\r\n\r\n       " +
                    "             HideLoadingx();\r\n\r\n                    setTimeout(function() {\r\n            " +
                    "            $(window).trigger(\'resize\');\r\n                    }, 500);\r\n\r\n               " +
                    "     var ie = false;\r\n                    if ($.browser.msie) ie = true;\r\n              " +
                    "      if(!!navigator.userAgent.match(/Trident\\/7\\./)) ie = true;\r\n                   " +
                    " \r\n                    $(\'.qb-ui-layout__bottom\').prepend(\'<div id=\"dragbarBottom\" \' + (ie" +
                    " ? \'\' : \'style=\"background-size: 56px;\"\') + \'></div>\');\r\n                    $(" +
                    "\'.qb-ui-layout__right .ui-resizable-handle.ui-resizable-s\').remove();\r\n              " +
                    "      $(\'.qb-ui-layout__right .ui-qb-grid\').before(\'<div id=\"dragbarMiddle\" \' + (ie ? \'" +
                    "\' : \'style=\"background-size: 56px;\"\') + \'></div>\');\r\n\r\n                    $(\'#dragbarB" +
                    "ottom\').mousedown(function(e) {\r\n                        e.preventDefault();\r\n         " +
                    "               draggingBottom = true;\r\n\r\n                        $(document).mousemo" +
                    "ve(function (e) {\r\n\r\n                            var position = parseInt($(window).height" +
                    "()) - e.pageY;\r\n                            if (!/webkit/.test(navigator.userAgent.toLower" +
                    "Case()) && /mozilla/.test(navigator.userAgent.toLowerCase())) position += 35;\r\n            " +
                    "                var newItemHeight = parseInt((e.pageY - 63) / 2);\r\n\r\n                     " +
                    "       $(\'.qb-ui-layout__right .qb-ui-canvas\').css({\'height\':newItemHeight + \'px\', \'mi" +
                    "n-height\':\'100px\'});\r\n                            $(\'.qb-ui-layout__right .ui-qb-grid\'" +
                    ").css({\'height\':(newItemHeight - 45) + \'px\', \'box-shadow\':\'0px 3px 0px #ddd\'});\r\n       " +
                    "                     $(\'.qb-ui-layout__right\').css(\'height\', newItemHeight * 2 + \'px\');" +
                    "\r\n                            $(\'.qb-ui-layout__top\').css(\'height\', newItemHeight * 2 + " +
                    "\'px\');\r\n                            $(\'.qb-ui-layout__left\').css(\'height\', newItemHei" +
                    "ght * 2 + 5 + \'px\');\r\n                            $(\'.qb-ui-structure-tabs__content" +
                    "\').css(\'height\', newItemHeight * 2 - 27 + \'px\');\r\n                            $(\'.qb-ui" +
                    "-tree-view\').css(\'height\', newItemHeight * 2 - 38 + \'px\');\r\n\r\n                        " +
                    "    $(\'.qb-ui-tree-item-block\').css(\'height\', newItemHeight * 2 - 76 + \'px\');\r\n\r\n       " +
                    "                     $(\'.qb-ui-layout__bottom\').css(\'height\', position + \'px\');\r\n       " +
                    "                     $(\'.qb-ui-layout__bottom .qb-ui-editor\').css(\'height\', position + \'" +
                    "px\');\r\n                            $(\'.qb-ui-layout__bottom .qb-ui-editor textarea, .Cod" +
                    "eMirror\').css(\'height\', position - 7 + \'px\');\r\n                        });\r\n            " +
                    "        });\r\n\r\n                    $(\'#dragbarMiddle\').mousedown(function(e) {\r\n            " +
                    "            e.preventDefault();\r\n                        draggingBottom = true;\r\n       " +
                    "                 \r\n                        $(document).mousemove(function(e) {\r\n        " +
                    "                    var cursorheight = parseInt(e.pageY) - 80;\r\n                            " +
                    "if(cursorheight < 100) cursorheight = 100;\r\n\r\n                            var newItemH" +
                    "eight = parseInt($(\'.qb-ui-layout__left\').height()) - cursorheight;\r\n\r\n                  " +
                    "          $(\'.qb-ui-layout__right .qb-ui-canvas\').css({\'height\':cursorheight + \'px\', \'" +
                    "min-height\':\'100px\'});\r\n                            $(\'.qb-ui-layout__right .ui-qb-grid" +
                    "\').css({\'height\':(newItemHeight - 50) + \'px\', \'box-shadow\':\'0px 3px 0px #ddd\'});\r\n      " +
                    "                  });\r\n                    });\r\n\r\n                    $(document).mo" +
                    "useup(function(e){\r\n                        if (draggingBottom) \r\n                       " +
                    " {\r\n                            $(document).unbind(\'mousemove\');\r\n                       " +
                    "     draggingBottom = false;\r\n                        }\r\n                        else if(" +
                    "draggingMiddle) {\r\n                            $(document).unbind(\'mousemove\');\r\n         " +
                    "                   draggingMiddle = false;\r\n                        }\r\n                   " +
                    " });\r\n\r\n                    setTimeout(function() {\r\n                        $(\'.qb-ui-layo" +
                    "ut__right .ui-resizable-handle.ui-resizable-s\').remove();\r\n                    }, 500);\r" +
                    "\n\r\n                    setSyntaxHighlighting();\r\n\r\n                    $(\'.tabheader a\').re" +
                    "moveClass(\'disabled\');\r\n\r\n                    setTimeout(function() {\r\n                " +
                    "        $(\'.tree-node-icon\').filter(function() {\r\n                            return $(thi" +
                    "s).next().text() === \'Tables\';\r\n                        }).attr(\'db-type\', \'database\');\r" +
                    "\n\r\n                        $(\'.tree-node-icon\').filter(function() {\r\n                       " +
                    "     return $(this).next().text() === \'Views\';\r\n                        }).attr(\'db-type" +
                    "\', \'schema\');\r\n                    }, 1);\r\n\r\n                    $(\'.qb-ui-tree-item-fil" +
                    "ter-block input\').attr(\'placeholder\', \'Search...\');\r\n\r\n                    $(document)" +
                    ".on(\'mouseup\', \'.ui-resizable-handle\', function () {\r\n                        var newGrid" +
                    "Height = parseInt($(\'.qb-ui-layout__left\').height()) - parseInt($(\'.qb-ui-layout__right " +
                    ".qb-ui-canvas\').height());\r\n                        $(\'.qb-ui-layout__right .ui-qb-grid\')." +
                    "css({ \'height\': (newGridHeight - 50) + \'px\', \'box-shadow\': \'0px 3px 0px #ddd\' });\r\n  " +
                    "                  });\r\n                });\r\n\r\n                setInterval(function () {" +
                    "\r\n                    heartbeat();\r\n                }, 20000);\r\n\r\n                //Sav" +
                    "e As form\r\n                $(\"#dialog-saveasform\").dialog({\r\n                    autoOpen" +
                    ": false,\r\n                    height: 150,\r\n                    width: 400,\r\n            " +
                    "        modal: true,\r\n                    buttons: {\r\n                        \"Save\": f" +
                    "unction () {\r\n                            var title = $(\'#dialog-saveasform #title\').val" +
                    "();\r\n                            if (title === \'\') showSaveAsError(\'Please enter a title" +
                    " before running/saving the report.\');\r\n                            else {\r\n              " +
                    "                  ShowLoadingx();\r\n                                $.post(\'");
            // The Save As dialog's Save button shows an inline error for an empty title. Otherwise
            // it asks the server through isacceptedtitle whether the title is accepted before
            // anything is saved.
            @__w.Write(global::LS.General.PathPrefix());
            // The reply is parsed as JSON with Error and Emsg fields. On error, the dialog stays
            // open with the message and the overlay is hidden. On success, the title is copied
            // into #reporttitle, window.saveas is set, QueryBuilder.update runs, and the dialog
            // closes before saveQuery posts with the action 'saveas'.
            @__w.Write("Report/EditReportActions.aspx?action=isacceptedtitle\', { title: title }, function (d" +
                    "ata) {\r\n                                    data = JSON.parse(data);\r\n                  " +
                    "                  if (data.Error) {\r\n                                        showSaveAs" +
                    "Error(data.Emsg);\r\n                                        HideLoadingx();\r\n          " +
                    "                          } else {\r\n                                        $(\"#report" +
                    "title\").val($(\"#dialog-saveasform #title\").val());\r\n                                    " +
                    "    window.saveas = true;\r\n                                        window.AQB.Web.QueryB" +
                    "uilder.update();\r\n                                        $(\"#dialog-saveasform\").dial" +
                    "og(\"close\");\r\n                                        saveQuery($(\"#reporttitle\").val()" +
                    ", \'saveas\');\r\n                                    }\r\n                                });    " +
                    "\r\n                            }               \r\n                        },\r\n              " +
                    "          Cancel: function () {\r\n                            window.saveas = false;\r\n" +
                    "                            $(this).dialog(\"close\");\r\n                        }\r\n      " +
                    "              },\r\n                    close: function () {\r\n                        $(\"#" +
                    "dialog-saveasform #title\").removeClass(\"verror\");\r\n                        $(\".ui-dialog" +
                    "-buttonpane div.verror\").remove();\r\n                    }\r\n                });\r\n     " +
                    "       });\r\n\r\n            function showSaveAsError(errorMessage) {\r\n                $(" +
                    "\"#dialog-saveasform #title\").removeClass(\"verror\");\r\n                $(\"#dialog-saveasfor" +
                    "m #title\").addClass(\"verror\");\r\n                $(\".ui-dialog-buttonpane div.verror\").remo" +
                    "ve();\r\n                $(\".ui-dialog-buttonpane\").append(\"<div style=\'float: left;\' class=\'v" +
                    "error\'><span class=\'rred\'>* \" + errorMessage + \"</span><br></div>\");\r\n                win" +
                    "dow.saveas = false;\r\n                return false;\r\n            }\r\n\r\n            $(docume" +
                    "nt).on(\'focusout\', \'textarea, input\', function (e) {\r\n                if ($(\'.qb-ui-editor" +
                    "-refresh-button-container\').css(\'display\') != \'none\') $(\'.qb-ui-editor-refresh-button\')." +
                    "trigger(\'click\');\r\n                setTimeout(function() {\r\n                    var sqlValu" +
                    "e = codeMirror.getValue();\r\n                    $.post(\'");
            // When any input or text area loses focus, the script first clicks the SQL refresh
            // button if its container is shown. Then, after 1000 ms, it reads the CodeMirror text
            // and posts it to the testquery action.
            @__w.Write(global::LS.General.PathPrefix());
            // A testquery error is shown as a red status message, and success clears the status
            // bar. Typing, pasting or changing any input or text area also clears it, and the
            // Default SQL link loads the default query through setDefaultSQL.
            @__w.Write("Report/EditReportActions.aspx?action=testquery\', { query: sqlValue }, function (data)" +
                    " {\r\n                        data = JSON.parse(data);\r\n                        if (data.Erro" +
                    "r) {\r\n                            setErrorMessage(data.Emsg, true);\r\n                   " +
                    "     } else {\r\n                            setErrorMessage(\'\');\r\n                        }\r\n " +
                    "                   });\r\n                }, 1000);\r\n            });\r\n\r\n            $(d" +
                    "ocument).on(\'change keyup paste\', \'input\', function (e) {\r\n                setErrorMessa" +
                    "ge(\'\');\r\n            });\r\n            $(document).on(\'change keyup paste\', \'textarea\', f" +
                    "unction (e) {\r\n                setErrorMessage(\'\');\r\n            });\r\n            \r\n   " +
                    "         $(document).on(\'click\', \'#btnNewCrep\', function (event) {\r\n                even" +
                    "t.preventDefault();\r\n                setDefaultSQL();\r\n            });\r\n\r\n            fun" +
                    "ction heartbeat () {\r\n                $.post(\'");
            // heartbeat runs every 20000 ms from the ready handler and posts the query builder id
            // to SessionHeartbeat.ashx. QbId is URL-encoded before being placed in the
            // single-quoted aqb value.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("helpdesk/SessionHeartbeat.ashx\', {aqb: \'");
            @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.QbId));
            // Click handler shared by every link with the sqlEditorSave class. Links that still
            // have the disabled class do nothing, and an empty editor gives "Query not filled
            // in.". Save and Save & Run need a non-empty #reporttitle that the server accepts. Any
            // other id, which among the rendered links means btnSaveAs, opens the Save As dialog.
            @__w.Write("\'});\r\n            }\r\n\r\n            $(document).on(\'click\', \'.sqlEditorSave\', functio" +
                    "n (e) {\r\n                e.preventDefault();\r\n                var actionId = $(this).attr(" +
                    "\'id\');\r\n                if (!$(this).hasClass(\'disabled\')) {\r\n                    if " +
                    "(codeMirror.getValue() === \'\') setErrorMessage(\'Query not filled in.\', true);\r\n             " +
                    "       else {\r\n                        if (actionId === \'asavereport\' || actionId === " +
                    "\'arunreport\') {\r\n                            var title = $(\'#reporttitle\').val();\r\n    " +
                    "                        if (title === \'\') CustomAlert(\'Please enter a title before running" +
                    "/saving the report.\', \'Error\', \'error\');\r\n                            else {\r\n          " +
                    "                      ShowLoadingx();\r\n                                $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // Once the title is accepted, saveQuery receives the clicked link's id as actionId,
            // and that id later decides where the browser goes. If the title is rejected, the
            // overlay is hidden and the server message appears in an alert.
            @__w.Write("Report/EditReportActions.aspx?action=isacceptedtitle\', { title: title }, function (d" +
                    "ata) {\r\n                                    data = JSON.parse(data);\r\n                  " +
                    "                  if (data.Error) {\r\n                                        HideLoadin" +
                    "gx();\r\n                                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n" +
                    "                                    } else {\r\n                                        sav" +
                    "eQuery(title, actionId);\r\n                                    }\r\n                       " +
                    "         });\r\n                            }\r\n                        }\r\n                   " +
                    "     else {\r\n                            $(\"#dialog-saveasform\").dialog(\"open\");\r\n      " +
                    "                  }\r\n                    }\r\n                }\r\n            });\r\n\r\n      " +
                    "      function saveQuery(title, actionId) {\r\n                if ($(\'.qb-ui-editor-refresh" +
                    "-button-container\').css(\'display\') != \'none\') {\r\n                    $(\'.qb-ui-editor-refr" +
                    "esh-button\').trigger(\'click\');\r\n                }\r\n\r\n                setTimeout(function () " +
                    "{\r\n                    if (!$(\'.qb-ui-editor-refresh-button-container\').is(\":visible\") || " +
                    "!$(\'.qb-ui-editor-refresh-button-container\').hasClass(\'error\')) {\r\n                       " +
                    " var sqlValue = codeMirror.getValue();\r\n                        $.post(\'");
            // saveQuery clicks the refresh button if it is shown, waits 1000 ms, and posts only if
            // the refresh container is then hidden or lacks the error class. SQL that the builder
            // has marked as an error is therefore never sent to savereport.
            @__w.Write(global::LS.General.PathPrefix());
            // The title is passed through encodeURI. det is sent empty when actionId is 'saveas';
            // otherwise it carries this request's det value, also passed through encodeURI.
            @__w.Write("Report/EditReportActions.aspx?action=savereport\', { title: encodeURI(title), query: s" +
                    "qlValue, det: actionId === \'saveas\' ? \'\' : encodeURI(\'");
            // Request["det"] is JavaScript-string-encoded because it is written inside a
            // single-quoted script literal. With no det in the request, JavaScriptStringEncode
            // writes an empty string.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.Request["det"]));
            // On success the handler branches on actionId. Save & Run goes to report.aspx, Save As
            // reloads the editor with the det and title the server returned, and plain Save falls
            // to the server-chosen branch below.
            @__w.Write("\') }, function (data) {\r\n                            data = JSON.parse(data);\r\n        " +
                    "                    if(data.Error) {\r\n                                setErrorMessage(" +
                    "data.Emsg, true);\r\n                                HideLoadingx();\r\n                     " +
                    "       } else {\r\n                                if (actionId === \'arunreport\') window.lo" +
                    "cation = \'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("Report/report.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValues.Title;" +
                    "\r\n                                else if(actionId === \'saveas\') window.location = \'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("Report/editreport.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValues." +
                    "Title;\r\n                                else {\r\n                                    ");
            // This branch is decided on the server while rendering, so the page carries only one
            // of the two plain-Save behaviours. With no det in the request, the browser moves to
            // the editor URL for the det the server returned, so later saves send that det.
            if ((global::System.String.IsNullOrEmpty(this.Request["det"]) == true))
            {
                @__w.Write("\r\n                                        window.location = \'");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Report/editreport.aspx?det=\' + data.ReturnValues.Det + \'&title=\' + data.ReturnValues." +
                        "Title;\r\n                                    ");
            }
            else
            {
                // With a det present, the page stays where it is. It fills the last-saved spans
                // from ReturnValues, shows #querylastsaved (hidden at load when Lastsavedby was
                // blank), hides the overlay and shows Emsg as an info alert.
                @__w.Write("\r\n                                        $(\'#lastsaved\').html(data.ReturnValues.L" +
                        "astSaved);\r\n                                        $(\'#lastsavedby\').html(data.Retur" +
                        "nValues.LastSavedBy);\r\n                                        HideLoadingx();\r\n      " +
                        "                                  $(\'#querylastsaved\').show();\r\n                             " +
                        "           CustomAlert(data.Emsg, \'Info\', \'info\');\r\n                                    ");
            }
            // setErrorMessage clears and hides the status bar when msg is empty or the refresh
            // container is visible. Otherwise it colours the bar red on pink for errors or black
            // on grey for information, then sizes it from the message's height. A message taller
            // than 26px, say 40px, gets a 52px bar with dragbarMiddle at 66px; anything else gets
            // 26px and 40px. ShowLoadingx and HideLoadingx toggle both loading divs together.
            @__w.Write("\r\n                                }\r\n                            }\r\n                            " +
                    "});\r\n                        }\r\n                    },\r\n                    1000\r\n               " +
                    " );\r\n            }\r\n\r\n            function setErrorMessage(msg, error) {\r\n               " +
                    " if(msg === \'\' || $(\'.qb-ui-editor-refresh-button-container\').is(\':visible\')) {\r\n            " +
                    "        $(\'.qb-ui-editor-statusbar-message\').html(\' \');\r\n                    $(\'.qb-ui-e" +
                    "ditor-statusbar\').addClass(\'slideup\').hide();\r\n                    $(\'#dragbarMiddle\').cs" +
                    "s(\'bottom\', \'1px\');\r\n                } else {\r\n                    if(error) {\r\n      " +
                    "                  $(\'.qb-ui-editor-statusbar-message\').css(\'color\', \'#ff0000\');\r\n         " +
                    "               $(\'.qb-ui-editor-statusbar\').css(\'background-color\', \'#ffefef\');\r\n         " +
                    "           } else {\r\n                        $(\'.qb-ui-editor-statusbar-message\').css(" +
                    "\'color\', \'#000000\');\r\n                        $(\'.qb-ui-editor-statusbar\').css(\'backgro" +
                    "und-color\', \'#f0f0f0\');\r\n                    }\r\n\r\n                    var image = error ?" +
                    " \'warning.gif\' : \'evinformation.png\';\r\n                    $(\'.qb-ui-editor-statusbar-m" +
                    "essage\').html(msg);\r\n                    \r\n                    $(\'.qb-ui-editor-statusbar" +
                    "\').removeClass(\'slideup\');\r\n\r\n                    $(\'#dragbarMiddle\').css(\'bottom\', \'66px" +
                    "\');\r\n                    $(\'.qb-ui-editor-statusbar\').show();\r\n                    $(\'.qb" +
                    "-ui-editor-statusbar-message\').effect(\'highlight\', 2000);\r\n\r\n                    consol" +
                    "e.info(parseInt($(\'.qb-ui-editor-statusbar-message\').height()));\r\n                    if " +
                    "(parseInt($(\'.qb-ui-editor-statusbar-message\').height()) > 26) {\r\n                       " +
                    " $(\'#dragbarMiddle\').css(\'bottom\', \'66px\');\r\n                        $(\'.qb-ui-editor-sta" +
                    "tusbar\').css(\'height\', \'52px\');\r\n                    } else {\r\n                        $" +
                    "(\'#dragbarMiddle\').css(\'bottom\', \'40px\');\r\n                        $(\'.qb-ui-editor-statu" +
                    "sbar\').css(\'height\', \'26px\');\r\n                    }\r\n                }\r\n            }\r" +
                    "\n\r\n            $(document).on(\'click\', \'.ui-state-default\', function() {setErrorMessage(" +
                    "\'\');});\r\n\r\n            function ShowLoadingx() {\r\n                $(\"#loadingDialogx\").sho" +
                    "w();\r\n                $(\"#loadingDialogx2\").show();\r\n            }\r\n            function" +
                    " HideLoadingx() {\r\n                $(\"#loadingDialogx\").hide();\r\n                $(\"#loadingDi" +
                    "alogx2\").hide();\r\n            }\r\n\r\n            function setDefaultSQL() {\r\n             " +
                    "   codeMirror.setValue(\'");
            // DefaultSql is JavaScript-string-encoded because it is placed inside a single-quoted
            // literal passed to codeMirror.setValue. setDefaultSQL then calls refreshSql and
            // clears any status message.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.DefaultSql));
            @__w.Write("\');\r\n                window.AQB.Web.QueryBuilder.refreshSql();\r\n                setE" +
                    "rrorMessage(\'\');\r\n            }\r\n\r\n            function setSyntaxHighlighting() {\r\n    " +
                    "            window.AQB.Web.QueryBuilder.setEditor({\r\n                    element: docume" +
                    "nt.querySelector(\'.CodeMirror\'),\r\n                    getSql: function () {\r\n               " +
                    "         return codeMirror.getValue();\r\n                    },\r\n                    setSq" +
                    "l: function (sql) {\r\n                        codeMirror.setValue(sql);\r\n                   " +
                    " },\r\n                    setCursorPosition: function (pos, col, line) {\r\n                   " +
                    "     this.focus();\r\n                        codeMirror.setCursor(line - 1, col - 1, { sc" +
                    "roll: true });\r\n                    },\r\n                    focus: function () {\r\n           " +
                    "             codeMirror.focus();\r\n                    },\r\n                    onChange:" +
                    " function (callback) {\r\n                        this.changeCallback = callback;\r\n         " +
                    "               codeMirror.on(\'change\', this.changeCallback);\r\n                    },\r\n    " +
                    "                remove: function () {\r\n                        codeMirror.off(\'change\', th" +
                    "is.changeCallback);\r\n                        this.element.remove();\r\n                   " +
                    " }\r\n                });\r\n                setTimeout(function() {\r\n                    win" +
                    "dow.AQB.Web.QueryBuilder.refreshSql();\r\n                }, 500);\r\n            }\r\n        </" +
                    "script>\r\n    ");
        }

        /// <summary>
        /// Builds the head element and adds, in this order, the title, the X-UA-Compatible meta,
        /// the content-type meta and the script placeholder. That order is the order they are
        /// written inside the head tag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2()
        {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead(("head"));
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.@__BuildControl__control3();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl2;
            __ctrl2 = this.@__BuildControlmaster_xuaCompatibleMeta();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl3;
            __ctrl3 = this.@__BuildControl__control4();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.WebControls.PlaceHolder __ctrl4;
            __ctrl4 = this.@__BuildControlPlaceHolderHead();
            __parser.AddParsedSubObject(__ctrl4);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the main query builder control, keeps it in QueryBuilderControl1, applies the
        /// page's style sheet skin and sets its ID. It selects the jqueryui theme, which matches
        /// the jQuery UI scripts and styles that the head loads.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl @__BuildControlQueryBuilderControl1()
        {
            global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl();
            this.QueryBuilderControl1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "QueryBuilderControl1";
            @__ctrl.Theme = "jqueryui";
            return @__ctrl;
        }

        /// <summary>
        /// Database object tree for the left tab, sorted by name. One millisecond after the builder
        /// is ready, the script gives tree icons labelled Tables a db-type of database and those
        /// labelled Views a db-type of schema.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView @__BuildControlObjectTreeView1()
        {
            global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView();
            this.ObjectTreeView1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "ObjectTreeView1";
            @__ctrl.SortingType = global::ActiveQueryBuilder.View.DatabaseSchemaView.ObjectsSortingType.ByName;
            return @__ctrl;
        }

        /// <summary>
        /// Like the other builder controls, the navigation bar is created, stored in its field,
        /// skinned from the page and given its ID. It is written first in the right pane.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar @__BuildControlSubQueryNavigationBar1()
        {
            global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar();
            this.SubQueryNavigationBar1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "SubQueryNavigationBar1";
            return @__ctrl;
        }

        /// <summary>
        /// The canvas renders inside the right pane, and the resize and splitter code sets its
        /// height, with a minimum of 100px.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.Canvas @__BuildControlCanvas1()
        {
            global::ActiveQueryBuilder.Web.WebForms.Canvas @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.Canvas();
            this.Canvas1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "Canvas1";
            return @__ctrl;
        }

        /// <summary>
        /// Builder status bar, placed between the canvas and the grid in the right pane.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.StatusBar @__BuildControlStatusBar1()
        {
            global::ActiveQueryBuilder.Web.WebForms.StatusBar @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.StatusBar();
            this.StatusBar1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "StatusBar1";
            return @__ctrl;
        }

        /// <summary>
        /// The grid's height is always set by the script in relation to the canvas: itemHeight
        /// minus 45 on resize, and the left pane height minus the canvas height minus 50 after a
        /// splitter or handle is released.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.Grid @__BuildControlGrid1()
        {
            global::ActiveQueryBuilder.Web.WebForms.Grid @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.Grid();
            this.Grid1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "Grid1";
            return @__ctrl;
        }

        /// <summary>
        /// SQL editor control for the bottom pane. The script later registers the CodeMirror
        /// instance with the builder through setEditor, pointing it at the .CodeMirror element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ActiveQueryBuilder.Web.WebForms.SqlEditor @__BuildControlSqlEditor1()
        {
            global::ActiveQueryBuilder.Web.WebForms.SqlEditor @__ctrl;
            @__ctrl = new global::ActiveQueryBuilder.Web.WebForms.SqlEditor();
            this.SqlEditor1 = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "SqlEditor1";
            return @__ctrl;
        }

        /// <summary>
        /// Assembles the builder layout. The QueryBuilderControl comes first, then literal markup
        /// opens the qb-ui-layout divs, and each builder control is added between literals. The
        /// classes that the CSS and script select on (qb-ui-layout__left, __right, __bottom)
        /// therefore wrap the matching controls. PlaceHolder1 has no render delegate, so it renders
        /// these children in the order they are added.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlPlaceHolder1()
        {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            this.PlaceHolder1 = @__ctrl;
            @__ctrl.ID = "PlaceHolder1";
            global::ActiveQueryBuilder.Web.WebForms.QueryBuilderControl __ctrl1;
            __ctrl1 = this.@__BuildControlQueryBuilderControl1();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // The Database tab radio starts checked, so the tree tab is open at load. The content
            // div opened here is the one the resize handler sets to 2 × itemHeight - 27.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            <div class=\"qb-ui-layout\">\r\n                <div class=\"qb-ui-layout__" +
                        "top\">\r\n                    <div class=\"qb-ui-layout__left\">\r\n                        <di" +
                        "v class=\"qb-ui-structure-tabs\">\r\n                            <div class=\"qb-ui-struc" +
                        "ture-tabs__tab\">\r\n                                <input type=\"radio\" id=\"tree-tab\"" +
                        " name=\"qb-tabs\" checked />\r\n                                <label class=\"ui-widget" +
                        "-header qb-widget-header\" for=\"tree-tab\">Database</label>\r\n                          " +
                        "      <div class=\"qb-ui-structure-tabs__content\">\r\n                                  " +
                        "  "));
            global::ActiveQueryBuilder.Web.WebForms.ObjectTreeView __ctrl2;
            __ctrl2 = this.@__BuildControlObjectTreeView1();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                </div>\r\n                            </div>\r\n                  " +
                        "      </div>\r\n                    </div>\r\n                    <div class=\"qb-ui-layo" +
                        "ut__right\">\r\n                        "));
            global::ActiveQueryBuilder.Web.WebForms.SubQueryNavigationBar __ctrl3;
            __ctrl3 = this.@__BuildControlSubQueryNavigationBar1();
            // The right pane holds, in order, the navigation bar, canvas, status bar and grid. The
            // script inserts dragbarMiddle directly before the grid, between the status bar and
            // the grid.
            __parser.AddParsedSubObject(__ctrl3);
            global::ActiveQueryBuilder.Web.WebForms.Canvas __ctrl4;
            __ctrl4 = this.@__BuildControlCanvas1();
            __parser.AddParsedSubObject(__ctrl4);
            global::ActiveQueryBuilder.Web.WebForms.StatusBar __ctrl5;
            __ctrl5 = this.@__BuildControlStatusBar1();
            __parser.AddParsedSubObject(__ctrl5);
            global::ActiveQueryBuilder.Web.WebForms.Grid __ctrl6;
            __ctrl6 = this.@__BuildControlGrid1();
            __parser.AddParsedSubObject(__ctrl6);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n                <div class=\"qb-ui-" +
                        "layout__bottom\">\r\n                    "));
            global::ActiveQueryBuilder.Web.WebForms.SqlEditor __ctrl7;
            __ctrl7 = this.@__BuildControlSqlEditor1();
            // The SQL editor alone fills the bottom pane. dragbarBottom is prepended to that pane
            // once the builder is ready.
            __parser.AddParsedSubObject(__ctrl7);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n        "));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the server form with PlaceHolder1 as its only parsed child. Because a render
        /// delegate is set, the inside of the form is the toolbar and footer written by
        /// __RendersqlEditorFrm, with the placeholder rendered between them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlsqlEditorFrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.sqlEditorFrm = @__ctrl;
            @__ctrl.ID = "sqlEditorFrm";
            @__ctrl.Name = "sqlEditorFrm";
            global::System.Web.UI.WebControls.PlaceHolder __ctrl1;
            __ctrl1 = this.@__BuildControlPlaceHolder1();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RendersqlEditorFrm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the toolbar above the builder and the footer below it. The Save and Save &amp;
        /// Run links are always written, and they start with the disabled class, which the script
        /// removes once the builder is ready.
        /// </summary>
        private void @__RendersqlEditorFrm(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n        <div class=\"grtop\">\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" c" +
                    "ellpadding=\"0\">\r\n                <tr>\r\n                    <td valign=\"middle\" class=" +
                    "\"tabheader\">\r\n                        <a class=\"btn sqlEditorSave disabled\" href=\"#\" titl" +
                    "e=\"Save report\" id=\"asavereport\">\r\n                            <img src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/savereport.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Save\r\n          " +
                    "              </a> \r\n                        <a class=\"btn sqlEditorSave disabled\" ti" +
                    "tle=\"Run report\" href=\"#\" id=\"arunreport\">\r\n                            <img src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/runreport.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save &amp; Run\r\n  " +
                    "                      </a> \r\n                        ");
            // ShowTitle decides whether the Save As and Default SQL links, the title input and the
            // documentation link are written. When it is false, none of them, #reporttitle
            // included, appear on the page.
            if ((this.ShowTitle == true))
            {
                @__w.Write("\r\n                            <a class=\"btn sqlEditorSave disabled\" title=\"Save " +
                        "as new report\" href=\"#\" id=\"btnSaveAs\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/save.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save As</a>\r\n      " +
                        "                      <a class=\"btn\" href=\"#\" title=\"New computer report\" id=\"btn" +
                        "NewCrep\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/rep.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Default SQL</a> \r\n  " +
                        "                          <table>\r\n                                <tr>\r\n         " +
                        "                           <td>\r\n                                        <label f" +
                        "or=\"reporttitle\">Title: </label>\r\n                                    </td>\r\n     " +
                        "                               <td>\r\n                                        <input" +
                        " name=\"reporttitle\" id=\"reporttitle\" type=\"text\" style=\"width:315px;\" value=\"");
                // Reporttitle is HTML-encoded into the value attribute, so a double quote in a
                // title stays inside the attribute. The save handlers read this field's value as
                // the title.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Reporttitle));
                @__w.Write("\" class=\"stylish\"/>\r\n                                    </td>\r\n               " +
                        "                 </tr>\r\n                            </table>\r\n                       " +
                        "     <table style=\"margin-top: 3px;\">\r\n                                <tr>\r\n     " +
                        "                               <td>\r\n                                        <img s" +
                        "rc=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" />\r\n                            " +
                        "        </td>\r\n                                    <td>\r\n                              " +
                        "          <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Report/DatabaseDocumentation.aspx\" target=\"_blank\">View Database Documentation</a" +
                        ">\r\n                                    </td>\r\n                                </tr>\r" +
                        "\n                            </table>\r\n                        ");
            }
            @__w.Write("\r\n                        <a class=\"btn\" style=\"position:fixed;right: 30px;\" title=" +
                    "\"Close editor\" href=\"");
            // Prevlink is HTML-encoded into the Leave Editor href. This link lacks the
            // sqlEditorSave class, so following it triggers no save.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Prevlink));
            @__w.Write("\" id=\"CloseReport\"><img src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/return.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Leave Editor</a>\r\n      " +
                    "              </td>\r\n                </tr>\r\n                <tr>\r\n                    " +
                    "<td></td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n\r\n        ");
            // Controls[0] is PlaceHolder1, the form's only parsed child, so the whole builder
            // layout is written at this point.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n        <div class=\"compmenu sml\" style=\"border-top:1px solid #CCCCCC;color:#727272\"" +
                    ">\r\n            <div style=\"float: right;\">\r\n                <img src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" style=\"float: left; margin-right: 2" +
                    "px; padding-top: 5px;\" align=\"absbottom\"/>\r\n                <div id=\"querylastsaved\" s" +
                    "tyle=\"");
            // The last-saved block starts hidden when Lastsavedby is null, empty or whitespace.
            // The plain-Save success handler shows it after filling the spans.
            if (global::System.String.IsNullOrWhiteSpace(this.Lastsavedby))
            {
                @__w.Write("display: none;");
            }
            @__w.Write(" float: left; margin-right: 5px; padding-top: 4px;\">Last saved on <span id=\"lastsaved" +
                    "\">");
            // Lastsaved and Lastsavedby are HTML-encoded into the spans with ids lastsaved and
            // lastsavedby, which the save handler later rewrites by id.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Lastsaved));
            @__w.Write("</span> by <span id=\"lastsavedby\">");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Lastsavedby));
            @__w.Write("</span></div>\r\n            </div>\r\n        </div>\r\n        ");
            // The markup returned by LS.General.GetCsrfHtml is written as is, as the last content
            // inside the form.
            @__w.Write(global::LS.General.GetCsrfHtml());
            @__w.Write("\r\n    ");
        }

        /// <summary>
        /// Builds the page's control tree. Culture is set first, then the head is added as child 0
        /// and the form as child 1, and finally __Render__control1 becomes the page's render
        /// delegate. That method depends on exactly this index order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.report_editreport_aspx @__ctrl)
        {
            // Called before any control is created, so culture settings made here are already in
            // place when the tree is built and rendered.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.@__BuildControl__control2();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.@__BuildControlsqlEditorFrm();
            __parser.AddParsedSubObject(__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the document shell: the doctype and html tag, the head (Controls[0]), the body
        /// with the loading overlay, the form (Controls[1]), and finally the empty Info dialog and
        /// the Save As dialog markup that the script turns into a jQuery UI dialog.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            @__w.Write("");
            @__w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/" +
                    "TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">" +
                    "\r\n");
            parameterContainer.Controls[0].RenderControl(@__w);
            // Neither loading div is hidden in its markup, so they cover the page from the first
            // paint until onApplicationReady calls HideLoadingx. ShowLoadingx brings them back
            // during title checks and saves.
            @__w.Write("\r\n<body>\r\n    <div id=\"loadingDialogx\" class=\"ui-widget-overlay\" style=\"position:fixe" +
                    "d;text-align: center; width: 100%; height: 100%; z-index: 1001;\"></div>\r\n    <div id=\"" +
                    "loadingDialogx2\" style=\"padding: 5px;border: 1px solid black; background-color: white;" +
                    "color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;\"><img s" +
                    "tyle=\"float:left;margin-right:5px;\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" /><div style=\"float:left;\">Loading ...</div></div>\r\n    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            // The Save As form is a plain HTML form written after sqlEditorFrm, not inside it. Its
            // #title input is the one the dialog's Save button reads.
            @__w.Write("\r\n    <div id=\"dialog-message\" title=\"Info\"></div>\r\n    <div id=\"dialog-saveasform" +
                    "\" title=\"Save As\">\r\n        <form>\r\n            <br class=\"clear\"/>\r\n            <l" +
                    "abel for=\"title\">Title:</label>\r\n            <input type=\"text\" name=\"name\" id=\"title" +
                    "\" class=\"text ui-widget-content ui-corner-all\" style=\"width: 320px;\" />\r\n            <br" +
                    " class=\"clear\"/>\r\n        </form>\r\n    </div>\r\n</body>\r\n</html>\r\n");
        }

        /// <summary>
        /// The page framework calls this before the request is processed. It builds the control
        /// tree, attaches the shared file dependencies and switches on request validation, in that
        /// order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.report_editreport_aspx.@__fileDependencies);
            // After this call, reads of Form, QueryString and Cookies (such as Request["det"]
            // while rendering) go through ASP.NET request validation, which throws
            // HttpRequestValidationException for values it rejects.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same constant for every instance, so all instances of this page report one
        /// hash for their type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 224689893;
        }

        /// <summary>
        /// IHttpHandler entry point. It passes the context to the base Page, which runs the whole
        /// page lifecycle, including building the control tree and rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
