/*
 * Serves the asset group configuration page by building a page object whose two content regions
 * write the head markup and the body markup straight to the response through render delegates. The
 * head region emits CSS and a jQuery script. That script wires up static group selection, paged
 * and filtered loading of a group's assets as JSON, a cloned header, dynamic group filter loading
 * and paged IP range locations. The body region writes the tables those scripts read, filled from
 * the page's Assetstandardgroups, Assetgroups, Assettypes and AssetgroupsDynamic rows. The
 * constructor records file dependencies once for the type, and FrameworkInitialize builds the
 * control tree, attaches those dependencies and turns on request validation before rendering.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// configuration_assetgroups_default_aspx
    /// </summary>
    public class configuration_assetgroups_default_aspx : global::configuration_Asset_Groups_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so there is one flag for the whole page type; it stays false until the first
        /// constructor run has stored the dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor; FrameworkInitialize
        /// hands this same object to every new instance, tying each page to the same five files.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets AppRelativeVirtualPath on every instance, then builds the dependency list only
        /// while __initialized is false. The flag is written last, after __fileDependencies is
        /// stored, so an instance that sees it true also finds the list in place.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_assetgroups_default_aspx() {
            string[] dependencies;
            // The path is an instance property and so is set on every construction; only the
            // dependency work below is shared across instances.
            base.AppRelativeVirtualPath = "~/configuration/Assetgroups/Default.aspx";
            if ((ASP.configuration_assetgroups_default_aspx.@__initialized == false)) {
                // Five paths: this page's markup, the configuration master, the main master with
                // its code file, and this page's code file. Adding a dependency means raising the
                // array length too, or the extra assignment throws IndexOutOfRangeException.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/Assetgroups/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/Assetgroups/Default.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the object
                // AddWrappedFileDependencies takes, and the result is kept in the static field
                // rather than on this instance.
                ASP.configuration_assetgroups_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_assetgroups_default_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Builder for the HeadContent region registered in __BuildControlTree. Instead of adding
        /// child controls, it sets __RenderContent1 as the render delegate, so the region's output
        /// is exactly what that method writes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // With a delegate set, the region renders by calling it rather than by walking child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head region as one long run of literal text: a style block and the whole page
        /// script. Server values are spliced in at only three kinds of point: PathPrefix output
        /// before resource and action paths, the optional block that preselects a dynamic group
        /// from AssetgroupsDynamic or dynGroupID, and the encoded servername for the import dialog.
        /// Everything else these comments describe about the script runs in the browser.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Style rules the script depends on. #assetsingroup is pulled up 43px inside
            // #assetsingroupscroll, a 250px box that scrolls, so the header clone that
            // CreateFixedhead puts before that box serves as the visible header. Columns 3 to 6
            // get minimum widths, and every cell clips overflow with an ellipsis and no wrapping,
            // which keeps rows at the 24px height set here.
            @__w.Write("\r\n    <title>AssetGroups | Configuration</title>\r\n    <style type=\"text/css\">\r\n        .f" +
                    "iltercol\r\n        {\r\n            background: url(\"/images/search.png\") no-repeat scr" +
                    "oll right center #FFFFFF;\r\n            border: 1px solid #CCCCCC;\r\n            font-si" +
                    "ze: 10px;\r\n            width: 100%;\r\n        }\r\n        a.disabled\r\n        {\r\n      " +
                    "      color: grey;\r\n            cursor: default;\r\n        }\r\n        a.disabled:ho" +
                    "ver\r\n        {\r\n            text-decoration: none;\r\n        }\r\n        #assetgrouptabl" +
                    "e\r\n        {\r\n            min-width: 150px;\r\n        }\r\n        \r\n        #assetgrouptab" +
                    "le tbody tr td:nth-child(1)\r\n        {\r\n            cursor: pointer;\r\n        }\r\n      " +
                    "  #assetsingroupwrapper\r\n        {\r\n            width: 100%;\r\n        }\r\n        #a" +
                    "ssetsingroup\r\n        {\r\n            width: 100%;\r\n            empty-cells: show;\r\n  " +
                    "          margin-top: -43px;\r\n        }\r\n        #assetsingroup tbody tr {\r\n        " +
                    "    height: 24px;\r\n            line-height: 24px;\r\n        }\r\n        #assetsingroups" +
                    "croll\r\n        {\r\n            width: 100%;\r\n            height: 250px;\r\n            o" +
                    "verflow: auto;\r\n        }\r\n        \r\n        #assetsingroup tr td:nth-child(3)\r\n        " +
                    "{\r\n            min-width: 50px;\r\n        }\r\n        /* CHROME no text fix, TODO: IE8" +
                    "- no support nthchild */\r\n        #assetsingroup tr td:nth-child(4)\r\n        {\r\n      " +
                    "      min-width: 50px;\r\n        }\r\n        #assetsingroup tr td:nth-child(5)\r\n        {" +
                    "\r\n            min-width: 50px;\r\n        }\r\n        #assetsingroup tr td:nth-child(6)" +
                    "\r\n        {\r\n            min-width: 200px;\r\n        }\r\n        #assetsingroup tr td" +
                    "\r\n        {\r\n            overflow: hidden;\r\n            white-space: nowrap;\r\n      " +
                    "      text-overflow: ellipsis;\r\n        }\r\n        \r\n        #assetsingrouptitle\r\n  " +
                    "      {\r\n            background-image: url(\"");
            // PathPrefix output is followed directly by 'images/topbar.png' with no separator, so
            // whatever it returns must already end with any needed slash; every later PathPrefix
            // write on this page relies on the same rule.
            @__w.Write(LS.General.PathPrefix());
            // #groupname is limited to 125px with an ellipsis, so a long group name cannot widen
            // the title bar that also holds the page-size select and the paging links.
            @__w.Write("images/topbar.png\");\r\n            background-repeat: repeat-x;\r\n            color:" +
                    " #333333;\r\n            float: left;\r\n            font-size: 12px;\r\n            f" +
                    "ont-weight: bold;\r\n            height: 16px;\r\n            white-space: nowrap;\r\n " +
                    "           text-align: left;\r\n            width: 100%;\r\n        }\r\n        #assets" +
                    "ingroupwrapper\r\n        {\r\n            border: 1px solid #B6B6B6;\r\n        }\r\n       " +
                    " #assetsingrouptitle div\r\n        {\r\n            float: right;\r\n        }\r\n        #g" +
                    "roupname\r\n        {\r\n            white-space: nowrap;\r\n            text-overflow: e" +
                    "llipsis;\r\n            overflow: hidden;\r\n            max-width: 125px;\r\n            " +
                    "word-wrap: break-word;\r\n            display: block;\r\n        }\r\n        #pagesize\r\n " +
                    "       {\r\n            margin-right: 5px;\r\n            margin-top: -5px;\r\n        }\r\n " +
                    "       #assetsingroupfixedhead\r\n        {\r\n            background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            // .sorting_asc and .sorting_desc are not only icons: getassetsingroup looks up which
            // header cell carries one of them to build orderby and dir, so these classes are the
            // sort state itself.
            @__w.Write("images/table_header_gradient_1.png\") repeat scroll 0 0 transparent;\r\n            cu" +
                    "rsor: pointer;\r\n            border-bottom: 1px solid #B6B6B6;\r\n            text-ali" +
                    "gn: left;\r\n        }\r\n\r\n        .sorting_asc\r\n        {\r\n            background: u" +
                    "rl(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n        }\r\n   " +
                    "     .sorting_desc\r\n        {\r\n            background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            // tr.selectedrow marks both the chosen static group and each checked asset row.
            // getassetsingroup, the Add Assets handler and the delete callback find the current
            // group only through this class on #assetgrouptable rows, so only one group row at a
            // time should carry it.
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n        }\r\n   " +
                    "     \r\n        tr.selectedrow\r\n        {\r\n            background-color: highlig" +
                    "ht;\r\n            color: highlighttext;\r\n        }\r\n        \r\n        #assetsingrou" +
                    "ptitle div:first-child span\r\n        {\r\n            float: left;\r\n        }\r\n        " +
                    "\r\n        #filterTbl .centeredText {\r\n            text-align: center\r\n        }\r\n  " +
                    "      \r\n        .topBar {\r\n            background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            // Opens the script. window.tables keeps the helpers that MakeConfigtablesArray
            // returns, keyed by table id. locationspage (zero-based), iplocationssort and
            // iplocationsorder hold the IP location paging and sort state that loadIPLocations
            // sends, and iplocatonsfilter is later reused as the pending timer handle. On ready,
            // the static group table is registered with a callback that runs after a delete: it
            // clicks the first cell of the first row that is neither dummy nor disabled, then
            // shows or hides the asset panel depending on whether a row ended up selected.
            @__w.Write("images/topbar.png);\r\n            background-repeat: repeat-x;\r\n            heig" +
                    "ht: 20px;\r\n            font-size: 12px;\r\n            font-weight: bold;\r\n           " +
                    " text-align: left;\r\n            color: #333333;\r\n            padding-left: 6px;\r\n " +
                    "           padding-top: 4px;\r\n            padding-bottom: 2px;\r\n            border-" +
                    "bottom: 1px solid #b6b6b6;\r\n            border-top: 1px solid #b6b6b6;\r\n        }\r\n " +
                    "       \r\n        #iprangelocations thead input {\r\n            background: #fff url(\"" +
                    "/images/search.png\") no-repeat scroll right center;\r\n            font-size: 10px;\r" +
                    "\n        }\r\n\r\n        #dynAssetGroupTbl .btn {\r\n            height: 12px;\r\n        " +
                    "}\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        window.tables = new A" +
                    "rray();\r\n        window.locationspage = 0;\r\n        window.iplocatonsfilter = new O" +
                    "bject();\r\n        window.iplocationssort = \"ASC\";\r\n        window.iplocationsorder" +
                    " = \"s1\";\r\n        $(document).ready(function () {\r\n\r\n            //set menu act\r\n  " +
                    "          $(\"#navigationLeft a#assetgroups\").addClass(\"active\");\r\n            \r\n" +
                    "            window.tables[\"assetgrouptable\"] = MakeConfigtablesArray(\"#assetgrouptab" +
                    "le\", \"AssetgroupsActions.aspx\", \'\', \'\',\r\n            function (data, action) {\r\n   " +
                    "             if (action == \"delete\") {\r\n                    $(\'#assetgrouptable tbo" +
                    "dy tr:not(.dummy, .disabled) td\').first().trigger(\'click\');\r\n                    if " +
                    "($(\'#assetgrouptable tbody tr.selectedrow\').length == 0) $(\".assetsingroupwrapperhid" +
                    "e\").hide();\r\n                    else $(\".assetsingroupwrapperhide\").show();\r\n     " +
                    "           }\r\n            })[\"assetgrouptable\"];\r\n\r\n            window.tables[\"dynA" +
                    "ssetGroupTbl\"] = MakeConfigtablesArray(\"#dynAssetGroupTbl\", \"AssetgroupsActions.asp" +
                    "x\",{\r\n                \"aoColumnDefs\": [\r\n                            { \"fnRender\":" +
                    " function (data,groupID) {\r\n                                var temp = $(\"<div/>\");" +
                    "\r\n                                var value = $(\'<div />\').html(data.aData[1]).text" +
                    "();\r\n                                var link = $(\"<a />\", { text: \"View Assets\", c" +
                    "lass: \"btn\", target: \"_blank\", href: \"");
            // Within the renderer for column 3 of the dynamic group table, the View Assets href is
            // built in the browser. It joins this prefix, the report path, the row's group ID and
            // the group name, which is taken as plain text from the column 1 HTML and passed
            // through encodeURIComponent.
            @__w.Write(LS.General.PathPrefix());
            // The dynamic table's delete callback hides .rightBlock once only two tr remain, the
            // header and the dummy row. A click on any but the last cell of an enabled static row
            // moves selectedrow, resets curpage to 1 and reloads; groupID 0 hides Add and Remove.
            // Filter typing waits 500 ms after the last key. Next adds a page unless disabled, and
            // Previous stops at 1. A header click sorts ascending only if that cell was
            // descending, so a first click sorts descending. Remove joins the checked row ids:
            // rows 12 and 15 give '12,15,', trimmed to '12,15'; with none checked the handler ends
            // early.
            @__w.Write("Report/report.aspx?&det=dynamicGroup&@assetgroupid=\"+groupID+\"&title=\"+encodeURICo" +
                    "mponent(value)});                               \r\n                                l" +
                    "ink.appendTo(temp);\r\n                                return temp.html();\r\n        " +
                    "                    }, \"aTargets\": [3]\r\n                            }]\r\n      " +
                    "      }, \'\', function (data, action) {\r\n                    if(action == \"delete" +
                    "\") {\r\n                        if($(\"#dynAssetGroupTbl tr\").size() == 2){\r\n       " +
                    "                     $(\".rightBlock\").hide();\r\n                        }\r\n        " +
                    "            }})[\"dynAssetGroupTbl\"];\r\n            \r\n            $(\"#assetgrouptab" +
                    "le tbody tr:not(.disabled)\").first().addClass(\"selectedrow\");\r\n\r\n            Create" +
                    "Fixedhead();\r\n\r\n            //get assetsingroup onclick groupid\r\n            $(docu" +
                    "ment).on(\"click\", \"#assetgrouptable tbody tr td:not(:last-child)\", function (event" +
                    ") {\r\n                if ($(this).closest(\"tr\").hasClass(\"disabled\")) return false;\r\n" +
                    "\r\n\r\n                $(\"#assetgrouptable tbody tr.selectedrow\").removeClass(\"selected" +
                    "row\");\r\n                $(this).closest(\"tr\").addClass(\"selectedrow\");\r\n            " +
                    "    $(\"#assetsingrouptitle #curpage\").text(\"1\");\r\n                getassetsingroup();" +
                    "\r\n\r\n\r\n                var gid = $(this).closest(\"tr\").find(\"td[axis=\'groupID\']\").te" +
                    "xt();\r\n                if (gid == 0) {\r\n                    $(\"#AddAssets\").hide();" +
                    "\r\n                    $(\"#removeassets\").hide();\r\n                } else {\r\n          " +
                    "          $(\"#AddAssets\").show();\r\n                    $(\"#removeassets\").show();\r" +
                    "\n                }\r\n            });\r\n\r\n            getassetsingroup();\r\n\r\n            " +
                    "//search\r\n            $(\"#assetsingroup thead input.filtercol\").on(\"keyup\", functio" +
                    "n (event) {\r\n                clearTimeout(window.timeout);\r\n                window.timeou" +
                    "t = setTimeout(function () {\r\n                    $(\"#assetsingrouptitle #curpage\").t" +
                    "ext(\"1\"); //reset page\r\n                    getassetsingroup();\r\n                }, 500);" +
                    "\r\n\r\n            });\r\n            $(\"#assetsingroup thead select.filtercol\").on(\"chang" +
                    "e\", function (event) {\r\n                $(\"#assetsingrouptitle #curpage\").text(\"1\"); " +
                    "//reset page\r\n                getassetsingroup();\r\n            });\r\n            $(\"#pag" +
                    "esize\").on(\"change\", function () {\r\n                $(\"#assetsingrouptitle #curpage\").te" +
                    "xt(\"1\"); //reset page\r\n                getassetsingroup();\r\n            });\r\n           " +
                    " //paging\r\n            $(\"#assetsingrouptitle #nextp\").on(\"click\", function (event) {\r" +
                    "\n                event.preventDefault();\r\n                if ($(this).hasClass(\"disabl" +
                    "ed\")) return;\r\n                $(\"#prevp\").removeClass(\"disabled\");\r\n\r\n             " +
                    "   var p = parseInt($(\"#assetsingrouptitle #curpage\").text());\r\n                $(\"#a" +
                    "ssetsingrouptitle #curpage\").text(++p);\r\n                getassetsingroup();\r\n       " +
                    "     });\r\n            $(\"#assetsingrouptitle #prevp\").on(\"click\", function (event) {\r" +
                    "\n                event.preventDefault();\r\n                var p = parseInt($(\"#asset" +
                    "singrouptitle #curpage\").text());\r\n                if (p == 1) return;\r\n              " +
                    "  $(\"#assetsingrouptitle #curpage\").text(--p);\r\n                if (p == 1) $(\"#prevp" +
                    "\").addClass(\"disabled\");\r\n                getassetsingroup();\r\n            });\r\n      " +
                    "      //orderby\r\n            $(\"#assetsingroup thead tr:nth-child(1) th:not(:first-ch" +
                    "ild,:nth-child(2))\").on(\"click\", function (event) {\r\n                var th = $(this)" +
                    ";\r\n                if (th.hasClass(\"sorting_desc\")) {\r\n                    $(\"#assetsin" +
                    "group th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsingroup th\").re" +
                    "moveClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_asc\");\r\n          " +
                    "      } else {\r\n                    $(\"#assetsingroup th\").removeClass(\"sorting_desc" +
                    "\");\r\n                    $(\"#assetsingroup th\").removeClass(\"sorting_asc\");\r\n               " +
                    "     th.addClass(\"sorting_desc\");\r\n                }\r\n                $(\"#assetsingrou" +
                    "ptitle #curpage\").text(\"1\"); //reset page\r\n                getassetsingroup();\r\n\r\n " +
                    "           });\r\n            //checkall\r\n            $(\"#assetsingroup input#selectAl" +
                    "lInGroup\").on(\"change\", function (event) {\r\n                if (this.checked) {\r\n   " +
                    "                 $(\"#assetsingroup tbody tr\").addClass(\'selectedrow\');\r\n              " +
                    "      $(\"#assetsingroup tbody tr:visible input.chkrem\").prop(\"checked\", true);\r\n      " +
                    "          }\r\n                else {\r\n                    $(\"#assetsingroup tbody tr\")" +
                    ".removeClass(\'selectedrow\');\r\n                    $(\"#assetsingroup tbody tr:visible " +
                    "input.chkrem\").prop(\"checked\", false);\r\n                }\r\n            });\r\n\r\n      " +
                    "      //remove assets from group\r\n            $(\"a#removeassets\").on(\"click\", functio" +
                    "n (event) {\r\n                event.preventDefault();\r\n\r\n                var arr = " +
                    "\"\";\r\n                var all = $(\"#assetsingroup tbody tr:visible input.chkrem:check" +
                    "ed\");\r\n                all.each(function (key, obj) {\r\n                    arr += ($(" +
                    "this).closest(\"tr\").attr(\"id\") + \",\");\r\n                });\r\n                if (al" +
                    "l.length == 0) return false;\r\n\r\n                CustomConfirmdialog(\'Are you sure yo" +
                    "u want to remove \' + all.length + \' Assets from \' + $(\"#groupname\").text() + \'?" +
                    "\', function (data) {\r\n                    if (data) {\r\n                        $.post" +
                    "(\"AssetgroupsJson.aspx?action=deletefromgroup\", { \"id\": arr.substring(0, arr.length" +
                    " - 1) }, function (parameters) {\r\n                            getassetsingroup();\r\n " +
                    "                       });\r\n                    }\r\n                    else return f" +
                    "alse;\r\n                });\r\n            });\r\n            //Add assets to group popup" +
                    "\r\n            $(\"#AddAssets\").on(\"click\", function (event) {\r\n                event.p" +
                    "reventDefault();\r\n                var gid = $(\"#assetgrouptable tbody tr.selectedrow " +
                    "td[axis=\'groupID\']\").text();\r\n                dialogassets(\"AssetgroupsJson.aspx?actio" +
                    "n=addassets&to=\" + gid);\r\n            });\r\n\r\n            ");
            // Preselects the first dynamic group only when one exists and no dynGroupID was
            // requested. Rows.Count guards the Rows[0] read, and the ID written here belongs to
            // the same row the loop in __RenderContent2 writes first, which is why the script can
            // mark tbody tr:first as selected.
            if (AssetgroupsDynamic.Rows.Count != 0 && Request["dynGroupID"] == null) {
                @__w.Write("\r\n                var id=\"");
                // The value lands inside a JavaScript string literal, so the script holds it as
                // text; the filter load below appends it to the URL as assetGroupID.
                @__w.Write(AssetgroupsDynamic.Rows[0]["AssetGroupID"]);
                @__w.Write("\";\r\n                $(\"#filterBox\").load(\"");
                @__w.Write(LS.General.PathPrefix());
                // The chosen group's filters are loaded into #filterBox, which sits inside
                // .rightBlock. That block starts hidden in the body markup, so this load fills it
                // without showing it.
                @__w.Write("configuration/AssetGroups/AssetGroupsActions.aspx?action=loadFilters&assetGroupID" +
                        "=\" + id);\r\n                $(\"#dynAssetGroupTbl tbody tr:first\").addClass(\"sele" +
                        "ctedrow\");\r\n                ");
            }
            // When a dynGroupID is given, the script finds the row whose trimmed groupID cell
            // equals that text and lets swapDynamicGroup select it and load its filters.
            if (Request["dynGroupID"] != null) {
                @__w.Write("\r\n                var row = $(\"#dynAssetGroupTbl tbody tr td[axis=\'groupID\']\").fi" +
                        "lter(function () { return $.trim($(this).text()) == \'");
                // The requested value is HTML-encoded and placed inside the quoted comparison. A
                // numeric ID such as 7 encodes to itself, so the row whose trimmed groupID text is
                // '7' matches.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["dynGroupID"]));
                // swapDynamicGroup is declared further down in the same script and runs here once
                // the document is ready. If no row matches, row is an empty set: it is not .dummy,
                // so swapDynamicGroup trims an empty text and requests filters with an empty
                // assetGroupID.
                @__w.Write("\'; }).parent();\r\n                swapDynamicGroup(row);\r\n            ");
            }
            // Import from AD appends a fresh #DialogLoader and loads the import screen into it
            // before turning it into a dialog. OK submits the loaded #ImportRangesAD form, while
            // Cancel and close both destroy the dialog and remove the element, so the next click
            // starts clean.
            @__w.Write("\r\n            \r\n           $(\"#ImportADBtn\").on(\"click\", function(e) {\r\n             " +
                    "e.preventDefault();\r\n             $(\"body\").append(\"<div id=\'DialogLoader\'></div>" +
                    "\");\r\n             $(\"#DialogLoader\").load(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/AssetGroups/AssetgroupsActions.aspx?action=loadimportrangesADScreen&" +
                    "servername=");
            // servername is URL-encoded as a query value, and that result is HTML-encoded before
            // the closing quote that follows; a name such as 'srv 1' becomes 'srv+1'.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(servername)));
            // When #iplocationscount exceeds 100 the pager is shown at startup; the inner ternary
            // then always picks '100', so 150 locations read '1 - 100 / 150'. Resizing the window
            // reruns CreateFixedhead to recopy column widths. dialogassets starts by removing any
            // earlier loading overlay, so repeated clicks never leave two elements with the same
            // id.
            @__w.Write("\", function() {\r\n                 $(\"#DialogLoader\").dialog({\r\n             " +
                    "        maxHeight: $(window).height(),\r\n                     modal: \"true\",\r\n     " +
                    "                title: \"Import\",\r\n                     width: \"350px\",\r\n         " +
                    "            resizable: false,\r\n                     close: function() {\r\n            " +
                    "             $(\"#DialogLoader\").dialog(\'destroy\');\r\n                         $(\"#Di" +
                    "alogLoader\").remove();\r\n                     },\r\n                     buttons: {\r" +
                    "\n                         \"OK\": function() {\r\n                             $(\"#Im" +
                    "portRangesAD\").submit();\r\n                         },\r\n                         \"" +
                    "Cancel\": function() {\r\n                             $(\"#DialogLoader\").dialog(\'dest" +
                    "roy\');\r\n                             $(\"#DialogLoader\").remove();\r\n               " +
                    "          }\r\n                     }\r\n                 });\r\n             });\r\n   " +
                    "      });\r\n\r\n        if ($(\'#iplocationscount\').val() > 100) {\r\n            $(\'.ipl" +
                    "ocationpager\').show();\r\n            $(\'.targetsshown\').html(\'1 - \' + ($(\'#iplocatio" +
                    "nscount\').val() < 100 ? $(\'#iplocationscount\').val() : \'100\') + \' / \' + $(\'#iploc" +
                    "ationscount\').val());\r\n        }\r\n\r\n        $(window).resize(function() {\r\n          " +
                    "  CreateFixedhead();\r\n        });\r\n    });\r\n\r\n        function dialogassets(src) {" +
                    "\r\n\r\n            //open loading dialogscreen\r\n            $(\"#loadingDialogAppend\")" +
                    ".remove();\r\n            $(\"body\").append(\"<div id=\'loadingDialogAppend\' class=\'ui-" +
                    "widget-overlay\' style=\'position:fixed;text-align: center; width: 100%; height: 100%; " +
                    "z-index: 1001;\'><img style=\'position:fixed;top:50%;left:50%; z-index: 1003;\' src=\'");
            // A full-window overlay with a centered loading image covers the page while the dialog
            // content loads; the load callback removes it.
            @__w.Write(LS.General.PathPrefix());
            // Any previous #DialogLoader is removed and a new one holding just a loading image is
            // appended. The dialog below is created with autoOpen false and opened only in the
            // load callback, so the user sees the overlay, not an empty dialog, while the form
            // loads.
            @__w.Write("images/loading.gif\' \\/><\\/div>\");\r\n\r\n            $(\"#DialogLoader\").remove();\r\n   " +
                    "         $(\"body\").append(\"<div id=\'DialogLoader\' style=\'min-width: 350px;\' ><img s" +
                    "rc=\'");
            @__w.Write(LS.General.PathPrefix());
            // Ok serializes the loaded form and posts it to the same src URL under a white
            // overlay. Success stores the reply in #ToAppend, closes and removes the dialog and
            // reloads the assets; any failure shows a 'Please add a group first' alert. Enter in a
            // loaded input becomes a click on the Ok button. CreateFixedhead clones the thead only
            // while #assetsingroupfixedhead is absent, so resizes just recopy widths. The clone's
            // sort, filter and check-all controls pass their events to the original header, whose
            // handlers do the work.
            @__w.Write("images/loading.gif\' /></div>\");\r\n\r\n            $(\"#DialogLoader\").dialog({\r\n          " +
                    "      maxHeight: $(window).height(),\r\n                autoOpen: false,\r\n            " +
                    "    modal: \"true\",\r\n                width: \"900px\",\r\n                title: \"Add As" +
                    "sets to group\",\r\n                resizable: false,\r\n                draggable: false," +
                    "\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                " +
                    "        var form = $(\"#DialogLoader\").find(\"form\");\r\n                        var s" +
                    "erial = form.serialize();\r\n                        //Add saving overlay\r\n             " +
                    "           $(\"#DialogLoader\").append(\"<div class=\'loading\' style=\'width:100%; height:1" +
                    "00%; background-color:white; opacity:0.7; position:absolute; top:0;left:0;\'><\\/div>\");" +
                    "\r\n\r\n                        //Save Dialog\r\n                        $.post(src, seria" +
                    "l, function (data) {\r\n                            $(\"#DialogLoader #ToAppend\").val(data" +
                    ");\r\n                            $(\"#DialogLoader\").dialog(\'close\');\r\n                   " +
                    "         $(\"#DialogLoader\").remove();\r\n                            getassetsingroup(" +
                    ");\r\n\r\n                        }).fail(function (xhr, status, error) {\r\n                   " +
                    "         //alert(xhr.responseText);\r\n                            alert(\"Please add " +
                    "a group first\");\r\n                            $(\"#DialogLoader\").dialog(\"close\");" +
                    "\r\n                            $(\"#DialogLoader\").remove();\r\n                        })" +
                    ";\r\n                        return false;\r\n                    },\r\n                  " +
                    "  \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n      " +
                    "                  $(\"#DialogLoader\").remove();\r\n                    }\r\n            " +
                    "    },\r\n                close: function (event, ui) { $(\"#DialogLoader\").remove()" +
                    "; }\r\n\r\n            });\r\n            $(\"#DialogLoader\").load(src, function () {\r\n " +
                    "               //disable ENTER SUBMIT and trigger \'Ok\' onclick\r\n                $(\'#" +
                    "DialogLoader input\').keypress(function (e) {\r\n                    if (e.which == 13" +
                    ") {\r\n                        e.preventDefault();\r\n                        $(\":button:c" +
                    "ontains(\'Ok\')\").trigger(\"click\");\r\n                    }\r\n                });\r\n     " +
                    "           $(\"#DialogLoader\").dialog(\"open\");\r\n                //close loading dia" +
                    "logscreen\r\n                $(\"#loadingDialogAppend\").remove();\r\n            });\r\n    " +
                    "   }\r\n\r\n        function CreateFixedhead() {\r\n            $(\"#assetsingroup thead\")" +
                    ".show();\r\n            if($(\'#assetsingroupfixedhead\').length === 0) {\r\n               " +
                    " var head = $(\"#assetsingroup thead\").clone();\r\n                var table = \'<table i" +
                    "d=\"assetsingroupfixedhead\"><\\/table>\';\r\n                table = $(table).append(hea" +
                    "d);\r\n                $(\"#assetsingroupscroll\").before(table);\r\n\r\n                $(\"#" +
                    "assetsingroupfixedhead thead tr:first th\").on(\"click\", function (event) {\r\n         " +
                    "           var index = $(this).index() + 1;\r\n\r\n                    $(\"#assetsingrou" +
                    "p thead tr:first th:nth-child(\" + index + \")\").trigger(\"click\");\r\n                   " +
                    " //sorting icon\r\n                    var th = $(this);\r\n                    if (th.hasCl" +
                    "ass(\"sorting_desc\")) {\r\n                        $(\"#assetsingroupfixedhead th\").removeC" +
                    "lass(\"sorting_desc\");\r\n                        $(\"#assetsingroupfixedhead th\").removeClas" +
                    "s(\"sorting_asc\");\r\n                        th.addClass(\"sorting_asc\");\r\n                  " +
                    "  } else {\r\n                        $(\"#assetsingroupfixedhead th\").removeClass(\"sorti" +
                    "ng_desc\");\r\n                        $(\"#assetsingroupfixedhead th\").removeClass(\"sorting" +
                    "_asc\");\r\n                        th.addClass(\"sorting_desc\");\r\n                    }\r\n    " +
                    "            });\r\n\r\n                //search\r\n                $(\"#assetsingroupfixedhead" +
                    " thead input.filtercol\").on(\"keyup\", function (event) {\r\n\r\n                    //cop" +
                    "y val\r\n                    $(\"#assetsingroup thead tr:nth-child(2) th:nth-child(\" + (" +
                    "$(this).parent().index() + 1) + \") input.filtercol\").val(this.value);\r\n               " +
                    "     //trigger\r\n                    $(\"#assetsingroup thead input.filtercol\").trigger" +
                    "(\"keyup\");\r\n                });\r\n                $(\"#assetsingroupfixedhead thead sele" +
                    "ct.filtercol\").on(\"change\", function (event) {\r\n                    //copy val\r\n     " +
                    "               $(\"#assetsingroup thead select.filtercol\").val(this.value);\r\n           " +
                    "         //trigger\r\n                    $(\"#assetsingroup thead select.filtercol\").tri" +
                    "gger(\"change\");\r\n                });\r\n                //chackall\r\n                $(" +
                    "\"#assetsingroupfixedhead thead input#selectAllInGroup\").on(\"change\", function (event" +
                    ") {\r\n\r\n                    if ($(this).prop(\"checked\")) $(\"#assetsingroup thead input#" +
                    "selectAllInGroup\").prop(\"checked\", true);\r\n                    else $(\"#assetsingroup" +
                    " thead input#selectAllInGroup\").prop(\"checked\", false);\r\n                    $(\"#asse" +
                    "tsingroup thead input#selectAllInGroup\").trigger(\"change\");\r\n\r\n                });\r\n" +
                    "            }\r\n\r\n            $(\"#assetsingroup thead tr:first-child th\").each(funct" +
                    "ion() {\r\n                $(\'#assetsingroupfixedhead tr:first-child th:nth-child(\' + (" +
                    "$(this).index() + 1) + \')\').css(\'width\', parseInt($(this).width()) + \'px\');\r\n       " +
                    "     });\r\n        }\r\n\r\n\r\n        function adjustheader() {\r\n            $(\"#assetsin" +
                    "groupfixedhead thead tr:first th\").each(function (key, obj) {\r\n                var w =" +
                    " $(\"#assetsingroup tbody tr:first td:nth-child(\" + (key + 1) + \")\").width();\r\n      " +
                    "          $(this).css(\"width\", w + \"px\");\r\n            });\r\n        }\r\n\r\n        f" +
                    "unction getassetsingroup() {\r\n            var gid = $(\"#assetgrouptable tbody tr.sele" +
                    "ctedrow td[axis=\'groupID\']\").text();\r\n            if (gid == \"\") $(\".assetsingroupw" +
                    "rapperhide\").hide();\r\n            else $(\".assetsingroupwrapperhide\").show();\r\n\r\n   " +
                    "         var title = $(\"#assetgrouptable tbody tr.selectedrow td.assetgr\").text();\r\n" +
                    "            if (title == \"Press \'Enter\' to save\") title = $(\"#assetgrouptable tbody" +
                    " tr.selectedrow td.assetgr form input\").val();\r\n\r\n            $(\"span#groupname\").t" +
                    "ext(title);\r\n            \r\n            $(\"input#selectAllInGroup\").prop(\"checked\"" +
                    ", false);\r\n            \r\n            if(gid != \"\"){\r\n                var top = parse" +
                    "Int($(\"#pagesize\").val());\r\n\r\n                //assetsingroup\r\n                var " +
                    "url = \"");
            // getassetsingroup takes the group ID and title from the selected static row. A row
            // still being edited shows 'Press 'Enter' to save' as its text, so the title is then
            // read from its form input. An empty ID hides the panel and fetches nothing, and the
            // check-all box is cleared on every call.
            @__w.Write(LS.General.PathPrefix());
            // The query runs top, id, one sN per header filter control, an optional dir=desc,
            // orderby, then page; the eight controls give s0 to s7, with the AssetType select as
            // s2. orderby is the sibling index of the cell carrying sorting_asc, or else of the
            // one with sorting_desc plus dir=desc; the starting Asset header gives orderby=2.
            // Caching is turned off for all later jQuery requests, so identical URLs still reach
            // the server.
            @__w.Write("configuration/AssetGroups/AssetGroupsJson.aspx?action=getassetsingroup&top=\" + top;" +
                    "\r\n                //add groupid ->axis=\"groupID\"\r\n\r\n                url += (\"&id=" +
                    "\" + gid);\r\n                \r\n                //add search\r\n                $(\"#asse" +
                    "tsingroup thead .filtercol\").each(function (key, obj) {\r\n                    url +=" +
                    " (\"&s\" + key + \"=\" + obj.value);\r\n                });\r\n                \r\n         " +
                    "       //add orderby\r\n                var orderby = $(\"#assetsingroup thead th.sorti" +
                    "ng_asc\").index();\r\n                if (orderby == -1) {\r\n                    orderb" +
                    "y = $(\"#assetsingroup thead th.sorting_desc\").index();\r\n                    url +=" +
                    " \"&dir=desc\";\r\n                }\r\n                url += (\"&orderby=\" + orderby);" +
                    "\r\n                //add page\r\n                var p = $(\"#assetsingrouptitle #curp" +
                    "age\").text();\r\n                url += (\"&page=\" + p);\r\n\r\n                //getjs" +
                    "on\r\n                $.ajaxSetup(({ cache: false }));\r\n                $.getJSON(url," +
                    " function (data) {\r\n                    var buffer = \"\";\r\n                    $.eac" +
                    "h(data.AddedRows, function (key, row) {\r\n                        buffer += \"<tr id=\"" +
                    " + row[0] + \"><td><input type=\'checkbox\' class=\'chkrem\' ><\\/td><td><img src=\'");
            // Each JSON row becomes one tr. row[0] is the tr id that removal posts back, row[1] is
            // an icon file name under images/, and row[2] to row[9] fill the eight text columns,
            // each escaped by setting it as a detached div's text and reading back its HTML.
            @__w.Write(LS.General.PathPrefix());
            // data.Emsg carries the total count. With 494 assets, size 100 and page 2, first =
            // (2-1)*100+1 = 101 and last = 100*2 = 200, shown as '101-200/494' over 5 pages. On
            // page 5, last is capped to 494, giving '401-494/494', and since last equals the
            // total, Next is disabled. Old rows are removed only when the reply arrives, and
            // adjustheader then copies the first body row's cell widths to the cloned header.
            // Checking .chkrem toggles selectedrow on its row, and clicking the icon cell clicks
            // that row's checkbox.
            @__w.Write("images/\" + row[1] + \"\' width=\'16\' height=\'16\' alt=\'\' /><\\/td><td>\" + $(\'<div/>\').text(row[2]).html() " +
                    "+ \"<\\/td><td>\" + $(\'<div/>\').text(row[3]).html() + \"<\\/td><td>\" + $(\'<div/>\').text(row[4]).html() + \"<\\/td><td>\" + $(\'<div/>\').text(row[5]).html() + \"<\\/td" +
                    "><td>\" + $(\'<div/>\').text(row[6]).html() + \"<\\/td><td>\" + $(\'<div/>\').text(row[7]).html() + \"<\\/td><td>\" + $(\'<div/>\').text(row[8]).html() + \"<\\/td><td>\" + " +
                    "$(\'<div/>\').text(row[9]).html() + \"<\\/td><\\/tr>\";\r\n                    });\r\n                    $(\"#assetsi" +
                    "ngroup tbody tr\").remove();\r\n                    $(\"#assetsingroup tbody\").append(bu" +
                    "ffer);\r\n\r\n\r\n                    //calc totals\r\n                    var nrassets = " +
                    "parseInt(data.Emsg);\r\n                    var pInt = ((parseInt(p) - 1) * top) + 1;\r\n" +
                    "                    top *= parseInt(p);\r\n                    if (nrassets < top) top" +
                    " = nrassets;\r\n                    $(\"#assetsingroup_total\").text(pInt + \"-\" + top +" +
                    " \"/\" + nrassets);\r\n\r\n                    $(\'#curpagenottotal\').text(Math.ceil(nrasset" +
                    "s / parseInt($(\'#pagesize\').val())));\r\n\r\n                    //disable next page\r\n" +
                    "                    if (top == nrassets) $(\"#nextp\").addClass(\"disabled\");\r\n         " +
                    "           else $(\"#nextp\").removeClass(\"disabled\");\r\n\r\n                    //adjus" +
                    "t fixed header colwidths\r\n                    adjustheader();\r\n\r\n\r\n                });\r" +
                    "\n            }\r\n        }\r\n\r\n        $(document).on(\'change, click\', \'.chkrem\', functi" +
                    "on () {\r\n            if ($(this).prop(\'checked\')) $(this).parent().parent().addClass(" +
                    "\'selectedrow\');\r\n            else $(this).parent().parent().removeClass(\'selectedrow\');" +
                    "\r\n        });\r\n\r\n        $(document).on(\'click\', \'#assetsingroup tbody tr td:nth-chil" +
                    "d(2)\', function () {\r\n            $(this).parent().find(\'input\').trigger(\'click\');\r\n   " +
                    "     });\r\n\r\n        //Load dynamic group filters\r\n        $(document).on(\"click\", " +
                    "\"#dynAssetGroupTbl tbody td:not(:last-child)\", function () {\r\n            swapDynamic" +
                    "Group($(this).parent());\r\n        });\r\n        \r\n        function swapDynamicGroup(r" +
                    "ow) {\r\n            if (!$(row).hasClass(\"dummy\")) {\r\n                id = $.trim(ro" +
                    "w.find(\"td[axis=\'groupID\']\").text());\r\n                $(\"#filterBox\").load(\"");
            // A click on any but the delete cell of a dynamic row calls swapDynamicGroup. The
            // dummy row only empties #packageDetails. Any other row has its groupID text trimmed,
            // its filters loaded into #filterBox and selectedrow moved to it, and that class is
            // removed from every element on the page, the static group row included.
            @__w.Write(LS.General.PathPrefix());
            // IP location paging: Previous lowers window.locationspage but not below 0, and Next
            // raises it; both cancel any pending load and reload after 100 ms, and loadIPLocations
            // hides Next on the last page. Typing in a location filter resets to page 0 and waits
            // 500 ms after the last key.
            @__w.Write("configuration/AssetGroups/AssetGroupsActions.aspx?action=loadFilters&assetGroupID" +
                    "=\" + id);\r\n                $(\".selectedrow\").removeClass(\"selectedrow\");\r\n      " +
                    "          row.addClass(\"selectedrow\");\r\n            } else {\r\n                $(" +
                    "\"#packageDetails\").empty();\r\n            }\r\n        }\r\n\r\n        $(document).on(\'cl" +
                    "ick\', \'.prevtargetpage\', function(e) {\r\n            e.preventDefault();\r\n           " +
                    " window.locationspage--;\r\n            if(window.locationspage < 0) window.locationspa" +
                    "ge = 0;\r\n            clearTimeout(window.iplocatonsfilter);\r\n            window.iploc" +
                    "atonsfilter = setTimeout(function() {\r\n                loadIPLocations();\r\n           " +
                    " }, 100);\r\n        });\r\n    \r\n        $(document).on(\'click\', \'.nexttargettpage\', fu" +
                    "nction(e) {\r\n            e.preventDefault();\r\n            window.locationspage++;\r\n " +
                    "           clearTimeout(window.iplocatonsfilter);\r\n            window.iplocatonsfilt" +
                    "er = setTimeout(function() {\r\n                loadIPLocations();\r\n            }, 100);" +
                    "\r\n        });\r\n\r\n        $(document).on(\'keyup\', \'#iprangelocations input\', funct" +
                    "ion() {\r\n            window.locationspage = 0;\r\n            clearTimeout(window.ipl" +
                    "ocatonsfilter);\r\n            window.iplocatonsfilter = setTimeout(function() {\r\n       " +
                    "         loadIPLocations();\r\n            }, 500);\r\n        });\r\n\r\n        function" +
                    " loadIPLocations() {\r\n            var activefilter = $(document.activeElement);\r\n    " +
                    "        ShowLoading();\r\n            $(\'#iprangelocations_wrapper\').load(\'");
            // loadIPLocations remembers the focused element before replacing
            // #iprangelocations_wrapper. It then posts the page, the five filters iplocfilter1 to
            // iplocfilter5 as name, start, end, share and sharename, and the order and sort
            // values; passing an object makes jQuery's load send a POST.
            @__w.Write(LS.General.PathPrefix());
            // With 100 rows per page and 250 locations, page index 1 shows '101 - 200 / 250' and
            // keeps Next visible since 250 > 200; page index 2 shows '201 - 250 / 250' and hides
            // Next since 250 <= 300. Previous shows only above page 0. Focus returns to the
            // remembered input by id, and the caret is set at twice the text length, which the
            // browser clamps to the end. Errors there are caught, so HideLoading still runs.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations\', { page:" +
                    " window.locationspage, name: $(\'#iplocfilter1\').val(), start: $(\'#iplocfilter2\').v" +
                    "al(), end: $(\'#iplocfilter3\').val(), share: $(\'#iplocfilter4\').val(), sharename: $" +
                    "(\'#iplocfilter5\').val(), order: window.iplocationsorder, sort: window.iplocationssor" +
                    "t }, function() {\r\n                if($(\'#iplocationscount\').val() > 100) {\r\n        " +
                    "            $(\'.iplocationpager\').show();\r\n                    $(\'.targetsshown\').ht" +
                    "ml((100 * window.locationspage + 1) + \' - \' + ($(\'#iplocationscount\').val() < (100 * " +
                    "(window.locationspage + 1)) ? $(\'#iplocationscount\').val() : (100 * (window.locationsp" +
                    "age + 1))) + \' / \' + $(\'#iplocationscount\').val());\r\n                } else {\r\n       " +
                    "             $(\'.iplocationpager\').hide();\r\n                }\r\n                if(" +
                    "window.locationspage > 0) $(\'.prevtargetpage\').css(\'visibility\', \'visible\');\r\n      " +
                    "          else $(\'.prevtargetpage\').css(\'visibility\', \'hidden\');\r\n                " +
                    "if($(\'#iplocationscount\').val() <= (100 * (window.locationspage + 1))) $(\'.nexttargett" +
                    "page\').css(\'visibility\', \'hidden\');\r\n                else $(\'.nexttargettpage\').css(\'v" +
                    "isibility\', \'visible\');\r\n\r\n                $(\'#\' + activefilter.attr(\'id\')).focus(" +
                    ");\r\n                if ($(\'#\' + activefilter.attr(\'id\')).get(0) != undefined) {" +
                    "\r\n                    try{\r\n                        if ($(\'#\' + activefilter.attr(" +
                    "\'id\')).get(0).setSelectionRange) {\r\n                            var len = $(\'#\' + " +
                    "activefilter.attr(\'id\')).val().length * 2;\r\n                            $(\'#\' + acti" +
                    "vefilter.attr(\'id\')).get(0).setSelectionRange(len, len);\r\n                        } e" +
                    "lse {\r\n                            $(\'#\' + activefilter.attr(\'id\')).val($(\'#\' + acti" +
                    "vefilter.attr(\'id\')).val());\r\n                        }\r\n                    }catch(ee" +
                    "e) {}\r\n                }\r\n\r\n                HideLoading();\r\n            });\r\n    " +
                    "    }\r\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();" +
                    "\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading" +
                    "() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide" +
                    "();\r\n        }\r\n\r\n        $(document).on(\'click\', \'.deliplocation\', function(e) {\r" +
                    "\n            var element = $(this);\r\n            e.preventDefault();\r\n          " +
                    "  CustomConfirmdialog(\'Are you sure you want to remove this row?\', function (datax) {" +
                    "\r\n                if (datax) {\r\n                    $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Deleting a location asks for confirmation, then posts the row's Realstart and
            // Realend cell HTML as the key; the reply is parsed from a JSON string, and Error
            // shows Emsg instead of reloading. An .iplocsorter click flips between ASC and DESC
            // when 's' plus its index equals the current order, and otherwise starts ASC on the
            // new column, so clicking column 1 from the start state gives DESC; it reloads at
            // once. Adding a range parses the reply and, on Error, puts Emsg into the dialog
            // button pane and returns false; otherwise it reloads.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=deliplocation\', {Realsta" +
                    "rt: element.parent().parent().find(\'td[axis=\"Realstart\"]\').html(), Realend: element." +
                    "parent().parent().find(\'td[axis=\"Realend\"]\').html() }, function(data) {\r\n           " +
                    "             data = JSON.parse(data);\r\n                        if(data.Error) {\r\n " +
                    "                           CustomAlert(data.Emsg, \'Error\', \'error\');\r\n             " +
                    "           }\r\n                        else loadIPLocations();\r\n                    })" +
                    ";\r\n                }\r\n                else return false;\r\n            });\r\n        }" +
                    ");\r\n\r\n        $(document).on(\'click\', \'.iplocsorter\', function() {\r\n            if(" +
                    "window.iplocationsorder === \'s\' + $(this).index()) window.iplocationssort = window." +
                    "iplocationssort === \"ASC\" ? \"DESC\" : \"ASC\";\r\n            else window.iplocationssort" +
                    " = \"ASC\";\r\n            window.iplocationsorder = \'s\' + $(this).index();\r\n            c" +
                    "learTimeout(window.iplocatonsfilter);\r\n            loadIPLocations();\r\n        });\r\n\r\n" +
                    "        $(document).on(\'click\', \'#addiprange\', function (e) {\r\n            e.prevent" +
                    "Default();\r\n                StandardDialog($(this).attr(\'href\'), \'Add IP range loca" +
                    "tion\', function (data) {\r\n                var r = $.parseJSON(data);\r\n             " +
                    "   if (r.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n " +
                    "                   $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\'" +
                    " class=\'verror\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><" +
                    "br></div>\");\r\n                    return false;\r\n                }\r\n                el" +
                    "se loadIPLocations();\r\n            });\r\n        });\r\n    </script>\r\n");
        }

        /// <summary>
        /// Builder for the MainContent region: it hands rendering to __RenderContent2, so the body
        /// region is written by that method and holds no child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the body region: two hidden loading overlays, the IP range location section with
        /// its pagers and server-run first page, the static group table beside the paged asset
        /// panel, and the dynamic group table with its filter pane. The ids, classes and axis
        /// attributes written here are the hooks the head script selects on, so renaming one means
        /// changing the matching script string too.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // #loadingDialog and #loadingDialog2 start with display none; ShowLoading and
            // HideLoading in the head script toggle both around each IP location reload.
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;te" +
                    "xt-align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'></div>\r\n" +
                    "    <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; backgroun" +
                    "d-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-inde" +
                    "x: 1009; display: none;\'><img style=\'float:left;margin-right:5px;\' src=\'");
            @__w.Write(LS.General.PathPrefix());
            // The section heading links to external help that opens in a new window; the lightbulb
            // note below is fixed text.
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing " +
                    "...</div></div>\r\n\r\n    \r\n    <div class=\"configbartop\">IP Address Range locatio" +
                    "ns <a href=\"http://www.help.example/kb/117/grouping-assets.html\" class=\"onlinehelp\"" +
                    " target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                    "lp</a></div>\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n        <spa" +
                    "n style=\"color: #3300FF\">IP Locations can be used to give your IP ranges and VLANs\r\n" +
                    "            a unique name in reports and widgets.</span><br class=\"clear\" />\r\n      " +
                    "  <br />\r\n        <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The Add IP range location link keeps its form URL in href; the #addiprange click
            // handler reads that href for StandardDialog instead of navigating.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation\" cl" +
                    "ass=\"btn AddForm\" title=\"Add IP range location\" rel=\"iprangelocations\" id=\"addiprang" +
                    "e\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // #ImportADBtn is the element the head script binds the import dialog to; its '#' href
            // goes unused because the handler calls preventDefault.
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;Add IP r" +
                    "ange location</a> \r\n        <a class=\"btn\" title=\"Import From AD\" href=\"#\" id=\"Impo" +
                    "rtADBtn\" style=\"margin-left: 5px\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/import.png\" style=\"width: 13px\"/><span>&nbsp;Import from AD</span></a>\r\n    " +
                    "    <a class=\"btn\" title=\"Import Package\" href=\"#\" id=\"importBtn\" style=\"margin-left" +
                    ": 5px\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/import.png\" style=\"width: 13px\"/><span>&nbsp;Import</span></a>\r\n        &nb" +
                    "sp;&nbsp;<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("templates/IP Location Import.xlsx\" target=\"_blank\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Upper pager copy. It stays hidden by display none until loadIPLocations or the
            // startup check sees more than 100 locations, and Previous starts at visibility hidden
            // for page 0. Both pager copies share classes, so one handler and one visibility
            // update serve the pair.
            @__w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download import template</a>      " +
                    "      \r\n        <br />\r\n        <br />\r\n        <div style=\"float: left; margin" +
                    "-top: 5px; display: none;\" class=\"iplocationpager\">\r\n            <a class=\"prev" +
                    "targetpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; mar" +
                    "gin-right: 7px; margin-top: 7px; *margin-top: 0px; visibility: hidden;\">\r\n          " +
                    "      <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n   " +
                    "                 Previous\r\n            </a>\r\n            <p class=\"targetsshown\"" +
                    " style=\"font-weight: bold; float: left;\"></p>\r\n            <a class=\"nexttargettpag" +
                    "e nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-" +
                    "top: 7px; *margin-top: 0px;\" href=\"#\">\r\n                Next\r\n                <img" +
                    " width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r" +
                    "\n            </a>\r\n            <br class=\"clear\"/>\r\n            <br class=\"clear\"/" +
                    ">\r\n        </div>\r\n        <div id=\"iprangelocations_wrapper\">\r\n            ");
            // Runs the actions page inside this request to produce the first page of IP locations
            // with order s1, the same column window.iplocationsorder starts on, so the first
            // browser-side reload keeps the initial sort.
            Server.Execute(LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsActions.aspx?ac" +
                    "tion=loadiplocations&order=s1");
            // Lower pager copy, identical to the upper one; targetsshown, prevtargetpage and
            // nexttargettpage are updated by class, so both copies always show the same state.
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n      <div style=\"float: left;" +
                    " margin-top: 5px; display: none;\" class=\"iplocationpager\">\r\n        <a class=\"pre" +
                    "vtargetpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; margi" +
                    "n-right: 7px; margin-top: 7px; *margin-top: 0px; visibility: hidden;\">\r\n            <" +
                    "img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n   " +
                    "             Previous\r\n        </a>\r\n        <p class=\"targetsshown\" style=\"font" +
                    "-weight: bold; float: left;\"></p>\r\n        <a class=\"nexttargettpage nextbtn notsho" +
                    "wn\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px; *margi" +
                    "n-top: 0px;\" href=\"#\">\r\n            Next\r\n            <img width=\"12\" height=\"12\"" +
                    " align=\"middle\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r" +
                    "\n        </a>\r\n      </div>\r\n    <br class=\"clear\" />\r\n    \r\n    <div class=" +
                    "\"configbar\">\r\n        Static Asset Groups <a href=\"http://www.help.example/kb/11" +
                    "7/grouping-assets.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                    "lp</a></div>\r\n    <div class=\"content\">\r\n        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The static group table follows, with one header row of five cells matching the five
            // cells that each body row below writes.
            @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\"\r\n            align=\"absbottom\" />\r\n" +
                    "        <span style=\"color: #3300FF\">Each Asset can belong to one or more Asset Grou" +
                    "ps.</span>\r\n        <br class=\"clear\" />\r\n        <br class=\"clear\" />\r\n        " +
                    "<table width=\"100%\">\r\n            <tr>\r\n                <td style=\"width: 150px; h" +
                    "eight: 20px;\">\r\n                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // #AddAssets and #removeassets sit in a cell of class assetsingroupwrapperhide, so
            // they hide together with the asset panel whenever no group is selected, and they are
            // hidden separately for group ID 0. Their '#' hrefs go unused because the handlers
            // prevent navigation.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup\" class=\"btn Ad" +
                    "dForm\" title=\"Add Assetgroup\"\r\n                        rel=\"assetgrouptable\">\r\n     " +
                    "                   <img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=" +
                    "\"padding-top: 2px\" />&nbsp;Add Static Group</a><br />\r\n                </td>\r\n      " +
                    "          <td style=\"height: 20px;\" class=\"assetsingroupwrapperhide\">\r\n             " +
                    "       <a href=\"#\" class=\"btn\" id=\"AddAssets\" title=\"Add Assetgroup\">\r\n            " +
                    "            <img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding" +
                    "-top: 2px\" />&nbsp;Add Assets</a> <a href=\"#\" class=\"btn\" id=\"removeassets\">\r\n     " +
                    "                       <img src=\"../../images/delete.png\" width=\"10\" height=\"10\" s" +
                    "tyle=\"padding-top: 2px\" />&nbsp;Remove selected assets </a>\r\n                </td>\r" +
                    "\n            </tr>\r\n            <tr>\r\n                <td style=\"vertical-align: top" +
                    ";width: 100px;\">\r\n                    <table class=\"configtable configtableGO select" +
                    "able\" id=\"assetgrouptable\" style=\"min-width: 150px\">\r\n                        <th" +
                    "ead>\r\n                            <tr>\r\n                                <th>&nbsp;" +
                    "\r\n                                    \r\n                                </th>\r\n     " +
                    "                           <th style=\"min-width: 100px\">\r\n                             " +
                    "       Group name\r\n                                </th>\r\n                         " +
                    "       <th class=\"dummy\">\r\n                                    #assets\r\n          " +
                    "                      </th>\r\n                                <th width=\"16\">\r\n        " +
                    "                        </th>\r\n                                <th class=\"dummy\" widt" +
                    "h=\"16\">\r\n                                </th>\r\n                            </tr>\r" +
                    "\n                        </thead>\r\n                        <tbody>\r\n                 " +
                    "           ");
            // Built-in groups from Assetstandardgroups come first, as rows of class disabled with
            // lock cells and no delete link; the click handler returns early on them, and the
            // initial selection skips them.
            foreach (System.Data.DataRow xx in Assetstandardgroups.Rows) {
                @__w.Write("\r\n                            <tr class=\"disabled\">\r\n                        " +
                        "        <td class=\"lock\">\r\n                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\" />\r\n                           " +
                        "     </td>\r\n                                <td class=\"lock assetgr\">");
                // Names, counts and IDs are HTML-encoded; the groupID cell carries axis='groupID',
                // which is how every script selector finds a row's ID.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xx["AssetGroup"]));
                @__w.Write("</td>\r\n                                <td class=\"dummy\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xx["NumberOfAssets"]));
                @__w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">");
                // For disabled rows this ID is never read by getassetsingroup or Add Assets,
                // because no click, delete callback or initial selection makes these rows
                // selected.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xx["AssetGroupID"]));
                @__w.Write("</td>\r\n                                <td class=\"lock\" width=\"16\">\r\n        " +
                        "                        </td>\r\n                            </tr>\r\n               " +
                        "             ");
            }
            // User-created groups follow in Assetgroups order, without the disabled class, so they
            // can be selected and deleted.
            foreach (System.Data.DataRow assetGroup in Assetgroups.Rows) {
                @__w.Write("\r\n                            <tr>\r\n                                <td>\r\n   " +
                        "                                 <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                            " +
                        "            class=\"assetgrimg\" />\r\n                                </td>\r\n  " +
                        "                              <td class=\"assetgr\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(assetGroup["AssetGroup"]));
                @__w.Write("</td>\r\n                                <td class=\"dummy\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(assetGroup["NumberOfAssets"]));
                @__w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(assetGroup["AssetGroupID"]));
                // The delete link's rel names the action for the table helper; the row click
                // handler leaves out the last cell, so clicking the link does not also select the
                // row.
                @__w.Write("</td>\r\n                                <td width=\"16\">\r\n                 " +
                        "                   <a class=\"table-action-deletelink\" rel=\"delassetgroup\" href" +
                        "=\"#\">\r\n                                        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\"></a>\r\n                                </td>\r\n         " +
                        "                   </tr>\r\n                            ");
            }
            // An empty row of class dummy closes the body; selectors such as the delete callback's
            // tr:not(.dummy, .disabled) skip it.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <t" +
                    "d>\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                 " +
                    "       class=\"assetgrimg\" />\r\n                                </td>\r\n             " +
                    "                   <td class=\"assetgr\">\r\n                                </td>\r\n" +
                    "                                <td class=\"dummy\">\r\n                               " +
                    " </td>\r\n                                <td class=\"dummy\" axis=\"groupID\">\r\n    " +
                    "                            </td>\r\n                                <td width=\"16\"" +
                    ">\r\n                                    <a class=\"table-action-deletelink\" rel=\"del" +
                    "assetgroup\" href=\"#\">\r\n                                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Asset panel heading. The '"GROUP_NAME"' and '(1-100/494)' texts are only initial
            // content, replaced by getassetsingroup with the selected group's name and the
            // computed range. The page-size select lists 100, 500, 1000 and 5000; 100 comes first
            // and so is the starting size that getassetsingroup reads as top.
            @__w.Write("images/delete16.png\"></a>\r\n                                </td>\r\n             " +
                    "               </tr>\r\n                        </tbody>\r\n                    </tab" +
                    "le>\r\n                </td>\r\n                <td style=\"vertical-align: top\">\r\n" +
                    "                    <div id=\"assetsingroupwrapper\" class=\"assetsingroupwrapperhide\"" +
                    " style=\"float: left;\">\r\n                        <div id=\"assetsingrouptitle\" style=" +
                    "\"width: 100%; height: 22px; padding-top: 7px;\r\n                            float:" +
                    " left; border-bottom: 1px solid #bfbfbf;\">\r\n                            <div style=\"" +
                    "float: left; padding-left: 5px; font-weight: bold;\">\r\n                             " +
                    "   <span>Assets in \'</span><span id=\"groupname\">\"GROUP_NAME\"</span><span>\' (</span>" +
                    "<span\r\n                                    id=\"assetsingroup_total\">(1-100/494)</sp" +
                    "an><span>)</span>\r\n                            </div>\r\n                            <d" +
                    "iv>\r\n                                <span>Display: </span>\r\n                         " +
                    "       <select id=\"pagesize\">\r\n                                    <option value" +
                    "=\"100\">100</option>\r\n                                    <option value=\"500\">500<" +
                    "/option>\r\n                                    <option value=\"1000\">1000</option>\r\n " +
                    "                                   <option value=\"5000\">5000</option>\r\n             " +
                    "                   </select>\r\n                            </div>\r\n                  " +
                    "          <div style=\"float: left; margin-left: 50px;\">\r\n                           " +
                    "     <a class=\"disabled prevbtn\" id=\"prevp\" href=\"#\" style=\"\">\r\n               " +
                    "                     <img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-lef" +
                    "t: -1px; margin-right: 5px;\"\r\n                                        src=\"");
            @__w.Write(LS.General.PathPrefix());
            // #curpage and #curpagenottotal hold the current and total page numbers as text, which
            // the paging handlers parse. #prevp starts with class disabled because the page starts
            // at 1.
            @__w.Write("css/images/back_enabled.png\">&nbsp;Previous</a>\r\n                                <" +
                    "span>- </span><span style=\"margin-left: 5px;\" id=\"curpage\">1</span> <span>/</span>" +
                    "\r\n                                <span style=\"margin-right: 5px;\" id=\"curpagenotto" +
                    "tal\">1</span> <span>- </span><a\r\n                                    id=\"nextp\" h" +
                    "ref=\"#\" class=\"nextbtn\">Next&nbsp;<img width=\"12\" height=\"12\" align=\"middle\"\r\n  " +
                    "                                      style=\"margin-right: -1px; margin-left: 5px;\" " +
                    "src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Header row 1 has ten cells: checkbox, icon, then Asset to OS. Asset starts with
            // sorting_asc, so the first fetch orders by index 2, and the sort click handler skips
            // the first two cells. Row 2 holds the check-all box and the eight filter controls,
            // whose order fixes the s0 to s7 parameter names.
            @__w.Write("css/images/forward_enabled.png\"></a>\r\n                            </div>\r\n        " +
                    "                </div>\r\n                        <div id=\"assetsingroupscroll\">" +
                    "\r\n                            <table id=\"assetsingroup\" style=\"float: left;\">\r\n" +
                    "                                <thead>\r\n                                    <tr>" +
                    "\r\n                                        <th>\r\n                                       " +
                    " </th>\r\n                                        <th>\r\n                               " +
                    "         </th>\r\n                                        <th class=\"sorting_asc\">" +
                    "\r\n                                            Asset\r\n                               " +
                    "         </th>\r\n                                        <th>\r\n                   " +
                    "                         Domain\r\n                                        </th>\r\n " +
                    "                                       <th>\r\n                                       " +
                    "     AssetType\r\n                                        </th>\r\n                   " +
                    "                     <th>\r\n                                            OU\r\n      " +
                    "                                  </th>\r\n                                        <th" +
                    ">\r\n                                            Ipaddress\r\n                         " +
                    "               </th>\r\n                                        <th>\r\n           " +
                    "                                 Model\r\n                                        </th" +
                    ">\r\n                                        <th>\r\n                                   " +
                    "         Manufacturer\r\n                                        </th>\r\n            " +
                    "                            <th>\r\n                                            OS\r\n " +
                    "                                       </th>\r\n                                    </t" +
                    "r>\r\n                                    <tr>\r\n                                        <t" +
                    "h style=\"width: 20px;\">\r\n                                            <input type" +
                    "=\"checkbox\" class=\"headerCheckbox\" id=\"selectAllInGroup\">\r\n                      " +
                    "                  </th>\r\n                                        <th style=\"width: 20px" +
                    ";\">\r\n                                        </th>\r\n                                 " +
                    "       <th>\r\n                                            <input type=\"text\" class=" +
                    "\"filtercol\">\r\n                                        </th>\r\n                     " +
                    "                   <th>\r\n                                            <input type=" +
                    "\"text\" class=\"filtercol\">\r\n                                        </th>\r\n     " +
                    "                                   <th>\r\n                                            " +
                    "<select class=\"filtercol\">\r\n                                                <option" +
                    " value=\"\">All</option>\r\n                                                ");
            // One option per Assettypes row, with the HTML-encoded AssetTypename as both value and
            // label; the leading 'All' option has an empty value, which is sent as an empty s2
            // filter.
            foreach (System.Data.DataRow xxx in Assettypes.Rows) {
                @__w.Write("\r\n                                                <option value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xxx["AssetTypename"]));
                @__w.Write("\">\r\n                                                    ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xxx["AssetTypename"]));
                @__w.Write("</option>\r\n                                                ");
            }
            // The body of #assetsingroup is written empty and is filled only by getassetsingroup;
            // the dynamic group section begins after it.
            @__w.Write("\r\n                                            </select>\r\n                      " +
                    "                  </th>\r\n                                        <th>\r\n         " +
                    "                                   <input type=\"text\" class=\"filtercol\">\r\n        " +
                    "                                </th>\r\n                                        <th>" +
                    "\r\n                                            <input type=\"text\" class=\"filtercol\"" +
                    ">\r\n                                        </th>\r\n                                    " +
                    "    <th>\r\n                                            <input type=\"text\" class=\"f" +
                    "iltercol\">\r\n                                        </th>\r\n                       " +
                    "                 <th>\r\n                                            <input type=\"t" +
                    "ext\" class=\"filtercol\">\r\n                                        </th>\r\n" +
                    "                                        <th>\r\n                                            <input type=\"text\" class=\"filtercol\">\r\n                                        </th>\r\n       " +
                    "                             </tr>\r\n                                </thead>\r\n      " +
                    "                          <tbody>\r\n                                </tbody>\r\n      " +
                    "                      </table>\r\n                        </div>\r\n                    " +
                    "</div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r" +
                    "\n    <br class=\"clear\" />\r\n    \r\n    <div class=\"configbar\">Dynamic Asset Groups" +
                    " <a href=\"http://www.help.example/kb/117/grouping-assets.html\" class=\"onlinehelp\"" +
                    " target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                    "lp</a></div>\r\n    <div class=\"content\">\r\n                <div class=\"leftBlock\">" +
                    "\r\n                    <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // Header of the dynamic group table: five cells, matching the five in each row below.
            // The fourth (index 3) is the cell the script's renderer replaces with a View Assets
            // link.
            @__w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=addDynamicGroup\" class=\"b" +
                    "tn AddForm\" title=\"Add Dynamic Assetgroup\"\r\n                        rel=\"dynAssetGr" +
                    "oupTbl\">\r\n                        <img src=\"../../images/plus.png\" width=\"10\" heig" +
                    "ht=\"10\" style=\"padding-top: 2px\" />&nbsp;Add Dynamic Group</a>\r\n                  " +
                    "  <table class=\"configtable selectable verySmallRightMargin verySmallTopMargin\" id=" +
                    "\"dynAssetGroupTbl\">\r\n                        <thead>\r\n                            <tr" +
                    ">\r\n                                <th>&nbsp;\r\n                                    \r" +
                    "\n                                </th>\r\n                                <th>\r\n      " +
                    "                              Group name\r\n                                </th>\r\n " +
                    "                               <th></th>\r\n                                <th" +
                    ">\r\n                                </th>\r\n                                <th class=\"" +
                    "dummy\">\r\n                                </th>\r\n                            </tr>\r\n" +
                    "                        </thead>\r\n                        <tbody>\r\n               " +
                    "             ");
            // Dynamic groups in AssetgroupsDynamic row order; the first row written here is the
            // one whose ID the head script preselects when no dynGroupID is given.
            foreach (System.Data.DataRow xxx in AssetgroupsDynamic.Rows) {
                @__w.Write("\r\n                            <tr>\r\n                                <td>\r\n    " +
                        "                                <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                            " +
                        "            class=\"assetgrimg\" />\r\n                                </td>\r\n  " +
                        "                              <td axis=\"groupName\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(xxx["AssetGroup"]));
                @__w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">\r\n" +
                        "                                    ");
                // The ID sits between a line break and indentation, so this cell's text carries
                // surrounding whitespace; swapDynamicGroup and the dynGroupID lookup both trim it
                // before use.
                @__w.Write(xxx["AssetGroupID"]);
                @__w.Write("\r\n                                </td>\r\n                                <td " +
                        "class=\"lock\">");
                // The ID is written again into the lock cell, column index 3, which the table
                // renderer turns into the View Assets link.
                @__w.Write(xxx["AssetGroupID"]);
                @__w.Write("</td>\r\n                                <td>\r\n                                 " +
                        "   <a class=\"table-action-deletelink\" rel=\"deldynassetgroup\" href=\"#\">\r\n     " +
                        "                                   <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a>\r\n                                </td>\r\n       " +
                        "                     </tr>\r\n                            ");
            }
            // Dummy row closing the dynamic table; together with the header row it makes the two
            // tr that the delete callback counts to decide no real group is left.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                              " +
                    "  <td>\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                " +
                    "        class=\"assetgrimg\" />\r\n                                </td>\r\n          " +
                    "                      <td ></td>\r\n                                <td class=\"dummy" +
                    "\" axis=\"groupID\"></td>\r\n                                <td class=\"lock\"></td>" +
                    "\r\n                                <td>\r\n                                    <a clas" +
                    "s=\"table-action-deletelink\" rel=\"deldynassetgroup\" href=\"#\">\r\n                   " +
                    "                     <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // .rightBlock starts hidden, scrolls vertically within 500px and contains #filterBox,
            // the target of every filter load.
            @__w.Write("images/delete16.png\" /></a>\r\n                                </td>\r\n            " +
                    "                </tr>\r\n                        </tbody>\r\n                    </ta" +
                    "ble>\r\n                </div>\r\n                <div class=\"rightBlock\" style=\"d" +
                    "isplay:none;border: 1px solid #999999; overflow-y: scroll; height:500px; margin-top: " +
                    "29px\">\r\n                        <div id=\"filterBox\"></div>\r\n                </di" +
                    "v>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Sets page properties and registers the two content regions; FrameworkInitialize calls it
        /// on each new instance, so every request gets the same settings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.configuration_assetgroups_default_aspx @__ctrl) {
            // The title is left empty here; the head region writes its own title element.
            @__ctrl.Title = "";
            // Config.master is the master page; it also appears in the constructor's dependency
            // list.
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state is off, so no hidden state field is written and the page keeps nothing
            // between requests; all later interaction goes through the separate action and JSON
            // pages.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before the content regions are added, so any culture it sets
            // is in effect when they render.
            this.InitializeCulture();
            // The region names must equal content placeholder IDs defined by the master pages; a
            // name with no matching placeholder makes the framework raise an error.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Two line-break literals are the only direct children; a page with a master may hold
            // only whitespace outside its content regions.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Order matters: base setup runs first, then the control tree with the master page
        /// setting, then the shared file dependencies, and finally request validation, all before
        /// render reads any request data.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_assetgroups_default_aspx.@__fileDependencies);
            // Turns on request validation for Form, QueryString and Cookies; values are checked
            // when first read, so the Request["dynGroupID"] reads during rendering go through it.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant rather than computing a hash; nothing in this class derives the
            // value.
            return 265660385;
        }

        /// <summary>
        /// Adds nothing of its own: request handling passes to the base page unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}


#pragma warning restore 1591
