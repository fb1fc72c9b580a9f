/*
 * Serves the ~/asset.aspx page as an HTTP handler built on the asset page class. The constructor
 * sets the page path and, once per AppDomain, caches the list of files the page depends on in
 * static fields. __BuildControlContent1 and __BuildControlContent2 attach render methods to
 * content controls, so those controls are drawn by this class's code rather than by their
 * children. __RenderContent1 writes head markup: an IE compatibility meta tag, versioned script
 * and stylesheet links, and one inline jQuery script. That script drives the relations table, map
 * pins, port renaming (only for users with the AssetDetailsEdit permission), map scrolling and the
 * Citrix storage rows.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///asset class.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class asset_aspx : global::asset, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the AppDomain. It becomes true after the
        /// first constructor finishes the dependency setup, and later instances then skip that
        /// work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returned for the six paths below. It is
        /// written once and read by every instance, which is why it is typed as object rather than
        /// as a particular collection.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path on every instance, but builds the shared dependency list only
        /// while __initialized is still false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_aspx() {
            string[] dependencies;
            // Set before the static check, so each new instance has its path whether or not it is
            // the first one.
            this.AppRelativeVirtualPath = "~/asset.aspx";
            if ((global::ASP.asset_aspx.@__initialized == false)) {
                // The array has a fixed size of six, holding the page, both master pages with
                // their code files, and the page's code file; adding a dependency means raising
                // this size too.
                dependencies = new string[6];
                dependencies[0] = "~/asset.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/asset.aspx.cs";
                // The dependencies are stored before the flag is set, so an exception from the
                // wrapping call leaves __initialized false and the next instance tries again. If
                // the two lines were swapped, later instances would skip setup and leave the field
                // empty.
                global::ASP.asset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Registers __RenderContent1 as the render delegate of the given control. When that
        /// control renders, ASP.NET calls the delegate with the writer and the control as
        /// container, in place of the control's default child rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            
            #line 205 "asset.master"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the output by writing literal fragments and computed values one after another, so
        /// their order is exactly the order of the emitted HTML and script. Many literals stop in
        /// the middle of an attribute or a JavaScript string, and the next write fills in the
        /// value. Moving or dropping a single write therefore breaks the markup around it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 205 "asset.master"
            // The meta tag asks Internet Explorer to use IE7 emulation mode. The fragment ends
            // inside the first script's src attribute, which the next three writes complete.
            @__w.Write("\r\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=EmulateIE7\" />\r\n    <script src=\"" +
                    "");
#line default
#line hidden
            
            #line 207 "asset.master"
            // The prefix is written raw, with no encoding, directly before each relative asset
            // path.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 207 "asset.master"
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            
            #line default
            #line hidden
            
            #line 207 "asset.master"
            // The version value is HTML-encoded and placed after '?'. For example, a prefix of
            // "/app/" and a version of "5.1" give src="/app/js/jquery.smooth-scroll.min.js?5.1",
            // so the URL changes whenever that value changes.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 207 "asset.master"
            // Closes the smooth-scroll tag and opens the lightbox script tag, whose src is built
            // by the next three writes in the same way.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
            #line default
            #line hidden
            
            #line 208 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 208 "asset.master"
            @__w.Write("js/lightbox.js?");
            
            #line default
            #line hidden
            
            #line 208 "asset.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 208 "asset.master"
            // Closes the lightbox script and opens a stylesheet link; the same prefix, path and
            // version pattern fills its href.
            @__w.Write("\"  type=\"text/javascript\"></script>\r\n    <link href=\"");
            
            #line default
            #line hidden
            
            #line 209 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 209 "asset.master"
            @__w.Write("css/lightbox.css?");
            
            #line default
            #line hidden
            
            #line 209 "asset.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 209 "asset.master"
            // Closes the stylesheet link and opens the sorttable script tag.
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <script src=\"");
            
            #line default
            #line hidden
            
            #line 210 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 210 "asset.master"
            @__w.Write("js/sorttable.js?");
            
            #line default
            #line hidden
            
            #line 210 "asset.master"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            
            #line 210 "asset.master"
            // Closes the last external script and starts the inline script with page-wide flags
            // and showerrors, which unhides #errorbox. On document ready it makes
            // #userRelationsTable sortable inside try/catch, so a missing table does not stop the
            // handlers that follow. It copies the widths of the first five cells of the table's
            // second row onto #relationsNewHeader, since nth-child is 1-based and i runs from 1 to
            // 5. It redoes this on every resize, triggering one resize right away. The :Contains
            // selector compares upper-cased text, so ':Contains(abc)' matches "xABCy". The
            // #showallnames handler hides every pin label and shrinks each pin to 18px.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n       " +
                    " var mapscrolling = false;\r\n        var keypressed = false;\r\n        var loca" +
                    "tionfill = false;\r\n        function showerrors()\r\n        {\r\n\t        $(\'#er" +
                    "rorbox\').css(\"visibility\", \"visible\");\r\n\t        $(\'#errorbox\').css(\"height\"" +
                    ", \"auto\");\r\n        }\r\n     \r\n         $(document).ready(function () {\r\n\r\n   " +
                    "         try { sorttable.makeSortable($(\"#userRelationsTable\")[0]); } catch(e) {" +
                    "}\r\n\r\n            for(var i = 1; i < 6; i++) {\r\n                $(\'#relations" +
                    "NewHeader td:nth-child(\' + i + \')\').css(\'width\', $(\'#userRelationsTable tr:nth-" +
                    "child(2) td:nth-child(\' + i + \')\').width() + \'px\');\r\n            }\r\n         \r\n " +
                    "           $(window).resize(function() {\r\n                for(var i = 1; i < 6;" +
                    " i++) {\r\n                    $(\'#relationsNewHeader td:nth-child(\' + i + \')\').c" +
                    "ss(\'width\', $(\'#userRelationsTable tr:nth-child(2) td:nth-child(\' + i + \')\').wid" +
                    "th() + \'px\');\r\n                }\r\n            });\r\n         \r\n             i" +
                    "f (!$.browser.msie || parseInt($.browser.version) > 10 && parseInt($.browser.ver" +
                    "sion) < 8) {\r\n                 $(\'#mapparent\').append(\'<span id=\"mapshadow\" sty" +
                    "le=\"position: absolute; top: 0px; left: 0px; box-shadow: inset 0px 0px 3px 1px #" +
                    "555555; pointer-events: none;\"></span>\');\r\n             }\r\n             $(win" +
                    "dow).trigger(\'resize\');\r\n\r\n             $(\'#assetMenuLeft\').css({ \'position\': " +
                    "\'fixed\', \'width\': \'175px\'});\r\n             $(\'#assetcontent\').css(\'padding-le" +
                    "ft\', \'175px\');\r\n        });\r\n        \r\n        //IE contains fix\r\n        jQ" +
                    "uery.expr[\':\'].Contains = function (a, i, m) {\r\n            return (a.textConten" +
                    "t || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n       " +
                    " };\r\n\r\n        var shownames = true;\r\n        // code for location\r\n        $(doc" +
                    "ument).on(\'click\', \'#showallnames\', function (e) {\r\n            e.preventDefault" +
                    "();\r\n            if(shownames) {\r\n                $(\'#map .draggable span, #map" +
                    " .draggable div\').addClass(\'hiddenpin\');\r\n                $(\'#map .draggable\').c" +
                    "ss(\'width\', \'18px\');\r\n                $(\'#map .draggable .delmapasset\').hide();\r" +
                    "\n                $(this).parent().prev().find(\'img\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 242 "asset.master"
            // In the hide branch the toggle icon becomes eye.png; the prefix keeps the image path
            // rooted the same way as the scripts.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 242 "asset.master"
            // Ends the hide branch by setting shownames to false. The show branch removes
            // hiddenpin, shows the delete links again, calls setAllPins to resize the pins, and
            // then sets the icon.
            @__w.Write("images/eye.png\');\r\n                shownames = false;\r\n            }\r\n            " +
                    "else {\r\n                $(\'#map .draggable span, #map .draggable div\').removeCl" +
                    "ass(\'hiddenpin\');\r\n                $(\'#map .draggable .delmapasset\').show();\r\n  " +
                    "              setAllPins();\r\n                $(this).parent().prev().find(\'img\')" +
                    ".attr(\'src\', \'");
            
            #line default
            #line hidden
            
            #line 249 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 249 "asset.master"
            // The show branch sets eye-red.png and sets shownames back to true. Clicking one pin's
            // image toggles only that pin: if its span is not yet hidden it collapses to 18px;
            // otherwise it reopens and setSinglePin works out its width again.
            @__w.Write("images/eye-red.png\');\r\n                shownames = true;\r\n            }\r\n        " +
                    "});\r\n\r\n        $(document).on(\'click\', \'#map .draggable .dragimg\', function () " +
                    "{\r\n            if (!$(this).parent().find(\'span\').hasClass(\'hiddenpin\')) {\r\n     " +
                    "           $(this).parent().find(\'span, div\').addClass(\'hiddenpin\');\r\n          " +
                    "      $(this).parent().css(\'width\', \'18px\');\r\n                $(this).parent()." +
                    "find(\'.delmapasset\').hide();\r\n            }\r\n            else {\r\n               " +
                    " $(this).parent().find(\'span, div\').removeClass(\'hiddenpin\');\r\n                $(" +
                    "this).parent().find(\'.delmapasset\').show();\r\n                setSinglePin($(this)" +
                    ".parent());\r\n            }\r\n        });\r\n        \r\n        ");
#line default
#line hidden
            
            #line 264 "asset.master"
            // The port-renaming script below is written only for a user who holds
            // AssetDetailsEdit; other users' pages contain none of these handlers.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.AssetDetailsEdit))
            {
                
                #line default
                #line hidden
                
                #line 264 "asset.master"
                // Clicking a port name swaps the cell text for an input and keeps the old text in
                // data-original. The length check allows only one open editor at a time.
                // disableEnterKey returns false for key code 13, which stops Enter from submitting
                // the form. On focusout the tooltip is removed and the original text is put back.
                // On keyup with Enter the new value is sent, keyed by the cell's data-ifindex. The
                // fragment ends inside the $.post URL.
                @__w.Write("\r\n            $(document).on(\'click\', \'#switchinterfaces .portname\', function(e) {\r\n" +
                        "                if($(\'#portedittext\').length == 0) {\r\n                    var val = $(this).html();\r\n" +
                        "                    $(this).html(\'<input onKeyPress=\"return disableEnterKey(event)\" value=\"\' + val + \'\" data-original=\"\' + val + \'\" id=\"portedittext\" type=\"text\" style=\"width: 80px;\"/>\');\r\n" +
                        "                    $(this).append(\'<label id=\"yellowlabel\" class=\"tooltip\" style=\"position: absolute; margin-left: -136px; margin-top: 20px; padding: 3px; background-color: yellow; border: dashed 1px grey;\">Press \\\'Enter\\\' to save</label>\');\r\n" +
                        "                    $(\'#portedittext\').select();\r\n                }\r\n            });\r\n            \r\n" +
                        "            function disableEnterKey(e)\r\n            {\r\n                var key;      \r\n" +
                        "                if(window.event) key = window.event.keyCode; //IE\r\n" +
                        "                else key = e.which; //firefox      \r\n                return (key != 13);\r\n            }\r\n        \r\n" +
                        "            $(document).on(\'focusout\', \'#portedittext\', function () {\r\n                $(\'#yellowlabel\').remove();\r\n" +
                        "                $(this).parent().html($(this).data(\'original\'));\r\n            });\r\n\r\n" +
                        "            $(document).on(\'keyup\', \'#portedittext\', function(e) {\r\n                if (e.which == 13) {\r\n" +
                        "                    e.preventDefault();\r\n                    var ports = new Object();\r\n" +
                        "                    ports[$(this).parent().data(\'ifindex\')] = $(this).val();\r\n" +
                        "                    ifindex = $(this).data(\'ifindex\');\r\n                    $.post(\'");
#line default
#line hidden
                
                #line 294 "asset.master"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 294 "asset.master"
                // The action name and the assetid parameter name are written as fixed text, and
                // the id value follows.
                @__w.Write("AssetActions.aspx?action=editportname&assetid=");
                
                #line default
                #line hidden
                
                #line 294 "asset.master"
                // The asset id comes from the first row of the master page's DsAsset. The cast
                // throws if Master is not an assetmaster, and indexing Rows[0] throws if DsAsset
                // has no rows, so this branch needs a loaded asset row.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((assetmaster)(this.Master)).DsAsset.Rows[0]["AssetID"]));
                
                #line default
                #line hidden
                
                #line 294 "asset.master"
                // The ports map is sent as a JSON string, and the reply is parsed as JSON. If
                // Error is set, Emsg is shown through CustomAlert. Otherwise every row of
                // #switchinterfaces whose second cell matches the edited row's second cell gets
                // AddedRows[0][0] as its name; for example, all rows reading "eth0" are updated
                // together. The edited cell then replaces its input with that name. Returning
                // false stops the keyup from going any further.
                @__w.Write("\', { \"ports\": JSON.stringify(ports) }, function(data) {\r\n" +
                        "                        var dat = JSON.parse(data);\r\n                        if (dat.Error) {\r\n" +
                        "                            CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                        }\r\n" +
                        "                        else {\r\n" +
                        "                            var portname = $(\'#portedittext\').parent().parent().find(\'td:nth-child(2)\').html();\r\n" +
                        "                            $(\'#switchinterfaces tbody tr\').each(function() {\r\n" +
                        "                                if($(this).find(\'td:nth-child(2)\').html() == portname) $(this).find(\'.portname\').html(dat.AddedRows[0][0]);\r\n" +
                        "                            });\r\n                            \r\n" +
                        "                            $(\'#portedittext\').parent().html(dat.AddedRows[0][0]);\r\n" +
                        "                        }\r\n                    });\r\n                    return false;\r\n" +
                        "                }\r\n            });\r\n        ");
#line default
#line hidden
            
            #line 319 "asset.master"
            }
            
            #line default
            #line hidden
            
            #line 319 "asset.master"
            // Pressing a map arrow sets mapscrolling and calls scrollMap after 50 ms with that
            // arrow's id. setSinglePin sets a pin to 18px when its span is hidden; otherwise the
            // width is the span's width plus 20, so a 100px label gives 120. It also fixes the
            // pin's current height. The .expandcitrixstorage handler uses data-counter to choose
            // which numbered row classes to toggle, and it tracks its state as the strings '0' and
            // '1' in data-expanded.
            @__w.Write("\r\n\r\n        $(document).on(\'mousedown\', \'#maparrows span img\', function(" +
                    ") {\r\n            mapscrolling = true;\r\n            var scrollid = $(this).attr" +
                    "(\'id\');\r\n            setTimeout(function() { scrollMap(scrollid, 1); }, 50);\r\n  " +
                    "      });\r\n\r\n    function setSinglePin(thiselement)\r\n    {\r\n        var width" +
                    " = thiselement.find(\'span\').css(\'display\') == \'none\' ? 18 : thiselement.find(\'s" +
                    "pan\').width() + 20;\r\n        var width2 = thiselement.find(\'span\').css(\'display" +
                    "\') == \'none\' ? 18 : thiselement.find(\'div.lastlogon a\').width() + 20;\r\n        " +
                    "if(thiselement.find(\'span\').css(\'display\') != \'none\') {\r\n            thiselement" +
                    ".find(\'div.locrelation a\').each(function () {\r\n                if(thiselement.wi" +
                    "dth() + 20 > width2) width2 = thiselement.width() + 20;\r\n            });\r\n        " +
                    "}\r\n        thiselement.css(\'width\', width2 > width ? width2 : width + \'px\');\r\n" +
                    "        thiselement.css(\'height\', thiselement.height() + \'px\');\r\n    }\r\n\r\n    $(do" +
                    "cument).on(\'click\', \'.expandcitrixstorage\', function() {\r\n        var counter =" +
                    " $(this).attr(\'data-counter\');\r\n        if($(this).attr(\'data-expanded\') === \'0\'" +
                    ") {\r\n            $(this).closest(\'tbody\').find(\'.citrixblockdevices\' + counter)." +
                    "show();\r\n            $(this).closest(\'tbody\').find(\'.citrixvirtualdiskimages\' + " +
                    "counter).show();\r\n            $(this).attr(\'data-expanded\', \'1\');\r\n            $" +
                    "(this).attr(\'src\', \'");
#line default
#line hidden
            
            #line 356 "asset.master"
            // An expanded row shows the collapse icon.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 356 "asset.master"
            // The collapse branch hides the same two numbered row groups, sets data-expanded back
            // to '0' and switches the icon to expand.
            @__w.Write("images/collapse.gif\');  \r\n        } else {\r\n" +
                    "            $(this).closest(\'tbody\').find(\'.citrixblockdevices\' + counter).hide();\r\n" +
                    "            $(this).closest(\'tbody\').find(\'.citrixvirtualdiskimages\' + counter).hide();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'0\');\r\n            $(this).attr(\'src\', \'");
#line default
#line hidden
            
            #line 360 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 360 "asset.master"
            // The #showallcitrixstoragedata link shows or hides every storage row at once. It also
            // sets each row toggle's data-expanded and icon to match, so that the next click on a
            // single row starts from the right state.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n" +
                    "    $(document).on(\'click\', \'#showallcitrixstoragedata\', function(e) {\r\n" +
                    "        e.preventDefault();\r\n        if($(this).attr(\'data-expanded\') === \'0\') {\r\n" +
                    "            $(\'.citrixblockdevices\').show();\r\n            $(\'.citrixvirtualdiskimages\').show();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'1\');\r\n            $(this).find(\'img\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 369 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 369 "asset.master"
            // The link label changes to 'Hide all', and every per-row toggle is marked as
            // expanded.
            @__w.Write("images/collapse.gif\');\r\n            $(this).find(\'span\').html(\'Hide all\');  \r\n" +
                    "            $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'1\');\r\n" +
                    "            $(\'.expandcitrixstorage\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 371 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 371 "asset.master"
            // The collapse-all branch hides both groups and resets the link's state and icon.
            @__w.Write("images/collapse.gif\');\r\n        } else {\r\n            $(\'.citrixblockdevices\').hide();\r\n" +
                    "            $(\'.citrixvirtualdiskimages\').hide();\r\n            $(this).attr(\'data-expanded\', \'0\');\r\n" +
                    "            $(this).find(\'img\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 375 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 375 "asset.master"
            // The label goes back to 'Show all', and every per-row toggle is marked as collapsed
            // so it agrees with the hidden rows.
            @__w.Write("images/expand.gif\');\r\n            $(this).find(\'span\').html(\'Show all\');\r\n" +
                    "            $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'0\');\r\n" +
                    "            $(\'.expandcitrixstorage\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 377 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 377 "asset.master"
            // .expandpbd follows the same per-row pattern, but it toggles only the numbered
            // citrixphysicalblockdevice rows.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n" +
                    "    $(document).on(\'click\', \'.expandpbd\', function() {\r\n" +
                    "        var counter = $(this).attr(\'data-counter\');\r\n        if($(this).attr(\'data-expanded\') === \'0\') {\r\n" +
                    "            $(this).closest(\'tbody\').find(\'.citrixphysicalblockdevice\' + counter).show();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'1\');\r\n            $(this).attr(\'src\', \'");
#line default
#line hidden
            
            #line 387 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 387 "asset.master"
            // The collapse branch hides the numbered block-device rows and resets the toggle to
            // '0' with the expand icon.
            @__w.Write("images/collapse.gif\');  \r\n        } else {\r\n" +
                    "            $(this).closest(\'tbody\').find(\'.citrixphysicalblockdevice\' + counter).hide();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'0\');\r\n            $(this).attr(\'src\', \'");
#line default
#line hidden
            
            #line 390 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 390 "asset.master"
            // #showallcitrixvbd expands or collapses all block-device rows. As with the storage
            // link, it sets every .expandpbd toggle to the same state so the per-row clicks stay
            // consistent.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n" +
                    "    $(document).on(\'click\', \'#showallcitrixvbd\', function(e) {\r\n        e.preventDefault();\r\n" +
                    "        if($(this).attr(\'data-expanded\') === \'0\') {\r\n            $(\'.citrixphysicalblockdevice\').show();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'1\');\r\n            $(this).find(\'img\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 399 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 399 "asset.master"
            @__w.Write("images/collapse.gif\');\r\n            $(this).find(\'span\').html(\'Hide all\');  \r\n" +
                    "            $(\'.expandpbd\').attr(\'data-expanded\', \'1\');\r\n            $(\'.expandpbd\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 401 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 401 "asset.master"
            // The hide-all branch hides every block-device row and resets the link's own state and
            // icon.
            @__w.Write("images/collapse.gif\');\r\n        } else {\r\n            $(\'.citrixphysicalblockdevice\').hide();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'0\');\r\n            $(this).find(\'img\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 405 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 405 "asset.master"
            // The link label goes back to 'Show all', and each .expandpbd is set to '0' before its
            // icon is reset.
            @__w.Write("images/expand.gif\');\r\n            $(this).find(\'span\').html(\'Show all\');\r\n" +
                    "            $(\'.expandpbd\').attr(\'data-expanded\', \'0\');\r\n            $(\'.expandpbd\').attr(\'src\', \'");
#line default
#line hidden
            
            #line 407 "asset.master"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            
            #line 407 "asset.master"
            // Closes the row handler and the inline script element; nothing is written after this.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n </script>\r\n");
#line default
#line hidden
        }
        
        /// <summary>
        /// Uses the same delegate pattern as __BuildControlContent1: the given control is rendered
        /// by __RenderContent2 instead of by its own children.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            
            #line 410 "asset.master"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
