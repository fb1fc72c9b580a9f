/*
 * Serves a JavaScript file rather than HTML: each request writes one script for the main layout,
 * with server values spliced into fixed text. The first construction stores the page's own path as
 * a file dependency in static fields. FrameworkInitialize then builds the control tree, which sets
 * the response type and sends all output through one render delegate; after that it attaches the
 * dependencies and turns on request validation. The render delegate reads the cached license, the
 * current user and the query values agent, canconfigure, servers and webversion, and these decide
 * which blocks of script are written.
 */
namespace ASP
{
    using System;
    using System.Web.Profile;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    /// <summary>
    /// Implements IReadOnlySessionState as well as IRequiresSessionState, so session data is
    /// available while the script is built but the request takes only read access to the session.
    /// The class has no child controls, and its whole response comes from the render delegate
    /// attached in __BuildControlTree.
    /// </summary>
    public class js_main_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructor run that finds it false, and guards the one-time fill of
        /// __fileDependencies so later instances skip it. Because it is static, the flag lasts for
        /// the life of the application domain and is shared by every instance of the page.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency list returned by GetWrappedFileDependencies. It is typed as
        /// object because it is only handed back to AddWrappedFileDependencies in
        /// FrameworkInitialize and is never read in any other way.
        /// </summary>
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_main_master_js_aspx()
        {
            string[] dependencies;
            // Set on every instance, before the static check, so each page object knows its own
            // location in the application whether or not it is the one that builds the dependency
            // list.
            this.AppRelativeVirtualPath = "~/js/main.master.js.aspx";
            // Only a construction that sees the flag still false builds the list. The flag is set
            // after the field is assigned, so an instance that finds the flag true also finds the
            // field filled.
            if ((ASP.js_main_master_js_aspx.__initialized == false))
            {
                // The list has exactly one entry, the page's own file, so a change to that file is
                // what the framework watches for this page.
                dependencies = new string[1];
                dependencies[0] = "~/js/main.master.js.aspx";
                ASP.js_main_master_js_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_main_master_js_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the request's profile through a direct cast to DefaultProfile. The cast throws
        /// InvalidCastException if the configured profile is of another type, and gives null if
        /// Context.Profile is null. Nothing in the render code reads it.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page framework from finding and binding handlers such as
        /// Page_Load by name. None are needed: all the work happens in the render delegate, which
        /// runs whether or not auto events are on.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Gives the running application object through a direct cast to global_asax. As with
        /// Profile, a different application type makes the cast throw, and the render code does not
        /// use it.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.js_main_master_js_aspx __ctrl)
        {
            // Marks the body as JavaScript in UTF-8, so a script tag that loads this URL runs it,
            // and non-ASCII text written by the render method decodes correctly.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off because the output is a script, not a
            // form. With both off, the page writes no hidden state fields.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Applies the page's culture settings before the render delegate is attached, so they
            // are in place by the time rendering runs.
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the entire script. Fixed text goes out in pieces, server values are written
        /// between them, and C# if blocks decide which pieces appear, so the JavaScript differs by
        /// request. Almost every value written between pieces lands inside a JavaScript string
        /// literal. When editing, the closing quote at the end of one piece and the opening quote
        /// at the start of the next must stay paired, or the script will not parse.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {


 
// Expires is counted in minutes, so 10080 is seven days.
Response.Expires = 10080;
// Marks the response no-cache, so the browser checks with the server before reusing this per-user,
// per-parameter script.
Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
 // Read from the application cache by key and cast directly. Its fields are read in the
 // update-check block below without a null check, so the cache entry must be present whenever this
 // page renders.
 LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License); 
            // The globals declared first are shared by every handler in the script. div holds the
            // dropdown that is currently open, and the three calculated flags make each menu's
            // size work run once until the next resize. $.ajaxSetup with cache false makes jQuery
            // add a timestamp to later GET requests, so the heartbeat polls are not answered from
            // the browser cache. The error path waits 2500 ms for the loader dialog to exist, then
            // removes its buttons, dragging, Escape and close box so it cannot be dismissed.
            __w.Write("\r\nvar div;\r\nvar menucalculated = false;\r\nvar menucalculated2 = false;\r\nvar dashmenu" +
                    "calculated = false;\r\nvar menuscroll = 0;\r\nvar shorcutignore = false;\r\nvar eventsO" +
                    "pen = false;\r\nvar first = true;\r\nwindow.isActive = true;\r\n\r\nvar kbsearchpr2 = new " +
                    "Object();\r\nvar kbsearchclose2 = new Object();\r\nvar kbsearchbusy2 = false;\r\n\r\n$(docu" +
                    "ment).ready(function () {\r\n    $.ajaxSetup({ cache: false });\r\n\r\n    if(window.ShowD" +
                    "eprecatedBrowerWarning){\r\n        showDeprecatedBrowserWarning();\r\n    }\r\n\r\n    if(wind" +
                    "ow.ShowDeprecatedBrowserError){\r\n        showDeprecatedBrowserError();\r\n        setTi" +
                    "meout(function(){ \r\n            $(\"#DialogLoader\").dialog(\"option\", \"buttons\", []);" +
                    "\r\n            $(\"#DialogLoader\").dialog(\"option\", \"draggable\", false);\r\n          " +
                    "  $(\"#DialogLoader\").dialog(\"option\", \"closeOnEscape\", false);\r\n            $(\"#Dial" +
                    "ogLoader\").parent().find(\".ui-dialog-titlebar-close\").hide();\r\n            $(\"#minw" +
                    "idth\").html(\"\");\r\n        }, 2500); // need the timeout to make sure the dialog is" +
                    " initialized first before changing the options\r\n\r\n    }\r\n\r\n    $.get('");
            // Every server URL in the script is this prefix followed by a relative page name, so
            // changing what PathPrefix returns moves all of them together.
            __w.Write(LS.General.PathPrefix());
            // Any reply other than the string '0' sends the browser to the login page. If the
            // request fails, the callback never runs and the page stays where it is.
            __w.Write("CachedPageCheck.aspx\', function(cacheResult) {\r\n        if(cacheResult != \'0\') window" +
                    ".location = \'");
            __w.Write(LS.General.PathPrefix());
            // Runs only when the host page has set window.updatecheck or window.sendData. With
            // dataType jsonp and the fixed callback name 'callback', jQuery loads the URL as a
            // script tag and calls that function with the reply. This is what lets the request
            // reach another origin.
            __w.Write("login.aspx\';\r\n    });\r\n\r\n    if (window.updatecheck || window.sendData){\r\n        //" +
                    "Upgrade ralvorix\r\n        $.ajax({\r\n            url: \'https://update.example" +
                    "/updatejson.aspx?state=");
            // Each license field is URL-encoded so that &, = and spaces cannot break the query
            // string, then HTML-encoded. For example, an order reference of 'A&B 1' becomes
            // 'A%26B+1', which contains no characters that HtmlEncode changes.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Status.ToString())));
            __w.Write("&type=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Edition.ToString())));
            __w.Write("&orderedby=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.Orderedby)));
            __w.Write("&orderref=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license.OrderReference)));
            // assetstate, sqlv, wserver, OS and DotNetVersion are read from window globals in the
            // browser at run time, not on the server. Their values come from whatever the host
            // page defined before this code runs.
            __w.Write("&assetstate=\' + window.assetstate + \'&ver=");
            // webversion comes from the query string of the script request. It is URL-encoded and
            // then escaped for a JavaScript string, so quotes or backslashes in it cannot end the
            // literal.
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
            __w.Write("&sqlv=\' + window.sqlv + \'&wserver=\' + window.wserver + \'&OS=\' + window.OS + \'&dne" +
                    "t=\' + window.DotNetVersion + \'&trversion=2&callback=?\',\r\n            dataType: \"jso" +
                    "np\",\r\n            jsonpCallback: \'callback\',\r\n            success: function(data" +
                    ") {\r\n        \r\n                var website = data.website;\r\n                var servic" +
                    "e = data.service;\r\n                var thisw = \"");
            // The same query value is written again, this time escaped only for a JavaScript
            // string, and becomes thisw, the local web version that the remote data.website value
            // is compared against.
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["webversion"]));
            // thiss is the window.serviceversions array set by the host page. serviceOutDated
            // becomes true if any entry fails the comparison below.
            __w.Write("\";\r\n                var thiss = window.serviceversions;\r\n                var serv" +
                    "iceOutDated = false;\r\n                    \r\n                ");

                    // Only requests with canconfigure=1 get the comparison and the upgrade popup.
                    // For the others, the success callback only records the check. The popup opens
                    // when version_compare returns 1 for the remote website value against thisw,
                    // or for the remote service value against any entry's Version field.
                    if (Request["canconfigure"] == "1")
                    {
                
            __w.Write("\r\n                    if(window.updatecheck) {\r\n                        $.each(thi" +
                    "ss, function () {\r\n                            if(version_compare(service, this.Vers" +
                    "ion) == 1) serviceOutDated = true;\r\n                        });\r\n                 " +
                    "\r\n                        if(version_compare(website, thisw) == 1 || serviceOutDated" +
                    ") {\r\n                            Standardpopup(\"");
            // The popup's URL carries w, the local web version, and s, the whole local service
            // list as JSON passed through encodeURIComponent. It also carries the remote values as
            // nw and ns. The popup is 600 wide.
            __w.Write(LS.General.PathPrefix());
            __w.Write("Upgrade.aspx?action=upgrade&w=");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["webversion"])));
            __w.Write("&s=\"+encodeURIComponent(JSON.stringify(thiss))+\"&nw=\"+website + \"&ns=\"+service, \"" +
                    "Ralvorix update detected\", undefined, 600);\r\n                        }\r\n         " +
                    "           }\r\n                ");
 
                    } 
                 
