/*
 * Builds the page served at ~/Default.aspx: a personal dashboard of tabs and draggable widgets
 * that renders inside main.master. FrameworkInitialize calls __BuildControlTree, which sets page
 * options and registers two content templates. HeadContent is written entirely by
 * __RenderHeaderContent. It emits no-cache headers, versioned script and style links, and one
 * inline script that wires tab and widget actions to WidgetHandler.ashx and usersettings.aspx.
 * MainContent builds the tab strip from the master's dsTabs rows, a hidden panel holding a
 * template picker and the list of addable widgets, and empty placeholders. The inline script
 * relies on the element IDs, classes and xml:lang attributes written by the body builders, so the
 * two halves must be changed together.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// default_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class default_aspx : global::ViewPage, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page. The first constructor to run sees false, fills
        /// __fileDependencies, then sets this to true, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the file list in the wrapped form produced by GetWrappedFileDependencies.
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on every request, so it must
        /// be filled before the first request is initialized, which the constructor ensures.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Auto-generated constructor implementation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public default_aspx() {
            // Only assigned inside the one-time block below. On every later construction it stays
            // unassigned and unused.
            string[] dependencies;
            // Set on every instance, outside the one-time block, because it is per-instance state.
            // The shared dependency list only needs computing once.
            this.AppRelativeVirtualPath = "~/Default.aspx";
            // Runs only while the static flag is still false, which normally means once per
            // application domain.
            if ((global::ASP.default_aspx.@__initialized == false)) {
                // The array holds exactly four entries: this page's markup, the master page's
                // markup, and the two code-behind files.
                dependencies = new string[4];
                dependencies[0] = "~/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Default.aspx.cs";
                // The field is assigned before the flag is set true. This way, any instance that
                // sees the flag as true also finds a populated dependency object.
                global::ASP.default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Adds no child controls to the HeadContent container. It only attaches a render delegate,
        /// so at render time the container's whole output comes from __RenderHeaderContent.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlHeaderContent(System.Web.UI.Control @__ctrl) {
            // The delegate replaces normal child rendering for this container. Any controls added
            // to it elsewhere would not appear unless the delegate rendered them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHeaderContent));
        }
        
        /// <summary>
        /// Writes the head markup as one stream of literal text mixed with server values. It
        /// ignores parameterContainer. The CSS, the inline script and the server-side conditions
        /// are all produced here in document order.
        /// </summary>
        private void @__RenderHeaderContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
    
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;

            
            // Every asset URL below gets the string from GetWebversion(false) as its query string.
            // When that string changes, each URL changes too, so browsers request the file again
            // instead of reusing a cached copy.
            @__w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"css/jquery.jqplot.min.css?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\" />\r\n <script src=\"js/jquery.textarea-expander.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            // The excanvas script sits inside an Internet Explorer conditional comment. Only IE
            // versions below 9 load it, and it carries no version query.
            @__w.Write("\" type=\"text/javascript\"></script> \r\n<!--[if lt IE 9]><script language=\"javascript\" type=\"t" +
                    "ext/javascript\" src=\"js/excanvas.js\"></script><![endif]-->\r\n<script type=\"text/" +
                    "javascript\" src=\"js/jquery.jqplot.min.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.pieRenderer.min.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.barRenderer.min.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.categoryAxisRenderer.min" +
                    ".js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.pointLabels.min.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.canvasAxisTickRenderer.m" +
                    "in.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.canvasTextRenderer.min.j" +
                    "s?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/sorttable.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/jqplot.highlighter.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/xml2json.js?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            // This script is served by an .aspx endpoint rather than as a static file, but it is
            // versioned in the same way as the others.
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/ConfigTable.js.aspx?");
            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            @__w.Write("\"></script>\r\n<script type=\"text/javascript\" src=\"js/JSON2.js?");
            
            @__w.Write(LS.General.GetWebversion(false));
            
            // Besides the drag-handle CSS, this literal opens the inline script and its global
            // state. widCount tracks how many widgets are on the tab, and
            // $.ajaxSetup({cache:false}) stops jQuery from caching the GET requests the script
            // makes.
            @__w.Write("\"  language=\"javascript\"></script>\r\n\r\n\r\n<style type=\"text/css\">\r\n    #" +
                    "tabdrag > a:first-child \r\n    {\r\n        cursor: move;\r\n    }\r\n    #tabdr" +
                    "ag > a:first-child:hover\r\n    {\r\n        text-decoration: none;\r\n        colo" +
                    "r: #0084B4;\r\n    }\r\n    #menuheader ul li\r\n    {\r\n        float: left; \r\n" +
                    "        min-height: 15px;\r\n    }\r\n    \r\n    .globalSq\r\n    {\r\n        wid" +
                    "th: 8px;\r\n        height: 8px;\r\n        background: #0084B4;\r\n        displa" +
                    "y: inline-block;\r\n    }\r\n    \r\n    #tabdrag a\r\n    {\r\n        cursor: move;  " +
                    "  \r\n    } \r\n    \r\n    #tabdrag a:hover\r\n    {\r\n        text-decoration: n" +
                    "one;\r\n        color: #0084B4; \r\n    } \r\n    \r\n    #tabdrag a img\r\n    {\r\n   " +
                    "     cursor: pointer;    \r\n    }    \r\n    \r\n</style>\r\n\r\n    <script type" +
                    "=\"text/javascript\">\r\n       \r\n\r\n        //Todo: onresize -> timeout + funct" +
                    "ion after timeout -> trigger $(.drbox).trigger(\"resize\")\r\n\r\n        var widCount " +
                    "= ");
            
            // Written as a bare JavaScript number literal, for example "var widCount = 3;". The
            // script adds one when a widget is dropped in and subtracts one when a widget is
            // deleted. When it is 0 at load, the add-widgets panel opens.
            @__w.Write(NumberOfWidgets);
            
            // DeleteTab refuses to act when only one .selecttab link exists, which is the last
            // remaining tab. Otherwise it asks for confirmation and posts DeleteTabs. A reply of
            // "0" means the server refused. Any other reply is taken as the tab id to navigate to.
            @__w.Write(";\r\n        var widgetLoadedCount = 0;\r\n        var isGlobalPage = false;\r\n   " +
                    "     $.ajaxSetup({ cache: false });\r\n\r\n       function DeleteTab(obj) {\r\n         " +
                    "   if($(\".selecttab\").length == 1) {\r\n                CustomAlert(\"Last ta" +
                    "b can not be deleted.\", \"Warning\", \"warning\");\r\n                return false;\r" +
                    "\n            }else {\r\n\r\n                CustomConfirmdialog(\'Are you sure you" +
                    " want to delete this tab?\', function(data) {\r\n                    if (data) {\r" +
                    "\n                        $.post(\'");
            
            // PathPrefix is placed in front of every handler, page and image URL in the script and
            // the body. All links therefore resolve against the same application root.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'DeleteTabs\', ID: jQuery(obj).parent().attr(\'x" +
                    "ml:lang\'), PageID: \'");
            
            // The current user's PageId is sent with DeleteTabs, together with the tab id stored
            // in the clicked link's parent xml:lang attribute and the page's own tabID.
            @__w.Write(LS.User.Current().PageId);
            
            @__w.Write("\', tabID: ");
            
            @__w.Write(tabID);
            
            @__w.Write(" , _: $.now()}, function(data2) {\r\n                            if (data2 == \"0" +
                    "\") {\r\n                                CustomAlert(\"Last tab can not be delet" +
                    "ed.\", \"Warning\", \"warning\");\r\n                            } else {\r\n         " +
                    "                       window.document.location.href = \"default.aspx?tabid=\" + d" +
                    "ata2;\r\n                            }\r\n                        });\r\n          " +
                    "          }\r\n                });\r\n            }\r\n            return false;\r\n" +
                    "        }\r\n        $(document).ready(function() {\r\n            window.WidgetInte" +
                    "rvals = new Object();\r\n\r\n            //TODO: improve, no querystring\r\n           ");
            
            
            // The query flag save=1 is the one the template-change handler below adds to its
            // redirect. After choosing a layout, the page therefore reloads with the add-widgets
            // panel open again.
            if (Request.QueryString["save"] == "1")
            {

            
            @__w.Write("AddWidgetsToggle();");
            
            
            }

            
            // Changing the template radio list posts the chosen value (1 to 8) with the current
            // tabID to usersettings.aspx?action=savetemplate. The page then reloads on
            // default.aspx with the same tabID and save=1.
            @__w.Write("\r\n            $(\".templatelist input\").on(\"change\", function(event) {\r\n             " +
                    "   event.preventDefault();\r\n                $.post(\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("usersettings.aspx?action=savetemplate&tabID=");
            
            @__w.Write(tabID);
            
            @__w.Write("&template=\"+$(this).val(), \"\", function(data) {\r\n\r\n                    window.toggl" +
                    "ehead = true;\r\n                    window.location =\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("default.aspx?tabID=");
            
            @__w.Write(tabID);
            
            // The column sort handler tells two cases apart by whether the dropped item contains a
            // .widgetLnk anchor. Entries from the widget list do, so they are treated as new
            // widgets. Existing dragboxes do not, so they are treated as moves within or between
            // columns.
            @__w.Write("&save=1\";\r\n                });\r\n            });\r\n            if (widCount == " +
                    "0)\r\n                AddWidgetsToggle();\r\n\r\n            $(\".deleteTab\").on(\"cli" +
                    "ck\", function(event) {\r\n                event.preventDefault();\r\n            " +
                    "});\r\n\r\n            $(\'.column\').sortable({\r\n                connectWith: \'.col" +
                    "umn\',\r\n                handle: \'.arrow-4\',\r\n                cursor: \'move\',\r\n  " +
                    "             // cursorAt: {top: 0, right: 0},\r\n                tolerance: \'poin" +
                    "ter\',\r\n                placeholder: \'placeholder\',\r\n                forcePlace" +
                    "holderSize: true,\r\n                opacity: 0.8,\r\n                stop: function(" +
                    "event, ui) {\r\n                    //Add new widget from drag\r\n                    " +
                    "\r\n                    var divID = $(ui.item).parent().attr(\"id\");\r\n            " +
                    "        if ($(ui.item).has(\'.widgetLnk\').length > 0) {\r\n\r\n                    " +
                    "    widCount++; //add Widget to counter\r\n                        var id = $(ui.i" +
                    "tem).attr(\'xml:lang\');\r\n                        $(ui.item).replaceWith(\"<div cla" +
                    "ss=\'ui-widget msg\'><div class=\'ui-state-highlight ui-corner-all\' style=\'padding: " +
                    "0pt 0.7em; margin-top: 20px;\'> <p><span class=\'ui-icon ui-icon-info\' style=\'floa" +
                    "t: left; margin-right: 0.3em;\'></span><strong>Adding widget</strong> ...</p></div>" +
                    "</div>\");\r\n                        \r\n                        $.post(\'");
            
            // For a new widget, the dropped item is first replaced by an "Adding widget" message
            // box (.msg). The script then posts GetWidgets with the widget's xml:lang id, the
            // target column's xml:lang and the current tabID.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'GetWidgets\', ID: id, column: $(this).attr(\"x" +
                    "ml:lang\"), tabID: \"");
            
            @__w.Write(tabID);
            
            // A successful reply is a pipe-separated string. txt[0] is the new box id, txt[1] the
            // title, txt[2] the icon path, txt[3] is 'true' when editing is allowed, and txt[4] is
            // the URL that returns the widget's body. The replies "error" and "nopermissions" are
            // handled separately further down.
            @__w.Write("\", _: $.now() }, function(data) {\r\n                           if (data != \"err" +
                    "or\" && data != \"nopermissions\") {\r\n                                var txt = data" +
                    ".split(\'|\');\r\n                                if (txt[3] == \'true\') { //chec" +
                    "k on edit-capabilities\r\n                                    $(\'.msg\').replaceW" +
                    "ith($(\"<div class=\'dragbox drbox\' xml:lang=\'\" + txt[0] + \"\'><div class=\'box_to" +
                    "p\' style=\'padding-left:4px;\'> <div><img id=\'WIcon\" + txt[0] + \"\' src=\'\" + (\"");
            
            // The icon src is built in two parts. If txt[2] already begins with PathPrefix, the
            // first part is just "/", otherwise it is PathPrefix. A leading slash is then cut from
            // txt[2]. With prefix "/app/", "/app/img/a.png" becomes "/" + "app/img/a.png", and
            // "img/a.png" becomes "/app/" + "img/a.png".
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\" == txt[2].substring(0, \"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\".length) ? \"/\" : \"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\") + (txt[2][0] == \'/\' ? txt[2].substring(1) : txt[2]) + \"\' style=\'margin-bot" +
                    "tom:-4px;\' height=\'16\' width=\'16\'\\/><\\/div><span id=\'WTitle\" + txt[0] + \"\'> \"" +
                    " + txt[1] + \" <\\/span><img class=\'DeleteWidget\' src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/close.png\'  height=\'16\' width=\'16\' title=\'");
            
            // Tooltip text is translated with JSON encoding and then JavaScript-string encoded.
            // The result is placed inside a single-quoted HTML attribute, which in turn sits
            // inside a double-quoted JavaScript string.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.JSON)));
            
            @__w.Write("\' onclick=\'DeleteWidget(this)\'\\/><img class=\'arrow-4\' src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/move.png\' height=\'16\' width=\'16\' title=\'");
            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.JSON)));
            
            @__w.Write("\'\\/><img class=\'editb\' src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/edit.png\' title=\'");
            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.JSON)));
            
            // Only this branch, where txt[3] is 'true', adds the Edit icon that calls EditWidget.
            // Both branches add a box_main div with id "drbox" plus the widget id, showing a
            // loading image until the body arrives.
            @__w.Write("\' onclick=\'EditWidget(this)\'\\/><\\/div><\\/div>\").append(\"<div id=\'drbox\" + txt[0" +
                    "] + \"\' class=\'box_main\'><div style=\'text-align:center\'><img src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/loading.gif\' width=\'32\' height=\'32\'\\/><\\/div><\\/div>\"));\r\n                " +
                    "                } else {\r\n                                    $(\'.msg\').replac" +
                    "eWith($(\"<div class=\'dragbox drbox\' xml:lang=\'\" + txt[0] + \"\'><div class=\'box_top" +
                    "\' style=\'padding-left:4px;\'> <div><img id=\'WIcon\" + txt[0] + \"\' src=\'\" + (\"");
            
            // This branch builds the same header markup as the editable one but leaves out the
            // Edit icon. Changes to the box layout have to be made in both branches.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\" == txt[2].substring(0, \"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\".length) ? \"/\" : \"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("\") + (txt[2][0] == \'/\' ? txt[2].substring(1) : txt[2]) + \"\' style=\'margin-bot" +
                    "tom:-4px;\' height=\'16\' width=\'16\'\\/><\\/div><span id=\'WTitle\" + txt[0] + \"\'> \"" +
                    " + txt[1] + \" <\\/span><img class=\'DeleteWidget\' src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/close.png\' height=\'16\' width=\'16\'  title=\'");
            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.JSON)));
            
            @__w.Write("\' onclick=\'DeleteWidget(this)\'\\/><img class=\'arrow-4\' src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/move.png\' height=\'16\' width=\'16\' title=\'");
            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.JSON)));
            
            @__w.Write("\'\\/><\\/div><\\/div>\").append(\"<div id=\'drbox\" + txt[0] + \"\' class=\'box_main\'><" +
                    "div style=\'text-align:center\'><img src=\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            // After the box is placed, every dragbox in the target column is posted with Sort. The
            // row is the 1-based position (index + 1) and the column comes from the parent's
            // xml:lang. The widget body is then fetched from txt[4] with TabControlID set to
            // txt[0], and EditWidget opens its edit panel.
            @__w.Write("images/loading.gif\' width=\'32\' height=\'32\'\\/><\\/div><\\/div>\"));\r\n                                }\r\n" +
                    "                                $(ui.draggable).addClass(\"drag\");\r\n\r\n     " +
                    "                          $(\'#\' + divID).each(function() {\r\n                    " +
                    "                jQuery(this).find(\'.dragbox\').each(function(index) {\r\n           " +
                    "                             $.post(\'");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'Sort\', ID: $(this).attr(\'xml:lang\'), row" +
                    ": index + 1, column: $(this).parent().attr(\'xml:lang\'), _: $.now() }, function(d" +
                    "ata) { \r\n                                    });\r\n\r\n                              " +
                    "      });\r\n\r\n                                });\r\n                               \r\n" +
                    "                                $.get(txt[4], { TabControlID: txt[0], _: $.n" +
                    "ow() }, function(data) {\r\n                                    $(\'#drbox\' + txt[0" +
                    "]).html(\"\");\r\n                                    $(\'#drbox\' + txt[0]).append" +
                    "(data);\r\n                                    EditWidget($(\'#drbox\' + txt[0]));/" +
                    "/open edit\r\n                                });\r\n\r\n                            } " +
                    "else if (data == \"nopermissions\") {\r\n                               CustomAlert" +
                    "(\"You have no permissions to add widgets to this shared tab.\",\r\n                 " +
                    "                  \"Error\",\r\n                                   \"Error\");\r\n       " +
                    "                        $(\'.msg\').hide();\r\n                           } \r\n        " +
                    "                   else\r\n                            {\r\n                           " +
                    "    alert(\'error in control\');\r\n                               $(\'.msg\').replace" +
                    "With(\'\');\r\n                                //Loading(\'MessageDialog\', false);\r\n   " +
                    "                         }\r\n                        });\r\n\r\n                   " +
                    " } else {\r\n                        \r\n                        $(\'.searchR" +
                    "eportWidget\').each(function() {\r\n                            getReports($(this" +
                    ").attr(\'rel\'));\r\n                        });\r\n\r\n \t\t\t\t\t\t$(ui.item).trigger" +
                    "(\"resize\"); //trigger resize event drbox\r\n                        $(\'#\' + divID" +
                    ").each(function() {\r\n                            jQuery(this).find(\'.dragbox\').ea" +
                    "ch(function(index) {\r\n                                $.post(\'");
            
            // For a moved widget, report widgets are reloaded and the item gets a resize event.
            // Sort is then posted for each dragbox in the column the item landed in, again with
            // 1-based row numbers.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'Sort\', ID: $(this).attr(\'xml:lang\'), row" +
                    ": index + 1, column: $(this).parent().attr(\'xml:lang\'), _: $.now() }, function(d" +
                    "ata) {\r\n\r\n                                });\r\n                            });\r\n\r\n" +
                    "                        });\r\n                    }\r\n                    /*Pas" +
                    "s sortorder variable to server using ajax to save state*/\r\n                }" +
                    "\r\n            });\r\n           \r\n            //makes the edit panel visible ins" +
                    "ide a widget when clicking on \"edit\" \r\n              $(\'.editb\').click(function" +
                    "(event) {\r\n                event.preventDefault();\r\n                $(this).paren" +
                    "ts(\".dragbox:first\").find(\".editpanel\").toggle();\r\n                $(this).paren" +
                    "ts(\'.dragbox\').find(\'.editpanel\').find(\'input\').first().focus();\r\n            });" +
                    "\r\n\r\n            $(\'.column\').bind(\'mousedown\', function(e) {\r\n                e.st" +
                    "opPropagation();\r\n            });\r\n            $(\".drag\").draggable({\r\n          " +
                    "      distance:0,\r\n                connectToSortable: \'.column, #menuheader ul li" +
                    "\',\r\n                revert: \"false\",\r\n                helper: \"clone\",\r\n       " +
                    "         appendTo: \"body\",\r\n                cancel: \'.close, .minimize, input\'\r\n " +
                    "           });\r\n            \r\n            $(\"#menuheader ul\").sortable({\r\n\r\n        " +
                    "        placeholder: \'ui-state-highlight\', \r\n    \t        tolerance: \'pointer" +
                    "\',\r\n                items: \"li:not(.nodrop)\",\r\n                cancel: \".nodra" +
                    "g\",\r\n                forcePlaceholderSize:true,\r\n                start: function" +
                    "(e, ui){\r\n                    ui.helper.height(\'15\');\r\n                    ui.p" +
                    "laceholder.height(\'15\');\r\n                },\r\n                change: function(e" +
                    "vent, ui){\r\n                    \r\n\r\n                    if(ui.placeholder.index(" +
                    ") == 0){\r\n                         $(ui.placeholder).hide();\r\n                   " +
                    " }\r\n\r\n                },\r\n    \t        stop: function(event, ui) {\r\n            " +
                    "        var prId = \"0\";\r\n                    if($(ui.item).prev().attr(\'id\') !" +
                    "= undefined) {\r\n                        prId = $(ui.item).prev().attr(\'id\').repla" +
                    "ce(\'tabid\', \'\');\r\n                    }\r\n\r\n                    var order = \'\';" +
                    "\r\n                    $(\'#menuheader ul li\').each(function () {\r\n               " +
                    "         if(order != \'\') order += \',\';\r\n                        order += $(th" +
                    "is).attr(\'id\').substring(5); \r\n                    });\r\n                    $.po" +
                    "st(\'");
            
            // After a tab is dragged, order is built from the ids of all li elements, with the
            // first five characters removed. Ids have the form "tabid" plus a number, so "tabid12"
            // becomes "12" and three tabs give a value like "12,7,30". A JSON reply with Error set
            // cancels the sort and shows Emsg.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'ChangeTabOrder\', order: order }, function(d" +
                    "ata) {\r\n    \t\t                var dat = JSON.parse(data);\r\n                       " +
                    "     if(dat.Error) {\r\n                                $(this).sortable(\'cancel\')" +
                    ";\r\n                                CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n  " +
                    "                          }\r\n                    });\r\n    \t        }\r\n      " +
                    "      });\r\n\r\n            $(\'.DeleteWidget\').click(function(event) {\r\n           " +
                    "     event.preventDefault();\r\n                var element = $(this);\r\n           " +
                    "     CustomConfirmdialog(\'Are you sure you want to delete this widget?\', function" +
                    "(data) {\r\n                    if (data) {\r\n                        var $portlet =" +
                    " element.parents(\'.dragbox\');\r\n                        $.post(\'");
            
            // DeleteWidgets is posted with the box's xml:lang id. When the reply arrives, the
            // timer stored under that id in window.WidgetIntervals is cleared and the box is
            // removed. widCount is lowered right after the post is sent, without waiting for the
            // reply.
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("WidgetHandler.ashx\', { MethodName: \'DeleteWidgets\', ID: $portlet.attr(\'xml:lang" +
                    "\'), _: $.now() }, function(data2) {\r\n                      \r\n                       " +
                    " clearInterval(window.WidgetIntervals[$portlet.attr(\'xml:lang\')]);\r\n              " +
                    "            $portlet.remove();\r\n                        });\r\n                     " +
                    "   widCount--;\r\n                        RefreshGUI();\r\n                    }\r\n  " +
                    "              });\r\n            });\r\n\r\n            $(document).on(\'click\', \'.ed" +
                    "itTab\', function(event) {\r\n                event.preventDefault();\r\n             " +
                    "   var from = $(this).parent().find(\".selecttab\");\r\n\r\n                //ShowD" +
                    "ialog($(this).attr(\"href\"), $(this).attr(\"rel\"));\r\n                StandardDialo" +
                    "g($(this).attr(\"href\"), $(this).attr(\"rel\"), function(data) {\r\n                  " +
                    "  $(from).text(data); //htmlEncode()\r\n                    location.reload();\r\n   " +
                    "             });\r\n                \r\n                return false;\r\n            });\r\n\r\n" +
                    "            $(\".addnewtab\").on(\"click\", function(event) {\r\n                even" +
                    "t.preventDefault();\r\n                \r\n                StandardDialog($(this).attr(" +
                    "\"href\"), $(this).attr(\"rel\"), function(data) {\r\n                    if(data != \"" +
                    "0\") window.document.location.href = \"default.aspx?tabid=\" + data;\r\n              " +
                    "  });\r\n            });\r\n            \r\n            \r\n\r\n\r\n            if (widCount " +
                    "<= 0) {\r\n                if (!$(\'.pageHeader\').is(\":visible\")) $(\'.pageHeader" +
                    "\').toggle();\r\n            }\r\n            \r\n            $(\"body\").on(\"click\", \"" +
                    ".drbox form .widgetssavebutton\",function(event) {\r\n                var from = thi" +
                    "s;\r\n                var form = $(this).closest(\"form\");\r\n                form.va" +
                    "lidate({\r\n                    errorPlacement: function (error, element) {\r\n\r\n    " +
                    "                },\r\n                    invalidHandler: function (e, validator) " +
                    "{\r\n                        var errors = validator.numberOfInvalids();\r\n         " +
                    "               if (errors) {\r\n\r\n                           $(form).find(\"div.verr" +
                    "or\").remove();\r\n                            $(form).find(\".editpanel\").append(" +
                    "\"<div class=\'verror\' />\");\r\n\r\n\r\n                            var message = \"\";\r\n" +
                    "                      \r\n                            $(validator.errorList).each" +
                    "(function (key, val) {\r\n                                //only add unique error" +
                    "s\r\n                                if (message.indexOf(val.message) == -1) message " +
                    "+= \"<span class=\'rred\'>* \" + val.message + \"</span><br />\";\r\n                     " +
                    "       });\r\n                            $(form).find(\"div.verror\").html(messag" +
                    "e);\r\n                            $(form).find(\"div.verror\").show();\r\n             " +
                    "           } else {\r\n                            $(form).find(\"div.verror\").hide(" +
                    ");\r\n                        }\r\n                    }\r\n                });\r\n    " +
                    "            var isValid = form.valid();\r\n\r\n\r\n                if (isValid) {\r\n   " +
                    "             \r\n                    var portlet = $(from).closest(\".dragbox\");\r" +
                    "\n                    $.post(form.attr(\"action\"), form.serialize(), function(resu" +
                    "lt) {\r\n                        $(\'#drbox\' + portlet.attr(\"xml:lang\")).html(result);\r" +
                    "\n                    });\r\n                }\r\n\r\n                return false; \r" +
                    "\n          \r\n\r\n            });\r\n\r\n\r\n\r\n             //makes the widgets visible" +
                    " when clicking on \"add content\"\r\n            $(\'#addc\').click(function(event) " +
                    "{\r\n                event.preventDefault();\r\n                AddWidgetsToggle();\r" +
                    "\n            });\r\n            ");
            
            // Loadertext is written directly into the ready handler as a script statement, and the
            // literal that follows ends it with a semicolon.
            @__w.Write(Loadertext);
            
            @__w.Write(";\r\n\r\n            ");
            
            // On a global tab, users without the Adminpage permission get a script that removes
            // the delete, move, edit, tab-edit, tab-delete and add-content controls and hides the
            // header panel. The server decides whether this script is emitted.
            if (this.isGlobal == true && !LS.User.Current().IsInRole(LS.Enums.Permission.Adminpage))
            {

            
            @__w.Write(" \r\n                $(\".DeleteWidget, .arrow-4, .editb, #btnDeleteTab, .editTa" +
                    "b, #addc\").remove();\r\n                $(\'#MainContent_pageHeader\').hide();\r\n  " +
                    "          ");
            
            }

            
            // Only users without the Adminpage permission get the line that removes the
            // #globalConfig element in the browser.
            if (!LS.User.Current().IsInRole(LS.Enums.Permission.Adminpage))
            {

            
            @__w.Write(" \r\n                $(\"#globalConfig\").remove();\r\n            ");
            
            }

            
            // This closes the ready handler. Clicks on the active tab's first link inside #tabdrag
            // are cancelled, because that link is used as the drag handle for reordering tabs and
            // should not navigate.
            @__w.Write("\r\n        });\r\n// end document ready\r\n\r\n        $(document).on(\'click\', \'#tabd" +
                    "rag a:first-child\', function(e) {\r\n            e.preventDefault();\r\n        })" +
                    ";\r\n    </script>\r\n");
            
        }
        
        /// <summary>
        /// Creates the menubar div, stores it in Div1 and attaches __RenderDiv1 as its render
        /// delegate. No children are parsed into it, so all of its content comes from that
        /// delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlDiv1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.Div1 = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.ID = "Div1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "menubar");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "*height: auto;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderDiv1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the tab strip as one li per row of the master page's dsTabs, followed by the Add
        /// Widgets and Add New Tab links. The ids and classes written here are the ones the head
        /// script looks up.
        /// </summary>
        private void @__RenderDiv1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <div id=\"menuheader\">\r\n                <div><ul style=\"float" +
                    ":left; list-style:none; padding: 0px; margin: 0px;\">\r\n                    ");
            
            int i = 0;
            
            // Master is cast to the main class to reach dsTabs, so the page only works under that
            // master type. Each row must provide tabid, GlobalTabs and TabName values.
            foreach (System.Data.DataRow tRow in ((global::main)(this.Master)).dsTabs.Rows) {
                
                i = (i + 1);
                
                @__w.Write("\r\n                           <li id=\"tabid");
                
                @__w.Write(tRow["tabid"].ToString());
                
                @__w.Write("\">\r\n                           ");
                
                // The active tab is found by comparing strings: a tabID of 12 matches a row whose
                // tabid value prints as "12". The active tab gets white-bordered edge images and a
                // grey-bordered style is used for the rest. The same test is repeated below for
                // the id, background, edit link and right edge.
                if ((tRow["tabid"].ToString() == tabID.ToString())) {
                    
                    @__w.Write("\r\n                            <div style=\"float: left; margin-left: 4px" +
                            ";\">\r\n                                <img src=\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("images/tablw.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #FFFFFF;\"/>");
                    
                    @__w.Write("</div>\r\n                            ");
                    
                } else {
                    
                    @__w.Write("\r\n                            <div style=\"float: left; margin-left: 4px" +
                            ";\">\r\n                                <img src=\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("images/tabl.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid" +
                            " #cccccc;\"/>");
                    
                    @__w.Write("</div>\r\n                        ");
                    
                }

                
                @__w.Write("\r\n\r\n                    <div ");
                
                // Only the active tab's div gets id="tabdrag". This is the element that the head
                // CSS styles as a move handle and whose first link click the script cancels.
                if ((tRow["tabid"].ToString() == tabID.ToString())) {
                    
                    @__w.Write("id=\"tabdrag\"");
                    
                }

                
                @__w.Write(" style=\"float:left;height:18px;");
                
                if ((tRow["tabid"].ToString() == tabID.ToString())) {
                    
                    @__w.Write("background-image:url(images/tabbackw.png);border-bottom:1px solid #FFFFFF;");
                    
                } else {
                    
                    @__w.Write("background-image:url(images/tabback.png);border-bottom:1px solid #cccccc;");
                    
                }

                
                @__w.Write("padding:3px 5px 0px 5px;\">\r\n                            ");
                
                // The GlobalTabs value is compared with "True", the string a true Boolean value
                // produces. Matching tabs get the small square globalSq marker before the name.
                if ((tRow["GlobalTabs"].ToString() == "True")) {
                    
                    @__w.Write(" <span class=\"globalSq\"></span>  ");
                    
                }

                
                @__w.Write(" \r\n                            <a class=\"selecttab\" style=\"margin-left" +
                        ": 2px; margin-right: 2px;\" href=\"");
                
                @__w.Write(LS.General.PathPrefix());
                
                @__w.Write("Default.aspx?tabID=");
                
                @__w.Write(tRow["tabid"]);
                
                @__w.Write("\">\r\n                            ");
                
                // The tab name is HTML-encoded before being written as link text, so markup
                // characters in a name are shown as text.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(tRow["TabName"].ToString()));
                
                @__w.Write("</a>\r\n                            \r\n                            ");
                
                // Only the active tab gets the editTab link to EditTab.aspx. The script opens it
                // in StandardDialog, writes the returned text into the tab link and reloads the
                // page.
                if ((tRow["tabid"].ToString() == tabID.ToString())) {
                    
                    @__w.Write("\r\n                            <a class=\"editTab\" rel=\"Edit Tab\" href=" +
                            "\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("EditTab.aspx?tabID=");
                    
                    @__w.Write(tRow["tabid"].ToString());
                    
                    @__w.Write("\"><img src=\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("images/editsm.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-lef" +
                            "t: 4px;\" /></a>\r\n                            ");
                    
                }

                
                @__w.Write("\r\n                    </div>\r\n                    ");
                
                if ((tRow["tabid"].ToString() == tabID.ToString())) {
                    
                    @__w.Write("\r\n                    <div style=\"float: left;\">\r\n                  " +
                            "      <img src=\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" width=\"3\" he" +
                            "ight=\"21\"/>");
                    
                    @__w.Write("</div>\r\n                    ");
                    
                } else {
                    
                    @__w.Write("\r\n                    <div style=\"float: left;\">\r\n                  " +
                            "      <img src=\"");
                    
                    @__w.Write(LS.General.PathPrefix());
                    
                    @__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\" width=\"3\" hei" +
                            "ght=\"21\"/>");
                    
                    @__w.Write("</div>\r\n                    ");
                    
                }

                
                @__w.Write("\r\n                    </li>\r\n\r\n                ");
                
            }
            
            // After the loop come the #addc link, which toggles the widget panel through
            // AddWidgetsToggle, and the .addnewtab link. The .addnewtab link opens AddTabs.aspx in
            // a dialog and navigates to the new tab id unless the dialog returns "0".
            @__w.Write("</ul>\r\n                <div style=\"float: left;padding-top:3px;\">\r\n              " +
                    "      &nbsp;&nbsp;<span class=\"sml\"><a href=\"#\" id=\"addc\" style=\"cursor: pointe" +
                    "r;\"><img\r\n                        src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/plus.png\" width=\"11\" height=\"11\" />\r\n                        Add Widget" +
                    "s</a>&nbsp;&nbsp;<a class=\"addnewtab dialog\" rel=\"Add Tab\" href=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("AddTabs.aspx\"><img\r\n                            src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/plus.png\" width=\"11\" height=\"11\" />\r\n                            Add Ne" +
                    "w Tab</a></span></div>\r\n            </div>\r\n            <div class=\"clearall" +
                    "\"></div>\r\n        ");
            
        }
        
        /// <summary>
        /// Creates the div with id "body", stores it in the body field and adds the menubar from
        /// __BuildControlDiv1 between two whitespace literals. With no render delegate, it renders
        /// those children normally.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlbody() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.body = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "body";
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            
            @__ctrl1 = this.@__BuildControlDiv1();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Each of the eight ListItem builders makes one layout choice. Its Value is the template
        /// number later posted to savetemplate, and its Text is an img tag for the matching
        /// template picture, which becomes the radio button's label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            
            @__ctrl.Text = "<img src=\"images/template1.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            
            @__ctrl.Text = "<img src=\"images/template2.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            
            @__ctrl.Text = "<img src=\"images/template3.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            
            @__ctrl.Text = "<img src=\"images/template4.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            
            @__ctrl.Text = "<img src=\"images/template5.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "6";
            
            @__ctrl.Text = "<img src=\"images/template6.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "7";
            
            @__ctrl.Text = "<img src=\"images/template7.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "8";
            
            @__ctrl.Text = "<img src=\"images/template8.png\" height=\"19\" width=\"60\"/>";
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the eight template items in order, so Value "1" is first and Value "8" is last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            
            System.Web.UI.WebControls.ListItem @__ctrl1;
            
            @__ctrl1 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl1);
            
            System.Web.UI.WebControls.ListItem @__ctrl2;
            
            @__ctrl2 = this.@__BuildControl__control4();
            @__ctrl.Add(@__ctrl2);
            
            System.Web.UI.WebControls.ListItem @__ctrl3;
            
            @__ctrl3 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl3);
            
            System.Web.UI.WebControls.ListItem @__ctrl4;
            
            @__ctrl4 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl4);
            
            System.Web.UI.WebControls.ListItem @__ctrl5;
            
            @__ctrl5 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl5);
            
            System.Web.UI.WebControls.ListItem @__ctrl6;
            
            @__ctrl6 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl6);
            
            System.Web.UI.WebControls.ListItem @__ctrl7;
            
            @__ctrl7 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl7);
            
            System.Web.UI.WebControls.ListItem @__ctrl8;
            
            @__ctrl8 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl8);
        }
        
        /// <summary>
        /// The templatelist CSS class is what the head script's ".templatelist input" change
        /// handler selects. AutoPostBack is off because that script saves the choice. With two
        /// repeat columns, the eight items form four rows of two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RadioButtonList @__BuildControltemplate() {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            this.template = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Applies the page's theme skin to the list before its properties are set below.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "template";
            @__ctrl.CssClass = "templatelist";
            @__ctrl.AutoPostBack = false;
            @__ctrl.RepeatColumns = 2;
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }
        
        /// <summary>
        /// A DataBoundLiteralControl(4, 3) alternates four fixed strings with three bound ones:
        /// text, ControlID, text, Icon, text, Controlname, text. ControlID fills the xml:lang
        /// attribute that the drop handler reads as the widget id, Icon fills the img src, and
        /// Controlname becomes the link text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(4, 3);
            @__ctrl.TemplateControl = this;
            
            @__ctrl.SetStaticString(0, "\r\n                                <div xml:lang=\"");
            
            @__ctrl.SetStaticString(1, "\" class=\"drag\">\r\n                                    <img style=\"margin-bottom" +
                    ": -5px;\" src=\"");
            
            @__ctrl.SetStaticString(2, "\" width=\"16\" height=\"16\"/>\r\n                                    <a c" +
                    "lass=\"widgetLnk\" title=\"Drag and drop this widget below\" href=\"#1\">\r\n                                        ");
            
            @__ctrl.SetStaticString(3, "</a>\r\n                                </div>\r\n                  " +
                    "          ");
            
            // The three bound slots are only filled when DataBinding is raised for this literal,
            // which happens once for each item the DataList binds.
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control12);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the three bound slots of the widget entry from the current data item through Eval,
        /// converting each value to a string with the current culture. Slot order must match the
        /// static strings set in __BuildControl__control12.
        /// </summary>
        public void @__DataBind__control12(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem Container;
            Container = ((System.Web.UI.WebControls.DataListItem)(@__ctrl.BindingContainer));
            
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("ControlID"), System.Globalization.CultureInfo.CurrentCulture));
            
            // Eval with the "{0}" format only turns the Icon value into its plain string form.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.Eval("Icon", "{0}"), System.Globalization.CultureInfo.CurrentCulture));
            
            @__ctrl.SetDataBoundString(2, System.Convert.ToString(this.Eval("Controlname"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        /// <summary>
        /// Used as the DataList's item template. Each data item gets its own container with a fresh
        /// bound literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control11(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            System.Web.UI.DataBoundLiteralControl @__ctrl1;
            
            @__ctrl1 = this.@__BuildControl__control12();
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        /// <summary>
        /// Creates the DataList of addable widgets and stores it in listDiv. Its item template
        /// comes from __BuildControl__control11.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DataList @__BuildControllistDiv() {
            System.Web.UI.WebControls.DataList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DataList();
            this.listDiv = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.ApplyStyleSheetSkin(this);
            
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control11));
            
            @__ctrl.ID = "listDiv";
            // With four columns and vertical direction, items fill each column top to bottom
            // before moving right. For example, eight items give two rows, with items 1 and 2 in
            // the first column.
            @__ctrl.RepeatColumns = 4;
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the add-widgets panel, which starts hidden with display:none. The script shows
        /// it when widCount is 0 at load or when AddWidgetsToggle runs. The template list is added
        /// first and listDiv second, and __RenderpageHeader depends on that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpageHeader() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.pageHeader = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "pageHeader";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pageHeader");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;float:left;");
            
            System.Web.UI.WebControls.RadioButtonList @__ctrl1;
            
            @__ctrl1 = this.@__BuildControltemplate();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            System.Web.UI.WebControls.DataList @__ctrl2;
            
            @__ctrl2 = this.@__BuildControllistDiv();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderpageHeader));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lays out the panel as a table. parameterContainer is the pageHeader div, so Controls[0]
        /// is the template radio list and Controls[1] is the widget DataList. Changing the order in
        /// which they are added in __BuildControlpageHeader would swap them here.
        /// </summary>
        private void @__RenderpageHeader(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table style=\"background-color: #FFFFFF;\">\r\n            <tr>\r\n    " +
                    "            <td width=\"200\" valign=\"top\">\r\n                    ");
            
            parameterContainer.Controls[0].RenderControl(@__w);
            
            @__w.Write("\r\n                    <td align=\"left\" valign=\"top\">\r\n                    " +
                    "    ");
            
            parameterContainer.Controls[1].RenderControl(@__w);
            
            @__w.Write("\r\n                    </td>\r\n                    <td align=\"left\" va" +
                    "lign=\"bottom\"><img src=\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/dragdrop.png\" width=\"65\" height=\"70\" title=\"Drag & Drop Widgets to cust" +
                    "omize your page\" style=\"position:absolute;z-index:97;top:136px;\"/></td>\r\n       " +
                    "     </tr>\r\n        </table>\r\n        <div class=\"bluel\">\r\n        </div>\r\n " +
                    "   ");
            
        }
        
        /// <summary>
        /// Creates the empty mainWidgets div, which holds only whitespace here, and stores it in
        /// the mainWidgets field so other code on the page can reach it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmainWidgets() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.mainWidgets = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "mainWidgets";
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the MainContent placeholder in this order: the tab strip, an empty #testdialog,
        /// the hidden widget panel, a clearing div, mainWidgets, the #MessageDialog loading box and
        /// a hidden iframe named frmwidget.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlBodyContent(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            
            @__ctrl1 = this.@__BuildControlbody();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"testdialog\"></div>\r\n    "));
            
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            
            @__ctrl2 = this.@__BuildControlpageHeader();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div class=\"clear\">\r\n    </div>\r\n    "));
            
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            
            @__ctrl3 = this.@__BuildControlmainWidgets();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"MessageDialog\" title=\"Loading\" cl" +
                        "ass=\"hide\">\r\n        <div class=\"ajaxLoading\">\r\n        </div>\r\n    </div>\r\n" +
                        "    <iframe name=\"frmwidget\" style=\"display: none\"></iframe>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Sets the page to use ~/main.master with UTF-8 responses, and turns off view state and
        /// event validation. It calls InitializeCulture, then binds the two builders to the
        /// master's HeadContent and MainContent placeholders by name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up before the content templates are registered and before any
            // rendering uses the current culture, such as the Convert.ToString calls in data
            // binding.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlHeaderContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlBodyContent)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs once per request as the page is initialized. The base setup runs first, then the
        /// control tree is built, the shared file dependencies are attached, and request validation
        /// is turned on for later reads of the request's input collections.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that identifies this page type to the ASP.NET runtime.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1751366851;
        }
        
        /// <summary>
        /// Entry point of the IHttpHandler interface. It hands the request straight to the base
        /// page's processing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
