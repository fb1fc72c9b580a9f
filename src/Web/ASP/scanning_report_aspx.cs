/*
 * Renders a scanning report page in two stages: on the server it writes a head block of CSS and a
 * large jQuery script plus a body skeleton, and in the browser that script pulls rows as JSON from
 * ReportJson.aspx and builds the grid. __BuildControlTree binds the two blocks to the master's
 * HeadContent and MainContent placeholders, and each block is drawn by a render delegate rather
 * than by child controls. Request["det"] and inherited values such as title, license,
 * IsAssetRadar, ScanServers and reportname decide at render time which script branches and markup
 * exist in the response. Once loaded, the script keeps its state in window globals (firstrun, xhr,
 * column indexes, ping counters, totalss) that Getreport, the header builder, pinging and totals
 * share.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// scanning_report_aspx
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "4.0.0.0")]
    public class scanning_report_aspx : global::reporttest, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call in the app domain, so the dependency list below is
        /// built once and then reused by later instances.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the six dependency paths; FrameworkInitialize passes this one
        /// object to AddWrappedFileDependencies for each page instance, which ties the page to its
        /// markup, both master pages and their code files.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path on every construction but builds the shared dependency list only
        /// while __initialized is false; the flag is set after the list is stored, so later
        /// instances find it already in place.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public scanning_report_aspx() {
            string[] dependencies;
            // Set per instance, since it identifies this page's own path; only the dependency list
            // is shared through static fields.
            this.AppRelativeVirtualPath = "~/Scanning/report.aspx";
            if ((global::ASP.scanning_report_aspx.@__initialized == false)) {
                // Six entries: the page, the outer master and its code file, the Scanning master
                // it nests in and its code file, and the page's own code file; the array size has
                // to grow with any added path.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/report.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/report.aspx.cs";
                // The converted dependencies are stored statically so the conversion is not
                // repeated for each request.
                global::ASP.scanning_report_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_report_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the HeadContent template: instead of adding child controls it installs
        /// __RenderContent1 as the render delegate, so the placeholder's output is exactly what
        /// that method writes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head content: title, page CSS and the client script that drives the grid.
        /// Each server-side if in here decides whether a piece of JavaScript exists in the response
        /// at all, so the script only parses when the literal fragments from separate Write calls
        /// join into complete statements and braces.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>");
            // The title is HTML-encoded because it is written as text between title tags.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.title));
            // Every image URL in the CSS is prefixed with PathPrefix so it resolves from the
            // application root wherever this page sits. #reptitle is fixed with a 210px left
            // margin, the same margin CreateFixedhead gives the fixed header wrapper, so title bar
            // and header line up.
            @__w.Write("</title>\r\n    <style type=\"text/css\">\r\n        #prevp, #nextp\r\n        {\r\n            margin-top: 1" +
                    "px;\r\n        }\r\n        .menuleft\r\n        {\r\n            width: 150px;\r\n            position:" +
                    " fixed;\r\n            height: 100%;\r\n            border-right: 1px solid #B6B6B6;\r\n            " +
                    "background-color: white;\r\n        }\r\n\r\n        \r\n\r\n        #reptitle\r\n        {\r\n          " +
                    "  width: 100%;\r\n            position: fixed;\r\n            background-image: url(\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/topbar.png\");\r\n            background-repeat: repeat-x;\r\n            border-bottom: 1px" +
                    " solid #B6B6B6;\r\n            border-left: 1px solid #B6B6B6;\r\n            border-right: 1px so" +
                    "lid #B6B6B6;\r\n            color: #333333;\r\n            font-size: 12px;\r\n            font-weight" +
                    ": bold;\r\n            height: 14px;\r\n            padding: 6px 5px;\r\n            text-align: " +
                    "left;\r\n            margin: 0px;\r\n            margin-left: 210px;\r\n            float: left;" +
                    "\r\n        }\r\n\r\n        #reptablewrapper\r\n        {\r\n            float: left;\r\n           " +
                    " margin-top: 27px;\r\n            width: 100%;\r\n        }\r\n        #reptablefixedhead th\r" +
                    "\n        {\r\n            text-align: left;\r\n            white-space: nowrap;\r\n        }\r\n     " +
                    "   #reptablefixedhead th:first-letter\r\n        {\r\n            text-transform: uppercase;\r" +
                    "\n        }\r\n        #reptable th:first-letter\r\n        {\r\n            text-transform: upperc" +
                    "ase;\r\n        }\r\n        \r\n        \r\n        #reptable th, #reptablefixedhead th\r\n        {" +
                    "\r\n            color: #000000;\r\n            font-size: 11px;\r\n            padding-right: 2" +
                    "px;\r\n            text-align: left;\r\n            cursor: pointer;\r\n            height: 18" +
                    "px;\r\n            padding-right: 3px;\r\n            padding-left: 3px;\r\n            paddin" +
                    "g-top: 2px;\r\n            padding-bottom: 2px;\r\n        }\r\n        #reptable\r\n        {\r\n   " +
                    "         white-space: nowrap;\r\n        }\r\n        #reptable td\r\n        {\r\n            pad" +
                    "ding-right: 5px;\r\n            padding-left: 5px;\r\n            padding-top: 2px;\r\n         " +
                    "   padding-bottom: 2px;\r\n        }\r\n        #reptable\r\n        {\r\n            empty-cells:" +
                    " show;\r\n            float: left;\r\n            border-left: 1px solid #B6B6B6;\r\n        }\r" +
                    "\n        #reptable td\r\n        {\r\n            border-bottom: 1px dotted #E1E1E1;\r\n        }" +
                    "\r\n        #reptable tr:nth-child(odd)\r\n        {\r\n            background-color: #F6F6F6;\r\n" +
                    "        }\r\n        .filtercol\r\n        {\r\n            width: 100%;\r\n            font-size:" +
                    " 10px;\r\n            border: #CCC solid 1px;\r\n            background: #FFF url(\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/search.png\") no-repeat right;\r\n        }\r\n        a.disabled\r\n        {\r\n          " +
                    "  color: grey;\r\n        }\r\n        a.disabled:hover\r\n        {\r\n            text-decorati" +
                    "on: none;\r\n        }\r\n        .sorting_asc\r\n        {\r\n            background: url(\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n        }\r\n        .sor" +
                    "ting_desc\r\n        {\r\n            background: url(\"");
            @__w.Write(global::LS.General.PathPrefix());
            // The row classes lgr (grey text) and rred (red links) defined here are what Getreport
            // and gettotal attach to rows by state, and .uneven shades alternate rows; the script
            // block opens at the end of this literal.
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n        }\r\n        \r\n   " +
                    "     tr.lgr a\r\n        {\r\n            color: #5E5E5E;\r\n        }\r\n        tr.lgr\r\n      " +
                    "  {\r\n            color: #5E5E5E;\r\n        }\r\n        tr.rred a\r\n        {\r\n            co" +
                    "lor: #FF0000;\r\n        }\r\n        #titletext\r\n        {\r\n            overflow: hidden;" +
                    "\r\n            text-overflow: ellipsis;\r\n        }\r\n        .uneven\r\n        {\r\n       " +
                    "     background-color: #f6f6f6;\r\n        }\r\n        \r\n        a.active {\r\n             c" +
                    "olor: #FF6600;\r\n        } \r\n        \r\n        .ui-spinner {\r\n            display: inline-" +
                    "block;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: relati" +
                    "ve;\r\n            vertical-align: middle;\r\n        }\r\n        .ui-spinner-input {\r\n        " +
                    "    background: none repeat scroll 0 0 transparent;\r\n            border: medium none;\r\n     " +
                    "       margin: 0.2em 22px 0.2em 0.4em;\r\n            padding: 0;\r\n            vertical-align:" +
                    " middle;\r\n        }\r\n        .ui-spinner-button {\r\n            cursor: default;\r\n         " +
                    "   display: block;\r\n            font-size: 0.5em;\r\n            height: 50%;\r\n            " +
                    "margin: 0;\r\n            overflow: hidden;\r\n            padding: 0;\r\n            position: " +
                    "absolute;\r\n            right: 0;\r\n            text-align: center;\r\n            width: 16p" +
                    "x;\r\n            z-index: 100;\r\n        }\r\n        .ui-spinner a.ui-spinner-button {\r\n     " +
                    "       border-bottom: medium none;\r\n            border-right: medium none;\r\n            bord" +
                    "er-top: medium none;\r\n        }\r\n        .ui-spinner .ui-icon {\r\n            left: 0;\r\n     " +
                    "       margin-top: -8px;\r\n            position: absolute;\r\n            top: 50%;\r\n        }" +
                    "\r\n        .ui-spinner-up {\r\n            top: 0;\r\n        }\r\n        .ui-spinner-down {\r\n " +
                    "           bottom: 0;\r\n        }\r\n        span.ui-spinner {\r\n            background: non" +
                    "e repeat scroll 0 0 transparent;\r\n            background: white;   \r\n        }\r\n        .u" +
                    "i-spinner .ui-icon-triangle-1-s {\r\n            background-position: -65px -16px;\r\n        }" +
                    "   \r\n        #contentSite {\r\n            padding-left: 0px!important;\r\n        }\r\n    </styl" +
                    "e>\r\n    <script type=\"text/javascript\">\r\n        var assetRadarReportTimeout; \r\n\r\n// makes it" +
                    " possible for a referred page to refresh on \'back\' button pressed\r\n        window.onbeforeunl" +
                    "oad = function() {\r\n    window.name = \"reloader\";\r\n        };\r\n\r\n        $(document).ready(fu" +
                    "nction () {\r\n            switch(\'");
            // The det query value is encoded with JavaScriptStringEncode because it lands inside a
            // single-quoted script string; the switch then marks the matching left navigation link
            // as active, and a value with no case marks none.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.Request["det"]));
            // Both Asset Radar log variants highlight the same #assetradarlogs entry. After the
            // switch the paging block inside #reptitle is hidden and positioned under .grtop;
            // Getreport shows it again once a total larger than one page comes back.
            @__w.Write("\') {\r\n                case \'web50scannedinlast7days\':\r\n                    $(\"#navigationLe" +
                    "ft a.scannedin7days\").addClass(\"active\");\r\n                    break;\r\n                case \'we" +
                    "b50scannedinlast24hours\':\r\n                    $(\"#navigationLeft a.scannedin24hours\").addCla" +
                    "ss(\"active\");\r\n                    break;\r\n                case \'web50neverscannedOS\':\r\n   " +
                    "                 $(\"#navigationLeft a.neverscannedos\").addClass(\"active\");\r\n                   " +
                    " break;\r\n                case \'web50dnserrors\':\r\n                    $(\"#navigationLeft a.dns" +
                    "errors\").addClass(\"active\");\r\n                    break;\r\n                case \'web50accessdenie" +
                    "derrors\':\r\n                    $(\"#navigationLeft a.accessdeniederrors\").addClass(\"active\");" +
                    "\r\n                    break;\r\n                case \'web50offlineorfirewalled\':\r\n             " +
                    "       $(\"#navigationLeft a.offlineerrors\").addClass(\"active\");\r\n                    break;\r" +
                    "\n                case \'web50otherscanningerrors\':\r\n                    $(\"#navigationLeft a." +
                    "otherscanningerrors\").addClass(\"active\");\r\n                    break;\r\n                cas" +
                    "e \'web50getecholog\':\r\n                    $(\"#navigationLeft a#echolog\").addClass(\"active\");\r" +
                    "\n                    break;\r\n                case \'web50AssetRadarLogForAllServers\':\r\n       " +
                    "         case \'web50AssetRadarLogForServer\':\r\n                    $(\'#navigationLeft #assetra" +
                    "darlogs\').addClass(\"active\");\r\n                    break; \r\n            }\r\n\r\n            win" +
                    "dow.firstrun = true;\r\n            $(\"#reptitle div:first-child\").hide();\r\n            $(\"#r" +
                    "eptitle div\").css(\"top\", $(\".grtop\").height());\r\n\r\n            ");
            // Emitted only for Asset Radar with more than one scan server, the same condition
            // under which __RenderContent2 writes the #selectserverd tab bar, whose height pushes
            // title, table and paging controls down. With a 30px bar, #reptitle gets margin-top
            // 18px, the wrapper 46px and both paging divs top 104px.
            if ((this.IsAssetRadar && (this.ScanServers.Count > 1))) {
                @__w.Write(" \r\n            $(\'#reptitle\').css({ \'margin-top\': parseInt($(\'#selectserverd\').height()) - 1" +
                        "2 + \'px\', \'border-top\': \'solid 1px #ccc\' });\r\n            $(\'#reptablewrapper\').css({ " +
                        "\'margin-top\': parseInt($(\'#selectserverd\').height()) + 16 + \'px\' });\r\n            $(\'#p" +
                        "agesizeDiv\').css(\'top\', parseInt($(\'#selectserverd\').height()) + 74 + \'px\');\r\n          " +
                        "  $(\'#pagingButtonsDiv\').css(\'top\', parseInt($(\'#selectserverd\').height()) + 74 + \'px\'); " +
                        "\r\n            ");
            }
            // Only the all-reports listing gets a progress bar; gettotals later sets its maximum
            // and gettotal advances and destroys it, so those functions rely on this widget
            // existing.
            if ((this.Request["det"] == "all")) {
                @__w.Write("\r\n            window.progressbar = $( \"#progressbar\" ).progressbar({\r\n                val" +
                        "ue: false\r\n            });\r\n            ");
            }
            // The first Getreport call is emitted unless the license lacks feature access and det
            // is one of the two Asset Radar log reports, compared case-insensitively; in that same
            // case __RenderContent2 returns before writing #reptable, so no data is requested for
            // a table that was never written.
            if ((this.license.HasAccessToFeatures() || ((string.Equals(this.Request["det"], "web50AssetRadarLogForServer", global::System.StringComparison.InvariantCultureIgnoreCase) != true) 
                        && (string.Equals(this.Request["det"], "web50AssetRadarLogForAllServers", global::System.StringComparison.InvariantCultureIgnoreCase) != true)))) {
                @__w.Write("\r\n                Getreport();\r\n            ");
            }
            // Paging and filter handlers set or step the #curpage text and call Getreport, which
            // reads page and size back from the DOM. Filter typing is debounced: each keyup clears
            // window.timeout and schedules a reload 1500ms later, so typing three characters
            // quickly sends one request. A click on any header cell but the last toggles sorting,
            // the first click on an unsorted column giving asc; the ping column is reordered
            // locally by sortping, reversing only when descending and pinging has finished.
            @__w.Write("\r\n\r\n            $(window).scroll(function () {\r\n                $(\'#newheadwrap\').css({ \'left\'" +
                    ": 0 - $(this).scrollLeft() });\r\n                $(\'.menuleft\').css({ \'left\': 0 - $(this).scrol" +
                    "lLeft() });\r\n                //$(\'#reptitle\').css({ \'left\': 0 - $(this).scrollLeft() });\r\n " +
                    "           });\r\n            $(window).resize(function () {\r\n                adjustheader();\r\n " +
                    "           });\r\n        \r\n\r\n            //IE7 FIX\r\n            $(\'#newheadwrap\').css({ \'lef" +
                    "t\': 0  });\r\n            $(\'.menuleft\').css({ \'left\': 0  });\r\n            $(\'#reptitle\').css({ " +
                    "\'left\': 0  });\r\n       \r\n\r\n\r\n            //#curpage\r\n            $(\"#pagesize\").on(\"chan" +
                    "ge\", function (event) {\r\n                $(\"#curpage\").text(\"1\");\r\n                Getre" +
                    "port();\r\n            });\r\n            $(\"#nextp\").on(\"click\", function (event) {\r\n                ev" +
                    "ent.preventDefault();\r\n                if ($(\"#nextp\").hasClass(\"disabled\")) return;\r\n         " +
                    "       $(\"#curpage\").text(parseInt($(\"#curpage\").text()) + 1);\r\n                Getreport();" +
                    "\r\n            });\r\n            $(\"#prevp\").on(\"click\", function (event) {\r\n                even" +
                    "t.preventDefault();\r\n                if (parseInt($(\"#curpage\").text()) == 1) return;\r\n      " +
                    "          $(\"#curpage\").text(parseInt($(\"#curpage\").text()) - 1);\r\n                Getreport" +
                    "();\r\n            });\r\n            $(document).on(\"keyup\",\".filtercol\" , function (event) {\r\n" +
                    "                //clear current page\r\n            \r\n                clearTimeout(window.ti" +
                    "meout);\r\n                window.timeout = setTimeout(function () {  $(\"#curpage\").text(\"1\");Ge" +
                    "treport(); }, 1500);\r\n            });\r\n            $(document).on(\"click\", \"#reptable thead tr" +
                    ":first th:not(:last-child)\", function (event) {\r\n            \r\n                var d = $(thi" +
                    "s);\r\n                if (d.hasClass(\"sorting_asc\")) {\r\n                    $(\"#reptable th\")." +
                    "removeClass(\"sorting_desc\");\r\n                    $(\"#reptable th\").removeClass(\"sorting_asc" +
                    "\");\r\n                    d.addClass(\"sorting_desc\");\r\n                    window.sortdir = \"de" +
                    "sc\";\r\n                }\r\n                else {\r\n                    $(\"#reptable th\").rem" +
                    "oveClass(\"sorting_desc\");\r\n                    $(\"#reptable th\").removeClass(\"sorting_asc\");" +
                    "\r\n                    d.addClass(\"sorting_asc\");\r\n                    window.sortdir = \"asc\";" +
                    "\r\n                }\r\n                $(\"#curpage\").text(\"1\");\r\n            \r\n               " +
                    " if(!d.hasClass(\"colpingth\")) Getreport();\r\n                else sortping(d.hasClass(\"sortin" +
                    "g_desc\") &&  !$(\'#pinglink\').hasClass(\"disabled\"));\r\n            });\r\n\r\n            //sid" +
                    "ebalk functions\r\n            $(\".clickrescan\").on(\"click\", function (event) {\r\n               " +
                    " //rescan report\r\n                event.preventDefault();\r\n                if ($(\'#reptable t" +
                    "body tr:not(.reporterror)\').length > 0) {\r\n                    ");
            // The cached license is read before the branch but used only by the over-limit
            // message, to show the licensed asset count.
            global::LS.License licenseCache = ((global::LS.License)(global::LS.Controllers.CacheController.GetFromCache(((global::LS.Enums.CacheItem)(18)))));
            // The asset-limit check runs when the page renders, not when the link is clicked, so
            // for the life of the page the rescan handler contains either the limit alert or the
            // rescan request.
            if (this.license.AboveAssetLimit(this.licensedAssets)) {
                // Over the limit, clicking rescan shows this alert with the licensed asset count
                // inserted and sends no rescan request.
                @__w.Write("\r\n                    CustomAlert(\"<div style=\'display:block;float:right;\'>This ins" +
                        "tallation\'s licensed asset limit has been reached. Your Ralvorix license is limi" +
                        "ted to ");
                @__w.Write(licenseCache.Assets);
                @__w.Write(" assets.<br>To resume scanning assets, please upgrade your license.<br>You can requ" +
                        "est an upgrade via <a href=\\\'http://www.vendor.example/purchase.aspx\'>this page</a" +
                        "><br>or contact our sales team directly via <a href=\'mailto:sales@vendor.example?su" +
                        "bject=Asset%20limit%20reached%20-%20upgrade%20quote%20request\'>sales@vendor.example" +
                        "</a></div>\", \'Licensed asset limit reached\', \'\');    \r\n                    ");
            }
            else {
                // Rescan branch: starts from the link's href, appends each non-empty filter from
                // the fixed header as &id=value with the id lowercased, and passes a clone
                // carrying that URL to askrescanrep, leaving the original link unchanged. With a
                // filter input ipaddress holding 10.1, the href x?a=1 becomes
                // x?a=1&ipaddress=10.1.
                @__w.Write("\r\n               \r\n                    var url = $(this).attr(\'href\');\r\n                 " +
                        "   $(\'#reptablefixedhead thead tr:nth-child(2) th\').each(function() {\r\n                   " +
                        "     if($(this).find(\'input\').length > 0 && $(this).find(\'input\').val() != \'\') {\r\n       " +
                        "                 url += \'&\' + $(this).find(\'input\').attr(\'id\').toLowerCase() + \'=\' + $(this" +
                        ").find(\'input\').val();\r\n                        }\r\n                    });\r\n            " +
                        "        var cl = $(this).clone();\r\n                    cl.attr(\'href\', url);\r\n             " +
                        "       askrescanrep(cl.get(0));\r\n                    ");
            }
            // The wake-on-LAN handler repeats the rescan URL building without an asset-limit check
            // and hands the clone to askrescanwol; both handlers show an info alert instead when
            // the table has no rows other than the reporterror row.
            @__w.Write("\r\n                }\r\n                else CustomAlert(\'No assets in the list.\', \'Info\'," +
                    " \'info\');\r\n            }); \r\n            $(\".clickwol\").on(\"click\", function (event) {\r\n   " +
                    "             //rescan report\r\n                event.preventDefault();\r\n                if ($" +
                    "(\'#reptable tbody tr:not(.reporterror)\').length > 0) {\r\n                    var url = $(this)." +
                    "attr(\'href\');\r\n                    $(\'#reptablefixedhead thead tr:nth-child(2) th\').each(fun" +
                    "ction() {\r\n                        if($(this).find(\'input\').length > 0 && $(this).find(\'input" +
                    "\').val() != \'\') {\r\n                            url += \'&\' + $(this).find(\'input\').attr(\'id\')." +
                    "toLowerCase() + \'=\' + $(this).find(\'input\').val();\r\n                        }\r\n                  " +
                    "  });\r\n                    var cl = $(this).clone();\r\n                    cl.attr(\'href\', url)" +
                    ";\r\n                    askrescanwol(cl.get(0));\r\n                }\r\n                else Cust" +
                    "omAlert(\'No assets in the list.\', \'Info\', \'info\');\r\n            }); \r\n\r\n//            " +
                    "");
            if ((this.Request["det"] == "web50deploymentLogs")) {
                @__w.Write("\r\n//                setInterval(function () {\r\n//                    Getreport(false,false)" +
                        ";\r\n//                },\"5000\");    \r\n//            ");
            }
            // sortping reorders the rows already loaded, with no server call: with rev true it
            // reverses their current order, otherwise it sorts on the image in the first cell,
            // ok=1, nok=2, anything else 3. Rows showing nok, neutral, ok come out ok, nok,
            // neutral; all rows are detached first and appended back in the new order.
            @__w.Write("\r\n        });\r\n\r\n    //if rev = true -> just reverse rows\r\n        function sortping(r" +
                    "ev) {\r\n            var tr = $(\"#reptable tbody tr\");\r\n            $(\"#reptable tbody tr\").r" +
                    "emove();\r\n            if(rev) {\r\n                //if reverse\r\n                $.fn.rever" +
                    "se = [].reverse;\r\n                $(\"#reptable\").append(tr.reverse());\r\n\r\n            } else" +
                    " {\r\n                //if no reverse\r\n                $(\"#reptable\").append(tr.get().sort" +
                    "(function(a, b) {\r\n                 \r\n                    switch ($(a).children().first()." +
                    "children().first().attr(\"src\")) {\r\n                    case \"");
            // The case labels compare against the full src, prefix included, which is the exact
            // string PingAsset assigns, so both have to be built from the same PathPrefix for the
            // sort to recognise ok and nok.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/nok.png\":\r\n                        a = 2;  \r\n                        break;\r\n          " +
                    "          case \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/ok.png\":\r\n                        a = 1;\r\n                        break;\r\n               " +
                    "     default:\r\n                        a = 3;\r\n                        break;\r\n               " +
                    "     }\r\n                    switch ($(b).children().first().children().first().attr(\"s" +
                    "rc\")) {\r\n                    case \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/nok.png\":\r\n                        b = 2;  \r\n                        break;\r\n          " +
                    "          case \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/ok.png\":\r\n                        b = 1;\r\n                        break;\r\n               " +
                    "     default:\r\n                        b = 3;\r\n                        break;\r\n               " +
                    "     }\r\n                    return parseInt(a) - parseInt(b);\r\n                    //retu" +
                    "rn (($(a).children().first().children().first().attr(\"src\").indexOf(\"nok.png\") != -1)  < ($" +
                    "(b).children().first().children().first().attr(\"src\").indexOf(\"nok.png\") != -1 ))?-1:1;\r\n  " +
                    "              }));\r\n            \r\n            }\r\n        }\r\n\r\n\r\n        function Getreport" +
                    "(allowCache, loadscreen) {\r\n            ");
            // Asset Radar pages refresh on a timer; any pending refresh is cleared at the start of
            // every load so a manual reload does not leave a second timer running alongside the
            // one scheduled at the end.
            if (this.IsAssetRadar) {
                @__w.Write(" \r\n            clearTimeout(assetRadarReportTimeout);\r\n            ");
            }
            // With loadscreen undefined or true Getreport shows the loading overlay; with false it
            // records the scroll position to restore. In-flight requests in window.xhr, report or
            // ping calls, are aborted and the ping controls re-enabled, since their results belong
            // to the previous rows. Filters come from #reptable's header inputs keyed by input id,
            // which is why the fixed header copies its values there. Sorting uses the sorted
            // header cell's text; cache=0 is sent on the first run, when window.refresh is set, or
            // when allowCache is false.
            @__w.Write(" \r\n\r\n            var scrollTop = 0;\r\n\r\n            if (loadscreen == undefined || loadscreen" +
                    " == true) {\r\n                ShowLoading();\r\n            } else {\r\n                scrollTo" +
                    "p = $(window).scrollTop();\r\n            } \r\n\r\n            //scroll to top\r\n            try " +
                    "{\r\n                $(window).scrollTop(0);\r\n            }catch(e){}\r\n        \r\n\r\n            //c" +
                    "lear all ajax requests and reset ping\r\n            if(window.xhr != undefined){\r\n              " +
                    "  $(window.xhr).each(function() {\r\n                    this.abort();\r\n                });\r\n    " +
                    "            window.xhr = undefined;\r\n           \r\n                $(\'#indi\').css(\"display\", " +
                    "\"none\");\r\n                $(\'#pinglink\').attr(\"href\", \"javascript:pingassets()\");\r\n          " +
                    "      $(\'#pinglink\').removeClass(\"disabled\");\r\n                $(\".filtercol\").removeAttr(" +
                    "\"disabled\");\r\n            }\r\n\r\n            var page = parseInt($(\"#curpage\").text());\r\n     " +
                    "       var top = parseInt($(\"#pagesize\").val());\r\n\r\n            if (page == 1) $(\"#prevp\")." +
                    "addClass(\"disabled\");\r\n            else $(\"#prevp\").removeClass(\"disabled\");\r\n\r\n\r\n            /" +
                    "/search fields\r\n            var search = new Object();\r\n            $(\"#reptable thead tr inp" +
                    "ut\").each(function() {\r\n                if(this.value != \"\") {\r\n                    // searc" +
                    "h += (\"&\" + this.id + \"=\" + this.value);\r\n                    search[this.id] = this.value;\r\n" +
                    "                }\r\n            });\r\n            //get sort\r\n            var sort = \"\";\r\n      " +
                    "      var th = $(\"#reptable thead tr:first\");\r\n            if(th.find(\"th.sorting_asc\").leng" +
                    "th == 1) {\r\n                if( th.find(\"th.sorting_asc\").text() != \"\") sort = \"&order=asc&orde" +
                    "rby=\" + encodeURIComponent(th.find(\"th.sorting_asc\").text());\r\n            } else if (th.find(" +
                    "\"th.sorting_desc\").length == 1) {\r\n                if( th.find(\"th.sorting_desc\").text() != \"\"" +
                    ")  sort = \"&order=desc&orderby=\" + encodeURIComponent(th.find(\"th.sorting_desc\").text());\r\n   " +
                    "         }\r\n\r\n            var cache = \"&cache=1\";\r\n            if (window.firstrun ||  win" +
                    "dow.refresh || allowCache == false ) cache = \"&cache=0\";\r\n\r\n\r\n            var url = \"");
            // The report URL is assembled partly on the server: the report name is URL-encoded,
            // then HTML-encoded, and dbparams is written unchanged right after it, so whatever it
            // holds becomes part of the query string. top, page, sort and cache are appended in
            // the browser; page 2 of 250 sorted ascending by name on a later load ends
            // &top=250&page=2&order=asc&orderby=name&cache=1.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("ReportJson.aspx?det=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Server.UrlEncode(this.reportname)));
            @__w.Write(this.dbparams);
            // The filter object is posted as form data. On the first run the callback builds the
            // header from data.Columns, recording special columns by index in window globals that
            // start at -1 (assetid, thestate, both colour columns, deviceid, os); on every run it
            // rebuilds the body from data.AddedRows, and parseInt(data.Emsg) is used as the total
            // row count.
            @__w.Write("&top=\" + top + \"&page=\" + page + sort+cache;\r\n      \r\n\r\n            if(window.xhr != unde" +
                    "fined){\r\n                $(window.xhr).each(function() {\r\n                    this.abort();\r" +
                    "\n                });\r\n                window.xhr = new Array();\t\r\n            }else {window." +
                    "xhr = new Array();}\r\n\r\n           \r\n            var t = $.post(url, search, function(data," +
                    " textStatus) {\r\n\r\n            var columnsCounter = new Array();\r\n            var allNewName" +
                    "s = new Array();\r\n            var columnsNameCounter = new Object();\r\n            var data" +
                    "Counter = 0;\r\n\r\n                //FIRST time: create header + set options\r\n                " +
                    "if (window.firstrun) {\r\n                    window.hasassetid = -1;\r\n                    wind" +
                    "ow.hasthestate = -1;\r\n                    window.backgroundcolor = -1;\r\n                    " +
                    "window.foregroundcolor = -1;\r\n                    window.hasos = -1;\r\n                    wi" +
                    "ndow.hasicon = false;\r\n                    var head = \"\"; \r\n\r\n\r\n                    for (var i" +
                    " = 0; i < data.Columns.length; i++) {\r\n\r\n                        if (data.Columns[i].toLo" +
                    "werCase() == \"icon\") {\r\n                            window.hasicon = true;\r\n              " +
                    "              head += \"<th style=\'min-width: 0px;\'></th>\";\r\n                        } \r\n       " +
                    "                 else if (data.Columns[i].toLowerCase() == \"icon2\" || data.Columns[i].toLowe" +
                    "rCase() == \"icon3\") head += (\"<th style=\'min-width: 0px;\'></th>\");\r\n                       " +
                    " else if (data.Columns[i].toLowerCase() == \"deviceassetid\") head += \"\";\r\n                    " +
                    "    else if (data.Columns[i].toLowerCase() == \"assetidvpc\") head += \"\";\r\n                   " +
                    "     else if (data.Columns[i].toLowerCase() == \"foregroundcolor\") window.foregroundcolor = i;" +
                    "\r\n                        else if (data.Columns[i].toLowerCase() == \"backgroundcolor\") windo" +
                    "w.backgroundcolor = i;\r\n                        else if (data.Columns[i].toLowerCase() == \"ass" +
                    "etid\") window.hasassetid = i;\r\n                        else if (data.Columns[i].toLowerCase()" +
                    " == \"thestate\") window.hasthestate = i;\r\n                        else if (data.Columns[i].toL" +
                    "owerCase() == \"deviceid\") window.hasdeviceid = i; \r\n                        else if (data.Col" +
                    "umns[i].toLowerCase() == \"os\") {\r\n                            window.hasos = i;\r\n           " +
                    "            \r\n                            head += (\"<th style=\'min-width: \"+0+\"px;\'>\" + data.Co" +
                    "lumns[i] + \"</th>\");\r\n                        } else if (data.Columns[i].toLowerCase() != \"pi" +
                    "cture\" && data.Columns[i].toLowerCase() != \"assetid\" && data.Columns[i].toLowerCase() != \"fo" +
                    "regroundcolor\" && data.Columns[i].toLowerCase() != \"backgroundcolor\" && data.Columns[i].toL" +
                    "owerCase() != \"reportquery\" && data.Columns[i].toLowerCase() != \"thestate\" && data.Columns" +
                    "[i].toLowerCase() != \"packageid\" && data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\")" +
                    " != 0) {\r\n                        \r\n                            \r\n                            ");
            // Inside the first-run column loop, a visible column gets a plain header cell on the
            // all-reports listing and a min-width:0 cell elsewhere; adjustheader later raises
            // min-width so the fixed copy stays aligned.
            if ((this.Request["det"] == "all")) {
                @__w.Write("\r\n                            head += (\"<th>\" + data.Columns[i] + \"</th>\");\r\n      " +
                        "                   \r\n                            ");
            }
            else {
                @__w.Write("\r\n                            head += (\"<th style=\'min-width: 0px;\'>\" + data.Columns" +
                        "[i] + \"</th>\");\r\n                            ");
            }
            // After the header cell is chosen each column is classified again: a hyperlink_ column
            // that is not a hyperlink_name_ column has its index pushed to columnsCounter, and the
            // indexes of ipv4address and discoveredby are kept for the Asset Radar checkboxes.
            @__w.Write("\r\n                        \r\n                        }else if (data.Columns[i].toLowerCas" +
                    "e() == \"picture\")\r\n                            head += (\"<th>\" + data.Columns[i] + \"</th>\""+
                    ");\r\n\r\n                    \r\n                        if (data.Columns[i].toLowerCase().index" +
                    "Of(\"hyperlink_\") == 0 && data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r" +
                    "\n                            columnsCounter.push(i);\r\n                        }\r\n\r\n        " +
                    "                if (data.Columns[i].toLowerCase().indexOf(\"hyperlink_name_\") == 0) {\r\n       " +
                    "                     if(data.AddedRows[i] != undefined){\r\n                                " +
                    "columnsNameCounter[dataCounter] = data.AddedRows[0][i];   \r\n                                dat" +
                    "aCounter++;\r\n                            }\r\n                        }\r\n\r\n                   " +
                    "     if (data.Columns[i].toLowerCase() === \"ipv4address\") window.hasipv4 = i;\r\n               " +
                    "         if (data.Columns[i].toLowerCase() === \"discoveredby\") window.hasdiscoveredby = i; " +
                    "\r\n                    }\r\n\r\n                    ");
            // On Asset Radar pages an extra header cell is prepended to pair with the checkbox
            // cell each body row gets under the same three-value test, keeping header and body
            // column counts in step.
            if (this.IsAssetRadar) {
                @__w.Write(" \r\n                    if (window.hasassetid && window.hasipv4 && window.hasdiscovere" +
                        "dby) {\r\n                        head = \"<th></th>\" + head;\r\n                    }\r\n      " +
                        "              ");
            }
            // The first row opens with an empty cell for the body's leading empty td. allNewNames
            // then flattens link texts row by row, taking for each hyperlink column index c the
            // value at c+1. With columns name, hyperlink_doc, hyperlink_name_doc and two rows, it
            // holds row0[2] then row1[2], which the body loop consumes in the same order through
            // nameCounter.
            @__w.Write(" \r\n                    head = \"<tr><th></th>\" + head;\r\n\r\n                    var arrayCou" +
                    "nter = 0;\r\n                    for (var da = 0; da < data.AddedRows.length; da++) {\r\n         " +
                    "               for (var cc = 0; cc < columnsCounter.length; cc++) {\r\n                          " +
                    "  allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];\r\n                     " +
                    "       arrayCounter++;\r\n                        }\r\n\r\n                    }\r\n                " +
                    "    \r\n                    ");
            // Export permission on the all-reports listing adds a cell for the delete column
            // before the width:100% filler; the same test decides the body's edit and delete
            // cells, so changing one of these tests alone shifts the columns.
            if (((this.Request["det"] == "all") 
                        && global::LS.User.Current().IsInRole(global::LS.Enums.Permission.ReportExport))) {
                @__w.Write("\r\n                    head += \"<th></th><th style=\'width: 100%;\'></th></tr><tr><th>" +
                        "</th>\";\r\n                    ");
            }
            else {
                // Without export rights, or on any other report, the first row ends with the
                // filler cell alone before the filter row starts.
                @__w.Write("\r\n                    head += \"<th style=\'width: 100%;\'></th></tr><tr><th></th>\";\r" +
                        "\n                    ");
            }
            // The filter row begins with the select-all checkbox on Asset Radar pages, matching
            // the extra cell prepended to the first row.
            if (this.IsAssetRadar) {
                @__w.Write(" \r\n                    if (window.hasassetid && window.hasipv4 && window.hasdiscovere" +
                        "dby) {\r\n                        head += \"<th><input type=\'checkbox\' class=\'checkall\' sty" +
                        "le=\'margin-left: 6px;\'/></th>\";\r\n                    }\r\n                    ");
            }
            // One text input per visible column follows, its id set to the column name; that id is
            // the filter key Getreport posts and, lowercased, the parameter name in the rescan,
            // wake-on-LAN and export URLs. Icon2 and icon3 get empty cells, and an icon column
            // adds one empty cell up front.
            @__w.Write(" \r\n                    if (window.hasicon) {\r\n                        head += \"<th></th>\";" +
                    "\r\n                    } \r\n\r\n                    for (var f = 0; f < data.Columns.length; " +
                    "f++) {\r\n                        if (data.Columns[f].toLowerCase() == \"icon\" || data.Column" +
                    "s[f].toLowerCase() == \"deviceassetid\" || data.Columns[f].toLowerCase() == \"assetidvpc\" || d" +
                    "ata.Columns[f].toLowerCase() == \"deviceid\") { \r\n                            head += \"\";\r" +
                    "\n                        }\r\n                        else if (data.Columns[f].toLowerCase()" +
                    " == \"icon2\" || data.Columns[f].toLowerCase() == \"icon3\") {\r\n                            hea" +
                    "d += \"<th></th>\";\r\n                        }\r\n                        else if (data.Columns" +
                    "[f].toLowerCase() != \"assetid\" && data.Columns[f].toLowerCase() != \"reportquery\" && data.Co" +
                    "lumns[f].toLowerCase() != \"thestate\" && data.Columns[f].toLowerCase() != \"foregroundcolor\" " +
                    "&& data.Columns[f].toLowerCase() != \"backgroundcolor\" && data.Columns[f].toLowerCase() != \"p" +
                    "ackageid\" && data.Columns[f].toLowerCase().indexOf(\"hyperlink_name_\") != 0) {\r\n             " +
                    "               head += (\"<th><input type=\'text\' class=\'filtercol reportsearchfield stylish\'" +
                    " id=\'\" + data.Columns[f] + \"\' ></th>\");\r\n                        }\r\n                    }\r" +
                    "\n\r\n                    ");
            // Closes the filter row with the same trailing cells as the first row so both rows
            // span the same number of columns.
            if (((this.Request["det"] == "all") 
                        && global::LS.User.Current().IsInRole(global::LS.Enums.Permission.ReportExport))) {
                @__w.Write("\r\n                    head += \"<th></th><th style=\'width: 100%;\'></th></tr>\";\r\n      " +
                        "              ");
            }
            else {
                @__w.Write("\r\n                    head += \"<th style=\'width: 100%;\'></th></tr>\";\r\n               " +
                        "     ");
            }
            // The thead is prepended once and cloned into the fixed header by CreateFixedhead;
            // clearing firstrun keeps that header, its typed filters and its sort classes across
            // later loads. The ping, rescan and wake-on-LAN rows are shown only when the report
            // has an assetid column.
            @__w.Write("\r\n                \r\n                    $(\"#reptable\").prepend(\"<thead>\" + head + \"<" +
                    "/thead>\");\r\n\r\n                    \r\n                    //Create fixed head\r\n              " +
                    "      CreateFixedhead();\r\n\r\n                    window.firstrun = false;\r\n\r\n                 " +
                    "   //edit left column, show right links\r\n                    if (window.hasassetid != -1) {\r" +
                    "\n                        $(\"tr#pingassetrow\").show();\r\n                        $(\"tr#rescan" +
                    "row\").show();\r\n                        $(\"tr#wolrow\").show();\r\n                        \r\n   " +
                    "                     if(\'");
            // A C# bool written into the script prints as True or False, hence the comparison with
            // the string True; the deployment menu shows when the user may perform actions and det
            // is either not the deployment log or a group.
            @__w.Write((((this.Request["det"] != "web50deploymentLogs") 
                            || global::LS.General.IsGroup(this.Request["det"])) 
                            && global::LS.User.Current().IsInRole(global::LS.Enums.Permission.PerformActions)));
            // Ping header cells are removed while old ping cells are still in the body, because
            // the new rows carry none; pingassets adds the column back on demand. Then the
            // select-all box is unchecked and the body is built from scratch.
            @__w.Write("\' == \"True\") {\r\n                            $(\"tr.deploymentMenu\").show();    \r\n      " +
                    "                  }\r\n                    }\r\n                }\r\n\r\n                //reset p" +
                    "ing column\r\n                if ($(\"td.colping\").length != 0) $(\"th.colpingth\").remove();\r\n" +
                    "\r\n                $(\'#newheadwrap .checkall\').prop(\'checked\', false); \r\n\r\n                //cre" +
                    "ate body\r\n                var body = \"\";\r\n                var teller = 0;\r\n                var" +
                    " nameCounter = 0;\r\n                for (var j = 0; j < data.AddedRows.length; j++) {\r\n       " +
                    "             teller++;\r\n                                \r\n                    var trattrs = \"\";" +
                    "\r\n                    //if assetid -> set tr.id \r\n                    if (window.hasasseti" +
                    "d != -1) trattrs += (\"id=\'\" + data.AddedRows[j][window.hasassetid] + \"\' \");\r\n              " +
                    "      ");
            // On the all-reports listing the row id is the report id from column 1 and column 2
            // holds a total or the text error; error colours the row red and 0 greys it.
            if ((this.Request["det"] == "all")) {
                @__w.Write("\r\n                    trattrs += (\"id=\'\" + data.AddedRows[j][1] + \"\' \");\r\n\r\n    " +
                        "                if (data.AddedRows[j][2] == \"error\") trattrs += \"class=\'rred\'\";\r\n       " +
                        "             else if (data.AddedRows[j][2] == \"0\") trattrs += \"class=\'lgr\'\";\r\n\r\n\r\n    " +
                        "                ");
            }
            // An os value of Not scanned or a red foreground colour gives rred; otherwise a
            // thestate other than 1 gives lgr. The two colour columns are copied into an inline
            // style, and since teller starts at 1 the first, third and later odd rows get the
            // uneven class.
            @__w.Write("\r\n\r\n                    if (data.AddedRows[j][window.hasos] == \"Not scanned\" || (wind" +
                    "ow.foregroundcolor != -1 && data.AddedRows[j][window.foregroundcolor].toString() === \'red" +
                    "\')) trattrs += \" class=\'rred\'\";\r\n                    else if (window.hasthestate != -1 && d" +
                    "ata.AddedRows[j][window.hasthestate] != 1) trattrs += \" class=\'lgr\'\";\r\n\r\n\r\n               " +
                    "     body += \"<tr \";\r\n                \r\n                    if ((window.backgroundcolor != " +
                    "-1) || (window.foregroundcolor != -1)) {\r\n                        body += \" style=\'\";\r\n    " +
                    "                \r\n                        if (window.backgroundcolor != -1) {\r\n                  " +
                    "          body += \"background-color:\" + data.AddedRows[j][window.backgroundcolor].toString()" +
                    " + \";\"; \r\n                        }\r\n                        if (window.foregroundcolor != -1" +
                    ") {\r\n                            body += \"color:\" + data.AddedRows[j][window.foregroundcolor]." +
                    "toString() + \";\";  \r\n                        }\r\n                        body += \"\'\";\r\n\r\n " +
                    "                   }\r\n               \r\n                    body += trattrs;\r\n             " +
                    "       if(teller % 2 != 0) body += \' class=\"uneven\"\';\r\n                    body += \"><td></td" +
                    ">\";\r\n\r\n                    ");
            // Each checkbox carries the row's asset id, IPv4 address, discovering server and
            // device id as data attributes; the add-to-queue and delete handlers read them from
            // checked, visible rows.
            if (this.IsAssetRadar) {
                @__w.Write(" \r\n                    if (window.hasassetid && window.hasipv4 && window.hasdiscovere" +
                        "dby) {\r\n                        body += \"<td><input type=\'checkbox\' class=\'chkrem\' data-" +
                        "assetid=\'\" + data.AddedRows[j][window.hasassetid] + \"\' data-ipv4=\'\" + data.AddedRows[j][wind" +
                        "ow.hasipv4] + \"\' data-server=\'\" + data.AddedRows[j][window.hasdiscoveredby] + \"\' data-d" +
                        "eviceid=\'\" + data.AddedRows[j][window.hasdeviceid] + \"\'/></td>\";\r\n                    }" +
                        "\r\n                    ");
            }
            // With export rights on the all-reports listing the leading cell links to the report
            // editor for the report id in column 1.
            if (((this.Request["det"] == "all") 
                        && global::LS.User.Current().IsInRole(global::LS.Enums.Permission.ReportExport))) {
                @__w.Write("\r\n                    body += \"<td><a title=\'edit report\' href=\'");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Report/editreport.aspx?det=\"+data.AddedRows[j][1]+\"\'><img src=\'");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/report_edit.png\'\' width=\'16\' height=\'16\' border=\'0\' /></a></td>\";\r\n       " +
                        "             ");
            }
            else {
                // When the report has an icon column its value is written in the data loop
                // instead, so this small icon cell is left out to keep the count equal to the
                // header.
                @__w.Write(" \r\n                    if (!window.hasicon) body += \"<td><img width=\'10\' height=\'1" +
                        "0\' src=\'");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/repsm.gif\' style=\'margin-top:2px;margin-bottom:2px;\'></td>\";\r\n                  " +
                        "  ");
            }
            // Data cells follow data.Columns order and skip the same hidden columns as the header.
            // For a column listed in columnsCounter the value becomes the link target and the next
            // allNewNames entry its text, both through htmlEncode; every other value is written as
            // encoded text.
            @__w.Write("\r\n                \r\n                var contentWritten;\r\n\r\n                    for " +
                    "(var k = 0; k < data.Columns.length; k++) {\r\n                        if (data.Columns[k].to" +
                    "LowerCase().indexOf(\"hyperlink_name_\") != 0 && data.Columns[k].toLowerCase() != \"assetid\" &&" +
                    " data.Columns[k].toLowerCase() != \"reportquery\" && data.Columns[k].toLowerCase() != \"foregr" +
                    "oundcolor\" && data.Columns[k].toLowerCase() != \"backgroundcolor\" && data.Columns[k].toLower" +
                    "Case() != \"thestate\" && data.Columns[k].toLowerCase() != \"deviceassetid\" && data.Columns[k" +
                    "].toLowerCase() != \"assetidvpc\" && data.Columns[k].toLowerCase() != \"packageid\" && data.Co" +
                    "lumns[k].toLowerCase() != \"deviceid\") { \r\n                            contentWritten = fa" +
                    "lse;\r\n                            for (var vv = 0; vv < columnsCounter.length; vv++) {\r\n  " +
                    "                              if (k == columnsCounter[vv]) {\r\n                              " +
                    "      body += (\'<td><span style=\"white-space: nowrap;\"><a href=\"\' + htmlEncode(String(data.AddedRows[j][k])) +" +
                    " \'\" target=\"_blanc\">\'+ htmlEncode(String(allNewNames[nameCounter])) +\'</a></span></td>\');\r\n                   " +
                    "                 contentWritten = true;\r\n                                    nameCounter++;" +
                    "\r\n                                }\r\n                            }\r\n\r\n                        " +
                    "    if (!contentWritten) {\r\n                                body += (\'<td><span style=\"whi" +
                    "te-space: nowrap;\">\' + htmlEncode(String(data.AddedRows[j][k])) + \'</span></td>\');\r\n                          " +
                    "  }\r\n                        }\r\n                    }\r\n\r\n                    ");
            // Trailing cells match the header: a delete link carrying the report id for
            // export-capable users on the listing, then an empty filler cell.
            if (((this.Request["det"] == "all") 
                        && global::LS.User.Current().IsInRole(global::LS.Enums.Permission.ReportExport))) {
                @__w.Write("\r\n                    body += \"<td><a href=\'#\' title=\'delete report\' class=\'delrepor" +
                        "t\' id=\'\"+data.AddedRows[j][1]+\"\'><img src=\'");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete.png\'/></a></td>\";\r\n                    ");
            }
            // With page size 250, page 2 and total 600, lastpage is 500, the counter reads
            // 251-500/600 and Next stays enabled since 500 < 600; on page 3 lastpage is capped at
            // 600 and Next is disabled. A total of at most one page shows just the number, and
            // fewer rows than a page hide the paging block. The total is kept in #reptable's rel
            // for the export size check, and cells of only digits, spaces and commas are
            // right-aligned.
            @__w.Write("\r\n                    body += \"<td></td></tr>\";\r\n               \r\n               \r\n  " +
                    "              }\r\n                $(\"#reptable tbody tr\").remove();\r\n                $(\"" +
                    "#reptable tbody\").html(body);\r\n\r\n\r\n                //calc total\r\n                var total =" +
                    " parseInt(data.Emsg);\r\n                $(\'#reptable\').attr(\'rel\', total);\r\n                var las" +
                    "tpage = $(\"#pagesize\").val() * page;\r\n                if (lastpage > total) lastpage = total;\r" +
                    "\n                if (total <= $(\"#pagesize\").val()) $(\"#totalassets\").text(total);\r\n            " +
                    "    else $(\"#totalassets\").text((((page - 1) * $(\"#pagesize\").val()) + 1) + \"-\" + lastpage + " +
                    "\"/\" + total);\r\n\r\n                //if no paging\r\n                if (total < $(\"#pagesize\"" +
                    ").val()) $(\"#reptitle div\").hide();\r\n                else if (total < $(\"#pagesize\").val()) $" +
                    "(\"#reptitle div:first-child\").hide();\r\n                else $(\"#reptitle div\").show();\r\n    " +
                    "        \r\n            \r\n                //disable next page \r\n                if (page * $(" +
                    "\"#pagesize\").val() >= total) $(\"#nextp\").addClass(\"disabled\");\r\n                else $(\"#nex" +
                    "tp\").removeClass(\"disabled\");\r\n\r\n                //align numeric right\r\n                $(\'#" +
                    "reptable tbody tr td\').filter(function() {\r\n                    return this.innerHTML.match" +
                    "( /^[0-9\\s\\,]+$/ );\r\n                }).css(\'text-align\', \'right\');\r\n                \r\n      " +
                    "          //if no rows, display error\r\n                if (data.AddedRows.length == 0) {\r\n " +
                    "                   body = \"<tr class=\'reporterror\' style=\'color: #ff0000;\'>\";\r\n             " +
                    "       body += \"<td><img width=\'10\' height=\'10\' src=\'");
            // With no rows the body becomes one red reporterror row spanning data.Columns.length
            // cells, which the rescan, wake-on-LAN and ping handlers treat as an empty list.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/warning.gif\' style=\'margin-top:2px;margin-bottom:2px\' valign=\'top\' /></td>\";\r\n" +
                    "                    body += \"<td style=\'width:100%\' colspan=\'\" + (data.Columns.length) + \"" +
                    "\'>This report has no results!</td>\";\r\n                    body += \"</tr>\";\r\n             " +
                    "       $(\"#reptable tbody tr\").remove();\r\n                    $(\"#reptable tbody\").html(bo" +
                    "dy);\r\n                \r\n                }\r\n                if (data.Error) {\r\n                " +
                    "    body = \"<tr class=\'reporterror\' style=\'color: #ff0000;\'>\";\r\n                    body +=" +
                    " \"<td><img width=\'10\' height=\'10\' src=\'");
            // On a server error data.Emsg is shown as the message in the body, totals show 0, and
            // the paging block and both header copies are hidden.
            @__w.Write(global::LS.General.PathPrefix());
            // After either outcome, column names in both tables go through changeCulumnNames and
            // widths are re-synced; a 00:00:00 found after the first character of a cell's text is
            // cut, so a date with a midnight time keeps only its date part.
            @__w.Write("images/warning.gif\' style=\'margin-top:2px;margin-bottom:2px\' valign=\'top\' /></td>\";\r\n" +
                    "                    body += \"<td style=\'width:100%\' colspan=\'\" + (data.Columns.length)+ \"\'" +
                    ">Error: \" + data.Emsg + \"</td>\";\r\n                    body += \"</tr>\";\r\n                 " +
                    "   $(\"#reptable tbody tr\").remove();\r\n                    $(\"#reptable tbody\").html(body);" +
                    "\r\n                    $(\"#reptitle div\").hide();\r\n                    $(\"#totalassets\")." +
                    "text(\"0\");\r\n                    $(\"#newheadwrap\").hide();\r\n                    $(\"#reptable" +
                    " thead\").hide();\r\n                }\r\n\r\n            changeCulumnNames(\'reptable\');\r\n       " +
                    "     changeCulumnNames(\'reptablefixedhead\');\r\n\r\n            //adjust header sizes\r\n      " +
                    "      adjustheader();\r\n\r\n            //remove hh:mm:ss if they\'re 00:00:00\r\n            v" +
                    "ar tempVar;\r\n            $(\"#reptable tbody tr td\").each(function() {\r\n                temp" +
                    "Var = $(this).text();\r\n                if (tempVar.indexOf(\"00:00:00\") > 0) {\r\n                " +
                    "    tempVar = tempVar.replace(\"00:00:00\",\"\");\r\n                    $(this).text(tempVar);\r\n  " +
                    "              }\r\n            });\r\n            if(loadscreen == undefined || loadscreen == tr" +
                    "ue){\r\n                HideLoading();\r\n            }\r\n            ");
            // Totals are fetched only while window.totalss is undefined; gettotals sets it, so
            // later reloads of the listing do not start the loop again.
            if ((this.Request["det"] == "all")) {
                @__w.Write("\r\n            //start getting totals if det=all\r\n            if(window.totalss == und" +
                        "efined) gettotals();\r\n            ");
            }
            // The request is pushed into window.xhr so the next Getreport or ping cycle can abort
            // it; the saved scroll position is restored right after the request is sent, not when
            // it returns.
            @__w.Write("\r\n\r\n            }, \"json\");\r\n            window.xhr.push(t);\r\n\r\n            if (scrol" +
                    "lTop > 0) {\r\n                $(window).scrollTop(scrollTop);\r\n            }\r\n\r\n            "+
                    "");
            // Asset Radar pages schedule assetRadarRefresh 10 seconds after each load; it reloads
            // without cache and without the overlay only while no row checkbox is checked, so a
            // selection in progress is kept, and otherwise just reschedules itself.
            if (this.IsAssetRadar) {
                @__w.Write(" \r\n            assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh" +
                        "(); }, 10000);\r\n            ");
            }
            // AdjustLastcolumn narrows the last colgroup column by 23 when the ping column
            // appears. pingassets disables the ping link and filters until the answer count
            // reaches the total, and on first use adds a ping header cell to both rows of both
            // tables.
            @__w.Write(" \r\n        }\r\n\r\n        function assetRadarRefresh() {\r\n            if ($(\'.chkrem:check" +
                    "ed\').length === 0) {\r\n                Getreport(false, false);\r\n            }\r\n            el" +
                    "se {\r\n                assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(" +
                    "); }, 10000);\r\n            }\r\n        } \r\n\r\n        function ShowLoading() {\r\n            $(" +
                    "\"#loadingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        func" +
                    "tion HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog" +
                    "2\").hide();\r\n        }\r\n        function AdjustLastcolumn() {\r\n            $(\"#reptable col" +
                    "group col:last-child\").attr(\"width\", $(\"#reptable colgroup col:last-child\").attr(\"width\") - 2" +
                    "3);\r\n        }\r\n   \r\n        function pingassets() {\r\n            if($(\'#reptable tbody " +
                    "tr:not(.reporterror)\').length > 0) {\r\n                $(\'#pinglink\').attr(\"href\", \"#\");\r\n     " +
                    "           $(\'#pinglink\').addClass(\"disabled\");\r\n                $(\".filtercol\").attr(\"disa" +
                    "bled\", \"disabled\");\r\n\r\n                var firsttime = false;\r\n\r\n                if ($(\"" +
                    ".colping\").length == 0) {\r\n                    //head\r\n                    $(\"#reptable thea" +
                    "d tr:nth-child(1)\").prepend(\"<th class=\'colpingth\' style=\'padding:2px;\'></th>\");\r\n         " +
                    "           $(\"#reptable thead tr:nth-child(2)\").prepend(\"<th class=\'colpingth\' style=\'paddin" +
                    "g:2px;\'><img width=\'16\' height=\'16\' src=\'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("actions/tester.png\' />P</th>\");\r\n                    $(\"#reptablefixedhead thead tr:nth" +
                    "-child(1)\").prepend(\"<th class=\'colpingth\' style=\'padding:2px;width:15px;\'>Ping</th>\");\r\n   " +
                    "                 $(\"#reptablefixedhead thead tr:nth-child(2)\").prepend(\"<th class=\'colpingth" +
                    "\' style=\'padding:2px;width:15px;\'><img width=\'16\' height=\'16\' src=\'");
            @__w.Write(global::LS.General.PathPrefix());
            // Row ids, set from the assetid column by Getreport, are collected into window.pingers
            // without duplicates via $.inArray. The counters live as properties on the pingassets
            // function itself, window.pingassets.count and .total.
            @__w.Write("actions/tester.png\' /></th>\");\r\n                    //Colgroup\r\n\r\n                    " +
                    "AdjustLastcolumn();\r\n\r\n                    firsttime = true;\r\n                }\r\n              " +
                    "  //pingers\r\n                window.pingers =[];\r\n                window.repingers = [];\r" +
                    "\n                $(\"#reptable tbody tr\").each(function (key, value) {\r\n                    if" +
                    " (firsttime) {\r\n                        $(value).prepend(\"<td class=\'colping\' width=\'10\' sty" +
                    "le=\'padding:2px;\' valign=\'top\'><img width=\'10\' height=\'10\' style=\'margin-top:2px\' class=\'p" +
                    "inger\' rel=\'\" + $(this).attr(\"id\") + \"\' src=\'");
            // Ping cells are prepended only when the column was just created, so repeated pings
            // reuse them; each pinger image's rel holds its row id and shows the indicator until a
            // reply arrives.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/indicator.gif\' name=\'indi\'></td>\");\r\n                    }\r\n                \r\n       " +
                    "             if($.inArray($(this).attr(\"id\"), window.pingers) == -1)window.pingers.push($(th" +
                    "is).attr(\"id\"));\r\n                 \r\n                });\r\n                $(\'.colping\').css(\"" +
                    "display\", \"\");\r\n\r\n                adjustheader();\r\n\r\n                $(\'.pinger\').attr(\"src\"" +
                    ", \"");
            @__w.Write(global::LS.General.PathPrefix());
            // With jQuery's cache set to false, GET requests such as ping and totals get a
            // cache-busting parameter. total is the number of pinger images, and each is pinged
            // once by its row id.
            @__w.Write("images/indicator.gif\");\r\n           \r\n                $.ajaxSetup({ cache: false });\r\n    " +
                    "            window.pingassets.count = 0;\r\n                window.pingassets.total = $(\".ping" +
                    "er\").length;\r\n                $(window.pingers).each(function (key, value) {\r\n               " +
                    "     //alert($(\"#reptable tbody tr#\"+value).length);\r\n                    PingAsset($(\"#rep" +
                    "table tbody tr#\"+value +\" .pinger\"));\r\n                });\r\n            }\r\n            else " +
                    "CustomAlert(\'No assets in the list.\', \'Info\', \'info\');\r\n        }\r\n        \r\n        funct" +
                    "ion PingAsset(asset) {\r\n            var $asset = $(asset);\r\n\r\n            $.ajaxSetup(({ cac" +
                    "he: false }));\r\n            \r\n            var t= $.getJSON(\'");
            // PingAsset asks ping.aspx about one asset and sets the image by Status: 1 ok, 2 nok,
            // 3 orange, other values neutral. Each reply or failure adds to count; when count
            // reaches total with failures queued in repingers, count drops by their number and
            // they are pinged again, otherwise the ping link and filters are re-enabled. With 10
            // rows and 2 failures, count reaches 10, falls to 8, and the two retries bring it back
            // to 10.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("ping.aspx\', { assetid: $asset.attr(\"rel\") }, function (data) {\r\n                window.pi" +
                    "ngassets.count += $asset.length;\r\n                 switch (data.Status) {\r\n               " +
                    "         case 1: //online\r\n                            $($asset).attr(\"src\", \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/ok.png\");\r\n                            break;\r\n                        case 2: /" +
                    "/offline\r\n                           $($asset).attr(\"src\", \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/nok.png\");\r\n                            break;\r\n                        case 3: /" +
                    "/vproAMT\r\n                            $($asset).attr(\"src\", \"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/orange.png\");\r\n                            break;\r\n                        defa" +
                    "ult: //neutral response\r\n                        $($asset).attr(\"src\", \"");
            @__w.Write(global::LS.General.PathPrefix());
            // Besides the ping retry logic, this literal registers a :Contains selector that
            // matches elements whose text includes the argument, both sides compared in upper
            // case, and begins CreateFixedhead.
            @__w.Write("images/neutral.png\"); \r\n                        }\r\n                $asset.className" +
                    " = $asset.className;//force faster redraw trick\r\n                if (window.pingassets.cou" +
                    "nt == window.pingassets.total) {\r\n                    if(window.repingers.length == 0) {\r\n " +
                    "                       //check if really complete\r\n                        $(\'#indi\').css(" +
                    "\"display\", \"none\");\r\n                        $(\'#pinglink\').attr(\"href\", \"javascript:pingas" +
                    "sets()\");\r\n                        $(\'#pinglink\').removeClass(\"disabled\");\r\n                 " +
                    "       $(\".filtercol\").removeAttr(\"disabled\");\r\n                        window.pingers = nu" +
                    "ll;\r\n                    }\r\n                    else {\r\n                        window.pingass" +
                    "ets.count = window.pingassets.count - window.repingers.length;\r\n                        fo" +
                    "r(var i = 0; i < window.repingers.length; i++) {\r\n                            PingAsset(window." +
                    "repingers[i]);\r\n                        }   \r\n                        window.repingers = [];" +
                    "\r\n                    }            \r\n                } \r\n            }).error(function() " +
                    "{\r\n                window.pingassets.count += $asset.length;\r\n                repingers.pu" +
                    "sh(asset);\r\n                if (window.pingassets.count == window.pingassets.total) {\r\n  " +
                    "                  window.pingassets.count = window.pingassets.count - window.repingers.leng" +
                    "th;\r\n                        for(var i = 0; i < window.repingers.length; i++) {\r\n            " +
                    "                PingAsset(window.repingers[i]);\r\n                        }\r\n                  " +
                    "  window.repingers = [];\r\n                }\r\n            });\r\n        \r\n            if(window" +
                    ".xhr == undefined)window.xhr = new Array();\r\n            window.xhr.push(t);\r\n        }\r\n    " +
                    "    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n            return (a.textContent || a." +
                    "innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n        \r\n   " +
                    "     function CreateFixedhead() {\r\n            var head = $(\"#reptable thead\").clone();\r\n\r\n " +
                    "           var top = $(\"div.grtop\").height();\r\n            top += ($(\"div#reptitle\").hei" +
                    "ght() + 13);\r\n            ");
            // The fixed header's top is the page header height plus the title bar and 13px; on
            // multi-server Asset Radar pages the server tab bar's height is added, plus 4px for
            // one browser family detected by user agent and 3px for the rest.
            if ((this.IsAssetRadar && (this.ScanServers.Count > 1))) {
                @__w.Write("\r\n                    top += ($(\"div#selectserverd\").height() + (navigator.userAgent" +
                        ".indexOf(\"Firefox\") > 0 ? 4 : 3));\r\n            ");
            }
            // The wrapper is fixed at that top with the same 210px left margin as #reptitle and
            // inserted before #reptablewrapper; the clone carries the header's classes and input
            // values as they were when cloned.
            @__w.Write("\r\n\r\n            var table = $(\"<div id=\'newheadwrap\' style=\'border-left: 1px solid #" +
                    "B6B6B6;border-bottom: 1px solid #B6B6B6;position: fixed; width:100%; top:\"+top+\"px;left:0px" +
                    "; margin-left: 210px;\'><table id=\'reptablefixedhead\' class=\'reptable\' style=\'width: 100%;" +
                    "table-layout:fixed;background: url(\\\"");
            @__w.Write(global::LS.General.PathPrefix());
            // Clicks and keyups on the fixed copy are forwarded by column position to #reptable's
            // header, which owns sorting and the filter values Getreport reads. adjustheader then
            // matches widths: for each fixed cell but the last it takes the wider of the real and
            // fixed cell, sets that as the fixed width and, except for the first cell, as the real
            // cell's min-width.
            @__w.Write("images/table_header_gradient_1.png\\\");\' cellspacing=\'0\' cellpadding=\'0\'></table></div>" +
                    "\");\r\n            $(\"#reptablewrapper\").before(table);\r\n            $(\"#reptablefixedhe" +
                    "ad\").html(head);\r\n            \r\n\r\n            \r\n           \r\n            $(\"#reptablefi" +
                    "xedhead thead tr:first\").on(\"click\",\"th\", function (event) {\r\n\r\n              \r\n          " +
                    "      var index = ($(this).index()+1);\r\n                \r\n              \r\n              " +
                    "  $(\"#reptable thead tr:first th:nth-child(\" + index + \")\").trigger(\"click\");\r\n             " +
                    "   //sorting icon\r\n                var th = $(this);\r\n                if (th.hasClass(\"sorti" +
                    "ng_desc\")) {\r\n                    $(\"#reptablefixedhead th\").removeClass(\"sorting_desc\");\r\n" +
                    "                    $(\"#reptablefixedhead th\").removeClass(\"sorting_asc\");\r\n                 " +
                    "   th.addClass(\"sorting_asc\");\r\n                } else {\r\n                    $(\"#reptable" +
                    "fixedhead th\").removeClass(\"sorting_desc\");\r\n                    $(\"#reptablefixedhead th\"" +
                    ").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_desc\");\r\n           " +
                    "     }\r\n            });\r\n\r\n\r\n            //search\r\n            $(\"#reptablefixedhead thead" +
                    " input.filtercol\").on(\"keyup\", function (event) {\r\n\r\n              \r\n                //cop" +
                    "y val\r\n                $(\"#reptable thead tr:nth-child(2) th:nth-child(\" + ($(this).parent()." +
                    "index()+1) + \") input.filtercol\").val(this.value);\r\n                //trigger\r\n               " +
                    " $(\"#reptable thead input.filtercol\").trigger(\"keyup\");\r\n            });\r\n\r\n\r\n        }" +
                    "\r\n        function adjustheader() {\r\n            var reptableWidth = $(\"#reptable\").width(" +
                    ");\r\n            if (reptableWidth) {\r\n                $(\"#reptablefixedhead\").css(\"width\", $(\"" +
                    "#reptable\").width() + \"px\");\r\n                $(\"#reptitle\").css(\"width\", $(\"#reptable\").wid" +
                    "th() - 11 + \"px\");\r\n                $(\"#newheadwrap\").css(\"width\", $(\"#reptable\").width() +" +
                    " \"px\");\r\n\r\n                $(\"#reptablefixedhead thead tr:first th:not(:last-child)\").each" +
                    "(function (key, obj) {\r\n                    var w = $(\"#reptable thead tr:first th:nth-child" +
                    "(\" + (key+1) + \")\").width();\r\n                    var minw = $(\"#reptable thead tr:first th:" +
                    "nth-child(\" + (key + 1) + \")\").css(\"min-width\");\r\n                    var ww = $(this).widt" +
                    "h();\r\n                    if(w <  minw) w = minw;\r\n                    if(ww>w) w = ww;\r\n    " +
                    "                //set min width if not last\r\n                \r\n                    if(key" +
                    " != 0) $(\"#reptable thead tr:first th:nth-child(\" + (key + 1) + \")\").css(\"min-width\", w+\"px" +
                    "\");\r\n\r\n                    $(this).css(\"width\", w + \"px\");\r\n                    // $(this)" +
                    ".css(\"padding\", \"3px 2px\");\r\n                });\r\n            }\r\n        }\r\n        funct" +
                    "ion gettotals() {\r\n            $.ajaxSetup({ cache: false });\r\n            window.totalss " +
                    "= new Array();\r\n            //put all in window array\r\n            $(\'#reptable tbody tr\').e" +
                    "ach(function () {\r\n                window.totalss.push(this.id);\r\n            });\r\n\r\n       " +
                    "       \r\n            window.progressbar.progressbar(\"option\", \"max\", window.totalss.length)" +
                    ";\r\n            gettotal();\r\n            //get json status and start next gettotal()\r\n       " +
                    "}\r\n\r\n        function gettotal() {\r\n            var id = window.totalss.shift();\r\n           " +
                    " var $report = $(\"#reptable tbody tr#\" + id + \" td:nth-child(3)\");\r\n            $.ajaxSetu" +
                    "p(({ cache: false }));\r\n            $.getJSON(\'");
            // gettotals queues every row id and sets the progress maximum; gettotal takes one id
            // at a time, asks totalreport.aspx for it and writes the status into the third cell,
            // -1 shown as error in red and 0 greyed. Progress is the maximum minus the ids still
            // queued, and each next request waits 500ms after a reply, so 20 reports include 9.5
            // seconds of waiting; at the end the progress bar is destroyed and its container
            // hidden.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("totalreport.aspx\', { report: id }, function (data) {\r\n                  \r\n                v" +
                    "ar $par = $report.parent();\r\n                // $report.effect(\"highlight\", {}, 1000);\r" +
                    "\n                if (data.Status == \'-1\') {\r\n                    $($report).html(\'error\')" +
                    ";\r\n                    $par.addClass(\"rred\");\r\n                    $par.removeClass(\"lgr" +
                    "\");\r\n\r\n                } else {\r\n                    $($report).html(data.Status);\r\n        " +
                    "            $par.removeClass(\"rred\");\r\n                    $par.removeClass(\"lgr\");\r\n    " +
                    "                if (data.Status == \'0\') {\r\n                        $par.addClass(\"lgr\");\r" +
                    "\n                    }\r\n                }\r\n                //effect\r\n                window" +
                    ".progressbar.progressbar(\"value\", (window.progressbar.progressbar(\"option\", \"max\" ) -window.to" +
                    "talss.length) );\r\n                $report.hide().fadeIn();\r\n                if(window.totals" +
                    "s.length > 0) setTimeout(gettotal,500);//continue loop\r\n                else {\r\n              " +
                    "      window.progressbar.progressbar(\"destroy\"); //hide progressbar\r\n                    $(\"#" +
                    "totalprogress\").hide();\r\n                }\r\n            });\r\n\r\n        }\r\n\r\n        functio" +
                    "n redirectToExport(hyperlink) {\r\n            //no export to xls if total > 65536\r\n            " +
                    "if ($(hyperlink).attr(\'id\') == \'exportxls\' && parseInt($(\'#reptable\').attr(\'rel\')) > 1048" +
                    "576)\r\n                    CustomAlert(\"This report is too large for a xlsx file. Please exp" +
                    "ort as .csv or .xml \", \"Error\", \"error\");\r\n            else {\r\n                var url" +
                    " = $(hyperlink).attr(\'href\');\r\n                var asccol = $(\"#reptable thead tr:first\").f" +
                    "ind(\"th.sorting_asc\").text();\r\n                var desccol = $(\"#reptable thead tr:first\").f" +
                    "ind(\"th.sorting_desc\").text();\r\n                url += \'&orderby=\' + (asccol == \'\' ? desc" +
                    "col.toLowerCase() : asccol.toLowerCase());\r\n                if ($(\"#reptable thead tr:fir" +
                    "st\").find(\"th.sorting_asc\").length == 1) url += \'&order=asc\';\r\n                else if ($" +
                    "(\"#reptable thead tr:first\").find(\"th.sorting_desc\").length == 1) url += \'&order=desc\';\r\n " +
                    "               $(\'#reptablefixedhead thead tr:nth-child(2) th\').each(function() {\r\n          " +
                    "          if ($(this).find(\'input\').length > 0 && $(this).find(\'input\').val() != \'\' && $(thi" +
                    "s).find(\'input\').attr(\'id\') !== undefined && $(this).find(\'input\').attr(\'id\') !== \'\') { \r\n   " +
                    "                     url += \'&[\' + $(this).find(\'input\').attr(\'id\').toLowerCase() + \']=\' + " +
                    "$(this).find(\'input\').val();\r\n                        }\r\n                    });\r\n           " +
                    "     window.location = url;\r\n            }\r\n        };\r\n\r\n        $(document).on(\'click\'" +
                    ", \'.exportlink\', function (e) {\r\n            e.preventDefault();\r\n\n            $.post(\'");
            // Export links first ask Export.aspx whether exporting is allowed; only an allowed
            // answer continues to redirectToExport, which appends the sort column, direction and
            // each non-empty fixed-header filter as &[id]=value to the link's href and navigates
            // there. The exportxls link is refused when the total in #reptable's rel exceeds
            // 1048576 rows.
            @__w.Write(global::LS.General.PathPrefix());
            // The permission reply is parsed with JSON.parse because the post names no data type;
            // e.target is passed on, so the clicked link's own id and href decide the size check
            // and destination.
            @__w.Write("Export.aspx?action=checkIsAllowed\', function (data) {\n                data = JSON.parse" +
                    "(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, \'Error" +
                    "\', \'error\');\n                }\n                else {\n                    if (!data.ReturnVal" +
                    "ues.IsAllowed) {\n                        CustomAlert(data.ReturnValues.Message, \'Exporting not" +
                    " allowed\', \'warning\');\n                    }\n                    else {\n                   " +
                    "     redirectToExport(e.target);\n                    }\n                }\n            })" +
                    "\r\n        });\r\n\r\n        $(document).on(\"click\", \".executeNow\", function(e) {\r\n            " +
                    "e.preventDefault();\r\n                if(\"");
            // IsShareFilledIn is evaluated at render time and printed as True or False, so the
            // lowercase comparison decides in the browser between the deploy dialog and the
            // warning about the share account.
            @__w.Write(global::LS.CF.DeploymentActions.IsShareFilledIn());
            @__w.Write("\".toLowerCase() == \"true\"){\r\n                    var filters = new Object();\r\n            " +
                    "        $(\"#reptablefixedhead .reportsearchfield\").each(function() {\r\n                       " +
                    " if(this.value != \"\") {\r\n                            filters[this.id] = this.value;\r\n        " +
                    "                }\r\n                    });\r\n                    var filtersJSON = JSON.strin" +
                    "gify(filters);\r\n                ");
            // Group reports open the scheduling dialog with the group id from the @assetgroupid
            // request value, URL-encoded, and the fixed-header filters as a JSON string.
            if (global::LS.General.IsGroup(this.Request["det"])) {
                @__w.Write("\r\n                StandardDialog(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=group&groupID=");
                @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.Request["@assetgroupid"]));
                // The dialog callback parses the reply; on Error it replaces any earlier message
                // in the button pane and returns false, otherwise it returns true.
                @__w.Write("&filters=\"+encodeURIComponent(filtersJSON), \"Deploy\", function (data) {\r\n            " +
                        "        var r = $.parseJSON(data);\r\n                    if (r.Error) {\r\n              " +
                        "          $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(" +
                        "\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'>  <span cl" +
                        "ass=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n               " +
                        "         return false;\r\n                    } else {\r\n                        return " +
                        "true;\r\n                    }\r\n                }, undefined, undefined, \"Are you sure you" +
                        " want to deploy this package?\");\r\n                ");
            }
            else if ((this.Request["det"] != "web50deploymentLogs")) {
                // For any other report but the deployment log, each request parameter whose name
                // starts with @, such as @server in the Asset Radar tab links, is joined as
                // key=value with ;-; between pairs, and the whole string is URL-encoded once. @a=1
                // and @b=x give @a=1;-;@b=x, sent as %40a%3d1%3b-%3b%40b%3dx; the deployment log
                // gets no dialog code at all.
                bool isFirstParameter = true;
                System.Collections.Generic.List<string> keys = global::System.Linq.Enumerable.ToList<string>(this.Request.Params.AllKeys);
                System.Text.StringBuilder parameters = new System.Text.StringBuilder();
                foreach (string key in keys) {
                    // Params merges query, form, cookie and server variable names, and a bare
                    // query flag like the &r in the tab links yields a null key, so the null test
                    // comes before IndexOf.
                    if (((key != null) 
                                && (key.IndexOf('@') == 0))) {
                        string value = this.Request[key];
                        parameters.Append((isFirstParameter 
                                        ? (key + ("=" + value)) : (";-;" + (key + ("=" + value)))));
                        // Cleared after the first match so the ;-; separator goes only between
                        // pairs.
                        isFirstParameter = false;
                    }
                }
                string parametersEncoded = global::System.Web.HttpUtility.UrlEncode(parameters.ToString());
                @__w.Write("\r\n                    StandardDialog(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("deployment/ScheduleActions.aspx?action=addConfig&report=");
                @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.Request["det"]));
                @__w.Write("&source=report&params=");
                @__w.Write(parametersEncoded);
                @__w.Write("&filters=\"+encodeURIComponent(filtersJSON), \"Deploy\", function (data) {\r\n           " +
                        "             var r = $.parseJSON(data);\r\n                        if (r.Error) {\r\n  " +
                        "                          $(\".ui-dialog-buttonpane .verror\").remove();\r\n               " +
                        "         $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\'>  " +
                        "<span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n           " +
                        "             return false;\r\n                        } else {\r\n                           " +
                        " return true;\r\n                        }\r\n                    },undefined, undefined, " +
                        "\"Are you sure you want to deploy this package?\");\r\n                ");
            }
            // Shown when no package share is configured, with a link to the share settings page.
            @__w.Write("\r\n                }else{\r\n                    CustomAlert(\"Provide an account with re" +
                    "ad-execute rights only on the shared folder.<br/>Using an administrator account is a se" +
                    "vere security risk!<br/>This password will be accessible to all users. Click <a href=\'");
            @__w.Write(global::LS.General.PathPrefix());
            // Select-all sets every row checkbox in #reptable to its own state. Add to queue
            // builds an object from the checked, visible rows keyed by their IPv4 value with
            // assetid|||server as the value, confirms with the count, and posts it as JSON in
            // targets.
            @__w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\",\"Warning\",\"warning\");\r\n    " +
                    "            }\r\n        });\r\n\r\n        /* Asset Radar logs */\r\n        $(document).on(\'clic" +
                    "k\', \'#newheadwrap .checkall\', function () {\r\n            $(\'#reptable .chkrem\').prop(\'checked\'" +
                    ", $(this).prop(\'checked\'));\r\n        });\r\n\r\n        $(document).on(\'click\', \'#assetRadarAdd" +
                    "ToQueue\', function (e) {\r\n            e.preventDefault();\r\n            var counter = 0;\r\n     " +
                    "       var tmprow = new Object();\r\n            $(\"#reptable tbody tr:visible input.chkrem:che" +
                    "cked\").each(function (key) {\r\n                if (tmprow[parseInt($(this).attr(\'data-ipv4\'))" +
                    "] === undefined) {\r\n                    tmprow[$(this).attr(\'data-ipv4\')] = $(this).attr(" +
                    "\'data-assetid\') + \'|||\' + $(this).attr(\'data-server\');\r\n                    counter++;\r\n" +
                    "                }\r\n            });\r\n\r\n            if (counter === 0) {\r\n                Cust" +
                    "omAlert(\"No logs selected.\", \"\", \"warning\");\r\n            }\r\n            else {\r\n          " +
                    "      CustomConfirmdialog(\'Are you sure you want to add the selected \' + counter + \' log(s) " +
                    "to the scanning queue?\', function (dat) {\r\n                    if (dat) {\r\n                 " +
                    "       ShowLoading();\r\n                        $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // Delete maps device id to asset id for the checked visible rows and counts those with
            // an asset id: with none it confirms and posts deletelogswithoutassets directly; with
            // some it opens a dialog for deletelogs, passing that count in the URL and the map as
            // data.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=addtoqueue\', { \"targets\": JSON.stringify" +
                    "(tmprow) }, function (data) {\r\n                            HideLoading();\r\n               " +
                    "             data = JSON.parse(data);\r\n                            if (data.Error) {\r\n    " +
                    "                            CustomAlert(data.Emsg, \"Error\", \"error\");\r\n                   " +
                    "         }\r\n                            else {\r\n                                CustomAlert(\"" +
                    "Your selection has been added to the scanning queue.\", \"Info\", \"info\");\r\n               " +
                    "             }\r\n                        });\r\n                    }\r\n                    els" +
                    "e return false;\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on(" +
                    "\'click\', \'#assetRadarDelete\', function (e) {\r\n            e.preventDefault();\r\n            var" +
                    " assetIds = 0;\r\n            var counter = 0;\r\n            var tmprow = new Object();\r\n        " +
                    "    $(\"#reptable tbody tr:visible input.chkrem:checked\").each(function (key) {\r\n               " +
                    " tmprow[$(this).attr(\'data-deviceid\')] = $(this).attr(\'data-assetid\');\r\n                coun" +
                    "ter++;\r\n                if ($(this).attr(\'data-assetid\') !== undefined && $(this).attr(\'data" +
                    "-assetid\').length > 0) {\r\n                    assetIds++;\r\n                }\r\n            });" +
                    "\r\n\r\n            if (counter === 0) {\r\n                CustomAlert(\"No logs selected.\", \"\", " +
                    "\"warning\");\r\n            }\r\n            else {\r\n                if (assetIds === 0) {\r\n  " +
                    "                  CustomConfirmdialog(\'Are you sure you want to delete the selected \' + count" +
                    "er + \' log(s)?\', function (dat) {\r\n                        if (dat) {\r\n                    " +
                    "        ShowLoading();\r\n                            $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // After a successful delete Getreport reloads with its default cache and overlay
            // settings, so removed rows disappear.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogswithoutassets\', { Ok: JSON.str" +
                    "ingify(tmprow) }, function (data) {\r\n                                HideLoading();\r\n      " +
                    "                          data = JSON.parse(data);\r\n                                if (da" +
                    "ta.Error) {\r\n                                    CustomAlert(data.Emsg, \'Error\', \'error\');\r" +
                    "\n                                }\r\n                                else {\r\n                   " +
                    "                 Getreport();\r\n                                }\r\n                          " +
                    "  });\r\n                        }\r\n                        else return false;\r\n                " +
                    "    });\r\n                }\r\n                else {\r\n                    StandardDialog(\'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogs&assets=\' + assetIds, \"Dele" +
                    "te Asset Radar Logs\", function (data) {\r\n                        data = JSON.parse(dat" +
                    "a);\r\n                        if (data.Error) {\r\n                            CustomAlert(data" +
                    ".Emsg, \'Error\', \'error\');\r\n                        }\r\n                        else {\r\n      " +
                    "                      Getreport();\r\n                        }\r\n                    }, \"Ok\"," +
                    " tmprow);\r\n                }\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click" +
                    "\', \'#assetRadarDeleteAll\', function (e) {\r\n            e.preventDefault();\r\n            var " +
                    "server = \'");
            // The server name is JavaScriptStringEncoded because it sits inside a single-quoted
            // script string; All Scanservers becomes an empty string, which switches the
            // confirmation text and sends deletealllogs, while any other name sends
            // deletelogsforserver with that server.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(((this.Servername == "All Scanservers") 
                            ? "" : this.Servername)));
            @__w.Write("\';\r\n            CustomConfirmdialog(\'Are you sure you want to delete all log(s)\' + (se" +
                    "rver === \'\' ? \'\' : (\' detected by \' + server)) + \'?\', function (dat) {\r\n                if" +
                    " (dat) {\r\n                    ShowLoading();\r\n                    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=\' + (server === \'\' ? \'deletealllogs\' : \'de" +
                    "letelogsforserver\'), { server: server }, function (data) {\r\n                        HideLo" +
                    "ading();\r\n                        data = JSON.parse(data);\r\n                        if (data.Er" +
                    "ror) {\r\n                            CustomAlert(data.Emsg, \"Error\", \"error\");\r\n               " +
                    "         }\r\n                        else {\r\n                            Getreport();\r\n    " +
                    "                    }\r\n                    });\r\n                }\r\n                else retur" +
                    "n false;\r\n            });\r\n        }); \r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builds the MainContent template the same way, installing __RenderContent2 as its render
        /// delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body: loading overlay, optional scan server tabs, optional totals progress,
        /// the title bar with page size and paging controls, and then either a license notice or
        /// the empty report table. When one of the early returns fires, #reptable is never written.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Both overlay parts start hidden; ShowLoading and HideLoading in the head script
            // toggle them by id, the message box layered above the overlay by z-index.
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position: fixed; text-alig" +
                    "n: center;\r\n        width: 100%; height: 100%; z-index: 1001; display: none;\'>\r\n    </div>\r\n   " +
                    " <div id=\'loadingDialog2\' style=\'padding: 5px; border: 1px solid black; background-color: white" +
                    ";\r\n        color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 100" +
                    "9; display: none;\'>\r\n        <img style=\'float: left; margin-right: 5px;\' src=\'");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/loading.gif\' /><div style=\'float: left;\'>\r\n            Processing ...</div>\r\n   " +
                    " </div>\r\n    \r\n    \r\n    ");
            // Written under the same condition the head script uses for its layout offsets and
            // CreateFixedhead's top, since those read #selectserverd's height.
            if (((this.ScanServers.Count > 1) 
                        && this.IsAssetRadar)) {
                // #selectserverd is the element whose height the head script measures; it floats
                // left inside a fixed bar that spans the page width.
                @__w.Write("\r\n    <div class=\"config\" style=\"position: fixed; width: 100%;\">\r\n        <div class=\"" +
                        "scanningblock\" style=\"width: 100%; padding-right: 0; top: 0;\">\r\n            <div id=" +
                        "\"SelectServerTab\" style=\"margin-top: 0px;width:100%\">\r\n                <div class=\"menu" +
                        "bar\" id=\"MainContent_Div1\">\r\n                    <div id=\"menuheader\">\r\n                  " +
                        "      <div>\r\n                            <div id=\"selectserverd\" style=\"float: left; backg" +
                        "round-color: #ffffff;\">\r\n                                <div style=\"width: 2px; float: " +
                        "left;\">\r\n                                </div>\r\n                                ");
                // One tab per scan server; the tab whose name equals Servername uses the white
                // images and class selected, the others grey images and class mnu.
                foreach (LS.Models.ScanServer ss in this.ScanServers) {
                    if ((ss.ServerName == this.Servername)) {
                        @__w.Write("\r\n                                <div style=\"float: left; margin-bottom: 2px;\"" +
                                ">\r\n                                    <div style=\"float: left; margin-left: 4px;" +
                                "\">\r\n                                        <img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n      " +
                                "                                      width=\"3\"></div>\r\n                          " +
                                "          <div style=\"float: left; height: 18px; background-image: url(");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tabbackw.png);\r\n                                        border-bottom: 1" +
                                "px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                  " +
                                "      <a style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" xml:lang=" +
                                "\"63\" class=\"selected\"\r\n                                           href=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("Scanning/report.aspx?det=web50AssetRadarLogFor");
                        // Each tab links back to this page: All Scanservers maps to
                        // web50AssetRadarLogForAllServers with title All Servers, any other name
                        // to web50AssetRadarLogForServer with the URL-encoded name in the title
                        // and in @server, and the result is HTML-encoded for the attribute. A
                        // server named SRV 1 yields @server=SRV+1.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((ss.ServerName == "All Scanservers") 
                                        ? "AllServers" : "Server")));
                        @__w.Write("&r&title=Asset+Radar+Log+For+");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((ss.ServerName == "All Scanservers") 
                                        ? "All Servers" : ("Server+" + global::System.Web.HttpUtility.UrlEncode(ss.ServerName)))));
                        @__w.Write("+&@server=");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.UrlEncode(ss.ServerName)));
                        @__w.Write("\" rel=\"");
                        // rel carries the plain server name, HTML-encoded, separately from the
                        // URL-encoded form in href.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ss.ServerName));
                        @__w.Write("\">\r\n                                            <span lang=\"default.aspx?tabI" +
                                "D=60\">\r\n                                                ");
                        // The visible tab label is the HTML-encoded server name.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ss.ServerName));
                        @__w.Write("</span> </a>\r\n                                    </div>\r\n                   " +
                                "                 <div style=\"float: left;\">\r\n                                    " +
                                "    <img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n           " +
                                "                     </div>\r\n                                ");
                    }
                    else {
                        @__w.Write("\r\n                                <div style=\"float: left; margin-bottom: 2px;\"" +
                                ">\r\n                                    <div style=\"float: left; margin-left: 4px;" +
                                "\">\r\n                                        <img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\r\n      " +
                                "                                      width=\"3\"></div>\r\n                          " +
                                "          <div style=\"float: left; height: 18px; background-image: url(");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tabback.png);\r\n                                        border-bottom: 1" +
                                "px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                  " +
                                "      <a style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" xml:lang=" +
                                "\"63\" class=\"mnu\"\r\n                                            href=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("Scanning/report.aspx?det=web50AssetRadarLogFor");
                        // Same link construction as the selected tab; only images, border colour
                        // and class differ.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((ss.ServerName == "All Scanservers") 
                                        ? "AllServers" : "Server")));
                        @__w.Write("&r&title=Asset+Radar+Log+For+");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((ss.ServerName == "All Scanservers") 
                                        ? "All Servers" : ("Server+" + global::System.Web.HttpUtility.UrlEncode(ss.ServerName)))));
                        @__w.Write("+&@server=");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.UrlEncode(ss.ServerName)));
                        @__w.Write("\" rel=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ss.ServerName));
                        @__w.Write("\">\r\n                                            <span lang=\"default.aspx?tabI" +
                                "D=63\">\r\n                                                ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(ss.ServerName));
                        @__w.Write("</span> </a>\r\n                                    </div>\r\n                   " +
                                "                 <div style=\"float: left;\">\r\n                                    " +
                                "    <img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n           " +
                                "                     </div>\r\n                                ");
                    }
                }
                @__w.Write("\r\n                            </div>\r\n                        </div>\r\n                " +
                        "        <div class=\"clearall\">\r\n                        </div>\r\n                    <" +
                        "/div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n     " +
                        "   <br class=\"clear\" />\r\n        ");
            }
            // The container for the progress bar that gettotals fills and gettotal hides when
            // done, written only for the all-reports listing to match the head script's progress
            // bar setup.
            if ((this.Request["det"] == "all")) {
                @__w.Write("\r\n    <div id=\"totalprogress\" style=\"background-color: #ffffff; position: fixed; bott" +
                        "om: 10px;\r\n        left: 5px; width: 140px; height: 25px; z-index: 9999;\">\r\n        <span" +
                        " style=\"width: 100%; display: block; text-align: center;\">updating report totals</span" +
                        ">\r\n        <div id=\"progressbar\" style=\"width: 140px; height: 10px; z-index: 9999;\">\r\n    " +
                        "    </div>\r\n    </div>\r\n    ");
            }
            // #totalassets stays empty until Getreport writes the count or the from-to/total
            // range.
            @__w.Write("\r\n    <div id=\"reptitle\">\r\n        <span id=\"titletext\">\r\n            ");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.title));
            // The chosen page size is sent as top; 1000 is the largest fixed choice.
            @__w.Write("</span> (<span id=\"totalassets\"></span>)\r\n        <div style=\"float: right; position: f" +
                    "ixed; right: 0; top: 37px; padding-top: 6px;\" id=\"pagesizeDiv\"> \r\n            <span>Displa" +
                    "y: </span>\r\n            <select style=\"margin-top: -2px; margin-right: 20px;\" id=\"pagesize" +
                    "\">\r\n                <option value=\"250\">250</option>\r\n                <option ");
            // Only the all-reports listing preselects 500, so other reports start on the first
            // option, 250.
            if ((this.Request["det"] == "all")) {
                @__w.Write(" selected=\"selected\" ");
            }
            @__w.Write(" value=\"500\">500</option>\r\n                <option value=\"1000\">1000</option>\r\n      " +
                    "          ");
            // The All option, which requests 1000000 rows, is not offered on Asset Radar pages.
            if ((this.IsAssetRadar != true)) {
                @__w.Write("<option value=\"1000000\">All</option>");
            }
            // Previous starts disabled and #curpage at 1; the click handlers read and write
            // #curpage's text, and Getreport sets both disabled states after each load.
            @__w.Write(" \r\n            </select>\r\n        </div>\r\n        <div style=\"position: fixed; lef" +
                    "t: 50%; top: 37px; height: 20px; padding-top: 2px;\" id=\"pagingButtonsDiv\"> \r\n           " +
                    " <div style=\"float: left; margin-right: 60px;\">\r\n                <a style=\"\" href=\"#\" id=" +
                    "\"prevp\" rel=\"1\" class=\"disabled prevbtn\">\r\n                    <img width=\"12\" height=\"" +
                    "12\" align=\"middle\" style=\"margin-left: -1px; margin-right: 5px;\"\r\n                     " +
                    "   src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css\\images\\back_enabled.png\">&nbsp;Previous</a> <span>- </span><span id=\"curpage\"\r\n  " +
                    "                          style=\"margin-left: 5px; margin-right: 5px;\">1</span> <span>-" +
                    " </span>\r\n                <a href=\"#\" id=\"nextp\" rel=\"2\" class=\"nextbtn\">Next&nbsp;<img" +
                    " width=\"12\" height=\"12\"\r\n                    align=\"middle\" style=\"margin-right: -1px; m" +
                    "argin-left: 5px;\" src=\"");
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("css\\images\\forward_enabled.png\"></a>\r\n            </div>\r\n        </div>\r\n    </div" +
                    ">\r\n    ");
            // Without feature access the two Asset Radar log reports get two FeatureError.aspx
            // outputs instead of the table and the method returns; the head script skips its first
            // Getreport call in the same case.
            if ((this.license.HasAccessToFeatures() != true)) {
                if (((string.Equals(this.Request["det"], "web50AssetRadarLogForServer", global::System.StringComparison.InvariantCultureIgnoreCase) 
                            || string.Equals(this.Request["det"], "web50AssetRadarLogForAllServers", global::System.StringComparison.InvariantCultureIgnoreCase)) 
                            == true)) {
                    @__w.Write("\r\n        <br />\r\n        <div style=\"margin: 40px 15px;\">\r\n            " +
                            "");
                    // Server.Execute runs the named page inside this request and writes its output
                    // into the response; the numeric enum casts choose which feature each notice
                    // is for.
                    this.Server.Execute((global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((global::LS.Enums.LicenseFeatures)(38))));
                    this.Server.Execute((global::LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((global::LS.Enums.LicenseFeatures)(39))));
                    @__w.Write("\r\n        </div>\r\n      \r\n    ");
                    return;
                }
            }
            // The echo log report requires one license edition; for any other edition
            // IncLicense.aspx is executed with the required edition and the method returns without
            // the table.
            if (((this.Request["det"] == "web50getecholog") 
                        && (this.license.Edition != ((global::LS.Enums.LicenseType)(8))))) {
                @__w.Write("\r\n        <div style=\"margin-top: 50px; float: left;\">\r\n            ");
                this.Server.Execute((global::LS.General.PathPrefix() + ("IncLicense.aspx?req=" + ((global::LS.Enums.LicenseType)(8)))));
                @__w.Write("\r\n        </div>\r\n    ");
                return;
            }
            // The table starts with an empty tbody; Getreport prepends the thead on its first run
            // and replaces the tbody rows on every load.
            @__w.Write("\r\n        <div id=\"reptablewrapper\">\r\n            <table id=\"reptable\" class=\"report" +
                    "table\" cellpadding=\"0\" cellspacing=\"0\">\r\n                <tbody>\r\n                </tbody>" +
                    "\r\n            </table>\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Applies page settings before content is attached: the Scanning master, UTF-8 responses,
        /// and no view state or event validation, since the grid is driven by script and JSON
        /// requests rather than postbacks.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.scanning_report_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Left empty; the title text is written by __RenderContent1 into the head content
            // instead.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Content templates are matched by placeholder name, so the master chain has to
            // provide HeadContent and MainContent for the two render methods to run.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // Whitespace literals between the page directive and the content blocks.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the control tree for each instance, then attaches the dependency object shared
        /// through the static field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_report_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a constant, the same for every instance of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 989887233;
        }
        
        /// <summary>
        /// Hands the request to the base page, which runs the page life cycle including the render
        /// delegates installed above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