            // Written outside the canconfigure block, so every successful reply, whether or not it
            // shows a popup, asks the server to record the last check.
            __w.Write(" \r\n                //update last check\r\n                $.get(\"");
            __w.Write(LS.General.PathPrefix());
            // The else-if chain means the browser check and the role-change popup run only when no
            // update check is flagged. The browser check triggers for Internet Explorer versions
            // below 8. getCookie returns undefined when the cookie is absent, and undefined !=
            // "0", so a first visit shows the popup.
            __w.Write("Upgrade.aspx?action=lastupdatecheck\");\r\n            }\r\n        });\r\n    }\r\n    el" +
                    "se if (window.browsercheck){      \r\n        if($.browser.msie && ($.browser.versi" +
                    "on < 8)) {\r\n            if (getCookie(\"browsercheck\") != \"0\") {\r\n                " +
                    "Standardpopup(\"");
            __w.Write(LS.General.PathPrefix());
            // The popup's close callback stores browsercheck=0 for 365 days only when the checkbox
            // is ticked. Later loads then read "0" and skip the popup.
            __w.Write("BrowserUpgrade.aspx\", \"Internet Explorer 7 not supported\", function() {\r\n          " +
                    "          //if checkbox notify -> add cookie\r\n                    if ($(\"#chkbrowse" +
                    "rupgrade\").prop(\"checked\")) {\r\n                        setCookie(\"browsercheck\", " +
                    "\"0\", 365);\r\n                    }\r\n                });\r\n            }\r\n        " +
                    "}\r\n    } \r\n    else if(window.showrolechanges) \r\n    {\r\n        Standardpopup(\"");
            // Shown only when neither the update check nor the browser check flag is set, because
            // it is the last branch of the same chain.
            __w.Write(LS.General.PathPrefix());
            // Each opening loads usersettings.aspx into the div again, so the panel always shows
            // fresh content. It is shown only after the load completes. A second click, or a
            // mouseup anywhere outside the container, hides it.
            __w.Write("WebrolesChanges.aspx\", \"Web Role Changes\");\r\n    }\r\n\r\n    $(\"a#userdetails\").on(\"" +
                    "click\", function (event) {\r\n        event.preventDefault();\r\n\r\n\r\n        if ($(\"#" +
                    "userdetailsdiv\").css(\"display\") == \"none\") {\r\n            $(\"#userdetailsdiv\").loa" +
                    "d(\"");
            // headerleft is read once at ready. On horizontal scroll, navLeft and MenuTOP shift
            // left by scrollLeft so they stay lined up. On hover, the previous dropdown in div is
            // reset and hidden, then the new one is placed 62px below the item. It is
            // right-aligned when it would overflow: at menuboxleft 1100 with a 300px table in a
            // 1280px window, 1400 exceeds 1280, so right becomes 0. While a menu is open, scroll
            // events snap the window back to its scrollTop, until a hover-out runs
            // $(document).off('scroll').
            __w.Write(LS.General.PathPrefix());
            // Asset menu sizing, traced for a 945px window. windowheight is 800, so
            // firstcolheights is (800-100)/2-5 = 345. With domains 500 and assettypes 200,
            // subtract is 2*345-200 = 490, which is ≤ 500, so the domains menu becomes 490px and
            // scrolls. total is 945-71-8-200 = 666, and maxBlockHeight is 166.5. With blocks of
            // 300, 50, 40 and 100 (plus 26 each), only the first is too big. rest is 666-76-66-126
            // = 398, and computedHeight is 372. Since 300 < 372, that block keeps 300px without
            // scrolling.
            __w.Write("usersettings.aspx\", function (data) {\r\n                $(\"#userdetailsdiv\").css(\'rig" +
                    "ht\', \'5px\');\r\n                $(\"#userdetailsdiv\").show();\r\n            });\r\n    " +
                    "    } else {\r\n            $(\"#userdetailsdiv\").hide();\r\n        }\r\n             \r" +
                    "\n    });\r\n\r\n    //hide userdetailspopup\r\n    $(document).mouseup(function (e) {\r\n  " +
                    "      var container = $(\"#userdetailsdiv\");\r\n\r\n        if (container.has(e.target)." +
                    "length === 0) {\r\n            container.hide();\r\n        }\r\n    });\r\n    var headerl" +
                    "eft = parseInt($(\'#MenuTOP\').css(\'left\'));\r\n    $(window).scroll(function () {\r\n       " +
                    " $(\'#navLeft\').css({ \'left\': 0 - $(this).scrollLeft() });\r\n        $(\'#MenuTOP\').c" +
                    "ss({ \'left\': headerleft - $(this).scrollLeft() });\r\n\r\n    });\r\n\r\n    $(\".maindropdo" +
                    "wn\").hover(function (parameters) {\r\n            \r\n" +
                    "\r\n        if (div != undefined) {\r\n            $(\".wspan\", div.parent(" +
                    ")).first().css(\"background-color\", \"\");\r\n            $(\".wspan\", div.parent()).first()" +
                    ".css(\"display\", \"\");\r\n            $(\".wspan\", div.parent()).first().css(\"position\"," +
                    " \"\");\r\n            $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n      " +
                    "      div.hide();\r\n        }\r\n        div = $(this).find(\".menubox\");\r\n        var m" +
                    "enuboxleft = $(this).offset().left - $(document).scrollLeft();\r\n        div.css({\'ri" +
                    "ght\':\'0px\', \'left\':\'\'});\r\n        div.css(\"top\", $(this).position().top + 62);\r\n        " +
                    "div.show();\r\n        if(menuboxleft + div.find(\'> table\').width() > $(window).width()" +
                    ") div.css({\'right\':\'0px\', \'left\':\'\'});\r\n        else div.css({\'left\':menuboxleft, " +
                    "\'right\':\'\'});\r\n             \r\n        $(\".wspan\", div.parent()).first().css(\"backgr" +
                    "ound-color\", \"#333333\");\r\n        $(\".wspan\", div.parent()).first().css(\"display\"," +
                    " \"block\");\r\n        $(\".wspan\", div.parent()).first().css(\"position\", \"relative\");\r\n" +
                    "        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n\r\n        if(!dashm" +
                    "enucalculated && $(this).data(\'type\') == \'dashboard\') {\r\n            dashmenucalcula" +
                    "ted = true;\r\n            $(this).find(\'.menubox table tr td div\').css({\'max-height" +
                    "\': $(window).height() - 105 + \'px\', \'width\': $(this).find(\'.menubox table tr td div t" +
                    "able\').width() + ($(this).find(\'.menubox table tr td div table\').height() > ($(windo" +
                    "w).height() - 105) ? 20 : 0) + \'px\'});\r\n                 \r\n        }\r\n             " +
                    "\r\n        if(!menucalculated2 && $(this).data(\'type\') == \'reports\') {\r\n            m" +
                    "enucalculated2 = true;\r\n            $(\'#reportsonmenu\').css(\'height\', $(window).heig" +
                    "ht() - 245 + \'px\');\r\n        }\r\n\r\n        if(!menucalculated && $(this).data(\'type\'" +
                    ") == \'assets\') {\r\n        menucalculated = true;\r\n        // set height asset menus " +
                    "hwen the menu first is used\r\n        $(\'.assetMenuItem\').css({ \'height\': \'auto\', " +
                    "\'overflow-y\': \'visible\'});\r\n        var windowheight = parseInt($(window).height())" +
                    " - 145;\r\n                 \r\n        var firstcolheights = (windowheight - 100) / 2" +
                    " - 5;\r\n        var domains = $(\'#domainsMenu\').height();\r\n        var assettypes " +
                    "= $(\'#assetTypesMenu\').height();\r\n                 \r\n        if(domains > firstcolh" +
                    "eights) {\r\n            var subtract = assettypes > firstcolheights ? firstcolheights" +
                    " : assettypes;\r\n            subtract = 2 * firstcolheights - subtract;\r\n            " +
                    "if(subtract <= domains) $(\'#domainsMenu\').css({ \'height\': subtract + \'px\', \'overfl" +
                    "ow-y\': \'scroll\' });\r\n        }\r\n        if(assettypes > firstcolheights) {\r\n         " +
                    "   var subtract = domains > firstcolheights ? firstcolheights : domains;\r\n           " +
                    " subtract = 2 * firstcolheights - subtract;\r\n            if(subtract <= assettypes) " +
                    "$(\'#assetTypesMenu\').css({ \'height\': subtract + \'px\', \'overflow-y\': \'scroll\' });\r\n   " +
                    "     }\r\n                 \r\n        var total = $(window).height() - 71 - 8- 200;" +
                    "  // 71 = topbar, 8= padding menu, 200= extra ruimte\r\n        var maxBlockHeight =" +
                    " (total) / 4;\r\n        var assetgroupsHeight = $(\'#assetGroupsMenu\').height();\r\n   " +
                    "     var iplocationsHeight = $(\'#ipLocationsMenu\').height();\r\n        var assetstat" +
                    "esHeight = $(\'#assetStatesMenu\').height();\r\n        var dyngroupsmenuHeight = $(\'#d" +
                    "ynGroupsMenu\').height();\r\n\r\n        var tooBigCount = 0;\r\n        if (assetgroupsHe" +
                    "ight + 26 > maxBlockHeight) tooBigCount++; // 26 = padding block + hoogte titel balk" +
                    "je\r\n        if (iplocationsHeight + 26 > maxBlockHeight) tooBigCount++;\r\n        if" +
                    " (assetstatesHeight + 26 > maxBlockHeight) tooBigCount++;\r\n        if (dyngroupsmen" +
                    "uHeight + 26 > maxBlockHeight) tooBigCount++;\r\n\r\n        var rest = total;\r\n\r\n\r\n       " +
                    " if (assetgroupsHeight + 26 < maxBlockHeight) { \r\n            rest -= assetgroupsHeig" +
                    "ht + 26;\r\n        }\r\n        if (iplocationsHeight + 26 < maxBlockHeight) {\r\n        " +
                    "    rest -= iplocationsHeight + 26;\r\n        }\r\n        if (assetstatesHeight + 26" +
                    " < maxBlockHeight) {\r\n            rest -= assetstatesHeight + 26;\r\n        }\r\n        " +
                    "if (dyngroupsmenuHeight + 26 < maxBlockHeight) {\r\n            rest -= dyngroupsmenuHe" +
                    "ight + 26;\r\n        }\r\n\r\n        var computedHeight = (rest / tooBigCount) - 26;\r\n    " +
                    "    if (assetgroupsHeight + 26 > maxBlockHeight) {\r\n            if (computedHeight " +
                    "< assetgroupsHeight) {\r\n                $(\'#assetGroupsMenu\').css({ \'height\': comput" +
                    "edHeight + \'px\', \'overflow-y\': \'scroll\' });\r\n            } else {\r\n                $(" +
                    "\'#assetGroupsMenu\').css({ \'height\': assetgroupsHeight + \'px\' });\r\n            }\r\n   " +
                    "     }\r\n        if (iplocationsHeight + 26 > maxBlockHeight) {\r\n            if (comput" +
                    "edHeight < iplocationsHeight) {\r\n                $(\'#ipLocationsMenu\').css({ \'height\'" +
                    ": computedHeight + \'px\', \'overflow-y\': \'scroll\' });\r\n            }else {\r\n            " +
                    "    $(\'#ipLocationsMenu\').css({ \'height\': iplocationsHeight + \'px\' });\r\n            }" +
                    "\r\n        }\r\n        if (assetstatesHeight + 26 > maxBlockHeight) {\r\n            if (c" +
                    "omputedHeight < assetstatesHeight) {\r\n                $(\'#assetStatesMenu\').css({ \'he" +
                    "ight\': computedHeight + \'px\', \'overflow-y\': \'scroll\' });\r\n            }else {\r\n     " +
                    "           $(\'#assetStatesMenu\').css({ \'height\': assetstatesHeight + \'px\' });\r\n     " +
                    "       }\r\n        }\r\n        if (dyngroupsmenuHeight + 26 > maxBlockHeight) {\r\n       " +
                    "     if(computedHeight < dyngroupsmenuHeight) {\r\n                $(\'#dynGroupsMenu\')" +
                    ".css({ \'height\': computedHeight  + \'px\', \'overflow-y\': \'scroll\' });\r\n            }" +
                    "else {\r\n                $(\'#dynGroupsMenu\').css({ \'height\': dyngroupsmenuHeight + " +
                    "\'px\'});\r\n            }\r\n        }\r\n             \r\n    }\r\n             \r\n    var scro" +
                    "lltop = $(window).scrollTop();\r\n    $(document).on(\'scroll\', window, function(e) {\r\n" +
                    "        $(window).scrollTop(scrolltop);\r\n    });\r\n             \r\n        $(div).unbi" +
                    "nd(\'mouseenter mouseleave\');\r\n        div.hover(function (parameters) { }, function " +
                    "(parameters) {\r\n            $(\".wspan\", div.parent()).first().css(\"background-color\"" +
                    ", \"\");\r\n            $(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n            " +
                    "$(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n            $(\".wspan\", div" +
                    ".parent()).first().css(\"z-index\", \"9999\");\r\n            div.hide();\r\n            $(d" +
                    "ocument).off(\'scroll\');\r\n        });\r\n    }, function () { }); // out\r\n    $(\"body" +
                    "\").unbind(\'mouseenter mouseleave\');\r\n    $(\"body\").hover(function (parameters) { }, " +
                    "function (parameters) { // hover out of page\r\n        if (div == undefined) return" +
                    ";\r\n        $(\".wspan\", div.parent()).first().css(\"background-color\", \"\");\r\n        $" +
                    "(\".wspan\", div.parent()).first().css(\"display\", \"\");\r\n        $(\".wspan\", div.pare" +
                    "nt()).first().css(\"position\", \"\");\r\n        $(\".wspan\", div.parent()).first().css(" +
                    "\"z-index\", \"9999\");\r\n        div.hide();\r\n        $(document).off(\'scroll\');\r\n   " +
                    " });\r\n    $(\".hidem\").unbind(\'mouseenter mouseleave\');\r\n    $(\".hidem\").hover(functio" +
                    "n (parameters) {\r\n        if (div == undefined) return;\r\n        $(\".wspan\", div.par" +
                    "ent()).first().css(\"background-color\", \"\");\r\n        $(\".wspan\", div.parent()).first" +
                    "().css(\"display\", \"\");\r\n        $(\".wspan\", div.parent()).first().css(\"position\", " +
                    "\"\");\r\n        $(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n        div" +
                    ".hide();\r\n        $(document).off(\'scroll\');\r\n    }, function (parameters) {\r\n    });\r" +
                    "\n         \r\n    $(\".menuitemstext\").unbind(\'mouseenter mouseleave\');\r\n    $(\".menuite" +
                    "mstext\").hover(function (parameters) {\r\n            \r\n    }, function (parameters)" +
                    " {\r\n        if (div == undefined) return;\r\n        $(\".wspan\", div.parent()).first()" +
                    ".css(\"background-color\", \"\");\r\n        $(\".wspan\", div.parent()).first().css(\"displ" +
                    "ay\", \"\");\r\n        $(\".wspan\", div.parent()).first().css(\"position\", \"\");\r\n        " +
                    "$(\".wspan\", div.parent()).first().css(\"z-index\", \"9999\");\r\n        div.hide();\r\n  " +
                    "      $(document).off(\'scroll\');\r\n    });\r\n\r\n\r\n    if(window.bannershown)\r\n    {\r\n     " +
                    "   $.get(\'");
            // window.banner names a file under customdata, and the text fetched from it becomes
            // the body of the confirm dialog.
            __w.Write(LS.General.PathPrefix());
            __w.Write("customdata/\' + window.banner, function(data) {\r\n            CustomConfirmdialog(dat" +
                    "a, function(conf) {\r\n                if (conf) {\r\n                    $.post(\'");
            // Accepting the dialog tells the server the banner was shown. Declining sends the
            // browser to the login page with lo=1.
            __w.Write(LS.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=bannershown\');\r\n                } else window.location = " +
                    "\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("login.aspx?lo=1\';\r\n            }, \'");
            // The dialog's last argument is '3' when the current user has CustomAuth set and '2'
            // otherwise. The server decides this when the script is built, not the browser.
            __w.Write(LS.User.Current().CustomAuth ? "3" : "2");
            // The polyfills are added only when the browser lacks them. For indexOf, a negative
            // start counts from the end: [1,2,3].indexOf(3,-1) gives len 3, from -1+3 = 2, and
            // this[2] === 3, so it returns 2. A visibility change to visible sends an immediate
            // heartbeat, and the interval sends one every 60000 ms. heartbeat itself falls back to
            // a plain session ping while the tab is hidden.
            __w.Write("\');\r\n        });\r\n    }\r\n\r\n         \r\n    //Add indexOf function to Array object in" +
                    " IE7 & IE8\r\n    if (!Array.prototype.indexOf)\r\n    {\r\n        Array.prototype.indexOf" +
                    " = function(elt /*, from*/)\r\n        {\r\n        var len = this.length >>> 0;\r\n\r\n     " +
                    "   var from = Number(arguments[1]) || 0;\r\n        from = (from < 0)\r\n                " +
                    "? Math.ceil(from)\r\n                : Math.floor(from);\r\n        if (from < 0)\r\n       " +
                    "     from += len;\r\n\r\n        for (; from < len; from++)\r\n        {\r\n            if (fr" +
                    "om in this &&\r\n                this[from] === elt)\r\n            return from;\r\n       " +
                    " }\r\n        return -1;\r\n        };\r\n    }\r\n         \r\n    //Add keys function to o" +
                    "bject in IE7 & IE8\r\n    if (!Object.keys) {\r\n        Object.keys = function(obj) {\r" +
                    "\n        var keys = [];\r\n\r\n        for (var i in obj) {\r\n            if (obj.hasOwnP" +
                    "roperty(i)) {\r\n            keys.push(i);\r\n            }\r\n        }\r\n\r\n        return " +
                    "keys;\r\n        };\r\n}\r\n\r\nVisibility.change(function (e, state) {\r\n    window.isActiv" +
                    "e = \'visible\' == Visibility.state();\r\n    if(window.isActive) {\r\n        heartbeat(" +
                    ");\r\n    }\r\n});\r\n            \r\n    setInterval(function () {\r\n    heartbeat();\r\n    }" +
                    ", 60000);\r\n\r\n\r\n    notificationsListDisplay();\r\n    notificationsInit();\r\n\r\n    //dat" +
                    "epicker translated\r\n    $.datepicker.setDefaults($.datepicker.regional[\"variable\"]);" +
                    "\r\n});\r\n// END DOC READY\r\n\r\nfunction showDeprecatedBrowserWarning() {\r\n    Standardp" +
                    "opup(window.pathPrefix + \'globalActions.aspx?action=browserdeprecation\', \'Browser Not " +
                    "Supported\', function() {\r\n        $.post(window.pathPrefix + \'globalActions.aspx?act" +
                    "ion=browserdeprecationshown\')\r\n    }, 1000);\r\n}\r\n\r\nfunction showDeprecatedBrowserErr" +
                    "or() {\r\n    Standardpopup(window.pathPrefix + \'globalActions.aspx?action=browsernotsup" +
                    "ported\', \'Browser Not Supported\', function() {}, 1000);\r\n}\r\n\r\nfunction setCookie(c_" +
                    "name,value,exdays)\r\n{\r\n    var exdate=new Date();\r\n    exdate.setDate(exdate.getDate()" +
                    " + exdays);\r\n    var c_value=escape(value) + ((exdays==null) ? \"\" : \"; expires=\"+exd" +
                    "ate.toUTCString());\r\n    document.cookie=c_name + \"=\" + c_value + \"");
            // The secure attribute is added only when this script was requested over HTTPS. For
            // example, setCookie("browsercheck","0",365) writes browsercheck=0 with an expiry 365
            // days ahead and, on HTTPS, "; secure".
            __w.Write(Request.IsSecureConnection ? "; secure" : "");
            // getCookie trims spaces around each name and returns undefined when none match. The
            // reports filter waits 500 ms after the last key before running, and each keyup clears
            // the previous timer. The custom :Contains selector compares in upper case, so 'abc'
            // matches 'ABC'. The resize handler clears the three calculated flags so menus are
            // sized again, and it is triggered once at load.
            __w.Write("\";\r\n}\r\nfunction getCookie(c_name)\r\n{\r\n    var i,x,y,ARRcookies=document.cookie.spli" +
                    "t(\";\");\r\n    for (i=0;i<ARRcookies.length;i++)\r\n    {\r\n        x=ARRcookies[i].subst" +
                    "r(0,ARRcookies[i].indexOf(\"=\"));\r\n        y=ARRcookies[i].substr(ARRcookies[i].indexOf" +
                    "(\"=\")+1);\r\n        x=x.replace(/^\\s+|\\s+$/g,\"\");\r\n        if (x==c_name)\r\n        {\r" +
                    "\n            return unescape(y);\r\n        }\r\n    }\r\n                 \r\n}\r\n     \r\n/" +
                    "/ reports filter\r\n$(document).on(\'keyup\', \'#mainreportssearch\', function () {\r\n    cle" +
                    "arTimeout(window.timeout);\r\n    window.timeout = setTimeout(function () { getReportsM" +
                    "ain(); }, 500);\r\n});\r\n    \r\nfunction getReportsMain() {\r\n    var search = $(\'#mainre" +
                    "portssearch\').val();\r\n    if(search == \'\') $(\"#mainreports tbody tr\").show();\r\n    e" +
                    "lse {\r\n        $(\"#mainreports tbody tr\").hide();\r\n        $(\"#mainreports tbody tr td:" +
                    "nth-child(2):Contains(\'\" + search + \"\')\").parent().show();\r\n    }\r\n}\r\n    \r\njQuery.ex" +
                    "pr[\':\'].Contains = function (a, i, m) {\r\n    return (a.textContent || a.innerText || \"" +
                    "\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n};\r\n    \r\nif(/chrome/.test(navigat" +
                    "or.userAgent.toLowerCase())) $(\'#mainreportssearch a\').css(\'display\', \'inline-block\');\r" +
                    "\n     \r\n// menu reset\r\n$(window).resize(function() {\r\n    menucalculated = false;\r\n  " +
                    "  menucalculated2 = false;\r\n    dashmenucalculated = false;\r\n    $(\"#userdetailsdiv" +
                    "\").hide();\r\n});\r\n$(window).resize();\r\n\r\n        \r\n        function heartbeat() {\r\n  " +
                    "      if (window.isActive) {\r\n            ");

            // Decides what each heartbeat does while the tab is active. Agents and users with
            // canconfigure=1 fetch the full refresh data and update the indicators. Everyone else
            // only pings the session endpoint.
            if (Request["agent"] == "1" || Request["canconfigure"] == "1")
            {

            
                // getJSON parses the reply as JSON, and every block below reads fields of that one
                // data object, so all indicators update from a single request.
                __w.Write("\r\n            $.getJSON(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/RefreshCache.aspx\', function(data) {\r\n                    ");
                // Only agents get the notification, unassigned-ticket, filter-tab and event
                // sections. The mail-server and scan-server sections further down are written for
                // both agents and configurers.
                if (Request["agent"] == "1")
                {

                    
                // The scroll position is saved before the rows are removed and restored after the
                // new rows are added, so the periodic refresh does not jump the list back to the
                // top.
                __w.Write("\r\n\r\n                    /* notifications */\r\n                    var notificat" +
                        "ionScrollPosition = $(\'#notificationsdiv\').scrollTop();\r\n                    $(\'" +
                        "#notificationsdiv table tbody tr\').remove();\r\n                    var lastdate =" +
                        " \'\';\r\n                    var text;\r\n                    var curu = \'");
                    // The current user's id is HTML-encoded into the JavaScript string curu.
                    // Notifications whose UserID equals it are treated differently in the loop
                    // below.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
                    // Notifications are sorted newest first, then walked in order. Once count
                    // passes 200, every remaining one is skipped, so at most 200 rows appear. A
                    // ticket already in ignore is skipped, so each ticket shows only its newest
                    // notification. If that newest one is by the current user, the ticket goes
                    // into ignore with no row at all, which hides its older notifications too.
                    __w.Write("\';\r\n                    var ignore = new Array();\r\n                    var " +
                        "notificationCount;\r\n                    \r\n                    var sortedNotif" +
                        "iations = new Array();\r\n                    $.each(data.Notifications, function ()" +
                        " {       \r\n                        sortedNotifiations.push(this);\r\n           " +
                        "         });\r\n                    sortedNotifiations.sort(function(a, b) {retur" +
                        "n Date.parse(new Date(b.Date)) - Date.parse(new Date(a.Date))});\r\n                " +
                        "    \r\n                    var count = 1;\r\n                    $.each(sortedNoti" +
                        "fiations, function() {\r\n                        if(count > 200) return true;\r\n  " +
                        "                      if ($.inArray(this.TicketID, ignore) != -1) {\r\n           " +
                        "                 return true;\r\n                        }\r\n                      " +
                        "  if (this.UserID == curu) {\r\n                            ignore.push(this.Tick" +
                        "etID);\r\n                            return true;\r\n                        }\r\n     " +
                        "                   var tr;\r\n                        tr = $(\'<tr class=\"popup\" rel" +
                        "=\"hdi||\' + this.TicketID + \'\" data-tid=\"\' + this.TicketID + \'\"><td valign=\"top\"" +
                        "><img alt=\"\" src=\"");
                    // The per-row bell is grey when the notification is not new, and it is laid
                    // out with visibility hidden, so it only reserves space.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/bell\' + (this.IsNew ? \'\' : \'_grey\') + \'.png\" align=\"top\" style=\"mar" +
                        "gin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" sr" +
                        "c=\"");
                    // The tick image carries the class notificationcheck, which the click handler
                    // further down uses to clear this notification.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: " +
                        "1px 7px 7px;\"\\/><\\/td><\\/tr>\');\r\n                        text = \'<td width=\"100%" +
                        "\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                    // The link is marked stoppropagation, so the document click handler does not
                    // close the panel when the link is clicked.
                    __w.Write(LS.General.PathPrefix());
                    // Single quotes are removed from the subject before htmlEncode. The hidden
                    // notificationhistoryid div holds the id that the clear handlers collect from
                    // each row.
                    __w.Write("helpdesk/Ticket.aspx?tid=\' + this.TicketID + \'\"><div><b class=\"notificationti" +
                        "tle\" style=\"margin-bottom: 4px;\";>#\' + this.TicketID + \': \' + htmlEncode(this.Subject.replace( /\'/g , \'\')) + \'<\\/b><\\/div><div>\';\r\n                        text += makeTic" +
                        "ketHistoryItem(this.TypeID, this.Action, this.ActionName, this.Type, this.IconCo" +
                        "lor, \'\', \'\', this.RuleName);\r\n                        text += \'<\\/div><div class=\"" +
                        "notificationhistoryid\">\' + this.HistoryID + \'<\\/div>\';\r\n\r\n                       " +
                        " tr.append(text + \'<div>\' + ((this.TypeID == historyType.DispatcherRuleApplied ? " +
                        "\'\' : \' \' + htmlEncode(\'");
                    // The 'by' phrase and the author's name are left out only for
                    // DispatcherRuleApplied history items. Every other type shows who acted.
                    __w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    __w.Write("\') + \' <b>\' + htmlEncode(this.Name) + \'<\\/b>\') + \'<\\/div><div style=\"font-size: 11p" +
                        "x;\">@\' + (lastdate == \'\' ? $.dateFormat.date(this.Date, \"");
                    // The date pattern is the current user's DateTimeFormat, written into a
                    // JavaScript string without escaping, so $.dateFormat formats each row with
                    // the user's own pattern.
                    __w.Write(LS.User.Current().DateTimeFormat);
                    // The badge counts every key of data.Notifications, not the rows drawn. It can
                    // therefore exceed 200 and includes notifications skipped as the user's own or
                    // as older ones for the same ticket.
                    __w.Write("\") : lastdate) + \'<\\/div><\\/a><\\/td>\') + \'<\\/div>\');\r\n                    " +
                        "    $(\'#notificationsdiv table tbody\').append(tr);\r\n                        ignore.push(this.TicketID);\r\n                        coun" +
                        "t++;\r\n                    });\r\n\r\n                    $(\'#notificationsdiv\').scr" +
                        "ollTop(notificationScrollPosition);\r\n                    notificationCount = Ob" +
                        "ject.keys(data.Notifications).length;\r\n                    $(\'#notifications span" +
                        "\').html(notificationCount > 0 ? notificationCount : \'\');\r\n                    if (" +
                        "notificationCount > 0) $(\'#notifications span\').show();\r\n                    els" +
                        "e {\r\n                        $(\'#notifications span\').hide();\r\n                  " +
                        "      $(\'#notificationsdiv table tbody\').append(\'<tr><td style=\"padding-left:5px\"" +
                        ">\' + htmlEncode(\'");
                    // When the count is zero, the badge is hidden and a single row holding the
                    // text written here is added instead of an empty table.
                    __w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    __w.Write("\') + \'.<\\/td><\\/tr>\');\r\n                    }\r\n                    \r\n     " +
                        "                $(\'#notifications > a img\').attr(\'src\', \'");
                    // The header bell switches to the grey image when notificationCount is zero
                    // and back to the normal one otherwise.
                    __w.Write(LS.General.PathPrefix());
                    // The unassigned list is built as one HTML string and appended in a single
                    // step after the loop, unlike the notifications, which are appended row by
                    // row.
                    __w.Write("images/bell\' + (notificationCount ? \'\' : \'_grey\') + \'.png\');\r\n\r\n       " +
                        "             /* unassigned */\r\n                    var table = \'<div><table cell" +
                        "padding=\"1\" style=\"width: 100%;\"><tbody>\';\r\n                    $.each(data.U" +
                        "nassigned, function(key, value) {\r\n                        table += \'<tr class=\"" +
                        "popup\" rel=\"hdi||\' + this.TicketID + \'\" data-tid=\"\' + this.TicketID + \'\"><td val" +
                        "ign=\"top\"><img style=\"margin: 1px 7px 7px;\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/star.png\" alt=\"New\"\\/><\\/td>\';\r\n                        table += " +
                        "\'<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=" +
                        "\"");
                    __w.Write(LS.General.PathPrefix());
                    // TypeName is passed through $('<div/>').text().html(), which HTML-escapes it
                    // before it is added to the markup.
                    __w.Write("helpdesk/Ticket.aspx?tid=\' + this.TicketID + \'\"><b style=\"width: 100%;\">#\'" +
                        " + this.TicketID + \': \' + htmlEncode(this.Subject) + \'<\\/b>\';\r\n                        tabl" +
                        "e += \'<div style=\"margin-top: 5px; color:\' + this.TypeColor + \';\"><img align=" +
                        "\"absbottom\" alt=\"\" src=\"");
                    // The icon file name from the reply is joined directly to the helpdesk icons
                    // folder.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/\' + this.Icon + \'\"\\/>&nbsp;\' + $(\'<div/>\').text(this.TypeN" +
                        "ame).html() + \'<\\/div>\';\r\n                        table += \'<div style=\"font-" +
                        "size: 11px; margin-top: 5px;\">@\' + $.dateFormat.date(this.Date, \"");
                    __w.Write(LS.User.Current().DateTimeFormat);
                    // The last cell is a 5px strip painted in the ticket's priority colour. The
                    // text colour is set to match, so its placeholder dot does not show.
                    __w.Write("\") + \'<\\/div><\\/a><\\/td>\';\r\n                        table += \'<td height=" +
                        "\"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; " +
                        "background-color: \' + this.Priority.Color + \'; color: \' + this.Priority.Color +" +
                        " \'; margin: 0px;\">.<\\/div><\\/td><\\/tr>\';\r\n                    });\r\n\r\n           " +
                        "         var unassignedScrollPosition = $(\'#unassignedticketsdiv div\').scrollTop" +
                        "();\r\n                    $(\'#unassignedticketsdiv div\').remove();\r\n              " +
                        "      $(\'#unassignedtickets span\').html(Object.keys(data.Unassigned).length > 0 ?" +
                        " Object.keys(data.Unassigned).length : \'\');\r\n                    if (Object.keys(" +
                        "data.Unassigned).length > 0) $(\'#unassignedtickets span\').show();\r\n                " +
                        "    else {\r\n                        $(\'#unassignedtickets span\').hide();\r\n    " +
                        "                    table += \'<tr><td>\' + htmlEncode(\'");
                    // With no unassigned tickets, the badge is hidden and a row with this message
                    // closes the table, so the dropdown is never empty.
                    __w.Write(LS.Tr.Do("No new tickets", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    // The old list div is removed before the new one is appended, and its scroll
                    // offset is restored afterwards, as with the notifications.
                    __w.Write("\') + \'.<\\/td><\\/tr>\';\r\n                    }\r\n                    $(\'#unassigne" +
                        "dticketsdiv\').append(table + \'<\\/tbody><\\/table><\\/div>\');\r\n                   " +
                        " $(\'#unassignedticketsdiv div\').scrollTop(unassignedScrollPosition);\r\n           " +
                        "         $(\'#unassignedtickets > a img\').attr(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    // Filter-tab counts are parsed from the JSON text. For example, {"3":5,"7":2}
                    // is stringified, its quotes are removed, and the first { and } are dropped,
                    // giving "3:5,7:2". This splits into ["3","5"] and ["7","2"]. A tab that has
                    // no count span yet gets one only if it is not the selected tab, while an
                    // existing span is always updated.
                    __w.Write("images/star\' + (Object.keys(data.Unassigned).length > 0 ? \'\' : \'_grey\') + \'.p" +
                        "ng\');\r\n\r\n                    /* filtertabs */\r\n                    data.TabTicketCo" +
                        "unt = JSON.stringify(data.TabTicketCount).replace( /\\\"/g , \'\').replace(\'{\', \'\')." +
                        "replace(\'}\', \'\').split(\',\');\r\n                    for (var i = 0; i < data.TabTi" +
                        "cketCount.length; i++) {\r\n                        data.TabTicketCount[i] = data." +
                        "TabTicketCount[i].split(\':\');\r\n                        if ($(\'#filtertab\' + data.T" +
                        "abTicketCount[i][0]).length > 0) {\r\n                            if ($(\'#filtertab\'" +
                        " + data.TabTicketCount[i][0] + \' .otherfilteramount\').length == 0) {\r\n           " +
                        "                     if (!$(\'#filtertab\' + data.TabTicketCount[i][0]).parent().hasC" +
                        "lass(\'selectedtab\')) $(\'#filtertab\' + data.TabTicketCount[i][0]).append(\'<span c" +
                        "lass=\"otherfilteramount\"> (\' + data.TabTicketCount[i][1] + \')</span>\');\r\n         " +
                        "                   }\r\n                            else {\r\n                         " +
                        "       $(\'#filtertab\' + data.TabTicketCount[i][0] + \' .otherfilteramount\').html(\'(" +
                        "\' + data.TabTicketCount[i][1] + \')\');\r\n                            }\r\n               " +
                        "         }\r\n                    }\r\n\r\n                    if (!eventsOpen) {\r\n  " +
                        "                      /* events */\r\n                        $(\'#eventremindersdiv " +
                        "table tr\').remove();\r\n                        if (data.EventReminders.length == " +
                        "0) {\r\n                            $(\'#eventreminders\').css(\'visibility\', \'hidden\');\r" +
                        "\n                            eventsOpen = false;\r\n                        } else $(\'#e" +
                        "ventreminders\').css(\'visibility\', \'\');\r\n\r\n                        var nextDateForm" +
                        "at;\r\n                        for (var j = 0; j < data.EventReminders.length; j++) {" +
                        "\r\n                            \r\n                            if(data.EventRemind" +
                        "ers[j].Event.IsAllDay) {\r\n                                nextDateFormat = \'");
                    // All-day events are formatted with the date-only moment pattern, and others
                    // with the week-and-time pattern. The choice is made per reminder, inside the
                    // loop.
                    __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateOnly, false, true, false));
                    __w.Write("\';\r\n                            }else {\r\n                                next" +
                        "DateFormat = \'");
                    __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.WeekAndTime, false, true, false));
                    // A reminder whose types contain 0 gets the class 'reminder', and any other
                    // gets 'eventInfo'. Rows whose types contain 5 or 4 get no popup and no link,
                    // a default cursor and a white background, so they show but are not clickable.
                    __w.Write("\';\r\n                            }\r\n                            \r\n              " +
                        "              var reminderOrInfo = $.inArray(0, data.EventReminders[j].Reminder" +
                        "Types) != -1 ? \'reminder\' : \'eventInfo\';\r\n                            var eve" +
                        "nt = \'<tr title=\"\' + htmlEncode(data.EventReminders[j].Event.Title).replace(/\"/g, \'&quot;\') + \'\" \';\r\n             " +
                        "               if($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $." +
                        "inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += \'class=\"popup ev" +
                        "entRow \'+reminderOrInfo+\'\" data-id=\"" +
                        "\' + data.EventReminders[j].Event.EventID + \'\" rel=\"cal||\' + data.EventReminder" +
                        "s[j].Event.EventID + \'\"\';\r\n                            else event += \'class=\"remove" +
                        "devent eventRow \'+reminderOrInfo+\'\" style=\"cursor: default; background-color: #ffff" +
                        "ff;\"\';\r\n                            event += \'><td valign=\"top\"><img src=\"");
                    // The icon name is date plus a suffix. Without type 0, a type 5 gives _delete
                    // and anything else gives _edit. With type 0, a repeating event gives _repeat
                    // and others no suffix. So types [0] on a repeating event give
                    // date_repeat.png, [5] gives date_delete.png and [3] gives date_edit.png.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/date\';\r\n                            event += $.inArray(0, data.Event" +
                        "Reminders[j].ReminderTypes) == -1 ? ($.inArray(5, data.EventReminders[j].Reminder" +
                        "Types) != -1 ? \"_delete\" : \"_edit\") : (data.EventReminders[j].Event.IsRepeating " +
                        "? \"_repeat\" : \"\");\r\n                            event += \'.png\" align=\"absbottom" +
                        "\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td><td style=\"padding-ri" +
                        "ght: 7px;white-space: nowrap;\">\';\r\n                            if ($.inArray(5" +
                        ", data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[" +
                        "j].ReminderTypes) ==-1) event += \'<a class=\"stoppropagation\" style=\"display: inli" +
                        "ne-block;vertical-align: middle; width: 313px;\" href=\"");
                    // The link to the event in the calendar opens it for editing, and it wraps
                    // only rows that are clickable by the type 5 and type 4 rule above.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Calendar/Default.aspx?reid=\' + data.EventReminders[j].Event.EventID + \'&edit=1" +
                        "\">\';\r\n                            if($.inArray(0, data.EventReminders[j].Remin" +
                        "derTypes) == -1) {\r\n                                event += \'<div style=\"display: in" +
                        "line-block; max-width: 290px;width: 290px;vertical-align: middle\">\';\r\n\r\n          " +
                        "                      event += \'<div><b style=\"white-space: nowrap;text-overflow: " +
                        "ellipsis;max-width: 310px;overflow: hidden;display: inline-block;\">\' + htmlEncode(data.EventReminders[j].Event.Title) + \'</b></div>\';\r\n                                event += " +
                        "\'<div style=\"max-width: 310px;\">\' + (new moment(data.EventReminders[j].Event.Start" +
                        ").format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? (\' (\' + htmlEn" +
                        "code(\'");
                    __w.Write(LS.Tr.Do("all day", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    // Summary is appended after a comma only when it is neither empty nor null.
                    // The all-day suffix uses the translated text written just before.
                    __w.Write("\') + \')\') : \'\')) + (data.EventReminders[j].Event.Summary != \'\' && data.EventR" +
                        "eminders[j].Event.Summary != null ? (\', \' + data.EventReminders[j].Event.Summary) " +
                        ": \'\') + \'</div>\';\r\n                                event += \'<div style=\"max-width: " +
                        "310px;white-space: normal\"><b style=\"color: #334499; font-weight: normal;\">\';\r\n    " +
                        "                            event += htmlEncode(data.EventReminders[j].ReminderTy" +
                        "peString) + \' \' + htmlEncode(\'");
                    // For rows without type 0, the second line shows the reminder type text, the
                    // user who made the change and the change time in the week-and-time pattern.
                    __w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    __w.Write("\') + \' \' + data.EventReminders[j].User.Name + \'.</b>&nbsp;\';\r\n                  " +
                        "              event += \'<b style=\"color: #334499; font-weight: normal; font-size" +
                        ": 11px;\">@\' + new moment(data.EventReminders[j].ChangeDate).format(\"");
                    __w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.WeekAndTime, false, true, false));
                    // The closing anchor tag is added under the same type 5 and type 4 test as the
                    // opening one, so the link markup stays balanced.
                    __w.Write("\") + \'</b>\';\r\n                                event += \'</div>\';\r\n                " +
                        "                event += \'</div>\';\r\n                                if ($.inArray(5" +
                        ", data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[" +
                        "j].ReminderTypes) == -1) event += \'</a>\';\r\n                                event += " +
                        "\'<div style=\"text-align: right; width: 70px; vertical-align: middle; display: inlin" +
                        "e-block\">\';\r\n                                event += \'<b class=\"btn checkevent" +
                        "\" style=\"display:inline-block; margin-left: 10px;\" data-id=\"\' + data.EventReminde" +
                        "rs[j].Event.EventID + \'\" data-info=\"\' + data.EventReminders[j].ReminderID + \'\" titl" +
                        "e=\"clear\"><img alt=\"\" src=\"");
                    // The tick button carries the event id in data-id and the reminder id in
                    // data-info. The checkevent click handler further down posts both.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\"/></b>\';\r\n                                event += \'</div>" +
                        "\';\r\n\t\t                    } else\r\n\t\t                    {\r\n                             " +
                        "   event += \'<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 30" +
                        "0px;overflow: hidden;display: inline-block;\">\' + htmlEncode(data.EventReminders[j].Event.Title) + \'</b>\';\r\n                                event += \'<div style=\"max-width: 300p" +
                        "x;\">\' + (new moment(data.EventReminders[j].Date).format(nextDateFormat) + (data.Ev" +
                        "entReminders[j].Event.IsAllDay ? \' (\' + htmlEncode(\'");
                    __w.Write(LS.Tr.Do("all day", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    // For type 0 reminders, the due text turns red once the event start is earlier
                    // than the browser's current time.
                    __w.Write("\') + \')\' : \'\')) + (data.EventReminders[j].Event.Summary != \'\' && data.EventRem" +
                        "inders[j].Event.Summary != null ? (\', \' + data.EventReminders[j].Event.Summary) : " +
                        "\'\') + \'</div>\';\r\n                                event += \'<div style=\"max-width: 3" +
                        "00px;\' + (new moment(data.EventReminders[j].Event.Start) < new Date() ? \'color: red" +
                        ";\' : \'\') + \'\">\' + data.EventReminders[j].DueString + \'</div>\';\r\n                 " +
                        "               if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inA" +
                        "rray(4, data.EventReminders[j].ReminderTypes) == -1) event += \'</a>\';\r\n              " +
                        "                  event += \'<div style=\"width: 380px;\">\';\r\n                         " +
                        "       event += \'<select class=\"snoozeselect stylish\" style=\"width: 175px; float: l" +
                        "eft;\">\' + $(\'#snoozeselect\').clone().html() + \'</select>\';\r\n                        " +
                        "        event += \'<div style=\"margin-left: 5px; float: left;\" href=\"#\" rel=\"\' + data" +
                        ".EventReminders[j].Event.EventID + \'\" class=\"snoozeevent btn\"><b style=\"font-weigh" +
                        "t: normal;\">\' + $(\'<div/>\').text(\'");
                    // The snooze options are copied from the page's #snoozeselect each time, so
                    // every row starts with the same choices.
                    __w.Write(LS.Tr.Do("Snooze", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    __w.Write("\').html() + \'</b></div>\';\r\n                                event += \'<div sty" +
                        "le=\"text-align: right; width: 88px; float: right;\">\';\r\n                            " +
                        "    event += \'<div href=\"#\" rel=\"\' + data.EventReminders[j].Event.EventID + \'\" c" +
                        "lass=\"dismissevent btn\"><b style=\"font-weight: normal;\">\' + $(\'<div/>\').text(\'");
                    __w.Write(LS.Tr.Do("Dismiss", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
                    // After each row is appended, a reminder whose Date is already past loses the
                    // removableoptgroup in its select, and the element after that group gets an
                    // empty label. The badge shows the reminder count, and an empty list hides the
                    // whole indicator.
                    __w.Write("\').html() + \'</b></div>\';\r\n                                event += \'</div>\';\r" +
                        "\n                                event += \'</div>\';\r\n                            }\r\n " +
                        "                           \r\n                            event += \'</td></tr>" +
                        "\';\r\n                            \r\n                            $(\'#eventrem" +
                        "indersdiv > div > table > tbody\').append(event);\r\n                            if (" +
                        "new moment(data.EventReminders[j].Date) < new moment()) {\r\n                           " +
                        "     $(\'#eventremindersdiv table tbody tr:last-child .removableoptgroup\').next().att" +
                        "r(\'label\', \'\');\r\n                                $(\'#eventremindersdiv table tbody" +
                        " tr:last-child .removableoptgroup\').remove();\r\n                            }\r\n    " +
                        "                    }\r\n                        $(\'#eventreminders span\').html(dat" +
                        "a.EventReminders.length > 0 ? data.EventReminders.length : \'\');\r\n\r\n              " +
                        "          if (data.EventReminders.length > 0) {\r\n                            $(\'#e" +
                        "ventreminders\').css(\'visibility\', \'\');\r\n                        }\r\n              " +
                        "          else {\r\n                            $(\'#eventreminders\').css(\'visibility" +
                        "\', \'hidden\');\r\n                            eventsOpen = false;\r\n                     " +
                        "   }\r\n                    }\r\n                    ");

                }
            
                // Mail-server rows are striped on even indexes. Each entry is read by position:
                // [1] a status code, [2] and [3] the text shown as name and parenthesised value,
                // [4] and [5] the error texts, and [6] the last-tried text.
                __w.Write("\r\n\r\n                    /* mailservers */\r\n                    $(\'#mailservere" +
                    "rrors div table tr\').remove();\r\n                        var mailserverr = false;\r\n" +
                    "                        if (data.Mailservers.length > 0) {\r\n                        " +
                    "    for (var j = 0; j < data.Mailservers.length; j++) {\r\n                            " +
                    "        var row = \'<tr \' + (j % 2 == 0 ? \'style=\"background-color: #f6f6f6;\"\' : \'\')" +
                    " + \'><td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                // The name at [3] is HTML-escaped through a detached div, while the value at [2]
                // is inserted as it is.
                __w.Write("images/globe-green.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padd" +
                    "ing-top: 1px;\"/>&nbsp;<b style=\"white-space: nowrap;\">\' + $(\'<div/>\').text(data.Ma" +
                    "ilservers[j][3]).html() + \'</b>&nbsp;(\' + data.Mailservers[j][2] + \')<br />\';\r\n     " +
                    "                               if (data.Mailservers[j][1] == \"1\") {\r\n              " +
                    "                          if (data.Mailservers[j][4] != \"\") {\r\n                       " +
                    "                     row += \'<span style=\"color: red; float: left;\"><img src=\"");
                // With status "1", the incoming and outgoing errors are each shown only when their
                // text is not empty, so a row can show none, one or both.
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Inco" +
                    "ming mail error: \' + $(\'<div/>\').text(data.Mailservers[j][4]).html() + \'<br/>(Last tried:&nbsp;\' + data.Mai" +
                    "lservers[j][6] + \')</span>\';\r\n                                        }\r\n            " +
                    "                            if (data.Mailservers[j][5] != \"\") {\r\n                    " +
                    "                        row += \'<span style=\"color: red; float: left;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Outgo" +
                    "ing mail error: \' + $(\'<div/>\').text(data.Mailservers[j][5]).html() + \'<br/>(Last tried:&nbsp;\' + data.Mails" +
                    "ervers[j][6] + \')</span>\';\r\n                                        }\r\n              " +
                    "                      } else if (data.Mailservers[j][1] == \"2\") {\r\n                    " +
                    "                        row += \'<span style=\"color: red; float: left;\"><img src=\"");
                // Statuses "2" and "3" show the fixed messages written in their branches, and "4"
                // shows a spinner with no text.
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;No ma" +
                    "iling server selected.</span>\';\r\n                                    } else if (da" +
                    "ta.Mailservers[j][1] == \"3\") {\r\n                                        row += \'<spa" +
                    "n style=\"color: red; float: left;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Scans" +
                    "erver down.</span>\';\r\n                                    } else if (data.Mailserver" +
                    "s[j][1] == \"4\") {\r\n                                        row += \'<span style=\"colo" +
                    "r: red; float: left;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                // Any status other than '0' marks the indicator as having errors. It is then shown
                // with the exclamation icon, and otherwise it is hidden.
                __w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;</sp" +
                    "an>\';\r\n                                    }\r\n                                    $(\'" +
                    "#mailservererrors div table tbody\').append(row + \'<\\/td><\\/tr>\');\r\n               " +
                    "                     if (data.Mailservers[j][1] != \'0\') mailserverr = true;\r\n         " +
                    "                       }\r\n                            } \r\n                        if (" +
                    "mailserverr) {\r\n                            $(\'#mailservererrors\').css(\'display\', \'i" +
                    "nline-block\'); \r\n                            $(\'#mailservererrors a img\').attr(\'src\', " +
                    "\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/globe--exclamation.png\');\r\n                        }\r\n                 " +
                    "       else $(\'#mailservererrors\').hide(); \r\n\r\n                    ");

                // The outer branch already requires agent=1 or canconfigure=1, so inside it this
                // test always holds and the scan-server block is written whenever the refresh
                // callback is.
                if (Request["agent"] == "1" || Request["canconfigure"] == "1")
                {
                    
                // Rows are cleared everywhere except in the license and cloud-config tables. The
                // list is walked from the end, and runs of the same server name are merged into
                // one row. For [A, A, B], j=2 gives a row for B. Then j=1 sees list[0] is also A,
                // steps j to 0 and adds a second line. The loop then ends at -1, giving two rows.
                __w.Write("\r\n                        /* scanserver errors */\r\n                        $(" +
                        "\'#scanservererrors div table:not(#licenseErrorNotification):not(#cloudConfigError" +
                        "Notification) tr\').remove();\r\n                        if (data.ScanServerErrorLi" +
                        "st.length > 0) {\r\n                            for (var j = data.ScanServerErrorLis" +
                        "t.length - 1; j > -1; j--) {\r\n                                var row = \'<tr \' " +
                        "+ (j % 2 == 0 ? \'style=\"background-color: #f6f6f6;\"\' : \'\') + \'><td>\';\r\n            " +
                        "                    if (data.ScanServerErrorList[j].Servername !== \'\') {\r\n        " +
                        "                            row += \'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // An entry with an empty Servername gets a row with just its icon, description
                    // and edit link, and is not grouped with its neighbours.
                    __w.Write("images/server.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"paddi" +
                    "ng-top: 1px;\"/>&nbsp;&nbsp;\';\r\n                                        row += \'<b s" +
                    "tyle=\"white-space: nowrap;\">\' + data.ScanServerErrorList[j].Servername + \'</b><br />\'" +
                    ";\r\n                                        row += \'<span style=\"color: #ff0000; margi" +
                    "n-left: 20px;\"><img src=\"\' + data.ScanServerErrorList[j].Icon + \'\" align=\"absbottom" +
                    "\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\">&nbsp;\' + data.ScanServerError" +
                    "List[j].Description + \'</span>\';\r\n                                        if (data." +
                    "ScanServerErrorList[j].Url != \'\')\r\n                                        {\r\n    " +
                    "                                        row += \'<a href=\"\' + data.ScanServerErrorList" +
                    "[j].Url + \'\" style=\"margin-right: 10px; float: right;\">edit</a>\';\r\n                 " +
                    "                       }\r\n                                        while (j - 1 > -1" +
                    " && data.ScanServerErrorList[j].Servername === data.ScanServerErrorList[j - 1].Servern" +
                    "ame)\r\n\t\t\t\t                    {\r\n\t\t\t\t\t                    j--;\r\n                    " +
                    "                    row += \'<br />\';\r\n                                            row " +
                    "+= \'<span style=\"color: #ff0000; margin-left: 20px;\"><img src=\"\' + data.ScanServerEr" +
                    "rorList[j].Icon + \'\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: " +
                    "1px;\">&nbsp;\' + data.ScanServerErrorList[j].Description + \'</span>\';\r\n                 " +
                    "                           if (data.ScanServerErrorList[j].Url != \'\')\r\n               " +
                    "                         {\r\n                                                row += \'" +
                    "<a href=\"\' + data.ScanServerErrorList[j].Url + \'\" style=\"margin-right: 10px; float: r" +
                    "ight;\">edit</a>\';\r\n                                            }\r\n\t\t\t\t                    " +
                    "}\r\n                                } \r\n                                else {\r\n           " +
                    "                         row += \'<img src=\"\'" +
                    " + data.ScanServerErrorList[j].Icon + \'\" align=\"absbottom\" width=\"16\" height=\"16\" s" +
                    "tyle=\"padding-top: 1px;\">&nbsp;\';\r\n                                    row += \'<span" +
                    ">\' + data.ScanServerErrorList[j].Description + \' </span>\';\r\n                        " +
                    "            if (data.ScanServerErrorList[j].Url != \'\')\r\n                             " +
                    "       {\r\n                                            row += \'<a href=\"\' + data.ScanSe" +
                    "rverErrorList[j].Url + \'\" style=\"margin-right: 10px; float: right;\">edit</a>\';\r\n        " +
                    "                            }\r\n                                }\r\n                    " +
                    "            row += \'</td></tr>\';\r\n                                $(\'#scanservererrors" +
                    " div table:not(#licenseErrorNotification):not(#cloudConfigErrorNotification) tbody\').a" +
                    "ppend(row);\r\n                            }\r\n                        } \r\n              " +
                    "          if(data.ScanServerErrorList.length > 0 || $(\'table#licenseErrorNotification" +
                    "\').length > 0 || $(\'table#cloudConfigErrorNotification\').length > 0) {\r\n               " +
                    "             $(\'#scanservererrors\').css(\'display\', \'inline-block\');\r\n               " +
                    "         }\r\n                        else $(\'#scanservererrors\').css(\'display\', \'none" +
                    "\');\r\n                        if(data.ScanServerErrorList.length > 0) $(\'#scanservere" +
                    "rrors p\').show();\r\n                        else $(\'#scanservererrors p:not(#licenseErr" +
                    "orNotificationHeader):not(#cloudConfigErrorNotificationHeader)\').hide();\r\n            " +
                    "            var userwidth = $(\'#userdetails\').prev().width();\r\n                     " +
                    "   ");

                    // The arrow's right offset is the width of the element before userdetails plus
                    // a fixed gap, and the gap is larger when the mail-server indicator is
                    // showing. For agents with a userwidth of 120 and the mail indicator hidden,
                    // right is 120+219 = 339px, or 120+252 = 372px when it is shown.
                    if (Request["agent"] == "1")
                    {
                        
                __w.Write("\r\n                            $(\'#scanservererrorsdiv .rightmenuitemarrow\'" +
                        ").css({ \'right\': userwidth + ($(\'#mailservererrors\').css(\'display\') == \'none\' ?" +
                        " 219 : 252) + \'px\' });\r\n                        ");

                    }
                    else
                    {
                        
                // Non-agents have fewer header icons to the right, so the same calculation uses
                // the smaller gaps 106 and 140.
                __w.Write("\r\n                            $(\'#scanservererrorsdiv .rightmenuitemarrow\'" +
                        ").css({ \'right\': userwidth + ($(\'#mailservererrors\').css(\'display\') == \'none\' ?" +
                        " 106 : 140) + \'px\' });\r\n                        ");

                    }
                }

                
                // After all indicators have changed, notificationsListDisplay recomputes the arrow
                // positions, because showing or hiding icons moves the ones next to them.
                __w.Write("\r\n\r\n                    if (data.BuildingIndex) $(\'.buildingindex\').show();\r\n " +
                        "                   else $(\'.buildingindex\').hide();\r\n\r\n                    notif" +
                        "icationsListDisplay();\r\n            });\r\n            ");

            }
            else
            {
                
                // Requests without agent=1 or canconfigure=1 get only this session ping in their
                // heartbeat, with no indicator updates.
                __w.Write("\r\n                $.get(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/SessionHeartbeat.ashx\');\r\n            ");
 
            }
            
            // While the tab is hidden, every user's heartbeat only pings the session. The full
            // refresh runs only when isActive is true.
            __w.Write("\r\n        }\r\n        else $.get(\'");
            __w.Write(LS.General.PathPrefix());
            // One handler opens and closes all four header dropdowns. It derives the panel id from
            // the parent's id plus 'div'. Opening sets eventsOpen, which stops the heartbeat from
            // rebuilding the event list while it is visible, and clears the badge.
            __w.Write("helpdesk/SessionHeartbeat.ashx\');\r\n            \r\n    }\r\n\r\n\t$(document).on(\'click" +
                    "\', \'#notifications > a, #unassignedtickets > a, #eventreminders > a, #licensewarning" +
                    "s > a\', function(e) {\r\n        e.preventDefault();\r\n        var id = \'#\' + $(this).p" +
                    "arent().attr(\'id\') + \'div\';\r\n        if($(this).parent().find(id).css(\'display\') == " +
                    "\'none\') {\r\n            eventsOpen = true;\r\n            $(this).parent().find(id).show" +
                    "();\r\n            $(id + \' span\').html(\'\');\r\n            $(id + \'> a img\').attr(\'src\'" +
                    ", \'");
            __w.Write(LS.General.PathPrefix());
            // The panel height is capped using the smaller of the window height and 500 or 470. At
            // a window height of 400, the panel's max-height becomes 390px and its inner div
            // 360px.
            __w.Write("images/bell_grey.png\');\r\n            $(id).css(\'max-height\', ($(window).height() >" +
                    " 500 ? 500 : $(window).height()) - 10 + \'px\');\r\n            $(id).css(\'*height\', ($(" +
                    "window).height() > 500 ? 500 : $(window).height()) - 10 + \'px\');\r\n            $(id + " +
                    "\' > div\').css(\'max-height\', ($(window).height() > 470 ? 470 : $(window).height()) - 4" +
                    "0 + \'px\');\r\n            $(id + \' > div\').css(\'*height\', ($(window).height() > 470 ? " +
                    "470 : $(window).height()) - 40 + \'px\');\r\n            if ($.browser.msie && ($.browse" +
                    "r.version < 8)) {\r\n                $(\'#notificationsdiv\').css(\'overflow\', \'hidden\');" +
                    "\r\n            }\r\n            if(id == \'#notificationsdiv\') $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // Opening the notifications panel reports that it was seen. A click anywhere else
            // closes each dropdown unless the click came from inside that dropdown or from an
            // element marked stoppropagation. Closing the events panel clears eventsOpen, so
            // refreshes resume.
            __w.Write("helpdesk/helpdeskactions.aspx?action=notificationschecked\');\r\n        }\r\n        els" +
                    "e {\r\n            eventsOpen = false;\r\n            $(this).parent().find(id).hide();\r" +
                    "\n        }\r\n    });\r\n    \r\n$(document).on(\'click\', function(e) {\r\n    if ($(e.target" +
                    ").parents(\"#notifications\").length == 0 && $(e.target).parents(\".stoppropagation\").le" +
                    "ngth == 0) $(\'#notificationsdiv\').hide();\r\n    if ($(e.target).parents(\"#unassignedti" +
                    "ckets\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $(\'#unass" +
                    "ignedticketsdiv\').hide();\r\n    if ($(e.target).parents(\"#mailservererrors\").length " +
                    "== 0 && $(e.target).parents(\".stoppropagation\").length == 0) $(\'#mailservererrors di" +
                    "v\').hide();\r\n    if ($(e.target).parents(\"#eventreminders\").length == 0 && $(e.target" +
                    ").parents(\".stoppropagation\").length == 0) {\r\n        eventsOpen = false;\r\n        $(" +
                    "\'#eventremindersdiv\').hide();\r\n    } \r\n    if ($(e.target).parents(\"#scanservererro" +
                    "rs\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $(\'#scanser" +
                    "vererrors div\').hide();\r\n    if ($(e.target).parents(\"#licensewarnings\").length == 0 " +
                    "&& $(e.target).parents(\".stoppropagation\").length == 0) $(\'#licensewarnings > div\').hi" +
                    "de();\r\n});\r\n\r\n\t\r\n\r\n$(document).on(\'mouseover\', \'.notificationcheck\', function(" +
                    "e) {\r\n    $(this).css({ \'-ms-transform\': \'scale(1.1,1.1)\', \'-webkit-transform\': \'sc" +
                    "ale(1.1,1.1)\', \'transform\': \'scale(1.1,1.1)\' });\r\n});\r\n$(document).on(\'mouseout\', " +
                    "\'.notificationcheck\', function(e) {\r\n    $(this).css({ \'-ms-transform\': \'scale(1,1)\'," +
                    " \'-webkit-transform\': \'scale(1,1)\', \'transform\': \'scale(1,1)\' });\r\n});\r\n\r\n$(docume" +
                    "nt).on(\'click\', \'#notificationsdiv table tr td:nth-child(1)\', function(e) {\r\n    e.sto" +
                    "pPropagation();\r\n});\r\n$(document).on(\'click\', \'.notificationcheck\', function(e) {\r\n " +
                    "   e.preventDefault();\r\n    e.stopPropagation();\r\n    var element = $(this);\r\n    var " +
                    "id = \'\';\r\n    element.parent().parent().find(\'.notificationhistoryid\').each(function()" +
                    " {\r\n        id += $(this).html();\r\n    });\r\n    element.parent().parent().remove();\r\n" +
                    "    $(\'#hvr\').remove();\r\n    $(\'#load\').hide();          //remove hover info\r\n        " +
                    "\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The ids of the row's hidden history elements are joined and posted, and the row is
            // removed first without waiting for the reply. The badge and bell are then set from
            // AddedRows[0] in the server's reply, not counted locally.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=checknotification\', { id: id }, function(data" +
                    ") {\r\n        data = JSON.parse(data);\r\n        if (!data.Error) {\r\n            var no" +
                    "tificationCount  = data.AddedRows[0];\r\n            $(\'#notifications span\').html(noti" +
                    "ficationCount > 0 ? notificationCount : \'\');\r\n            if(notificationCount <= 0) " +
                    "{\r\n                $(\'#notifications span\').hide();\r\n                $(\'#notification" +
                    "sdiv\').hide();\r\n            }\r\n            $(\'#notifications > a img\').attr(\'src\', \'" +
                    "");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/bell\' + (notificationCount > 0 ? \'\' : \'_grey\') + \'.png\');\r\n            $(\'" +
                    "#notificationsdiv\').prev().find(\'span\').html(notificationCount);\r\n        }\r\n\r\n   " +
                    " });\r\n});\r\n\r\n$(document).on(\'click\', \'#mailservererrors a, #scanservererrors > a," +
                    " #licensewarnings > a\', function(e) {\r\n    e.preventDefault();\r\n    $(this).next().sh" +
                    "ow();\r\n});\r\n    \r\n$(document).on(\'click\', \'#ticketsearchbtninmenu\', function(e) {\r\n" +
                    "    e.preventDefault();\r\n    if($(\'#ticketsearchinmenu\').val()[0] == \'#\' && $.isNume" +
                    "ric($(\'#ticketsearchinmenu\').val().substring(1, $(\'#ticketsearchinmenu\').val().leng" +
                    "th))) {\r\n        var srchlnk = \'");
            __w.Write(LS.General.PathPrefix());
            // A value that starts with # followed by digits jumps straight to that ticket, so
            // "#42" opens tid=42. Other input must have more than two characters after removing %
            // and *. For example, "%ab*" leaves "ab", which is too short and shows the error
            // instead.
            __w.Write("helpdesk/ticket.aspx?tid=\' + $(\'#ticketsearchinmenu\').val().substring(1, $(\'#ticke" +
                    "tsearchinmenu\').val().length);\r\n        window.location = srchlnk;\r\n    }\r\n    else " +
                    "if($(\'#ticketsearchinmenu\').val().replace(/[%*]/g,\'\').length > 2) {\r\n        var s" +
                    "rchlnk = \'");
            __w.Write(LS.General.PathPrefix());
            // The search text is HTML-escaped through a detached div and then URI-encoded. For
            // example, "a<b" becomes "a&lt;b" and then "a%26lt%3Bb" in the srch parameter.
            __w.Write("helpdesk/Tickets.aspx?srch=\' + encodeURIComponent($(\'<div/>\').text($(\'#ticketsearch" +
                    "inmenu\').val()).html());\r\n        window.location = srchlnk;\r\n    }\r\n    else {\r\n    " +
                    "    if ($(\'#ticketsearchinmenu\').val().length > 0) {\r\n            $(\'#ticketsearcherri" +
                    "nmenu\').text(\'");
            // A non-empty but too short value shows this message, while an empty box shows the one
            // written next. Both fade out over 5000 ms.
            __w.Write(LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
            __w.Write("!\');\r\n        } else {\r\n            $(\'#ticketsearcherrinmenu\').text(\'");
            __w.Write(LS.Tr.Do("Empty", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
            // Enter in the ticket box triggers the search button's click handler, so both paths
            // share one set of checks. The knowledge-base box uses doKBSearch the same way.
            __w.Write("!\');\r\n        }\r\n        $(\'#ticketsearcherrinmenu\').show();\r\n        $(\'#ticket" +
                    "searcherrinmenu\').fadeOut(5000, function () {$(\'#ticketsearcherrinmenu\').hide();});" +
                    "\r\n    }\r\n});\r\n    \r\n$(document).on(\'keypress\', \'#ticketsearchinmenu\', function(e) {" +
                    "\r\n    if (e.which == 13) {\r\n        e.preventDefault();\r\n        $(\'#ticketsearchbtni" +
                    "nmenu\').trigger(\'click\');\r\n    }\r\n});\r\n    \r\n$(document).on(\'click\', \'#kbsearchinme" +
                    "nubtn\', function (e) {\r\n    e.preventDefault();\r\n    doKBSearch();\r\n});\r\n$(document)" +
                    ".on(\'keypress\', \'#kbsearchinmenu\', function(e) {\r\n    if (e.which == 13) {\r\n        e.p" +
                    "reventDefault();\r\n        doKBSearch();\r\n    }\r\n}); \r\nfunction doKBSearch() {\r\n    if(" +
                    "$(\'#kbsearchinmenu\').val().length < 3) {\r\n        $(\'#kbsearchinmenuerr\').html(\'3-le" +
                    "tter minimum\');\r\n        $(\'#kbsearchinmenuerr\').show();\r\n        $(\'#kbsearchinmen" +
                    "uerr\').fadeOut(5000, function () {$(\'#kbsearchinmenuerr\').hide();});\r\n    }\r\n    else {" +
                    "\r\n        $(\'#kbsearchinmenuerr\').html(\'<img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The search text is stored on the server first, and the browser goes to the
            // knowledge-base page only after that post succeeds. A failed post shows the response
            // text in an alert and stays on the page.
            __w.Write("img/spinnerSmall.gif\"/>\');\r\n        $(\'#kbsearchinmenuerr\').show();\r\n        $.pos" +
                    "t(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch\', \r\n        {\r\n     " +
                    "       search: encodeURIComponent($(\'<div/>\').text($(\'#kbsearchinmenu\').val()).html(" +
                    "))\r\n        }).done( function(msg) { \r\n                window.location = \'");
            __w.Write(LS.General.PathPrefix());
            // Moving the pointer near either end of the top menu strip scrolls it. pageX below 35
            // or within 30 of the right edge, with pageY between 40 and 70, sets the direction.
            // movemenu shifts the margin 3px every 45 ms until it reaches an end or the direction
            // returns to 0. Holding a mouse button down stops scrolling.
            __w.Write("Knowledgebase/Default.aspx?srch=1\';\r\n        }).fail( function(xhr, textStatus, errorT" +
                    "hrown) {\r\n            CustomAlert(xhr.responseText, \'Error\', \'error\');\r\n        });\r\n " +
                    "   }\r\n}\r\n    \r\nvar down = false;\r\n$(document).mousedown(function() {\r\n    down = t" +
                    "rue;\r\n}).mouseup(function() {\r\n    down = false;  \r\n});\r\n$(document).mousemove(funct" +
                    "ion(e){\r\n    if(down) menuscroll = 0;\r\n    else if(e.pageX < 35 && e.pageY > 40 && e.p" +
                    "ageY < 70) menuscroll = -1;\r\n    else if($(window).width() > e.pageX && ($(window).wid" +
                    "th() - e.pageX) < 30 && e.pageY > 40 && e.pageY < 70) menuscroll = 1;\r\n    else menus" +
                    "croll = 0;\r\n    if(menuscroll == 1 || menuscroll == -1) movemenu();\r\n});\r\n$(\'#mainlsmen" +
                    "u\').mouseout(function() {\r\n    menuscroll = 0;\r\n});\r\n            \r\nfunction movemenu" +
                    "() {\r\n    $(\'.menubox\').hide();\r\n    if(menuscroll == 1 && $(\'#mainlsmenu li:last\').o" +
                    "ffset().left + $(\'#mainlsmenu li:last\').width() > $(window).width()) {\r\n        $(\'#mai" +
                    "nlsmenu\').css(\'margin-left\', parseInt($(\'#mainlsmenu\').css(\'margin-left\')) - 3 + \'px\'" +
                    ");\r\n    }\r\n    else if(menuscroll == -1 && $(\'#mainlsmenu li:first-child\').offset().lef" +
                    "t < 0) {\r\n        $(\'#mainlsmenu\').css(\'margin-left\', parseInt($(\'#mainlsmenu\').css(\'ma" +
                    "rgin-left\')) + 3 + \'px\');\r\n    }\r\n    if(menuscroll == 1 || menuscroll == -1) setTimeou" +
                    "t(movemenu, 45);\r\n}\r\n  \r\n\r\n    $(document).on(\'click\', \'.snoozeevent\', function(e)" +
                    " {\r\n        e.preventDefault();\r\n        e.stopPropagation();\r\n        var id = $(th" +
                    "is).attr(\'rel\');\r\n        var min = $(this).prev().val();\r\n        $(\'.snoozeevent[r" +
                    "el=\"\' + id + \'\"]\').closest(\'tr\').remove();\r\n        $(\'#load\').hide();              " +
                    "//remove hover info\r\n        setEventsAmount();\r\n        $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The snooze minutes come from the select just before the button. All rows for that
            // event id are removed and the badge is updated before the post is sent. Returning
            // false also stops the default action and the click from bubbling.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent\', {eid:id, min:min});\r\n        retu" +
                    "rn false;\r\n    });\r\n\r\n    $(document).on(\'click\', \'.dismissevent\', function(e) {\r\n    " +
                    "    e.preventDefault();\r\n        e.stopPropagation();\r\n        var id = $(this).attr" +
                    "(\'rel\');\r\n        $(\'.dismissevent[rel=\"\' + id + \'\"]\').closest(\'tr\').remove();\r\n        " +
                    "$(\'#load\').hide();              //remove hover info\r\n        $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // Dismiss removes the rows and posts to a different actions page than snooze, then
            // recounts the remaining rows.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent\', {eid:id});\r\n        setEventsAmo" +
                    "unt();\r\n        return false;\r\n    });\r\n\r\n     $(document).on(\'click\', \'#eventremind" +
                    "ersdiv select\', function(e) {\r\n         e.stopPropagation();\r\n         e.preventDefa" +
                    "ult();\r\n    });\r\n\r\nfunction setEventsAmount() {\r\n    $(\'#eventreminders span\').html(" +
                    "$(\'#eventremindersdiv > div > table > tbody > tr\').length > 0 ? $(\'#eventremindersdiv >" +
                    " div > table > tbody > tr\').length : \'\');\r\n    if($(\'#eventremindersdiv > div > table" +
                    " > tbody > tr\').length > 0) $(\'#eventreminders\').css(\'visibility\', \'\');\r\n    else {\r\n" +
                    "        $(\'#eventreminders\').css(\'visibility\', \'hidden\');\r\n        $(\'#eventremindersd" +
                    "iv\').hide();\r\n    }\r\n}\r\n\r\n$(document).on(\'dragstart\', \'.btn, img:not(.ui-draggable)" +
                    ":not(.draggable), .nextbtn, .prevbtn\', function() {\r\n    return false;\r\n});\r\n\r\n$(docu" +
                    "ment).on(\'mouseover\', \'#kbmenutbl a\', function() {\r\n    $(this).parent().parent().fin" +
                    "d(\'.kbmenudot\').css({ \'width\': \'9px\', \'height\': \'9px\' });\r\n});\r\n$(document).on(\'mouseou" +
                    "t\', \'#kbmenutbl a\', function() {\r\n    $(this).parent().parent().find(\'.kbmenudot\').css({" +
                    " \'width\': \'7px\', \'height\': \'7px\' });\r\n});\r\n                        \r\n$(document).on(\'" +
                    "mouseenter\', \'#cloudTab\', function(e) {\r\n    $(\"#cloudTab\").css(\"background-color\", \"" +
                    "rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n});\r\n$(document" +
                    ").on(\'mouseleave\', \'#cloudTab\', function(e) {\r\n    $(\"#cloudTab\").css(\"background-colo" +
                    "r\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n});\r\n\r\n");
 
            // The number of servers comes from the query string. The flyout handlers for server
            // logs, server options, scanning targets, asset radar and email alerts are written
            // only when it is above 1.
            if (int.Parse(Request["servers"]) > 1)
            {
            
            // Each flyout opens to the right of its item. It flips to the left when it would
            // overflow: for an item at 900 that is 150 wide, left is 1062, and with 300px of
            // tables, 1367 exceeds a 1280px window, so left becomes 900-300-5 = 595. Leaving the
            // item hides the flyout after a short delay, and entering the flyout clears that
            // timer, so the pointer can cross the gap. The email flyout opens upward instead, to
            // top minus its height plus 20.
            __w.Write("\r\n        $(document).on(\'mouseenter\', \'.serverlogmenuitem\', function(e) {\r\n       " +
                    "     clearTimeout(window.serverlogtimeout);\r\n            var left = $(this).offset()" +
                    ".left + $(this).width() + 12;\r\n            var top = $(this).offset().top - 6 - $(win" +
                    "dow).scrollTop();\r\n            $(\'#serverlogstbl\').css({ \'left\': left + \'px\', \'top" +
                    "\': top + \'px\' });\r\n            $(\'#serveroptionstbl\').hide();\r\n            $(\'#server" +
                    "logstbl\').show();\r\n            $(\'#serverlogstbl\').removeClass();\r\n            var fu" +
                    "llwidth = 0;\r\n            $(\'#serverlogstbl table\').each(function() {\r\n               " +
                    " fullwidth += parseInt($(this).width());\r\n            });\r\n            if (left + fullw" +
                    "idth + 5 > $(window).width()) {\r\n                $(\'#serverlogstbl\').css({ \'left\': ($(" +
                    "this).offset().left - fullwidth - 5) + \'px\' });\r\n                $(\'#serverlogstbl\').a" +
                    "ddClass(\'serverlogstblleft\');\r\n                $(\'#serverlogstbl div\').hide();\r\n      " +
                    "      } else {\r\n                $(\'#serverlogstbl\').addClass(\'serverlogstblright\');" +
                    "\r\n                $(\'#serverlogstbl div\').show();\r\n            }\r\n        });\r\n    " +
                    "    $(document).on(\'mouseleave\', \'.serverlogmenuitem\', function(e) {\r\n            wi" +
                    "ndow.serverlogtimeout = setTimeout(function() {\r\n                $(\'#serverlogstbl\').h" +
                    "ide();\r\n                $(\'#serverlogstbl\').css(\'left\', \'-999px;\');\r\n            }, 2" +
                    "00);\r\n        });\r\n        $(document).on(\'mouseenter\', \'#serverlogstbl\', function(e" +
                    ") {\r\n            clearTimeout(window.serverlogtimeout);\r\n            $(\"#configmenubo" +
                    "x\").show();\r\n            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", " +
                    "\"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n        });\r\n" +
                    "        $(document).on(\'mouseleave\', \'#serverlogstbl\', function(e) {\r\n               " +
                    " $(\'#serverlogstbl\').hide();\r\n                $(\'#serverlogstbl\').css(\'left\', \'-999px;\')" +
                    ";\r\n                $(\"#configmenubox\").hide();\r\n                $(\"#configMenuItem\").fin" +
                    "d(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position" +
                    "\", \"inherit\");\r\n        });\r\n\r\n\r\n        $(document).on(\'mouseenter\', \'.serveroptio" +
                    "nsmenuitem\', function(e) {\r\n            clearTimeout(window.serveroptionstimeout);\r\n   " +
                    "         var left = $(this).offset().left + $(this).width() + 12;\r\n            var top" +
                    " = $(this).offset().top - 6 - $(window).scrollTop();\r\n            $(\'#serveroptionstbl" +
                    "\').css({ \'left\': left + \'px\', \'top\': top + \'px\' });\r\n            $(\'#serverlogstbl\'" +
                    ").hide();\r\n            $(\'#serveroptionstbl\').show();\r\n            $(\'#serveroptionstb" +
                    "l\').removeClass();\r\n            var fullwidth = 0;\r\n            $(\'#serveroptionstbl t" +
                    "able\').each(function() {\r\n                fullwidth += parseInt($(this).width());\r\n   " +
                    "         });\r\n            if (left + fullwidth + 5 > $(window).width()) {\r\n            " +
                    "    $(\'#serveroptionstbl\').css({ \'left\': ($(this).offset().left - fullwidth - 5) + " +
                    "\'px\' });\r\n                $(\'#serveroptionstbl\').addClass(\'serverlogstblleft\');\r\n  " +
                    "              $(\'#serveroptionstbl div\').hide();\r\n            } else {\r\n              " +
                    "  $(\'#serveroptionstbl\').addClass(\'serverlogstblright\');\r\n                $(\'#servero" +
                    "ptionstbl div\').show();\r\n            }\r\n        });\r\n        $(document).on(\'mouseleav" +
                    "e\', \'.serveroptionsmenuitem\', function(e) {\r\n            window.serveroptionstimeou" +
                    "t = setTimeout(function() {\r\n                $(\'#serveroptionstbl\').hide();\r\n          " +
                    "      $(\'#serveroptionstbl\').css(\'left\', \'-999px;\');\r\n            }, 100);\r\n        " +
                    "});\r\n        $(document).on(\'mouseenter\', \'#serveroptionstbl\', function(e) {\r\n      " +
                    "      clearTimeout(window.serveroptionstimeout);\r\n            $(\"#configmenubox\").sh" +
                    "ow();\r\n            $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51" +
                    ", 51, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n        });\r\n        $" +
                    "(document).on(\'mouseleave\', \'#serveroptionstbl\', function(e) {\r\n                $(\'#s" +
                    "erveroptionstbl\').hide();\r\n                $(\'#serveroptionstbl\').css(\'left\', \'-999px;" +
                    "\');\r\n                $(\"#configmenubox\").hide();\r\n                $(\"#configMenuItem\"" +
                    ").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").css(\"po" +
                    "sition\", \"inherit\");\r\n        });\r\n         \r\n                                   " +
                    " \r\n\r\n        $(document).on(\'mouseenter\', \'.scanningtargetsmenuitem\', function(e) {\r\n  " +
                    "          clearTimeout(window.scanningtargetstimeout);\r\n            var left = $(this" +
                    ").offset().left + $(this).width() + 5;\r\n            var top = $(this).offset().top - " +
                    "6 - $(window).scrollTop();\r\n            $(\'#scanningtargetstbl\').css({ \'left\': left +" +
                    " \'px\', \'top\': top + \'px\' });\r\n            $(\'#scanningtargetstbl\').show();\r\n         " +
                    "   $(\'#scanningtargetstbl\').removeClass();\r\n            var fullwidth = 0;\r\n            " +
                    "$(\'#scanningtargetstbl table\').each(function() {\r\n                fullwidth += parseI" +
                    "nt($(this).width());\r\n            });\r\n            if (left + fullwidth + 5 > $(window" +
                    ").width()) {\r\n                $(\'#scanningtargetstbl\').css({ \'left\': ($(this).offset(" +
                    ").left - fullwidth - 5) + \'px\' });\r\n                $(\'#scanningtargetstbl\').addClass" +
                    "(\'serverlogstblleft\');\r\n                $(\'#scanningtargetstbl div\').hide();\r\n         " +
                    "   } else {\r\n                $(\'#scanningtargetstbl\').addClass(\'serverlogstblright\');\r" +
                    "\n                $(\'#scanningtargetstbl div\').show();\r\n            }\r\n        });\r\n    " +
                    "    $(document).on(\'mouseleave\', \'.scanningtargetsmenuitem\', function(e) {\r\n          " +
                    "  window.scanningtargetstimeout = setTimeout(function() {\r\n                $(\'#scanni" +
                    "ngtargetstbl\').hide();\r\n                $(\'#scanningtargetstbl\').css(\'left\', \'-999px;" +
                    "\');\r\n            }, 100);\r\n        });\r\n                                    \r\n     " +
                    "    $(document).on(\'mouseenter\', \'#scanningtargetstbl\', function(e) {\r\n            cl" +
                    "earTimeout(window.scanningtargetstimeout);\r\n            $(\"#scanningmenubox\").show()" +
                    ";\r\n            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 5" +
                    "1, 51)\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n        });\r\n        $(do" +
                    "cument).on(\'mouseleave\', \'#scanningtargetstbl\', function(e) {\r\n                $(\'#sc" +
                    "anningtargetstbl\').hide();\r\n                $(\'#scanningtargetstbl\').css(\'left\', \'-999" +
                    "px;\');\r\n                $(\"#scanningmenubox\").hide();\r\n                $(\"#scanningMen" +
                    "uItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"inherit\").cs" +
                    "s(\"position\", \"inherit\");\r\n        });\r\n    \r\n    \r\n    \r\n    \r\n        $(document)" +
                    ".on(\'mouseenter\', \'.assetradarmenuitem\', function(e) {\r\n            clearTimeout(wind" +
                    "ow.assetradartimeout);\r\n            var left = $(this).offset().left + $(this).width()" +
                    " + 5;\r\n            var top = $(this).offset().top - 6 - $(window).scrollTop();\r\n        " +
                    "    $(\'#assetradartbl\').css({ \'left\': left + \'px\', \'top\': top + \'px\' });\r\n            " +
                    "$(\'#assetradartbl\').css({ \'left\': left + \'px\', \'top\': top + \'px\' });\r\n            $(" +
                    "\'#assetradartbl\').show();\r\n            $(\'#assetradartbl\').removeClass();\r\n        " +
                    "    var fullwidth = 0;\r\n            $(\'#assetradartbl table\').each(function() {\r\n    " +
                    "            fullwidth += parseInt($(this).width());\r\n            });\r\n            if" +
                    " (left + fullwidth + 5 > $(window).width()) {\r\n                $(\'#assetradartbl\').css" +
                    "({ \'left\': ($(this).offset().left - fullwidth - 5) + \'px\' });\r\n                $(\'#a" +
                    "ssetradartbl\').addClass(\'serverlogstblleft\');\r\n                $(\'#assetradartbl div" +
                    "\').hide();\r\n            } else {\r\n                $(\'#assetradartbl\').addClass(\'serve" +
                    "rlogstblright\');\r\n                $(\'#assetradartbl div\').show();\r\n            }\r\n   " +
                    "     });\r\n        $(document).on(\'mouseleave\', \'.assetradarmenuitem\', function(e) {\r\n" +
                    "            window.assetradartimeout = setTimeout(function() {\r\n                $(\'#as" +
                    "setradartbl\').hide();\r\n                $(\'#assetradartbl\').css(\'left\', \'-999px;\');\r\n  " +
                    "          }, 100);\r\n        });\r\n    \r\n        $(document).on(\'mouseenter\', \'.assetra" +
                    "darlogmenuitem\', function(e) {\r\n            clearTimeout(window.assetradarlogtimeout);" +
                    "\r\n            var left = $(this).offset().left + $(this).width() + 5;\r\n            var" +
                    " top = $(this).offset().top - 6 - $(window).scrollTop();\r\n            $(\'#assetradarlo" +
                    "gtbl\').css({ \'left\': left + \'px\', \'top\': top + \'px\' });\r\n            $(\'#assetradar" +
                    "logtbl\').css({ \'left\': left + \'px\', \'top\': top + \'px\' });\r\n            $(\'#assetrada" +
                    "rlogtbl\').show();\r\n            $(\'#assetradarlogtbl\').removeClass();\r\n            var" +
                    " fullwidth = 0;\r\n            $(\'#assetradarlogtbl table\').each(function() {\r\n          " +
                    "      fullwidth += parseInt($(this).width());\r\n            });\r\n            if (left +" +
                    " fullwidth + 5 > $(window).width()) {\r\n                $(\'#assetradarlogtbl\').css({ \'" +
                    "left\': ($(this).offset().left - fullwidth - 5) + \'px\' });\r\n                $(\'#assetr" +
                    "adarlogtbl\').addClass(\'serverlogstblleft\');\r\n                $(\'#assetradarlogtbl div" +
                    "\').hide();\r\n            } else {\r\n                $(\'#assetradarlogtbl\').addClass(\'se" +
                    "rverlogstblright\');\r\n                $(\'#assetradarlogtbl div\').show();\r\n            }\r" +
                    "\n        });\r\n        $(document).on(\'mouseleave\', \'.assetradarlogmenuitem\', function(" +
                    "e) {\r\n            window.assetradarlogtimeout = setTimeout(function() {\r\n             " +
                    "   $(\'#assetradarlogtbl\').hide();\r\n                $(\'#assetradarlogtbl\').css(\'left\', " +
                    "\'-999px;\');\r\n            }, 100);\r\n        });\r\n                                    \r\n " +
                    "        $(document).on(\'mouseenter\', \'#assetradartbl\', function(e) {\r\n            cl" +
                    "earTimeout(window.assetradartimeout);\r\n            $(\"#scanningmenubox\").show();\r\n   " +
                    "         $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51"+
                    ")\").css(\"display\", \"block\").css(\"position\", \"relative\");\r\n        });\r\n        $(documen" +
                    "t).on(\'mouseleave\', \'#assetradartbl\', function(e) {\r\n            $(\'#assetradartbl\').h" +
                    "ide();\r\n            $(\'#assetradartbl\').css(\'left\', \'-999px;\');\r\n            $(\"#scann" +
                    "ingmenubox\").hide();\r\n            $(\"#scanningMenuItem\").find(\".wspan\").css(\"background-c" +
                    "olor\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n        });    " +
                    "\r\n                                    \r\n         $(document).on(\'mouseenter\', \'#assetr" +
                    "adarlogtbl\', function(e) {\r\n            clearTimeout(window.assetradarlogtimeout);\r\n  " +
                    "          $(\"#scanningmenubox\").show();\r\n            $(\"#scanningMenuItem\").find(\".wspan" +
                    "\").css(\"background-color\", \"rgb(51, 51, 51)\").css(\"display\", \"block\").css(\"position\", " +
                    "\"relative\");\r\n        });\r\n        $(document).on(\'mouseleave\', \'#assetradarlogtbl\', fu" +
                    "nction(e) {\r\n            $(\'#assetradarlogtbl\').hide();\r\n            $(\'#assetradarlog" +
                    "tbl\').css(\'left\', \'-999px;\');\r\n            $(\"#scanningmenubox\").hide();\r\n            $(\"" +
                    "#scanningMenuItem\").find(\".wspan\").css(\"background-color\", \"inherit\").css(\"display\", \"i" +
                    "nherit\").css(\"position\", \"inherit\");\r\n        });    \r\n\r\n\r\n        \r\n        \r\n       " +
                    " $(document).on(\'mouseenter\', \'.Emailalertsmenuitem\', function(e) {\r\n            clea" +
                    "rTimeout(window.Emailalertstimeout);\r\n            var left = $(this).offset().left + " +
                    "$(this).width() + 12;\r\n            var top = $(this).offset().top - 6 - $(window).scro" +
                    "llTop();\r\n            $(\'#Emailalertstbl\').show();\r\n            $(\'#Emailalertstbl\').c" +
                    "ss({ \'left\': left + \'px\', \'top\': (top - $(\'#Emailalertstbl\').height() + 20) + \'px\' " +
                    "});\r\n            $(\'#Emailalertstbl\').removeClass();\r\n            var fullwidth = 0;" +
                    "\r\n            $(\'#Emailalertstbl table\').each(function() {\r\n                fullwidth " +
                    "+= parseInt($(this).width());\r\n            });\r\n            if (left + fullwidth + 5 " +
                    "> $(window).width()) {\r\n                $(\'#Emailalertstbl\').css({ \'left\': ($(this).o" +
                    "ffset().left - fullwidth - 5) + \'px\' });\r\n                $(\'#Emailalertstbl\').addCla" +
                    "ss(\'Emailalertstblleft\');\r\n                $(\'#Emailalertstbl div\').hide();\r\n            } e" +
                    "lse {\r\n                $(\'#Emailalertstbl\').addClass(\'Emailalertstblright\');\r\n             " +
                    "   $(\'#Emailalertstbl div\').show();\r\n            }\r\n        });\r\n        $(document).on(" +
                    "\'mouseleave\', \'.Emailalertsmenuitem\', function(e) {\r\n            window.Emailalertsti" +
                    "meout = setTimeout(function() {\r\n                $(\'#Emailalertstbl\').hide();\r\n         " +
                    "       $(\'#Emailalertstbl\').css(\'left\', \'-999px;\');\r\n            }, 100);\r\n        });\r" +
                    "\n        $(document).on(\'mouseenter\', \'#Emailalertstbl\', function(e) {\r\n            c" +
                    "learTimeout(window.Emailalertstimeout);\r\n            $(\"#configmenubox\").show();\r\n    " +
                    "        $(\"#configMenuItem\").find(\".wspan\").css(\"background-color\", \"rgb(51, 51, 51)\")." +
                    "css(\"display\", \"block\").css(\"position\", \"relative\");\r\n        });\r\n        $(document" +
                    ").on(\'mouseleave\', \'#Emailalertstbl\', function(e) {\r\n            $(\'#Emailalertstbl\'" +
                    ").hide();\r\n            $(\'#Emailalertstbl\').css(\'left\', \'-999px;\');\r\n            $(\"#" +
                    "configmenubox\").hide();\r\n            $(\"#configMenuItem\").find(\".wspan\").css(\"backgrou" +
                    "nd-color\", \"inherit\").css(\"display\", \"inherit\").css(\"position\", \"inherit\");\r\n        " +
                    "});\r\n");
 
            }
            
            // Bound to mousedown rather than click so the button that was pressed can be read.
            // e.which 2, the middle button, opens the ticket in a new tab, and any other button
            // navigates in place.
            __w.Write("\r\n     \r\n$(document).on(\'mousedown\', \'#gototicket\', function(e) {\r\n    e.preven" +
                    "tDefault();\r\n    StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
            // The dialog title is written through LS.Tr.Do with JavaScript encoding, so it can be
            // placed inside the single-quoted string.
            __w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
            __w.Write("\', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!dat.Error) {" +
                    "\r\n            if(e.which == 2) window.open(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg, \'_blank\');\r\n            else window.location" +
                    " = \'");
            __w.Write(LS.General.PathPrefix());
            // On an error, any earlier .verror text is cleared. The message is then appended to
            // the dialog's existing error element or to a new one, and returning false keeps the
            // dialog open. notificationsListDisplay sets each arrow's right to the window width
            // minus the box's left minus 17. In a 1280px window with a box at 1000, that is 263px.
            __w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg;\r\n        }  \r\n        else {\r\n            $(\'" +
                    ".verror\').html(\'\');\r\n            if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-but" +
                    "tonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane" +
                    " .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').ht" +
                    "ml() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n            else $(\'#DialogL" +
                    "oader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"" +
                    "float: left;\"><span class=\"rred\">\' + dat.Emsg + \'</span><br></div>\');\r\n            re" +
                    "turn false;\r\n        }\r\n    });\r\n});\r\n     \r\nfunction notificationsListDisplay() {\r" +
                    "\n    $(\'#menunotifications > div\').each(function() {\r\n        $(this).find(\'.rightmen" +
                    "uitemarrow\').css({\'right\' : (parseInt($(window).width()) - parseInt($(this).offset()." +
                    "left)) - 17 + \'px\'});\r\n        $(this).find(\'> div\').css({\'right\' : 130 + \'px\'});\r" +
                    "\n    });\r\n}\r\n     \r\n$(document).on(\'click\', \'#clearallnotifications\', function(e) {" +
                    "\r\n    e.preventDefault();\r\n    var ids = new Array();       \r\n    $(\"#notificationsd" +
                    "iv table tr\").each(function(){ids.push($(this).find(\".notificationhistoryid\").text())" +
                    ";});\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The ids of all listed rows are posted as one comma-joined string. The badge is then
            // reduced by the number of ids. If that reaches zero or less, the badge is hidden and
            // the empty-list row is added. A heartbeat afterwards replaces the local numbers with
            // the server's.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications\', {ids: ids.join()}, func" +
                    "tion(){\r\n            $(\'#notificationsdiv tr\').remove();\r\n            var count = p" +
                    "arseInt($(\'#notifications span\').text());\r\n            if(count - ids.length <= 0){\r\n" +
                    "                $(\'#notifications span\').hide();\r\n                $(\'#notifications" +
                    "div table tbody\').append(\'<tr><td style=\"padding-left:5px\"><div>");
            __w.Write(LS.Tr.Do("No notifications", LS.Tr.TranslationEncoding.JavaScript, new object[0]));
            __w.Write(".</div><\\/td><\\/tr>\');\r\n                $(\'#notifications a img\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            // heartbeat is called in the post's success callback, so the refresh sees the
            // notifications already cleared.
            __w.Write("images/bell_grey.png\');\r\n            }else{\r\n                $(\'#notifications s" +
                    "pan\').text(count - ids.length);\r\n            }\r\n            heartbeat();              " +
                    "              \r\n    });\r\n    \r\n});\r\n     \r\n$(document).on(\'click\', \'.checkevent\', fu" +
                    "nction(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).a" +
                    "ttr(\'data-id\');\r\n    var info = $(this).attr(\'data-info\'); \r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // Posts both the event id and the reminder id, then removes every row whose tick has
            // that event id, not just the row clicked. The knowledge-base preview waits 700 ms
            // after the last key and only when more than two characters are typed. Shorter input
            // hides the preview.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent\', {eid:id, iid:info});\r\n    $(\'.che" +
                    "ckevent[data-id=\"\' + id + \'\"]\').parents(\".eventRow\").remove();\r\n    $(\'#hvr\').remov" +
                    "e();\r\n    $(\'#load\').hide();              //remove hover info\r\n    setEventsAmount();\r" +
                    "\n});\r\n\r\n$(document).on(\'click\', \'#inactiveagenterror a.btn\', function(e) {\r\n    e.pr" +
                    "eventDefault();\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror\');\r\n    $(this).parent().r" +
                    "emove();\r\n});\r\n\r\n$(document).on(\'keyup\', \'#kbsearchinmenu\', function() {\r\n    clearTi" +
                    "meout(kbsearchpr2);\r\n    clearTimeout(kbsearchclose2);\r\n    if($(\'#kbsearchinmenu\').va" +
                    "l().length > 2) kbsearchpr2 = setTimeout(KBSearchPreviewInMenu, 700);\r\n    else $(\'#k" +
                    "bsearchpreviewinmenu\').hide();\r\n});\r\n\r\n$(document).on(\'click\', \'#kbsearchinmenu\', fun" +
                    "ction() {\r\n    clearTimeout(kbsearchclose2);\r\n    if($(\'#kbsearchpreviewinmenu table\')" +
                    ".attr(\'data-amount\') > 0) {\r\n        $(\'#kbsearchpreviewinmenu\').css(\'left\', $(\'#kbsea" +
                    "rchinmenu\').offset().left + \'px\').show();\r\n    }\r\n});\r\n\r\nfunction KBSearchPreviewInMenu() {\r\n    if(fa" +
                    "lse && !kbsearchbusy2) {\r\n        kbsearchbusy2 = true;\r\n        $.post(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbsearchpreview\', {search: $(\'#kb" +
                    "searchinmenu\').val()}, function(data) {\r\n            data = JSON.parse(data);\r\n    " +
                    "        if(!data.Error) {\r\n                var slist = \'<table cellpadding=\"3\" ce" +
                    "llspacing=\"1\" data-amount=\"\' + data.AddedRows.length + \'\"><tbody>\';\r\n               " +
                    " for(var i = 0; i < data.AddedRows.length; i++) {\r\n                    slist += \'<tr" +
                    " data-kbid=\"\' + data.AddedRows[i][0] + \'\"><td><a href=\"");
            __w.Write(LS.General.PathPrefix());
            // KBSearchCloseinMenu hides the preview unless its z-index is '5'. In that case it
            // checks again every 5000 ms. Any click outside the knowledge-base input also hides
            // the preview.
            __w.Write("Knowledgebase/Default.aspx?kbid=\' + data.AddedRows[i][0] + \'\" title=\"\' + $(\'<div/" +
                    ">\').html(data.AddedRows[i][1]).text() + \'\">\' + data.AddedRows[i][1] + \'</a></td></tr" +
                    ">\';\r\n                }\r\n                $(\'#kbsearchpreviewinmenu\').html(slist + \'<" +
                    "/tbody></table>\').css(\'left\', $(\'#kbsearchinmenu\').offset().left + \'px\').show().fin" +
                    "d(\'span\').css({\'background\':\'none\', \'font-weight\':\'bold\'});\r\n                kbse" +
                    "archclose2 = setTimeout(KBSearchCloseinMenu, 5000);\r\n            }\r\n            else $(" +
                    "\'#kbsearchpreviewinmenu\').hide();\r\n\r\n            kbsearchbusy2 = false;\r\n        });\r" +
                    "\n    }\r\n}\r\n\r\nfunction KBSearchCloseinMenu() {\r\n    if($(\'#kbsearchpreviewinmenu\')." +
                    "css(\'z-index\') != \'5\') $(\'#kbsearchpreviewinmenu\').hide();\r\n    else kbsearchclose2 " +
                    "= setTimeout(KBSearchCloseinMenu, 5000);\r\n}\r\n\r\n$(document).on(\'click\', function (e" +
                    ") {\r\n    if (e.target.id != \'kbsearchinmenu\') {\r\n        $(\'#kbsearchpreviewinmenu\').h" +
                    "ide();\r\n    }\r\n});\r\n                    \r\n$(document).on(\'click\', \'#closeLicenseWarning" +
                    "\', function() {\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The server is told first, and the bar is removed right away without waiting for the
            // reply.
            __w.Write("GlobalActions.aspx?action=hidelicensewarning\');\r\n    $(\'#licenseWarningBar\').remove(" +
                    ");\r\n});\r\n\r\n$(document).on(\'click\', \'.closeFeatureInfo\', function() {\r\n    var thisRow" +
                    " = $(this).closest(\'tr\');\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The row is removed without waiting for the server, which only raises an alert on
            // error. The row before it is removed too when it holds a p and the row after is
            // missing or also holds a p, so no header is left with nothing under it. When no
            // feature rows remain, the other warning rows are shown, and when no rows at all
            // remain, the whole indicator is removed.
            __w.Write("GlobalActions.aspx?action=closefeatureinfo&featureid=\' + $(this).attr(\'data-feature" +
                    "id\'), function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error) {\r\n " +
                    "           CustomAlert(\'Error\', \'error\', \'An error occurred\');\r\n        }\r\n    });\r\n " +
                    "   if(thisRow.prev().find(\'p\').html() !== undefined && (thisRow.next().html() === unde" +
                    "fined || thisRow.next().find(\'p\').html() !== undefined)) {\r\n        thisRow.prev().re" +
                    "move();\r\n    }\r\n    thisRow.remove();\r\n    if($(\'#menuFeatureInfos\').find(\'tr\').html" +
                    "() === undefined) {\r\n        $(\'#gatingWarningHeader\').css(\'border-top\', \'none\');\r\n  " +
                    "      $(\'#licensewarnings\').find(\'tr\').show();\r\n    }\r\n    if($(\'#licensewarnings\').f" +
                    "ind(\'tr\').html() === undefined) {\r\n        $(\'#licensewarnings\').remove();\r\n    }\r\n});" +
                    "\r\n\r\n$(document).on(\'click\', \'.closeinfoblock\', function(e) {\r\n    e.preventDefault();" +
                    "\r\n    var parent = $(this).closest(\'.infoBlock\').parent();\r\n    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // Unlike the feature-info close, the block's container is removed only after the
            // server reports success, and an error leaves it in place with an alert.
            __w.Write("GlobalActions.aspx?action=closeinfoblock&infoblockid=\' + $(this).attr(\'data-infoblo" +
                    "ckid\'), function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error) {\r\n" +
                    "            CustomAlert(\'Error\', \'error\', \'An error occurred\');\r\n        }\r\n        e" +
                    "lse {\r\n            parent.remove();\r\n        }\r\n    });\r\n});\r\n\r\n");

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_main_master_js_aspx.__fileDependencies);
            // Turns on request validation. Later reads of request values, such as
            // Request["webversion"] during rendering, then check the input and throw
            // HttpRequestValidationException when it contains markup-like content.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value for this page type instead of computing one at run time.
            return 386316247;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Hands the request to the Page pipeline, which runs FrameworkInitialize and then
            // rendering, so every byte of the response comes from the render delegate.
            base.ProcessRequest(context);
        }
    }
}
