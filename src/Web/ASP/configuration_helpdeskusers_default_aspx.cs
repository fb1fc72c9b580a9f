/*
 * Renders the Helpdesk users configuration page. The page has a head block of styles and client
 * script, and a main block with the agent teams table, the user roles table, a paged user list and
 * a CSV user import form. FrameworkInitialize builds the control tree, which attaches the two
 * render methods to the HeadContent and MainContent placeholders of ~/configuration/Config.master.
 * Each render method streams literal markup and puts the result of LS.General.PathPrefix() in
 * front of relative URLs. During rendering the page reads DsTeams, DsRoles, OldWebroles and
 * hasdemotickets from the inherited page class. In the browser, every edit is posted to
 * HelpdeskUsersActions.aspx or related action pages, and the user list is reloaded from
 * CurrentUsers.aspx into #agentholder.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The page class inherits configuration_HelpdeskUsers_Default and takes the data members read
    /// during rendering from it. It serves requests as an IHttpHandler through ProcessRequest. Its
    /// two static fields hold one dependency list that all instances in the application domain
    /// share.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_helpdeskusers_default_aspx : configuration_HelpdeskUsers_Default, System.Web.IHttpHandler {

        /// <summary>
        /// The first constructor sets this flag only after the dependency list is stored, so later
        /// instances skip rebuilding it. Because the flag is static, it lasts as long as the
        /// application domain.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the five dependency paths in the wrapped form returned by
        /// GetWrappedFileDependencies. FrameworkInitialize passes this same object to
        /// AddWrappedFileDependencies on every instance. The constructor runs before
        /// FrameworkInitialize on each instance, so the first instance has filled this field before
        /// any instance reads it.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Gives every instance its app-relative virtual path. Only the first construction in the
        /// application domain also builds the list of files the page depends on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdeskusers_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskUsers/Default.aspx";
            if ((global::ASP.configuration_helpdeskusers_default_aspx.@__initialized == false)) {
                // The array length must equal the number of entries filled below. Those entries
                // are this page, ~/configuration/Config.master, ~/main.master, main.master's code
                // file and this page's code-behind file.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/HelpdeskUsers/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/HelpdeskUsers/Default.aspx.cs";
                // GetWrappedFileDependencies converts the raw path array once, and the result is
                // cached in the static field. The flag is set on the next line, after the cached
                // list is already in place.
                global::ASP.configuration_helpdeskusers_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdeskusers_default_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Builder for the HeadContent placeholder. It adds no child controls; it sets a render
        /// delegate instead, so the placeholder's whole output comes from __RenderContent1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the HeadContent block: the page title, the colour picker stylesheet and script,
        /// the page CSS, and one inline script that wires up every client action of the page.
        /// Literal text is written in pieces, and LS.General.PathPrefix() is written between pieces
        /// wherever a relative URL follows. The parameterContainer argument is not used.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>User Access & Roles | Configuration</title>\r\n    <link rel=\"styleshee" +
                    "t\" media=\"screen\" type=\"text/css\" href=\"");
            
            #line 9 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // This prefix is followed directly by a path with no leading slash, as at each later
            // PathPrefix() call. Each URL is therefore the prefix plus the relative path that
            // follows it.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The style block opened by the next write sets the width of the colour swatches
            // (.colorSelect) to 23px. It also cuts off long user names (270px) and team type lists
            // (1000px) with hidden overflow.
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            
            #line 10 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // .notshown uses visibility: hidden rather than display: none, so a hidden pager link
            // still takes up its space. The script toggles .notshown on .prevagentpage and
            // .nextagentpage. .filtercol draws a search icon inside the filter inputs, using the
            // prefixed image path that follows.
            @__w.Write("js/colorpickerv2.js\"></script>\r\n    <style type=\"text/css\">\r\n        .ellipsis \r\n    " +
                    "    {\r\n            width: 75px; text-overflow: ellipsis; overflow: hidden; w" +
                    "hite-space: no-wrap;   \r\n        }\r\n        .colorSelect \r\n        {\r\n   " +
                    "         width: 23px;   \r\n            cursor: pointer;\r\n        }\r\n      " +
                    "  #tblusers .changepass, #tblclients .changepass\r\n        {\r\n            cur" +
                    "sor: pointer;\r\n        }\r\n        .filtercol \r\n        {\r\n            back" +
                    "ground: url(\"");
            
            #line 28 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The script keeps the user list state in three globals, and RefreshUsers sends all
            // three: userpage (zero-based page number), usersort (column index) and userorder
            // ('asc' or 'desc'). importFile holds the chosen CSV file, and ready says whether
            // Import may run. On load, the shown range counts the tbody rows minus one: with 101
            // rows it reads '1-100 of N shown', and Next appears when N is larger than 100. The
            // licence line adds ' of ' and the limit unless #agentlicenses reads 'inf'.
            @__w.Write("images/search.png\") no-repeat scroll right center #FFFFFF;\r\n            border:" +
                    " 1px solid #CCCCCC;\r\n            font-size: 10px;\r\n            width: 98%;   " +
                    "\r\n        }\r\n        .notshown \r\n        {\r\n            visibility: hidden; " +
                    "  \r\n        }\r\n        .validateemailrequest \r\n        {\r\n            curso" +
                    "r: pointer;   \r\n        }\r\n\r\n        #tblusers .uname {\r\n            max-wi" +
                    "dth: 270px;\r\n            text-overflow: ellipsis;\r\n            overflow: hi" +
                    "dden;\r\n            word-break: break-all;\r\n        }\r\n        #tblteams .te" +
                    "amtypes {\r\n            max-width: 1000px;\r\n            text-overflow: ellipsis" +
                    ";\r\n            overflow: hidden;\r\n            word-break: break-all;\r\n      " +
                    "      \r\n        }\r\n        #agentholder tbody tr.selected {\r\n            bac" +
                    "kground-color: #DDEEFF !important;\r\n        }\r\n        .standardTable tr:nth" +
                    "-child(even) {\r\n            background: none repeat scroll 0 0 #F6F6F6;\r\n   " +
                    "     }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var user" +
                    "page = 0;\r\n        var usersort = 0;\r\n        var userorder = \"asc\";\r\n       " +
                    " var importFile;\r\n        var ready = false;\r\n\r\n        $(document).ready(func" +
                    "tion () {\r\n            \r\n            $(\"#navigationLeft a#hdusers\").addClass(\"" +
                    "active\");\r\n            \r\n            if ($(\'#tblusers tbody\').children().len" +
                    "gth > 1)\r\n                $(\'.agentsshown\').html(\'1-\' + ($(\'#tblusers tbody\').ch" +
                    "ildren().length - 1) + \' of \' + $(\'#countagents\').html() + \' shown\');\r\n        " +
                    "    else $(\'.agentsshown\').html();\r\n            if (parseInt($(\'#countagents\')" +
                    ".html()) > parseInt($(\'#tblusers tbody\').children().length - 1)) $(\'.nextagentpa" +
                    "ge\').removeClass(\'notshown\');\r\n            $(\'#licenseinfo\').html(\'Agent licen" +
                    "ses used: \' + $(\'#activeagents\').html() + ( $(\'#agentlicenses\').html() != \'inf" +
                    "\' ? (\' of \' + $(\'#agentlicenses\').html()) : \'\'));\r\n                \r\n       " +
                    "     UserConfigTables();\r\n                \r\n            $(\'.changeteams\')." +
                    "each(function () {\r\n                var element = $(this);\r\n                " +
                    "var ulwidth = 0;\r\n                element.find(\'ul li\').each(function () {\r" +
                    "\n                    ulwidth += $(this).width();\r\n                });\r\n    " +
                    "            element.find(\'ul\').css(\'width\', ulwidth + 15 + \'px\');\r\n            " +
                    "});\r\n\r\n            if ($.trim($(\'#awaitingapprovalhidden\').html()) != \'\') {\r" +
                    "\n                $(\'#waitingforapproval\').html(\'<img width=\"16\" height=\"16\" " +
                    "align=\"absbottom\" src=\"/images/evinformation.png\">&nbsp;The following users are" +
                    " awaiting E-mail approval:\' + $(\'#awaitingapprovalhidden\').html() + \'<br/><br c" +
                    "lass=\"clear\"/>\');\r\n            }\r\n\r\n            $(document).on(\'click\', " +
                    "\'.colorSelect\', function () {\r\n                addColorpicker($(this));\r\n    " +
                    "            $(this).click();\r\n            });\r\n\r\n            $(\'.colorSelect" +
                    "\').each(function () {\r\n                addColorpicker($(this));\r\n            });" +
                    "\r\n\r\n            $(document).off(\'click\', \'.addusers\');\r\n            $(doc" +
                    "ument).on(\'click\', \'.addusers\', function (event) {\r\n                event.pre" +
                    "ventDefault();\r\n                $(\"#userscsv iframe\").attr(\"src\", $(\".addusers" +
                    "\").attr(\"href\"));\r\n                $(\'#userscsv iframe\').contents().find(\'#b" +
                    "tnOK\').css(\"display\", \"none\");\r\n                $(\'#userscsv iframe\').contents" +
                    "().find(\'#type\').val($(this).data(\'type\'));\r\n                $(\"#userscsv\").di" +
                    "alog(\'open\');\r\n            });\r\n\r\n            $(\'#selectalltickets\').prop(\'ckec" +
                    "ked\', false);\r\n\r\n            $(document).on(\'click\', \'.defaultpermission\', f" +
                    "unction () {\r\n                $(\".defaultpermission\").each(function () {\r\n    " +
                    "                    this.checked = false;\r\n                });\r\n               " +
                    " this.checked = true;\r\n                $.post(\"");
            
            #line 146 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // Each .changeteams list gets a width equal to the sum of its item widths plus 15px,
            // enough for all items side by side. The awaiting-approval notice appears only if
            // #awaitingapprovalhidden has non-blank text. Colour pickers are attached to existing
            // swatches, and through a delegated click to swatches added later. .addusers is
            // unbound before it is bound, so running this block again does not add a second
            // handler. .defaultpermission checkboxes work like a radio group: all are cleared,
            // then the clicked one is checked.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The default-role post sends the text of the clicked row's .permissionid cell, and
            // its reply is not read. addColorpicker gives initiateColorpicker a callback that
            // converts the swatch's background colour with rgb2hex. The callback posts that colour
            // to the action named by the swatch's data-type, with its data-id. Team swatches carry
            // data-type 'teamcolor'.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=defaultpermission&id=" +
                    "\" + $(this).closest(\'tr\').find(\'.permissionid\').html(), function (data) {});\r" +
                    "\n            });\r\n\r\n            $(\'#functionfilter\').selectpicker(\r\n         " +
                    "   {\r\n                    showIcon: true\r\n            });\r\n        });\r\n     " +
                    "   // END DOC READY\r\n        \r\n        function addColorpicker(element) {\r\n " +
                    "           initiateColorpicker(element, function (colpkr) {\r\n                " +
                    "$.post(\"");
            
            #line 157 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // After the post completes, the callback fades the picker out over 500ms and returns
            // false, whatever the reply. Only the teamcolor type parses the JSON reply.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // After a team colour is saved, every team label in the user list with the same name
            // takes on the new colour. Labels are compared after removing their images, and they
            // match with or without a leading &nbsp;.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=\" + element.data(\'t" +
                    "ype\') + \"&id=\" + element.data(\'id\'), { \"color\": rgb2hex(element.css(\'backgroun" +
                    "dColor\')) }, function (data) {\r\n                    if (element.data(\'type\') ==" +
                    " \'teamcolor\') {\r\n                        data = JSON.parse(data);\r\n             " +
                    "           if (!data.Error) {\r\n                            $(\'#tblusers tbody " +
                    "tr .changeteams span\').each(function () {\r\n                                " +
                    "var rr = $(this).clone();\r\n                                rr.find(\'img\').remo" +
                    "ve();\r\n                                if (rr.html() == data.AddedRows[0][0] " +
                    "|| rr.html() == \'&nbsp;\' + data.AddedRows[0][0]) { $(this).css(\'color\', data.Ad" +
                    "dedRows[0][1]); }\r\n                            });\r\n                        }" +
                    "\r\n                    }\r\n                    $(colpkr).fadeOut(500);\r\n        " +
                    "            return false;\r\n                });\r\n            });\r\n        }\r\n" +
                    "\r\n        $(document).on(\'click\', \'.agentactivity\', function (e) {\r\n            " +
                    "var element = $(this);\r\n            $.post(\"");
            
            #line 175 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // Toggling an agent's active checkbox sends active=1 when the box is now checked and
            // active=0 when it is not, together with the checkbox's data-id.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A non-empty Emsg means the server refused the change: the checkbox is flipped back,
            // the message is shown and the counter is left alone. Otherwise #activeagents moves by
            // one in the direction of the change (for example 7 becomes 8 on checking) and the
            // list reloads. For .promote, the data-agent attribute decides the path. An agent is
            // demoted after a plain confirmation, with empty team and leader values. A user first
            // picks teams in a dialog whose reply carries the teams in AddedRows[0][0] and the
            // leaders in AddedRows[0][1].
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=agentactivity&id=" +
                    "\" + element.data(\'id\') + \"&active=\" + (element.prop(\'checked\') ? \"1\" : \"0\"" +
                    "), function (data) {\r\n                var json = JSON.parse(data);\r\n          " +
                    "      if (json.Emsg != \'\') {\r\n                    if (element.prop(\'checked\')" +
                    ") element.prop(\'checked\', false);\r\n                    else element.prop(\'che" +
                    "cked\', true);\r\n                    CustomAlert(json.Emsg, \'Error\', \'error\');\r\n" +
                    "                }\r\n                else if (element.prop(\'checked\')) $(\'#acti" +
                    "veagents\').html(parseInt($(\'#activeagents\').html()) + 1);\r\n                el" +
                    "se $(\'#activeagents\').html(parseInt($(\'#activeagents\').html()) - 1);\r\n        " +
                    "        if(json.Emsg == \'\') RefreshUsers();\r\n                $(\'#licenseinfo\').h" +
                    "tml(\'Agent licenses used: \'  + $(\'#activeagents\').html() + ($(\'#agentlicenses\').h" +
                    "tml() != \'inf\' ? (\' of \' + $(\'#agentlicenses\').html()) : \'\'));\r\n            });\r" +
                    "\n        });\r\n\r\n        $(document).on(\'click\', \'.promote\', function (e) {\r\n  " +
                    "          e.preventDefault();\r\n            var row = $(this).parent().parent()" +
                    ";\r\n            var active = row.find().is(\":checked\");\r\n            var isAgen" +
                    "t = $(this).attr(\'data-agent\') == 1;\r\n            if (isAgent) {\r\n               " +
                    " CustomConfirmdialog(\'Are you sure?\', function(data) {\r\n                    if (d" +
                    "ata) {\r\n                        continuePromotion(row, isAgent, active, \'\', \'\')" +
                    ";\r\n                    }\r\n                    else return false;\r\n             " +
                    "   });\r\n            } else {\r\n                StandardDialog(\'");
            
            #line 208 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // The team picker dialog is loaded with type=promote and the text of the row's userid
            // cell.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On an error reply, the message goes into the dialog's button bar inside a .verror
            // block 155px narrower than the bar, and false is returned to StandardDialog. Any
            // earlier .verror is removed first, so messages do not pile up. Several dialogs below
            // repeat this pattern. continuePromotion sends toagent=0 for a current agent and
            // toagent=1 for a user, so the role is always switched.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=selectteams&type=pro" +
                    "mote&uid=\' + row.find(\"td[axis=\'userid\']\").html(), \'Make agent\', function(ret) {" +
                    "\r\n                    ret = JSON.parse(ret);\r\n                    if (ret.Error)" +
                    " {\r\n                        var width = Math.round($(\"div[aria-describedby=\'D" +
                    "ialogLoader\'] .ui-dialog-buttonpane\").width() - 155);\r\n                        $" +
                    "(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane .verror\").remove(" +
                    ");\r\n                        $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-b" +
                    "uttonpane\").prepend(\"<div style=\'float: left;width: \" + width + \"px;\' class=\'verr" +
                    "or\'><span class=\'rred\'>Error while saving:<br /> \" + ret.Emsg + \"</span><br/></div" +
                    ">\");\r\n                        return false;\r\n                    } else continueP" +
                    "romotion(row, isAgent, active, ret.AddedRows[0][0], ret.AddedRows[0][1]);\r\n      " +
                    "          });\r\n            }\r\n        });\r\n\r\n        function continuePromoti" +
                    "on(row, agent, active, teams, leaders) {\r\n            $.post(\"");
            
            #line 223 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // Teams and leaders travel in the POST body. For a demotion both are empty strings.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // When an active agent is demoted, #activeagents drops by one and the licence line is
            // rewritten. After a promotion, an Emsg other than 'True' is reported as the new agent
            // being left inactive for lack of licences. UserConfigTables passes every .configtable
            // to MakeConfigtablesArray with bDestroy. Its callback receives a table name, an
            // object with an action, or a 'table||old||new' string. split runs inside try because
            // the object form has no split. Renamed roles and teams relabel the matching filter
            // options and team labels in place.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changeuserrole&id=\"" +
                    " + row.find(\"td[axis=\'userid\']\").html() + \"&toagent=\" + (agent ? \"0\" : \"1\")," +
                    " { teams: teams, leaders: leaders },\r\n                    function (response) {\r" +
                    "\n                        var data = JSON.parse(response);\r\n                    " +
                    "    if (!data.Error) {\r\n                            if (agent) {\r\n                " +
                    "                if (active) {\r\n                                    $(\'#activeag" +
                    "ents\').html(parseInt($(\'#activeagents\').html()) - 1);\r\n                         " +
                    "           $(\'#licenseinfo\').html(\'Agent Licenses used: \'  + $(\'#activeagents\').h" +
                    "tml() + ($(\'#agentlicenses\').html() != \'inf\' ? (\' of \' + $(\'#agentlicenses\').h" +
                    "tml()) : \'\'));\r\n                                }\r\n                            }\r" +
                    "\n                            else if(data.Emsg != \'True\'){\r\n                 " +
                    "               CustomAlert(\'Agent set to inactive due to insufficient agent lic" +
                    "enses.\', \'Set to inactive\', \'error\');\r\n                            }\r\n       " +
                    "                     RefreshUsers();\r\n                        } else {\r\n       " +
                    "                     CustomAlert(data.Emsg, \'Error\', \'error\');\r\n              " +
                    "          }\r\n                    }\r\n                );\r\n        }\r\n        \r" +
                    "\n        function UserConfigTables() {\r\n            window.tables = MakeConfigt" +
                    "ablesArray(\".configtable\", \"HelpdeskusersActions.aspx\", \'{\"bDestroy\": true}\', " +
                    "\'\', function (data) {\r\n                var items = \'\';\r\n                try { ite" +
                    "ms = data.split(\'||\'); } catch (ex) { }\r\n                if (data === \'tblusers" +
                    "\' || data === \'tblpermissions\' || items[0] === \'tblpermissions\') {\r\n           " +
                    "         RefreshUsers();\r\n                    $(\'#permissionfilter option\').filt" +
                    "er(function () { return $(this).html() === items[1]; }).html(items[2]);\r\n      " +
                    "          }\r\n                else if (data.action === \'delpermission\') {\r\n     " +
                    "               $(\'#tblusers tbody tr\').each(function () {\r\n                    " +
                    "    $(this).find(\'.permissionselect option[value=\"\' + data.permissionid + \'\"]\').r" +
                    "emove();\r\n                    });\r\n                    $(this).find(\'#permissio" +
                    "nfilter option[value=\"\' + data.permissionid + \'\"]\').remove();\r\n               " +
                    " }   \r\n\r\n                items = \'\';\r\n                try { items = data.spl" +
                    "it(\'||\'); } catch (ex) { }\r\n                if (items[0] == \'tblteams\') {\r\n     " +
                    "               $(\'#tblusers tbody tr .changeteams span\').each(function () {\r\n    " +
                    "                    var rr = $(this).clone();\r\n                        rr.find(\'" +
                    "img\').remove();\r\n                        if (rr.html() == items[1] || rr.html() " +
                    "== \'&nbsp;\' + items[1]) { $(this).html(items[2]); }\r\n                    });\r\n " +
                    "               }\r\n\r\n                if (data.action == \'deluser\') setTimeout(f" +
                    "unction () { $(\'#tblusers\').show(); }, 1);\r\n            });\r\n        }\r\n\r\n    " +
                    "    $(document).on(\'click\', \'.prevagentpage\', function(e) {\r\n            e.prev" +
                    "entDefault();\r\n            userpage--;\r\n            RefreshUsers();\r\n        });" +
                    "\r\n        $(document).on(\'click\', \'.nextagentpage\', function(e) {\r\n            " +
                    "e.preventDefault();\r\n            userpage++;\r\n            RefreshUsers();\r\n     " +
                    "   });\r\n\r\n        $(document).on(\'click\', \'.agentsort\', function() {\r\n        " +
                    "    if ($(this).hasClass(\'sorting_desc\')) {\r\n                $(this).removeClas" +
                    "s(\'sorting_desc\');\r\n                userorder = \'asc\';\r\n            }\r\n        " +
                    "    else if ($(this).hasClass(\'sorting_asc\')) {\r\n                $(this).removeC" +
                    "lass(\'sorting_asc\');\r\n                userorder = \'desc\';\r\n            }\r\n      " +
                    "      $(this).addClass(\'sorting_\' + userorder);\r\n            usersort = $(this)." +
                    "index();\r\n            RefreshUsers();\r\n        });\r\n\r\n        $(document).on(" +
                    "\'keyup\', \'#tblusers .filtercol\', function() {\r\n            clearTimeout(window." +
                    "timeout);\r\n            userpage = 0;\r\n            window.timeout = setTimeout(fun" +
                    "ction () { RefreshUsers(); }, 1000);\r\n        });\r\n\r\n        $(document).on(\'chan" +
                    "ge\', \'#tblusers .selectfilter, checkfilter\', function () {\r\n            clearTimeo" +
                    "ut(window.timeout);\r\n            userpage = 0;\r\n            window.timeout = se" +
                    "tTimeout(function () { RefreshUsers(); }, 1000);\r\n        });\r\n       \r\n\r\n      " +
                    "  function RefreshUsers() {\r\n            ShowLoading();\r\n            var active" +
                    "filter = $(document.activeElement);\r\n            var filter = \'&name=\' + encodeUR" +
                    "I($(\'#namefilter\').val()) + \'&email=\' + encodeURI($(\'#emailfilter\').val()) + " +
                    "\"&username=\" + encodeURI($(\'#usernamefilter\').val()) + \"&role=\" + encodeURI($(\'#" +
                    "permissionfilter\').val()) + \"&team=\" + encodeURI($(\'#teamfilter\').val()) + \"&ac" +
                    "tive=\" + encodeURI($(\'#activefilter\').val()) + \"&function=\" + encodeURI($(\'#func" +
                    "tionfilter\').val());\r\n            $(\'#agentholder\').load(\'");
            
            #line 321 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // Clicking a sort header switches it between sorting_asc and sorting_desc. A header
            // with neither class keeps the current userorder and just gains that class. usersort
            // is the header's index among its siblings. Typing in a .filtercol or changing a
            // .selectfilter resets to page 0 and reloads after 1000ms; each new event clears the
            // pending timer, so only the last one fires. RefreshUsers remembers the focused
            // element, builds a query from seven filter fields and loads CurrentUsers.aspx into
            // #agentholder.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The arithmetic after the load assumes 100 rows per page. The range starts at 1 +
            // page*100 and ends at page*100 plus the row count less one, so page 2 with 51 tbody
            // rows reads 201-250. Next shows while #countagents is above that end, and Previous
            // hides on page 0. UserConfigTables runs again because the tables were replaced. Focus
            // returns to the element with the same id, with the caret placed at doubled text
            // length; the browser clamps that to the end, so typing can continue.
            @__w.Write("configuration/HelpdeskUsers/CurrentUsers.aspx?page=\' + userpage + \'&sort=\' + user" +
                    "sort + \'&order=\' + userorder + filter, function () {\r\n\r\n                $(\'.age" +
                    "ntsshown\').html(1 + userpage * 100 + \'-\' + (userpage * 100 + ($(\'#tblusers tbody\'" +
                    ").children().length - 1)) + \' of \' + $(\'#countagents\').html() + \' shown\');\r\n     " +
                    "           if (parseInt($(\'#countagents\').html()) > (userpage * 100 + ($(\'#tblusers" +
                    " tbody\').children().length - 1))) $(\'.nextagentpage\').removeClass(\'notshown\');\r\n  " +
                    "              else $(\'.nextagentpage\').addClass(\'notshown\');\r\n                " +
                    "if (userpage == 0) $(\'.prevagentpage\').addClass(\'notshown\');\r\n                el" +
                    "se $(\'.prevagentpage\').removeClass(\'notshown\');\r\n                UserConfigTable" +
                    "s();\r\n                $(\'#tblusers\').show();\r\n\r\n//                if (index != unde" +
                    "fined) {\r\n//                    var ele = $(\'#tblagents thead tr:nth-child(2) th:n" +
                    "th-child(\' + (index + 1) + \') input\');\r\n//                    ele[0].selectionStar" +
                    "t = ele.val().length;\r\n//                    ele[0].selectionEnd = ele.val().lengt" +
                    "h;\r\n//                    ele.focus();\r\n                //                }\r\n\r" +
                    "\n                $(\'#licenseinfo\').html(\'Agent licenses used: \'  + $(\'#activeagent" +
                    "s\').html() + ($(\'#agentlicenses\').html() != \'inf\' ? (\' of \' + $(\'#agentlicenses\')." +
                    "html()) : \'\'));\r\n                \r\n                $(\'#\' + activefilter.attr(\'id" +
                    "\')).focus();\r\n                if ($(\'#\' + activefilter.attr(\'id\')).get(0) != u" +
                    "ndefined) {\r\n                    try{\r\n                        if ($(\'#\' + activ" +
                    "efilter.attr(\'id\')).get(0).setSelectionRange) {\r\n                            var" +
                    " len = $(\'#\' + activefilter.attr(\'id\')).val().length * 2;\r\n                   " +
                    "         $(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange(len, len);\r\n " +
                    "                       } else {\r\n                            $(\'#\' + activefil" +
                    "ter.attr(\'id\')).val($(\'#\' + activefilter.attr(\'id\')).val());\r\n                " +
                    "        }\r\n                    } catch (eee) { }\r\n                }\r\n         " +
                    "       \r\n                HideLoading();\r\n                \r\n                $(\'" +
                    ".changeteams\').each(function () {\r\n                    var element = $(this);\r\n  " +
                    "                  var ulwidth = 0;\r\n                    element.find(\'ul li\').each" +
                    "(function () {\r\n                        ulwidth += $(this).width();\r\n          " +
                    "          });\r\n                    element.find(\'ul\').css(\'width\', ulwidth + 15 + " +
                    "\'px\');\r\n                });\r\n                if ($.trim($(\'#awaitingapprovalhidde" +
                    "n\').html()) != \'\') {\r\n                    $(\'#waitingforapproval\').html(\'<img wi" +
                    "dth=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/evinformation.png\">&nbsp;The following users are awaiting E-mail approval:' + $('#awaitingapprovalhidden').html() + '<br/><br class=\"clear\"/>');\r\n                } else {\r\n      " +
                    "              $(\'#waitingforapproval\').html(\'\');\r\n                }\r\n         " +
                    "   });\r\n        }  \r\n        \r\n    function ShowLoading() {\r\n        $(\"#load" +
                    "ingDialog\").show();\r\n        $(\"#loadingDialog2\").show();\r\n    }\r\n    function " +
                    "HideLoading() {\r\n        $(\"#loadingDialog\").hide();\r\n        $(\"#loadingDialog" +
                    "2\").hide();\r\n    }\r\n\r\n    $(document).on(\'click\', \'.changeteams\', function (e) " +
                    "{\r\n        e.preventDefault();\r\n        var element = $(this).parent();\r\n     " +
                    "   var row = element.parent();\r\n        StandardDialog(\'");
            
            #line 383 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // The rest of RefreshUsers hides the overlay, resizes the team lists, and fills or
            // clears the awaiting-approval notice. ShowLoading and HideLoading show and hide both
            // overlay elements written at the top of MainContent. In the .changeteams handler,
            // element is the link's parent cell and row is that cell's parent. The dialog is
            // opened for the row's userid cell.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On success, the cell's link receives the team markup from AddedRows[0][0], is
            // highlighted for 1500ms, and has its list resized as on page load. .changepermission
            // opens the role editor for the permissionid cell of its row.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changeteams&id=\' + r" +
                    "ow.find(\"td[axis=\'userid\']\").html(), \'Change Teams\', function (data) {\r\n      " +
                    "      data = JSON.parse(data);\r\n            if (data.Error) {\r\n                v" +
                    "ar width = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpan" +
                    "e\").width() - 155);\r\n                $(\"div[aria-describedby=\'DialogLoader\'] .ui-" +
                    "dialog-buttonpane .verror\").remove();\r\n                $(\"div[aria-describedby=\'" +
                    "DialogLoader\'] .ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;width: \" + " +
                    "width + \"px;\' class=\'verror\'><span class=\'rred\'>Error while saving:<br /> \" + dat" +
                    "a.Emsg + \"</span><br/></div>\");\r\n                return false;\r\n            }\r\n" +
                    "            else {\r\n                element.find(\'a\').html(data.AddedRows[0][0]" +
                    ");\r\n                element.effect(\"highlight\", 1500);\r\n                var ulw" +
                    "idth = 0;\r\n                element.find(\'a ul li\').each(function () {\r\n         " +
                    "           ulwidth += $(this).width();\r\n                });\r\n                e" +
                    "lement.find(\'a ul\').css(\'width\', ulwidth + 15 + \'px\');\r\n            }\r\n        });" +
                    "\r\n    });\r\n\r\n    $(document).on(\'click\', \'.changepermission\', function (e) " +
                    "{\r\n        e.preventDefault();\r\n        var element = $(this).parent();\r\n\r\n    " +
                    "    StandardDialog(\'");
            
            #line 405 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // perid is read from the third cell, the hidden permissionid column of the roles
            // table, before the name in the second cell is replaced. Every role select in the user
            // rows and the role filter then relabel their option with that value, so the new name
            // appears without a reload. Changing #functionfilter resets to page 0 and reloads at
            // once, with no typing delay. .copyfromagent sends the text of its row's second cell
            // as id.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission&id=" +
                    "\' + element.parent().find(\"td[axis=\'permissionid\']\").html(), \'Change Role\', fu" +
                    "nction (data) {\r\n            data = JSON.parse(data);\r\n            if (!data.Erro" +
                    "r) {\r\n                var perid = element.parent().find(\'td:nth-child(3)\').html()" +
                    ";\r\n                element.parent().find(\'td:nth-child(2)\').html(data.AddedRows[0]" +
                    "[0]);\r\n                element.parent().effect(\"highlight\", 2000);\r\n           " +
                    "     $(\'.permissionselect\').each(function () {\r\n                    $(this).fi" +
                    "nd(\'option[value=\"\' + perid + \'\"]\').html(data.AddedRows[0][0]);\r\n              " +
                    "  });\r\n                $(\'#permissionfilter option[value=\"\' + perid + \'\"]\').htm" +
                    "l(data.AddedRows[0][0]);\r\n            }\r\n        });\r\n    });\r\n    \r\n    \r\n    " +
                    "$(document).on(\'change\', \'#functionfilter\', function(e) {\r\n        userpage = 0" +
                    ";\r\n        RefreshUsers();\r\n    });\r\n\r\n    $(document).on(\'click\', \'.copyfroma" +
                    "gent\', function (e) {\r\n        e.preventDefault();\r\n        var element = $(thi" +
                    "s).parent().parent();\r\n        StandardDialog(\'");
            
            #line 427 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A copy reloads the list only on success. The two transfer dialogs below report
            // errors and otherwise leave the list as it is.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=copyfromagent&id=\' +" +
                    " element.find(\'td:nth-child(2)\').html(), \'Copy agent configuration\', function (d" +
                    "ata) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) Custom" +
                    "Alert(data.Emsg, \'Error\', \'error\');\r\n            else RefreshUsers();\r\n        " +
                    "});\r\n    });\r\n\r\n    $(document).on(\'click\', \'.transferfromagent\', function (e" +
                    ") {\r\n        e.preventDefault();\r\n        var element = $(this).parent().parent" +
                    "();\r\n        StandardDialog(\'");
            
            #line 439 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Transferring a user's data goes to helpdesk/HelpdeskActions.aspx, not to this
            // section's action page, and adds single=1.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=transferfromagent&id" +
                    "=\' + element.find(\'td:nth-child(2)\').html(), \'Transfer agent\\\'s data\', function" +
                    " (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) Cu" +
                    "stomAlert(data.Emsg, \'Error\', \'error\');\r\n        });\r\n    });\r\n    \r\n    $(doc" +
                    "ument).on(\'click\', \'.transferfromuser\', function (e) {\r\n        e.preventDefaul" +
                    "t();\r\n        var element = $(this).parent().parent();\r\n        StandardDialog" +
                    "(\'");
            
            #line 449 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The confirm result is checked against '3' first. '3' is a truthy string, so without
            // that check it would fall into the merge branch. For '3' nothing is sent and the
            // request stays pending. Any other truthy result posts the merge with the data-uid and
            // data-email attributes, and a falsy result posts deleteemailrequest with the uid
            // only. Both posts reload the list when they return.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=transferfromuser&single=1&id=\' + element.fin" +
                    "d(\'td:nth-child(2)\').html(), \'Transfer user\\\'s data\', function (data) {\r\n        " +
                    "    data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg," +
                    " \'Error\', \'error\');\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.v" +
                    "alidateemailrequest\', function () {\r\n        var email = $(this).attr(\'data-ema" +
                    "il\');\r\n        var uid = $(this).attr(\'data-uid\');\r\n        CustomConfirmdialo" +
                    "g(\'This AD user requested an email-address (\' + ($(this).attr(\'title\')) + \'), wh" +
                    "ich is already in use by a non-AD user.</br>Do you want to merge the non-AD user" +
                    " with the AD user?\', function (data) {\r\n            if(data == \'3\') {}\r\n      " +
                    "      else if (data) {\r\n                $.post(\'");
            
            #line 461 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=validateemailrequest" +
                    "\', { userid: uid, email: email }, function () {\r\n                    RefreshUse" +
                    "rs();\r\n                });\r\n            }\r\n            else {\r\n               " +
                    " $.post(\'");
            
            #line 465 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // editclientdata opens the user editor for the id held in the link's rel attribute.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=deleteemailrequest\'" +
                    ", { userid: uid }, function () {\r\n                    RefreshUsers();\r\n         " +
                    "       });  \r\n            };\r\n        }, \'1\', \'Verify later\');\r\n    });\r\n\r\n  " +
                    "  $(document).on(\'click\', \'.editclientdata\', function (e) {\r\n        e.preventD" +
                    "efault();\r\n        var element = $(this);\r\n        StandardDialog(\'");
            
            #line 474 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On success, if the row's third cell has no link, a new link to hduser.aspx for this
            // id is built around the returned name. Otherwise only the link text is replaced.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=editclientdata&id=\'" +
                    " + element.attr(\'rel\'), \'Edit user\', function (data) {\r\n            data = JSON." +
                    "parse(data);\r\n            if (data.Error) {\r\n                var width = Math.rou" +
                    "nd($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").width() - 155)" +
                    ";\r\n                $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane " +
                    ".verror\").remove();\r\n                $(\"div[aria-describedby=\'DialogLoader\'] .ui-" +
                    "dialog-buttonpane\").prepend(\"<div style=\'float: left;width: \" + width + \"px;\' cla" +
                    "ss=\'verror\'><span class=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><" +
                    "br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r" +
                    "\n                if (element.parent().parent().find(\'td:nth-child(3) a\').length" +
                    " == 0) element.parent().parent().find(\'td:nth-child(3)\').html(\'<a  href=\"");
            
            #line 484 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The fourth cell takes AddedRows[0][1], and the whole row is highlighted for 700ms.
            // editagentdata calls the same editclientdata action; only the updates after the reply
            // differ.
            @__w.Write("hduser.aspx?uid=\' + element.attr(\'rel\') + \'\" class=\"popup clientname\" rel=\"hd" +
                    "u||\' + element.attr(\'rel\') + \'\">\' + data.AddedRows[0][0] + \'</a>\');\r\n          " +
                    "      else element.parent().parent().find(\'td:nth-child(3) a\').html(data.AddedRo" +
                    "ws[0][0]);\r\n                element.parent().parent().find(\'td:nth-child(4)\').htm" +
                    "l(data.AddedRows[0][1]);\r\n                element.parent().parent().effect(\'highl" +
                    "ight\', 700);\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', " +
                    "\'.editagentdata\', function (e) {\r\n        e.preventDefault();\r\n        var elemen" +
                    "t = $(this);\r\n        StandardDialog(\'");
            
            #line 492 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // In agent rows the third cell may hold a span instead of a link, so whichever exists
            // is updated. A second AddedRows entry carries new team markup, which replaces the
            // .changeteams content and is resized and highlighted. The website access field posts
            // its value 500ms after the last keyup, and each key press clears the pending timer.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=editclientdata&id=\'" +
                    " + element.attr(\'rel\'), \'Edit user\', function (data) {\r\n            data = JSON." +
                    "parse(data);\r\n            if (data.Error) {\r\n                var width = Math.rou" +
                    "nd($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").width() - 155)" +
                    ";\r\n                $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane " +
                    ".verror\").remove();\r\n                $(\"div[aria-describedby=\'DialogLoader\'] .ui-" +
                    "dialog-buttonpane\").prepend(\"<div style=\'float: left;width: \" + width + \"px;\' cla" +
                    "ss=\'verror\'><span class=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><" +
                    "br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r" +
                    "\n                if(element.parent().parent().find(\'td:nth-child(3) a\').length >" +
                    " 0){\r\n                    element.parent().parent().find(\'td:nth-child(3) a\').html" +
                    "(data.AddedRows[0][0]);\r\n                }else{\r\n                    element.pare" +
                    "nt().parent().find(\'td:nth-child(3) span\').html(data.AddedRows[0][0]);\r\n         " +
                    "       }\r\n                element.parent().parent().find(\'td:nth-child(4)\').htm" +
                    "l(data.AddedRows[0][1]);\r\n                element.parent().parent().effect(\'highl" +
                    "ight\', 700);\r\n                \r\n                if(data.AddedRows.length > 1) {\r\n " +
                    "                   element.parent().parent().find(\'.changeteams\').html(data.AddedR" +
                    "ows[1][0]);\r\n                    var ulwidth = 0;\r\n                    element.par" +
                    "ent().parent().find(\'.changeteams\').find(\'a ul li\').each(function() {\r\n           " +
                    "             ulwidth += $(this).width();\r\n                    });\r\n               " +
                    "     element.parent().parent().find(\'.changeteams\').find(\'a ul\').css(\'width\', ulwidth + " +
                    "15 + \'px\');\r\n                    element.parent().parent().find(\'.changeteams\').effe" +
                    "ct(\'highlight\', 700);\r\n                }\r\n            }\r\n        });\r\n    });\r\n    " +
                    "var timeOut;\r\n    $(document).on(\'keyup\', \"#websiteAccess\", function () {\r\n        w" +
                    "indow.clearTimeout(timeOut);\r\n        timeOut = window.setTimeout(function() {\r\n " +
                    "           var value = $(\"#websiteAccess\").val();\r\n            $.post(\"");
            
            #line 518 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On change, an empty website access field is filled with the text 'Access to
            // everyone'. mergewithaduser opens a dialog from helpdesk/HelpdeskActions.aspx with
            // single=1 and the link's rel id, and reloads the list on success.
            @__w.Write("configuration/helpdeskusers/HelpdeskUsersActions.aspx?action=editWebsiteAccess\"," +
                    " { value: value });\r\n        }, 500); \r\n    });\r\n\r\n    $(document).on(\'chang" +
                    "e\', \"#websiteAccess\", function () {\r\n        var value = $(this).val();\r\n     " +
                    "   if(value == \"\") {\r\n            $(this).val(\"Access to everyone\");\r\n        }" +
                    "\r\n    });\r\n\r\n        $(document).on(\'click\', \'.mergewithaduser\', function(e) " +
                    "{\r\n            e.preventDefault();\r\n            var element = $(this);\r\n        " +
                    "    StandardDialog(\'");
            
            #line 530 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Clicking a row's first cell toggles that row's selected class. Selecting a row first
            // clears the class from all rows in #agentholder, so at most one row carries the
            // highlight defined in the page CSS. The old roles dialog is opened with 3 as its
            // third argument and no callback.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=mergewithaduser&single=1&id=\' + element.attr" +
                    "(\'rel\'), \'Merge with Active Directory user\', function (data) {\r\n               " +
                    " data = JSON.parse(data);\r\n                if (data.Error) {\r\n                   " +
                    " var width = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-button" +
                    "pane\").width() - 155);\r\n                    $(\"div[aria-describedby=\'DialogLoade" +
                    "r\'] .ui-dialog-buttonpane .verror\").remove();\r\n                    $(\"div[aria-" +
                    "describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").prepend(\"<div style=\'float: l" +
                    "eft;width: \" + width + \"px;\' class=\'verror\'><span class=\'rred\'>Error while saving:" +
                    "<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                    return false;\r" +
                    "\n                }\r\n                else {\r\n                    RefreshUsers();" +
                    "\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on" +
                    "(\'click\', \'#agentholder tbody tr td:first-child\', function () {\r\n            if" +
                    "($(this).parent().hasClass(\'selected\')) $(this).parent().removeClass(\'selected" +
                    "\');\r\n            else {\r\n                $(\'#agentholder tbody tr\').removeClas" +
                    "s(\'selected\');\r\n                $(this).parent().addClass(\'selected\'); \r\n      " +
                    "      }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#showoldwebroles\', " +
                    "function(e) {\r\n            e.preventDefault();\r\n            StandardDialog(\'");
            
            #line 557 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // For .changemembers, element is the link's parent cell.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=oldwebroles\', \'Old " +
                    "webroles (5.x)\', 3);\r\n        });\r\n\r\n        $(document).on(\'click\', \'.change" +
                    "members\', function (e) {\r\n            e.preventDefault();\r\n            var elemen" +
                    "t = $(this).parent();\r\n\r\n            StandardDialog(\'");
            
            #line 563 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // element.prev() is the Windows Groups cell, which receives AddedRows[0][0]. Emsg '1'
            // shows the .groupsoverride warning and any other value hides it. On error the message
            // is added to an existing .verror in the dialog's button bar, or a new .verror is
            // prepended. Choosing an import file stores the FileList, sets ready and enables
            // Import. A click does nothing unless ready is true, and ready is cleared before the
            // upload, so a second click cannot send the file again.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers&id=\' +" +
                    " element.parent().find(\"td[axis=\'permissionid\']\").html(), \'Change Groups\', functi" +
                    "on (dat) {\r\n                dat = JSON.parse(dat);\r\n                if (!dat.Error" +
                    ") {\r\n                    element.prev().html(dat.AddedRows[0][0]);\r\n              " +
                    "      element.parent().effect(\"highlight\", 2000);\r\n                    if(dat.Em" +
                    "sg === \"1\") $(\'.groupsoverride\').show();\r\n                    else $(\'.groupsover" +
                    "ride\').hide();\r\n                }\r\n                else {\r\n                    $(" +
                    "\'.verror\').html(\'\');\r\n                    if ($(\'#DialogLoader\').parent().find(\'" +
                    ".ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-" +
                    "dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-butto" +
                    "npane .verror\').html() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n         " +
                    "           else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(" +
                    "\'<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">\' + dat.Emsg + \'</spa" +
                    "n><br></div>\');\r\n                    return false;\r\n                }\r\n           " +
                    " });\r\n        });\r\n\r\n        /* user import */\r\n\r\n        $(document).on(\'chan" +
                    "ge\', \'#importFileInput\', function (event) {\r\n            importFile = event.targ" +
                    "et.files;\r\n            ready = true;\r\n            $(\'#importBtn\').removeClass" +
                    "(\'disabled\');\r\n        });\r\n\r\n        $(document).on(\'click\', \"#importBtn\", fun" +
                    "ction () {\r\n            if (ready) {\r\n                var data = new FormData();\r" +
                    "\n                data.append(\"importFile\", importFile[0]);\r\n                $(\'#f" +
                    "rfileupload\').contents().find(\'#loading\').css(\"visibility\", \"visible\");\r\n         " +
                    "       ready = false;\r\n                $(\'#importBtn\').addClass(\'disabled\');\r\n\r" +
                    "\n                $.ajax({\r\n                    url: \'");
            
            #line 597 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // processData and contentType are false so that jQuery hands the FormData over
            // untouched and the browser writes the multipart header itself. The reply is read as
            // JSON with the fields error, message, success, failure and rowerrors. beforeSend
            // slides the previous result away, then fades in the spinner. The old #errormessage is
            // removed first, so only one message remains.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addcsvusers\',\r\n    " +
                    "                type: \'POST\',\r\n                    data: data,\r\n                " +
                    "    cache: true,\r\n                    dataType: \'json\',\r\n                    p" +
                    "rocessData: false,\r\n                    contentType: false,\r\n                   " +
                    " beforeSend: function () {\r\n                        ready = false;\r\n            " +
                    "            $(\"#importInfo\").hide(\"slide\", { direction: \'up\' }, 600, function" +
                    " () {\r\n                            $(\"#loading\").show(\"fade\");\r\n              " +
                    "          });\r\n                    },\r\n                    success: function (da" +
                    "ta) {\r\n                        $(\"#errormessage\").remove();\r\n                 " +
                    "       if (!data.error) {\r\n                            $(\"#messageIcon\").attr(\"sr" +
                    "c\", \"");
            
            #line 609 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On success the success count row is shown, and the error count row and the row error
            // table are hidden. The list reloads after 1500ms so the new users appear.
            // .parent().parent() climbs from a count span to its table row.
            @__w.Write("images/evinformation.png\");\r\n                            $(\"#messageblock\").ap" +
                    "pend($(\"<span/>\", { id: \"errormessage\", text: \"The user import was successful.\" " +
                    "}));\r\n                            $(\"#importInfo\").show(\"slide\", { direction: " +
                    "\'up\' }, 1000);\r\n                            $(\"#successCount\").html(data.success" +
                    ").parent().parent().show();\r\n                            $(\"#failCount\").html(da" +
                    "ta.failure).parent().parent().hide();\r\n                            $(\'#rowErrors\'" +
                    ").hide();\r\n                            setTimeout(RefreshUsers, 1500);\r\n        " +
                    "                } else {\r\n                            $(\"#messageIcon\").attr(\"sr" +
                    "c\", \"");
            
            #line 616 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On failure, each row error becomes a table row with its row number and message, both
            // set with text(), so they are inserted as text, not markup. In this branch ready
            // becomes true again 700ms later, when the result slides in. In the success branch
            // ready stays false until a new file is chosen. Both branches, and the error callback,
            // clear the file input after 1000ms through resetForm.
            @__w.Write("images/everror.png\");\r\n                            $(\"#messageblock\").append(" +
                    "$(\"<span/>\", { id: \"errormessage\", text: data.message }).css(\"color\", \"red\"));" +
                    "\r\n                            $(\"#successCount\").html(data.success).parent().pa" +
                    "rent().hide();\r\n                            $(\"#failCount\").html(data.failure).p" +
                    "arent().parent().show();\r\n\r\n                            var table = $(\"#rowErrors" +
                    "\");\r\n                            table.find(\"tbody\").empty();\r\n\r\n              " +
                    "              if (data.rowerrors.length != 0) {\r\n                                " +
                    "$.each(data.rowerrors, function (index, rowError) {\r\n                            " +
                    "        var row = $(\"<tr/>\");\r\n                                    row.append($" +
                    "(\"<td/>\").text(rowError.rowNumber).css(\"padding-left\", \"5px\"));\r\n               " +
                    "                     row.append($(\"<td/>\").text(rowError.message).css(\"color\", \"r" +
                    "ed\"));\r\n                                    table.append(row);\r\n\r\n              " +
                    "                  });\r\n                                table.show();\r\n            " +
                    "                } else {\r\n                                table.hide();\r\n          " +
                    "                  }\r\n                            timeout = window.setTimeout(f" +
                    "unction () {\r\n                                $(\"#loading\").hide(\"fade\", functi" +
                    "on () {\r\n                                    $(\"#importInfo\").show(\"slide\", { dir" +
                    "ection: \'up\' }, 600, function () {\r\n                                        rea" +
                    "dy = true;\r\n                                    });\r\n                            });" +
                    "\r\n                            }, 700);\r\n                        }\r\n               " +
                    "         setTimeout(function () { if ($(\"#loading\").css(\'display\') != \'none\') $(\"#" +
                    "loading\").hide(); resetForm(); }, 1000);\r\n                    },\r\n                  " +
                    "  error: function (data, error) {\r\n                        $(\"#loading\").hide();\r" +
                    "\n                        CustomAlert(error, \'Error\', \'error\');\r\n               " +
                    "         setTimeout(function () { if ($(\"#loading\").css(\'display\') != \'none\') $(\"#" +
                    "loading\").hide(); resetForm(); }, 1000);\r\n                    }\r\n                });" +
                    "\r\n            }\r\n        });\r\n\r\n        function resetForm() {\r\n            res" +
                    "etFormElement($(\'#importFileInput\'));\r\n        }\r\n\r\n        $(document).on(\'cli" +
                    "ck\', \'.delteam\', function (e) {\r\n            e.preventDefault();\r\n            var" +
                    " element = $(this);\r\n            StandardDialog(\'");
            
            #line 656 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Deleting a team posts to TicketContentActions.aspx with the row's teamid cell. On
            // error the message goes into every dialog button bar on the page. On success the row
            // is removed with the DataTables fnDeleteRow call on #tblteams.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delteam&id=\' + elemen" +
                    "t.parent().parent().find(\'[axis=\"teamid\"]\').html(), \'Delete team\', function (dat" +
                    "a) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {" +
                    "\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n            " +
                    "        $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verro" +
                    "r\'>  <span class=\'rred\'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n           " +
                    "         return false;\r\n                }\r\n                else {\r\n              " +
                    "      $(\'#tblteams\').dataTable().fnDeleteRow(element.parent().parent().get(0));" +
                    "\r\n                }\r\n            });\r\n        });\r\n    </script>\r\n");
        }

        /// <summary>
        /// Builder for the MainContent placeholder. It works like the HeadContent builder and sets
        /// __RenderContent2 as the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes MainContent: the loading overlays, the teams table, the roles table, the users
        /// block with its pagers and function filter, and the import form. Server-side values are
        /// read as the markup is written: DsTeams rows, DsRoles pairs, OldWebroles, hasdemotickets,
        /// the cached web roles and the request's function value. Row and role values pass through
        /// HttpUtility.HtmlEncode before they are written.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Both overlay elements start hidden. ShowLoading and HideLoading show and hide them
            // around each list reload. The message box has z-index 1009, above the overlay's 1001,
            // so it sits on top of the overlay.
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed" +
                    ";text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'>" +
                    "</div>\r\n    <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid blac" +
                    "k; background-color: white;color: black; font-size: 20px;position:fixed;top:50%" +
                    ";left:40%; z-index: 1009; display: none;\'><img style=\'float:left;margin-right:5" +
                    "px;\' src=\'");
            
            #line 962 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Process" +
                    "ing ...</div></div>\r\n    <div class=\"configblock\" style=\"margin-top: 0px;\">\r" +
                    "\n        <div class=\"configbartop\">Helpdesk teams</div> \r\n        <div class" +
                    "=\"content\" style=\"margin-bottom: 10px;\">\r\n            <div style=\"width:600p" +
                    "x;background:#ffffd5;padding:7px;color:#262626;line-height:20px;border-radius: 3" +
                    "px;\">\r\n                <table>\r\n                    <tbody><tr>\r\n               " +
                    "         <td valign=\"top\"><img style=\"margin-top: 2px;\" alt=\"\" src=\"");
            
            #line 966 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\"></td>\r\n       " +
                    "                 <td valign=\"top\">\r\n                           Teamleaders hav" +
                    "e these extra permissions:\r\n                           <ul style=\"margin: 5px " +
                    "0px;\">\r\n                               <li>\r\n                                   View" +
                    " all events in which their teammembers participate.\r\n                           " +
                    "    </li>\r\n                               <li>\r\n                                   A" +
                    "lter events which are created by teammembers.\r\n                               </l" +
                    "i>\r\n                               <li>\r\n                                   For a" +
                    "ll tickets assigned to the team they are the leader of:\r\n                        " +
                    "           <ul>\r\n                                       <li>\r\n               " +
                    "                            Alter the SLA\r\n                                     " +
                    "  </li>\r\n                                       <li>\r\n                          " +
                    "                 Change the ticket\'s agent team\r\n                               " +
                    "        </li>\r\n                                   </ul>\r\n                        " +
                    "       </li>\r\n                           </ul>\r\n                        </td" +
                    ">\r\n                    </tr>\r\n                </tbody></table>\r\n            <" +
                    "/div>\r\n            <br />\r\n            <a href=\"");
            
            #line 992 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // rel on the Add Team button holds 'tblteams', the same value as the teams table's id.
            // The Add Role and Add User buttons follow this pattern with tblpermissions and
            // tblusers.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addteam\" rel=\"tblte" +
                    "ams\" class=\"btn AddForm\" title=\"Add Team\"><img src=\"");
            
            #line 992 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Te" +
                    "am</a>\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"curs" +
                    "or: help;\" src=\"");
            
            #line 993 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The third header column has the class dummy, matching the hidden id column of each
            // team row. Three narrow columns without titles hold the translation and delete icons.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Agent teams can encompass " +
                    "different ticket types and are used to divide agents into well defined groups. T" +
                    "his allows for only displaying the appropriate tickets to the appropriate agents" +
                    ".\"/>\r\n            <br /><br/>\r\n            <table class=\"configtable\" id=\"tblt" +
                    "eams\">\r\n                <thead>\r\n                    <tr>\r\n                 " +
                    "       <th width=\"16\">&nbsp;</th>\r\n                        <th>Teamname</th" +
                    ">\r\n                        <th class=\"dummy\">&nbsp;</th>\r\n                        " +
                    "<th>Color</th>\r\n                        <th>Ticket types</th>\r\n                 " +
                    "       <th width=\"16\">&nbsp;</th>\r\n                        <th width=\"16\">&nbsp" +
                    ";</th>\r\n                    </tr>\r\n                </thead>\r\n                <tb" +
                    "ody>\r\n                    ");
            
            #line 1006 "..\..\configuration\HelpdeskUsers\Default.aspx"
  
                    // DsTeams holds one row per team and ticket type. Consecutive rows with the
                    // same teamid are folded into one table row that lists their type names. The
                    // rows must arrive grouped by teamid; a team whose rows are split appears once
                    // per run. For example (1,'Mail'), (1,'Phone'), (2,'Web') give team 1 with
                    // 'Mail, Phone' and team 2 with 'Web'. With no rows, only the dummy row below
                    // is written.
                    string teamtypes = "";
                    for (int i = 0; i < DsTeams.Rows.Count; i++)
                    {
                        // A comma and space go in front of every type name except the first of a
                        // team.
                        teamtypes += (teamtypes == "" ? "" : ", ") + DsTeams.Rows[i]["typename"];
                        // The i == Count - 1 test comes first, so Rows[i + 1] is never read past
                        // the last row. A row is written when the next row belongs to a different
                        // team, or when this is the last row.
                        if (i == DsTeams.Rows.Count - 1 || DsTeams.Rows[i + 1]["teamid"].ToString() != DsTeams.Rows[i]["teamid"].ToString())
                        {
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr>\r\n                                <td><img" +
                    " src=\"");
            
            #line 1011 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                         " +
                    "       <td axis=\"teamname\">");
            
            #line 1012 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // HttpUtility.HtmlEncode writes characters such as < and & in names as entities.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamname"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                                <td class=\"lock dummy\" axis=\"teamid\">");
            
            #line 1013 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // This cell is hidden by the dummy class. Its text is the id the .delteam handler
            // sends.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                                <td class=\"lock\"><input type=\"text\" dat" +
                    "a-type=\"teamcolor\" data-id=\"");
            
            #line 1014 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // data-type and data-id drive addColorpicker: a colour change posts action=teamcolor
            // with this team id.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"colorSelect stylish\" style=\"background-color: ");
            
            #line 1014 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // The stored colour sets both the swatch background and the text colour, so the
            // input's text blends into the swatch. rgb2hex later reads the background colour back.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
            
            #line default
            #line hidden
            @__w.Write("; color: ");
            
            #line 1014 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
            
            #line default
            #line hidden
            @__w.Write(";\"/></td>\r\n                                <td class=\"lock teamtypes\" title" +
                    "=\"");
            
            #line 1015 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // The joined type list goes into the title as well as the cell text. The teamtypes CSS
            // limits the cell to 1000px with hidden overflow, and the title still holds the whole
            // list.
            __w.Write(System.Web.HttpUtility.HtmlEncode(teamtypes));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1015 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(teamtypes));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                                <td class=\"lock\"><a href=\"#\" class=\"alt" +
                    "eritemlanguages\" data-type=\"agentteam\" data-id=\"");
            
            #line 1016 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            
            #line default
            #line hidden
            @__w.Write("\"><img alt=\"lang\" src=\"");
            
            #line 1016 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                  " +
                    "              <td style=\"text-align: center;\" class=\"lock\"><a href=\"#\" class=\"" +
                    "delteam\"><img src=\"");
            
            #line 1017 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                     " +
                    "       </tr>\r\n                        ");
            
            #line 1019 "..\..\configuration\HelpdeskUsers\Default.aspx"
 
                            // Clearing the list here makes the next team start empty. Without
                            // this, names would carry over into the following team.
                            teamtypes = "";
                        }
                    }
            
            #line default
            #line hidden
            // A row with class dummy and empty cells is written after the loop even when there are
            // no teams. The roles table ends with a similar row.
            @__w.Write("\r\n                        <tr class=\"dummy\">\r\n                            <td><img src=\"");
            
            #line 1022 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                            <" +
                    "td axis=\"teamname\"></td>\r\n                            <td class=\"lock dummy\" axis=" +
                    "\"teamid\"></td>\r\n                            <td class=\"lock\"></td>\r\n                " +
                    "            <td class=\"lock teamtypes\"></td>\r\n                            <td class=\"lo" +
                    "ck\"></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\"" +
                    "><a href=\"#\" class=\"delteam\"><img src=\"");
            
            #line 1028 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                        </" +
                    "tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </d" +
                    "iv>\r\n\r\n    <div class=\"configblock\" style=\"margin-top: 0px;\"> \r\n        <div " +
                    "class=\"configbar\">User Roles</div> \r\n        <div class=\"content\" style=\"mar" +
                    "gin-bottom: 10px;\">\r\n            <a href=\"");
            
            #line 1034 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addpermission\" rel=" +
                    "\"tblpermissions\" class=\"btn AddForm\" title=\"Add Role\"><img src=\"");
            
            #line 1034 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Ro" +
                    "le</a>\r\n            ");
            
            #line 1035 "..\..\configuration\HelpdeskUsers\Default.aspx"
             // The button for the older role configuration is written only when OldWebroles has
             // rows. Its id, showoldwebroles, is what the head script's click handler binds to.
             if (OldWebroles.Rows.Count > 0)
            {
            
            #line default
            #line hidden
            @__w.Write("\r\n                &nbsp;<a href=\"#\" id=\"showoldwebroles\" class=\"btn\"><img src=\"");
            
            #line 1036 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_white_world.png\" width=\"14\" height=\"14\"/>&nbsp;Show version 5.x " +
                    "configuration</a>   \r\n            ");
            
            #line 1037 "..\..\configuration\HelpdeskUsers\Default.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n            &nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"curs" +
                    "or: help;\" src=\"");
            
            #line 1038 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Agent permissions can be u" +
                    "sed to restrict certain actions from certain agents. When an agent gets a permis" +
                    "sion where everything is selected he\'ll be able to do everything an agent can do" +
                    ". If an agent does not have a permission assigned or has a permission assigned wi" +
                    "th some boxes unchecked he won\'t be able to perform all actions.\"/>\r\n            <" +
                    "br/><br/>\r\n            <div class=\"groupsoverride\" style=\"color: #ff0000; ");
            
            #line 1039 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // The override warning is hidden unless at least one cached web role has a member.
            // After a group change, the changemembers handler shows or hides this same
            // .groupsoverride block based on the server's reply.
            if (!System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<int, LS.Models.WebRole>>(LS.Controllers.WebroleController.GetCachedWebRoles(), x => x.Value.Members.Count > 0)) { 
            
            #line default
            #line hidden
            @__w.Write("display: none;");
            
            #line 1039 "..\..\configuration\HelpdeskUsers\Default.aspx"
             } 
            
            #line default
            #line hidden
            @__w.Write("\"><img src=\"");
            
            #line 1039 "..\..\configuration\HelpdeskUsers\Default.aspx"
             __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;<b>Windows" +
                    " groups & users on role level override roles set for individual users.</b><br /" +
                    "><br /></div>\r\n            <table class=\"configtable\" id=\"tblpermissions\">\r\n    " +
                    "            <thead>\r\n                    <tr>\r\n                        <th widt" +
                    "h=\"16\"></th>\r\n                        <th>Name</th>\r\n                        <" +
                    "th class=\"dummy\">&nbsp;</th>\r\n                        <th>Windows Groups</th>\r\n   " +
                    "                     \r\n                        <th width=\"16\"></th>\r\n          " +
                    "              <th width=\"16\"></th>\r\n                        <th width=\"16\">&nbs" +
                    "p;</th>\r\n                    </tr>\r\n                </thead>\r\n                <t" +
                    "body>\r\n                    ");
            
            #line 1060 "..\..\configuration\HelpdeskUsers\Default.aspx"
  
                        // One table row is written for each entry of DsRoles. Each pair's Value
                        // supplies Name, RoleID and Members.
                        foreach (var pair in DsRoles)
                        {
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td><img alt=\"\" " +
                    "src=\"");
            
            #line 1063 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/traffic-light.png\" width=\"16\" height=\"16\"/></td>\r\n                  " +
                    "          <td axis=\"name\">");
            
            #line 1064 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Value.Name));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lock dummy permissionid\" axis=\"" +
                    "permissionid\">");
            
            #line 1065 "..\..\configuration\HelpdeskUsers\Default.aspx"
            // RoleID fills the hidden permissionid cell. The change-role, change-groups and
            // default-role handlers read it from this cell by its axis or its class.
            __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Value.RoleID));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            \r\n                            <td class=\"l" +
                    "ock\">\r\n                                ");
            
            #line 1067 "..\..\configuration\HelpdeskUsers\Default.aspx"
                                // At most three members are written, separated by ', ', followed
                                // by '...' when there are more. With members a, b, c, d: i=0
                                // writes 'a', i=1 ', b', i=2 ', c', and i=3 writes ', ' then '...'
                                // and stops, giving 'a, b, c, ...'. Exactly three members give 'a,
                                // b, c', and no members leave the cell empty.
                                for (int i = 0; i < pair.Value.Members.Count; i++)
                                {
                                    // The separator is written before the check below, so the
                                    // ellipsis follows a comma and space.
                                    if (i > 0)
                                    {
            
            #line default
            #line hidden
            @__w.Write(", ");
            
            #line 1069 "..\..\configuration\HelpdeskUsers\Default.aspx"
                                    }
                                    if (i > 2)
                                    {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        ...");
            
            #line 1071 "..\..\configuration\HelpdeskUsers\Default.aspx"
                                        // break leaves the member loop before the write below, so
                                        // the fourth member is never shown.
                                        break;
                                    }
            
            #line default
            #line hidden
            
            #line 1072 "..\..\configuration\HelpdeskUsers\Default.aspx"
             // Member names are HTML-encoded like the other values written from server data.
             __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Value.Members[i]));
            
            #line default
            #line hidden
            @__w.Write("   \r\n                                ");
            
            #line 1073 "..\..\configuration\HelpdeskUsers\Default.aspx"
                                }       
                                
            
            #line default
            #line hidden
            // The changemembers handler fills the cell just before the link's cell, so the groups
            // cell must stay directly in front of this one.
            @__w.Write("\r\n                            </td>\r\n                            <td><a title=" +
                    "\"Change groups\" href=\"");
            
            #line 1076 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers\" class" +
                    "=\"changemembers\"><img src=\"");
            
            #line 1076 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></a></td>\r\n            " +
                    "                <td><a title=\"Edit permissions\" href=\"");
            
            #line 1077 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission\" cl" +
                    "ass=\"changepermission\"><img src=\"");
            
            #line 1077 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                         " +
                    "   <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
            
            #line 1078 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // rel holds 'delpermission', the same string as the action that the UserConfigTables
            // callback checks for when it removes a role's options from the user rows.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"delpermission\" class" +
                    "=\"table-action-deletelink\"><img src=\"");
            
            #line 1078 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                     " +
                    "   </tr>\r\n                    ");
            
            #line 1080 "..\..\configuration\HelpdeskUsers\Default.aspx"
  
                        }
            
            #line default
            #line hidden
            // The trailing dummy role row has empty cells but the same change, edit and delete
            // links as a real row.
            @__w.Write("\r\n                        <tr class=\"dummy\">\r\n                            <td><im" +
                    "g alt=\"\" src=\"");
            
            #line 1082 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/traffic-light.png\" width=\"16\" height=\"16\"/></td>\r\n                   " +
                    "         <td axis=\"name\"></td>\r\n                            <td class=\"lock dum" +
                    "my permissionid\" axis=\"permissionid\"></td>\r\n                            \r\n      " +
                    "                      <td class=\"lock\"></td>\r\n                            <td" +
                    "><a title=\"Change members\" href=\"");
            
            #line 1085 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers\" class" +
                    "=\"changemembers\"><img src=\"");
            
            #line 1085 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></a></td>\r\n            " +
                    "                <td><a title=\"Edit permissions\" href=\"");
            
            #line 1086 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission\" cl" +
                    "ass=\"changepermission\"><img src=\"");
            
            #line 1086 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                         " +
                    "   <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
            
            #line 1087 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"delpermission\" class" +
                    "=\"table-action-deletelink\"><img src=\"");
            
            #line 1087 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                     " +
                    "   </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n " +
                    "   </div>\r\n\r\n    <div class=\"config\">    \r\n        <div id=\"ScanServerBlock\">" +
                    "\r\n            <div class=\"configblock\"> \r\n               <div class=\"config" +
                    "bar\"><div style=\"float: left; width: 100px;\">Users</div></div>\r\n               " +
                    "");
            
            #line 1093 "..\..\configuration\HelpdeskUsers\Default.aspx"
             // When hasdemotickets is true, the demo data page runs in the current request through
             // Server.Execute, and its output becomes part of the Users block at this point.
             if (hasdemotickets) { Server.Execute(LS.General.PathPrefix() + "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemodatadisplay&config=1"); } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <span style=\"color: #3300FF; margin-top: 10px;\">\r\n           " +
                    "         <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 1094 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The notice about logging in again sits above #waitingforapproval. The head script
            // fills or clears that element from #awaitingapprovalhidden after each load.
            @__w.Write("images/warning.gif\">\r\n                    Users will have to login again for the" +
                    "ir changed roles or team memberships to take effect.\r\n                </span>\r" +
                    "\n                <br/>\r\n                <br class=\"clear\"/>\r\n                <di" +
                    "v class=\"scanblockcontent\">   \r\n                    <div id=\"waitingforapprova" +
                    "l\"></div>\r\n                    <a href=\"");
            
            #line 1100 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addclient\" rel=\"tbl" +
                    "users\" class=\"btn AddForm\" title=\"Add user\"><img src=\"");
            
            #line 1100 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Us" +
                    "er</a> &nbsp;\r\n                        ");
            
            #line 1101 "..\..\configuration\HelpdeskUsers\Default.aspx"
                    // The Add AD User button is written only when LS.NetUtil.IsInDomain() returns
                    // true.
                    if(LS.NetUtil.IsInDomain()) {
            
            #line default
            #line hidden
            @__w.Write("<a href=\"");
            
            #line 1101 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Like the single-user button, this button has rel='tblusers', the users table's id.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addadclients\" rel=\"tb" +
                    "lusers\" class=\"btn AddForm\" title=\"Add users\"><img alt=\"\" src=\"");
            
            #line 1101 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add AD" +
                    " User</a>&nbsp;");
            
            #line 1101 "..\..\configuration\HelpdeskUsers\Default.aspx"
                    }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <a href=\"");
            
            #line 1102 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addlocalclients\" rel" +
                    "=\"tblusers\" class=\"btn AddForm\" title=\"Add user\"><img src=\"");
            
            #line 1102 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Lo" +
                    "cal User</a>&nbsp;\r\n                        <img alt=\"\" align=\"absmiddle\" class=" +
                    "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1103 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Other than agents, normal " +
                    "users don\'t have to be users from Active Directory. They can be people who only " +
                    "E-mail to the helpdesk and don\'t use the web console. They will however need an" +
                    " Active Directory entry if they want to use the web console.<br/>Users are autom" +
                    "atically added to the database (given that option is enabled in the helpdesk set" +
                    "up) when they send their first E-mail to create a ticket or when they are mentio" +
                    "ned as a carbon copy (CC) in in an incoming mail.<br/>In case a user doesn\'t hav" +
                    "e an Active Directory account some extra data can be added, similar to what an A" +
                    "ctive Directory user has, for example a user image.<br/>Normal users can be prom" +
                    "oted to agents at any time.\"/>\r\n                    <br/>\r\n                    <" +
                    "br/>\r\n                    <div style=\"float: left; width: 1267px\">\r\n             " +
                    "           <a class=\"prevagentpage notshown prevbtn\" href=\"#\" style=\"float: lef" +
                    "t; font-weight: bold; margin-right: 7px; margin-top: 7px; *margin-top: 0px;\">\r\n " +
                    "                           <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            
            #line 1111 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Next to the Previous link is the .agentsshown paragraph, which the script fills with
            // the range text after each load. Both pager links start with notshown.
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n" +
                    "                                Previous\r\n                        </a>\r\n          " +
                    "              <p class=\"agentsshown\" style=\"font-weight: bold; float: left;\"></p" +
                    ">\r\n                        <a class=\"nextagentpage nextbtn notshown\" style=\"flo" +
                    "at: left; font-weight: bold; margin-left: 7px; margin-top: 7px; *margin-top: 0px" +
                    ";\" href=\"#\">\r\n                            Next\r\n                            <img w" +
                    "idth=\"12\" height=\"12\" align=\"middle\" src=\"");
            
            #line 1114 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/" +
                    ">\r\n                        </a>\r\n                        <label for=\"function" +
                    "filter\" style=\"margin-left: 30px; margin-right: 10px; margin-top: 7px;\"><strong" +
                    ">Show</strong></label>\r\n                        <select class=\"selectfilter\" id=" +
                    "\"functionfilter\" style=\"margin-right: 7px; margin-top: 7px;\">\r\n                 " +
                    "           <option ");
            
            #line 1117 "..\..\configuration\HelpdeskUsers\Default.aspx"
              // Request["function"] is compared with each option's value, and the matching option
              // is marked selected. If the value is absent or matches no option, nothing is marked
              // and the browser shows the first option, All.
              if (Request["function"] == "1")
                                    {
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 1117 "..\..\configuration\HelpdeskUsers\Default.aspx"
             }
            
            #line default
            #line hidden
            @__w.Write(" value=\"1\">All</option>\r\n                            <option ");
            
            #line 1118 "..\..\configuration\HelpdeskUsers\Default.aspx"
              if (Request["function"] == "2")
                                    {
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 1118 "..\..\configuration\HelpdeskUsers\Default.aspx"
             }
            
            #line default
            #line hidden
            @__w.Write(" value=\"2\">Agents</option>\r\n                            <option ");
            
            #line 1119 "..\..\configuration\HelpdeskUsers\Default.aspx"
              if (Request["function"] == "3")
                                    {
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 1119 "..\..\configuration\HelpdeskUsers\Default.aspx"
             }
            
            #line default
            #line hidden
            @__w.Write(" value=\"3\">Users With Permissions</option>\r\n                            <option" +
                    " ");
            
            #line 1120 "..\..\configuration\HelpdeskUsers\Default.aspx"
              if (Request["function"] == "4")
                                    {
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 1120 "..\..\configuration\HelpdeskUsers\Default.aspx"
             }
            
            #line default
            #line hidden
            @__w.Write(" value=\"4\">Normal Users</option>\r\n                        </select>\r\n          " +
                    "              <div id=\"licenseinfo\" style=\"font-weight: bold; float: right;margi" +
                    "n-top: 12px;\"></div>\r\n                    </div>\r\n                    <br cl" +
                    "ass=\"clear\"/>\r\n                    <br/>\r\n                    \r\n                    <" +
                    "div id=\"agentholder\">\r\n                        ");
            
            #line 1127 "..\..\configuration\HelpdeskUsers\Default.aspx"
                        // The first page of users is rendered into #agentholder on the server with
                        // page 0, sort 0 and ascending order. These are the values userpage,
                        // usersort and userorder start with in the script, so the first client
                        // reload continues from the same state. No filter values are passed here.
                        Server.Execute(LS.General.PathPrefix() + "configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&sort=0&order=asc");
                    
            
            #line default
            #line hidden
            // The bottom pager uses the same classes as the top one, so every show or hide in the
            // script updates both pairs.
            @__w.Write("\r\n                    </div>\r\n                    <br class=\"clear\"/>\r\n         " +
                    "           <br/>\r\n                    <div style=\"float: left; margin-top: 5px" +
                    ";\">\r\n                        <a class=\"prevagentpage notshown prevbtn\" href=\"#\"" +
                    " style=\"float: left; font-weight: bold; margin-right: 7px; margin-top: 7px; *mar" +
                    "gin-top: 0px;\">\r\n                            <img width=\"12\" height=\"12\" align" +
                    "=\"middle\" src=\"");
            
            #line 1131 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n" +
                    "                                Previous\r\n                        </a>\r\n          " +
                    "              <p class=\"agentsshown\" style=\"font-weight: bold; float: left;\"></p" +
                    ">\r\n                        <a class=\"nextagentpage nextbtn notshown\" style=\"flo" +
                    "at: left; font-weight: bold; margin-left: 7px; margin-top: 7px; *margin-top: 0px" +
                    ";\" href=\"#\">\r\n                            Next\r\n                            <img w" +
                    "idth=\"12\" height=\"12\" align=\"middle\" src=\"");
            
            #line 1134 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/" +
                    ">\r\n                        </a>\r\n                    </div>\r\n                <" +
                    "/div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    \r\n    <div class=\"" +
                    "config\">    \r\n        <div id=\"ScanServerBlock\">\r\n            <div class=\"conf" +
                    "igblock\"> \r\n                <div class=\"configbar\"><div style=\"float: left; wid" +
                    "th: 100px;\">Import Users</div></div>\r\n                <div>\r\n                  " +
                    "  <a href=\"");
            
            #line 1141 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The import template is a static file under templates/, linked with the same prefix
            // as the other URLs.
            @__w.Write("templates/clients.xlsx\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 1141 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/page_excel.png\"/> Download Import Template</a>\r\n                </div>" +
                    "\r\n                <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></" +
                    "div>\r\n                <div style=\"width:600px;background:#ffffd5;padding:7px;co" +
                    "lor:#262626;line-height:20px;border-radius: 3px;\">\r\n                <table>\r\n    " +
                    "                <tr>\r\n                        <td valign=\"top\"><img style=\"mar" +
                    "gin-top: 2px;\" alt=\"\" src=\"");
            
            #line 1145 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb.png\" align=\"absbottom\" width=\"16\" height=\"16\"></td>\r\n       " +
                    "                 <td valign=\"top\">\r\n                            Only use this i" +
                    "mport feature to add users who aren\'t located in Active Directory and aren\'t Work" +
                    "group users.<br /><br/>\r\n                            User images need to have an a" +
                    "bsolute path (ex: C:\\Temp\\image.jpg), be in a directory accessible to \'Everyone\' o" +
                    "n the <b>webserver</b> and be <b>.jpg</b> files.\r\n                            It is" +
                    " advised not to actively use the helpdesk while importing data.\r\n                " +
                    "        </td>\r\n                    </tr>\r\n                </table>\r\n          " +
                    "  </div>\r\n            <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"" +
                    "></div>\r\n                <div style=\"padding:6px; background: rgb(248, 248, 248)" +
                    "; border: 1px solid rgb(189, 189, 189); border-radius: 3px;width: 600px; margin-b" +
                    "ottom: 15px\">\r\n                    <table style=\"width: 100%\">\r\n                   " +
                    "      <tr>\r\n                             <td style=\"vertical-align: top\"><div s" +
                    "tyle=\"width:96px;background: white;height: 21px;padding: 5px;border: 1px solid r" +
                    "gb(189, 189, 189);border-radius: 3px;\"><span style=\"position: relative; top: 3px;" +
                    "\">");
            
            #line 1154 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.Tr.Do("File location", LS.Tr.TranslationEncoding.Html, new object[0]));
            
            #line default
            #line hidden
            // The file input accepts .csv files, and the Import button starts with the disabled
            // class. The head script removes that class once a file is chosen and adds it again
            // when an upload starts.
            @__w.Write(":</span></div></td>\r\n                             <td><input type=\"file\" accept=\"" +
                    ".csv\" id=\"importFileInput\" name=\"importFileInput\" style=\"width:470px; border: " +
                    "1px solid rgb(189, 189, 189); padding: 5px; border-radius: 4px; background: white" +
                    ";\"/></td>\r\n                         </tr>\r\n                         <tr>\r\n    " +
                    "                         <td>&nbsp;</td>\r\n                             <td>\r\n" +
                    "                                <label style=\"margin-left: 15px;\">Only .CSV f" +
                    "iles are accepted.</label>\r\n                                <input style=\"float" +
                    ": right;\" type=\"button\" id=\"importBtn\" value=\"Import\" class=\"btn disabled\"/>\r" +
                    "\n                             </td>\r\n                         </tr>\r\n            " +
                    "        </table>\r\n                </div>\r\n                <div style=\"display" +
                    ":none; text-align: center; vertical-align: central; margin:10px; width: 600px;\" " +
                    "id=\"loading\" >\r\n                    <img src=\"");
            
            #line 1167 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n                    <br class=\"c" +
                    "lear\"/>\r\n                    <span>");
            
            #line 1168 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.Tr.Do("Treating File", LS.Tr.TranslationEncoding.Html, new object[0]));
            
            #line default
            #line hidden
            // #loading and #importInfo both start hidden and take turns during an upload.
            // #messageblock receives the #errormessage span, and its #messageIcon switches between
            // the information and error images.
            @__w.Write(" ...</span>\r\n                </div>\r\n                <div style=\"display: non" +
                    "e\" id=\"importInfo\">\r\n                        <div id=\"messageblock\" style=\"bord" +
                    "er: 1px solid rgb(189, 189, 189); border-radius: 4px; background: rgb(248, 248, 2" +
                    "48); margin-bottom: 5px; padding:10px;width: 592px;\">\r\n                            <" +
                    "img src=\"");
            
            #line 1171 "..\..\configuration\HelpdeskUsers\Default.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // successCount and failCount each sit two levels inside their table rows, so the
            // script's .parent().parent() shows or hides whole rows. The tbody of #rowErrors is
            // emptied and rebuilt after each failed import.
            @__w.Write("images/evinformation.png\" style=\"vertical-align: middle\" id=\"messageIcon\" widt" +
                    "h=\"16\" height=\"16\"/>\r\n                        </div>\r\n                        <" +
                    "div style=\"background: rgb(248, 248, 248); padding: 10px; border-radius: 3px; bo" +
                    "rder: 1px solid rgb(189, 189, 189);width: 592px;\">\r\n                            <d" +
                    "iv style=\"background: white; padding: 5px; border-radius: 3px; margin-bottom: 5p" +
                    "x; border: 1px solid rgb(158, 158, 158); display: inline-block;\">\r\n                " +
                    "                <table>\r\n                                <tbody>\r\n               " +
                    "                     <tr>\r\n                                        <td><img src" +
                    "=\"/images/s1.png\" width=\"10\" height=\"10\"></td>\r\n                                " +
                    "        <td><span>Successful Imports:</span></td>\r\n                               " +
                    "         <td><span id=\"successCount\"></span></td>\r\n                             " +
                    "       </tr>\r\n                                    \r\n                             " +
                    "       <tr>\r\n                                        <td><img src=\"/images/s2.pn" +
                    "g\" width=\"10\" height=\"10\"></td>\r\n                                        <td><s" +
                    "pan>Errors:</span></td>\r\n                                        <td><span id=" +
                    "\"failCount\"></span></td>\r\n                                    </tr>\r\n        " +
                    "                        </tbody>\r\n                                </table>\r\n   " +
                    "                         </div>\r\n                            <table id=\"rowErrors" +
                    "\" class=\"standardTable configtable\" style=\"white-space: normal; float: inherit;" +
                    " width: 591px;\">\r\n                                <thead>\r\n                         " +
                    "           <tr>\r\n                                        <th style=\"width: 25px\"" +
                    ">Row</th>\r\n                                        <th>Message</th>\r\n           " +
                    "                         </tr>\r\n                                </thead>\r\n        " +
                    "                        <tbody></tbody>\r\n                            </table>\r\n" +
                    "                        </div>    \r\n                </div>\r\n            </div>\r" +
                    "\n        <div/>\r\n    <div/>\r\n");
        }

        /// <summary>
        /// Sets up the page before anything renders: the master page, UTF-8 response encoding, no
        /// view state and no event validation. It then maps the HeadContent and MainContent
        /// placeholders to builders that attach the two render methods. Finally it adds the
        /// whitespace literals found between the content blocks as child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_helpdeskusers_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs after the page settings above and before the content
            // templates are registered.
            this.InitializeCulture();

            // These names must match the ContentPlaceHolder ids in the master page for each block
            // to appear in its place.
            @__ctrl.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            @__ctrl.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        /// <summary>
        /// The order matters. The base setup runs first, then the control tree is built, then the
        /// shared dependency list is registered on this instance, and last request validation is
        /// turned on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            // Every instance registers the dependency object that the first constructor built.
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdeskusers_default_aspx.@__fileDependencies);
            // ValidateInput turns on request validation. Later reads of the query string, form or
            // cookies, such as Request["function"] during rendering, are checked and can throw for
            // content judged dangerous.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value, the same for every instance of this class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 436613189;
        }

        /// <summary>
        /// Passes the request to the base page's processing, which calls FrameworkInitialize and
        /// then renders the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
