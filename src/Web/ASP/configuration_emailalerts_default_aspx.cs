/*
 * Renders the e-mail alerts configuration page for scanning servers. The head section carries the
 * client script and styles. The main section shows a server tab strip, the current server's mail
 * options, an editable e-mail group table, a report mail/export table and an event log alert
 * table. The constructor records, once per process, the files the page depends on.
 * FrameworkInitialize builds the control tree, which registers two content templates whose render
 * delegates write the markup straight to the writer. The data tables and values (Servers,
 * MailConfig, Mailgroups, Reports, ReportSchedules, TsysEventAlerts, Scanserver, IsExportAllowed)
 * are inherited from the base class and must be populated before rendering. The emitted script
 * calls Emailactions.aspx and ServerMailOptions.aspx with query actions, polls report queries
 * every minute and polls export errors every thirty seconds.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    using LS;
    
    
    /// <summary>
    /// The class takes its data members and helpers from the inherited page class. It implements
    /// IHttpHandler so the runtime can hand requests straight to it through ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_emailalerts_default_aspx : global::Configuration_Emailalerts_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one flag is shared by every instance in the process. Only the first
        /// construction builds the dependency list; later instances skip that block.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object built on first construction. FrameworkInitialize
        /// hands it to every later instance, so the list is built once and reused.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_emailalerts_default_aspx() {
            // Filled only inside the first-construction branch. On later constructions it stays
            // unassigned and is never read.
            string[] dependencies;
            // Set on every instance, because the virtual path is per-instance state even though
            // the dependency data is static.
            this.AppRelativeVirtualPath = "~/configuration/Emailalerts/Default.aspx";
            // Only the first instance reaches this block; after that, the flag keeps every later
            // constructor from rebuilding the list.
            if ((global::ASP.configuration_emailalerts_default_aspx.@__initialized == false)) {
                // Exactly five entries: the page itself, both master pages, the master code file
                // and the page code file. A change to any of them invalidates the compiled page.
                dependencies = new string [5];
                dependencies[0] = "~/configuration/Emailalerts/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/Emailalerts/Default.aspx.cs";
                // The field is assigned before the flag below is set, so any instance that sees
                // the flag as true also finds the dependency object in place.
                global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Marks initialisation done. Moving this above the assignment would let a later
                // instance read a null dependency object.
                global::ASP.configuration_emailalerts_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            // Replaces normal child rendering of the HeadContent container with a direct call to
            // @__RenderContent1, so the head markup is written as text, not built as controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head content in a fixed sequence: title, the sorttable script include, one
        /// inline script block, then a style block with a browser-mode branch. Server values are
        /// spliced between the literal chunks, so the chunk order must be kept.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Ends in an open src attribute; the path prefix written next and the script file name
            // in the following chunk complete it.
            @__w.Write("\r\n <title>E-mail alerts | Configuration</title>   \r\n    \r\n     <script src=\"");
            
            // The value of LS.General.PathPrefix is put in front of every asset and action URL on
            // the page. Each absolute-looking path here is relative to that prefix.
            @__w.Write(LS.General.PathPrefix());
            
            // Declares page-wide script variables. first starts as true so that the first
            // getReportQueries response always applies row visibility, even when the counts
            // already match.
            @__w.Write("js/sorttable.js\" type=\"text/javascript\"></script>\r\n<script type=\"text/javascript\">\r\n" +
                    "    var emailgroups;\r\n    var alerttype;\r\n    var exporttype;\r\n    var timeschedule;" +
                    "\r\n    var overwrite;\r\n    window.tables = new Array();\r\n    var prev;\r\n    var first" +
                    " = true;\r\n    window.reportExportErrors;\r\n    var isExportAllowed = ");
            
            // Serialises IsExportAllowed as a JSON literal. Both click handlers read
            // isExportAllowed.IsAllowed and isExportAllowed.Message, so the serialised object must
            // carry those two properties.
            @__w.Write(LS.JSONHelper.ToJSON((object)IsExportAllowed));
            
            // Turns jQuery caching off before the request, so each poll asks the server again
            // instead of reusing an earlier response.
            @__w.Write("\r\n\r\n    function getReportQueries() {\r\n        //load from DB\r\n        $.ajaxSetup(({" +
                    " cache: false }));\r\n        $.getJSON(\"");
            
            @__w.Write(LS.General.PathPrefix());
            
            // Counts the report queries returned. Rows are reset only when that count differs from
            // the number of .reportrow elements, or on the first call: every row is hidden, then
            // each row whose id equals a returned value is shown. Example: 3 rows on the page and
            // 2 returned, so all 3 are hidden and the 2 matching ids shown. The ready handler
            // builds the config tables. Its callback splits a string such as
            // "edittsysmailgroups||Admins||Ops" into Admins and Ops and renames matching options
            // in every group select. The mail-now handler checks export permission, non-dummy
            // report rows, the mailing checkbox and the three SMTP fields, in that order, before
            // posting.
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=getreportqueries\", function(resu" +
                    "lt) {\r\n            var count = 0;\r\n            $.each(result, function(key, value" +
                    ") {\r\n                count++;\r\n            });\r\n            if (($(\".reportrow\").l" +
                    "ength != count) || (first == true)) {\r\n                $(\".reportrow\").css(\'displa" +
                    "y\', \'none\');\r\n                $.each(result, function(key, value) {\r\n           " +
                    "         $(\"#\" + value).css(\'display\', \'\');\r\n                });\r\n          " +
                    "      first = false;\r\n            }\r\n        });\r\n    }\r\n    $(document).ready(fu" +
                    "nction () {\r\n        //set menu act\r\n        $(\"#navigationLeft a#emailalerts\")." +
                    "addClass(\"active\");\r\n        $(\"#emailserversbar\").css(\"margin-top\", $(\"#selects" +
                    "erverd\").height() + \'px\');\r\n\r\n        //if ($(\'#SMTPserver\').val() != \'smtp.gmai" +
                    "l.com\' &&\r\n        //    $(\'#SMTPserver\').val() != \'smtp.live.com\' &&\r\n        //   " +
                    " $(\'#SMTPserver\').val() != \'smtp.mail.yahoo.com\' &&\r\n        //    $(\'#SMTPserver\')." +
                    "val() != \'plus.smtp.mail.yahoo.com\'\r\n        //   ) $(\'#SMTPport\').hide();\r\n\r\n     " +
                    "   //tables\r\n        window.tables = MakeConfigtablesArray(\".configtable\", \"Emaila" +
                    "ctions.aspx\", undefined, undefined, function (data) {\r\n            if (data != unde" +
                    "fined && typeof data != \"object\") {\r\n                data = data.split(\'||\');\r\n    " +
                    "            if (data.length > 2 && data[0] == \'edittsysmailgroups\') {\r\n             " +
                    "       $(\'.loademail\').each(function () {\r\n                        $(this).find(" +
                    "\'option[value=\"\' + data[1] + \'\"]\').val(data[2]).html(data[2]);\r\n               " +
                    "     });\r\n                }\r\n            }\r\n            else if (typeof data === \"o" +
                    "bject\" && data.action === \'deltsysMailgroups\') {\r\n                $(\'.loademail\').e" +
                    "ach(function () {\r\n                    $(this).find(\'option[value=\"\' + data.Mailgro" +
                    "up + \'\"]\').remove();\r\n                });\r\n            }\r\n\r\n            $(\"#edi" +
                    "ttsysreports tr td\").css(\"border-bottom\", \"\");\r\n            $(\"#edittsysreports tr" +
                    ":not(.dummy):last td:not(:last)\").css(\"border-bottom\", \"1px solid rgb(228, 228, 228)" +
                    "\");\r\n        }, { deleteCallback: function () {\r\n            $(\"#edittsysreports tr " +
                    "td\").css(\"border-bottom\", \"\");\r\n            $(\"#edittsysreports tr:not(.dummy):last" +
                    " td:not(:last)\").css(\"border-bottom\", \"1px solid rgb(228, 228, 228)\");\r\n        }\r\n" +
                    "        });\r\n\r\n\r\n        $(document).off(\"click\", \".editeventalert\");\r\n        $(d" +
                    "ocument).on(\"click\", \".editeventalert\", function (event) {\r\n            event.preven" +
                    "tDefault();\r\n            StandardDialog(\"Emailactions.aspx?action=getalertdetails&Al" +
                    "ertID=\" + this.title, \"Edit alert\");\r\n        });\r\n\r\n        $(document).on(\'change" +
                    "\', \'.loadalerttype\', function () {\r\n            var row = $(this).parents(\"tr\").firs" +
                    "t();\r\n            setExportButtons(row);\r\n        });\r\n\r\n        $(document).on(\'ch" +
                    "ange\', \'.loademail\', function () {\r\n            var row = $(this).parents(\"tr\").firs" +
                    "t();\r\n            checkSendRequirements(row);\r\n        });\r\n\r\n        window.setInte" +
                    "rval(function () {\r\n\r\n            getReportQueries();\r\n        }, 60000);\r\n\r\n      " +
                    "  //Mail now\r\n        $(\"#mailnow\").off(\"click\");\r\n        $(\"#mailnow\").on(\"click" +
                    "\", function (event) {\r\n            event.preventDefault();\r\n            if (!isExpor" +
                    "tAllowed.IsAllowed) {\r\n                CustomAlert(isExportAllowed.Message, \'Exporti" +
                    "ng not allowed\', \'warning\');\r\n            }\r\n            else if ($(\"#edittsysrep" +
                    "orts tbody tr:not(.dummy)\").length === 0) {\r\n                CustomAlert(\"There are" +
                    " no reports selected to be sent.\", \"Error\", \"error\");\r\n            }\r\n           " +
                    " else if (!$(\"#SendAlertreports\").prop(\"checked\")) {\r\n                CustomAlert(\"" +
                    "Please enable report mailing first.\", \"Error\", \"error\");\r\n            }\r\n        " +
                    "    else if ($(\'#SMTPserver\').val() === \'\' || $(\'#SMTPFROM\').val() === \'\' || $(\'#SM" +
                    "TPFROMDISPLAY\').val() === \'\') {\r\n                CustomAlert(\"Please configure the E" +
                    "-mail server for this scanserver first.\", \"Error\", \"error\");\r\n            } else {" +
                    "\r\n                $.post(this.href, \"\", function (data) { CustomAlert(\"Report mails" +
                    " will be sent. Empty reports will be excluded.\", \"\", \"info\"); });\r\n            }\r\n" +
                    "        });\r\n\r\n        $(document).on(\'keyup\', \'#SMTPserver\', function () {\r\n       " +
                    "     if ($(\'#SMTPserver\').val() != undefined && $(\'#SMTPserver\').val() != \"\") {\r\n " +
                    "               if ($(\'#SendAlertreports\').is(\':checked\')) {\r\n                    $(\'" +
                    ".scannow\').each(function () {\r\n                        if ($(this).parent().parent()" +
                    ".find(\'.loademail option:selected\').text() == \"\") {\r\n                            $(th" +
                    "is).attr(\'disabled\', \'disabled\');\r\n                        } else {\r\n              " +
                    "              $(this).removeAttr(\'disabled\');\r\n                        }\r\n         " +
                    "           });\r\n                }\r\n            }\r\n        });\r\n\r\n        $(\"#edittsy" +
                    "sreports tr:not(.dummy):last td:not(:last)\").css(\"border-bottom\", \"1px solid rgb(228," +
                    " 228, 228)\");\r\n\r\n        setTimeout(function () {\r\n            getExportReportError" +
                    "s();\r\n        }, 30000);\r\n    });\r\n\r\n    function reloadEmailGroups(){\r\n        //load" +
                    " from DB\r\n        $.ajaxSetup(({ cache: false }));\r\n        $.getJSON(\"");
            
            // Prefix for the getemailgroups request used by reloadEmailGroups.
            @__w.Write(LS.General.PathPrefix());
            
            // For each group select, reloadEmailGroups keeps the current value (null becomes ""),
            // empties the select, adds a blank option and re-adds each group, marking the one
            // whose value matches case-insensitively. Each option's value is the JSON value and
            // its text is the key. The sendnow handler reads the alert-type select in the row's
            // fifth cell to pick the confirmation text ("true" means mail). The schedule dialog's
            // close callback parses tempSelectedTimeSchedules and strips the "timeschedule_"
            // prefix from each key. Example: keys timeschedule_4 and timeschedule_7 give IDs 4 and
            // 7, which go into the query as "4,7".
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=getemailgroups\", function (result" +
                    ") {\r\n            emailgroups = result;\r\n\r\n            $(\"select.loademail\").each(fun" +
                    "ction(keyy, valuee) {\r\n                var select = $(this);\r\n                //clear o" +
                    "ption\r\n                var selected = $(this).val();\r\n                if (selected " +
                    "== null) selected = \"\";\r\n                select.empty();\r\n                select.appen" +
                    "d($(\"<option value=\'\'/>\"));\r\n                //fill option\r\n                $.each(em" +
                    "ailgroups, function (key, value) {\r\n                    if (selected.toLowerCase() !" +
                    "= value.toLowerCase()) select.append($(\"<option />\").val(value).text(key));\r\n         " +
                    "           else select.append($(\"<option selected=\'selected\' />\").val(value).text(ke" +
                    "y));\r\n                });\r\n\r\n            });\r\n        });\r\n    }\r\n    \r\n    $(docum" +
                    "ent).on(\'click\', \'#sendnow\', function (e) {\r\n        e.preventDefault();\r\n        if" +
                    " (!isExportAllowed.IsAllowed) {\r\n            CustomAlert(isExportAllowed.Message, \'Exp" +
                    "orting not allowed\', \'warning\');\r\n        }\r\n        else if ($(this).attr(\'disable" +
                    "d\') != \'disabled\') {\r\n            var selector = $(this).closest(\'tr\').find(\"td:nth-c" +
                    "hild(5) select\").val();\r\n            $.post(\"Emailactions.aspx?action=setsendnow&i" +
                    "d=\" + $(this).attr(\'rel\'), \"\", function (data) {\r\n                if ( selector == \"" +
                    "true\") {\r\n                    CustomAlert(\"Report mail will be sent, if the repo" +
                    "rt is not empty.\", \"Added to the report mailing queue\", \"info\");\r\n                " +
                    "} else {\r\n                    CustomAlert(\"Report will be exported, if the report is" +
                    " not empty.\", \"Added to the report export queue\", \"info\");\r\n                }\r\n    " +
                    "        });\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\',\'#addTimeScheduleBtn\', " +
                    "function (e) {\r\n        e.preventDefault();\r\n        var reportquery = $(this).attr(" +
                    "\'rel\');\r\n        var element = $(this);\r\n        StandardDialog(\"Emailactions.aspx?act" +
                    "ion=addtimeschedules&selectedtimeschedules&reportquery=\"+reportquery,\"Add TimeSchedule" +
                    "s\", function(parameters) {\r\n                    \r\n            var selectedTimeSchedules" +
                    "Tbl = $(\"#selectedTimeSchedulesTbl\");\r\n            selectedTimeSchedulesTbl.empty()" +
                    ";\r\n            $(\"#selectedTimeSchedules\").val($(\"#tempSelectedTimeSchedules\").val())" +
                    ";\r\n            var selectedTimeSchedules = $(\"#tempSelectedTimeSchedules\").val() != \"" +
                    "\" ? JSON.parse($(\"#tempSelectedTimeSchedules\").val()) : new Object();\r\n            if" +
                    "(Object.keys(selectedTimeSchedules).length != 0){\r\n                var TimeScheduleIDs" +
                    " = new Array();\r\n                var TimeScheduleNames = new Array();\r\n                " +
                    "$.each(Object.keys(selectedTimeSchedules), function () {\r\n                    TimeSched" +
                    "uleNames.push($(\"#\" + this.toString()).find(\"td:nth-child(2)\").html());\r\n             " +
                    "       TimeScheduleIDs.push(this.toString().replace(\"timeschedule_\",\"\"));\r\n            " +
                    "        selectedTimeSchedulesTbl.append(\"<tr><td style=\'display:none\'>\"+this+\"</td><" +
                    "td style=\'width:16px\'><img src=\'");
            
            // Prefix for the icon in each selected-schedule row built on the client.
            @__w.Write(LS.General.PathPrefix());
            
            // With no schedules selected, the dialog callback posts 0 as the selection and
            // restores the "Set time schedules" label. Both mailing checkboxes post state 1 or 0
            // with the current scanserver; on a JSON Error the checkbox is flipped back to its
            // previous state. setExportButtons toggles the row for its type: E-mail enables the
            // group select, disables overwrite and adds the HTML option (value 3); Directory
            // reverses that and removes value 3. checkSendRequirements disables the row's send
            // button unless mailing is on, an SMTP server is set and a group is selected.
            @__w.Write("images/windows16.png\' class=\'icon\'></td><td class=\'selected\'>\"+selectedTimeSchedu" +
                    "les[this]+\"</td></tr>\");\r\n                });\r\n                $.post(\"Emailactio" +
                    "ns.aspx?action=addalerttimeschedules&selectedtimeschedules=\" + TimeScheduleIDs + \"&" +
                    "reportquery=\" + reportquery, \"\", function (data) { });\r\n                var names =" +
                    " TimeScheduleNames.join(\", \");\r\n                element.text(names.substring(0, names" +
                    ".length ));\r\n\r\n                $(\"#selectedTimeScheduleIds\").val(TimeScheduleIDs.joi" +
                    "n(\",\"));\r\n                $(\"#selectedTimeScheduleBox\").show();\r\n            } else " +
                    "{\r\n                $.post(\"Emailactions.aspx?action=addalerttimeschedules&selectedtim" +
                    "eschedules=0&reportquery=\" + reportquery, \"\", function (data) { });\r\n              " +
                    "  element.text(\"Set time schedules\");\r\n                $(\"#selectedTimeScheduleIds\"" +
                    ").val(\"\");\r\n                $(\"#selectedTimeScheduleBox\").hide();\r\n            }\r" +
                    "\n        }); \r\n    });\r\n\r\n\r\n    $(document).on(\'change\', \'#SendAlertreports\', fun" +
                    "ction (e) {\r\n        var check = $(this).is(\':checked\') ? 1 : 0;\r\n        $.post(\"Se" +
                    "rverMailOptions.aspx?action=savereportsetting&state=\" + check, { scanserver: $(\'#uscan" +
                    "server\').val() }, function (data) {\r\n            data = JSON.parse(data);\r\n          " +
                    "  if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n    " +
                    "            $(\'#SendAlertreports\').prop(\'checked\', check === 1 ? false : true);\r\n    " +
                    "        }\r\n            else toggleReportMailing();\r\n        });\r\n    });\r\n\r\n    $(do" +
                    "cument).on(\'change\', \'#SendEventalerts\', function(e){\r\n        var check = $(this)." +
                    "is(\':checked\') ? 1 : 0;\r\n        $.post(\"ServerMailOptions.aspx?action=savealertsetti" +
                    "ng&state=\" + check, { scanserver: $(\'#uscanserver\').val() }, function (data) {\r\n       " +
                    "     data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomA" +
                    "lert(data.Emsg, \'Error\', \'error\');\r\n                $(\'#SendEventalerts\').prop(\'chec" +
                    "ked\', check === 1 ? false : true);\r\n            }\r\n        });\r\n    });\r\n\r\n    functi" +
                    "on setExportButtons(row) {\r\n        if (row.find(\"select.loadalerttype\").val() == " +
                    "\"true\") {\r\n            row.find(\"input.loadoverwrite\").prop(\'disabled\', true);\r\n    " +
                    "        row.find(\"select.loademail\").prop(\'disabled\', false);\r\n\r\n            row.f" +
                    "ind(\"select.loadexporttype\").append($(\"<option value=\'3\'> HTML </option>\"));\r\n       " +
                    "     row.find(\"a.scannow\").html(\'<img alt=\"\" src=\"/images/scannow.png\" align=\"absbotto" +
                    "m\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\">&nbsp;Send now\');\r\n            \r" +
                    "\n            checkSendRequirements(row);\r\n        } else {\r\n            row.find(" +
                    "\"input.loadoverwrite\").prop(\'disabled\', false);\r\n            row.find(\"select.load" +
                    "email\").prop(\'disabled\', true);\r\n            row.find(\"select.loadexporttype option[va" +
                    "lue=\'3\']\").remove();\r\n            row.find(\"a.scannow\").html(\'<img alt=\"\" src=\"/images" +
                    "/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\">&nbsp;" +
                    "Export now\');\r\n            if (!$(\'#SendAlertreports\').is(\':checked\')) {\r\n         " +
                    "       row.find(\'.scannow\').attr(\'disabled\', \'disabled\');\r\n            } else {\r\n " +
                    "               row.find(\'.scannow\').removeAttr(\'disabled\');\r\n            }\r\n       " +
                    " }\r\n    }\r\n\r\n    function checkSendRequirements(row) {\r\n        if (!$(\'#SendAlert" +
                    "reports\').is(\':checked\') || $(\'#SMTPserver\').val() === undefined || $(\'#SMTPserver\')." +
                    "val() === \"\" || row.find(\'.loademail option:selected\').text() === \"\") {\r\n            " +
                    "row.find(\'.scannow\').attr(\'disabled\', \'disabled\');\r\n        }\r\n        else {\r\n    " +
                    "        row.find(\'.scannow\').removeAttr(\'disabled\');\r\n        }\r\n    }\r\n\r\n    funct" +
                    "ion toggleReportMailing() {\r\n        $(\'#edittsysreports tbody tr\').each(function () " +
                    "{\r\n            if (!$(\'#SendAlertreports\').is(\':checked\')) {\r\n                $(this" +
                    ").find(\'.scannow\').attr(\'disabled\', \'disabled\');\r\n            } else {\r\n                " +
                    "$(this).find(\'.scannow\').removeAttr(\'disabled\');\r\n            }\r\n        });\r\n    }" +
                    "\r\n\r\n    $(document).on(\'click\', \'.emailalertserver\', function (e) {\r\n        e.preve" +
                    "ntDefault();\r\n        if (!$(this).hasClass(\'selected\')) {\r\n            var url = \'" +
                    "");
            
            // Prefix for the page URL used when another server tab is clicked.
            @__w.Write(LS.General.PathPrefix());
            
            // Reloads this page with the clicked tab's span text as the server parameter,
            // URI-encoded. Clicking the already selected tab does nothing. The server parameter is
            // what the server bar echoes when the page renders.
            @__w.Write("Configuration/Emailalerts/default.aspx?server=\' + encodeURIComponent($(this).find(" +
                    "\'span\').text());\r\n            window.location = url;\r\n        }\r\n    });\r\n\r\n    fun" +
                    "ction getExportReportErrors() {\r\n        $.get(\'");
            
            // Prefix for the export-error request.
            @__w.Write(LS.General.PathPrefix());
            
            // Each AddedRows entry is a pair of report query and message. The row whose cell
            // contains the query text gets the message written in red into its exporterror cell.
            // The next call is scheduled only inside the success callback, 30000 ms after a
            // response, so polling stops once a request fails. The styles that follow size the
            // server tab block, report area and event alert area, and define the lastScan text
            // style.
            @__w.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=getexportreporterrors', function (data) {
            data = JSON.parse(data);
            for (var i = 0; i < data.AddedRows.length; i++) {
                $('#edittsysreports tr td:contains(""' + data.AddedRows[i][0] + '"")').parent().find('td[axis=""exporterror""]').html(data.AddedRows[i][1]).css('color', '#ff0000');
            }
            setTimeout(function () {
                getExportReportErrors();
            }, 30000);
        });
    }
</script>
<style type=""text/css"">
    
     #edittsysreports th{
         border-top: 1px solid rgb(228, 228, 228);
     }
            
    #edittsysreports tr td:first-child, #edittsysreports tr th:first-child{
        border-left: 1px solid rgb(228, 228, 228);
    }
    
    #SelectServerTab {
        width: 700px;
        min-height: 500px;
    }
    #Mailreports {
        width: 400px;
        float: left;
    }
    #tbleventlogalertscontainer
    {
        width: 500px;
        float: left;
        margin-right: 50px;  
    }
    #edittsyseventalertsDetails {
        width: 350px;
        float: left;
    }
    #dialogpart {
        color: grey;
    }

    #ScanServerBlock {
         
        margin-top: 0px;
        margin-left: -8px;
        height: 21px;
        float: left;
        border-bottom: 1px solid #CCCCCC;
        width: 100%;
        
       
    }
    #ServerEmailoptions {
        float: left;
    }

    .unclick {
        pointer-events: none;
    }

    .click {
        pointer-events: auto;
    }
    .lastScan 
    {
        color: grey;
        font-size: 10px;
        white-space: nowrap;
    }
    ");
            
                // Reads the browser mode once and uses it only to decide whether the two extra
                // layout rules below are emitted.
                string broswerMode = LS.General.GetIEBrowserMode();
                // Only modes whose text contains Internet Explorer 8 or 9 get the extra rules;
                // every other mode gets none.
                if (broswerMode.Contains("Internet Explorer 8") || broswerMode.Contains("Internet Explorer 9"))
                {
            
            // For those modes, content divs stop floating and the server form's bottom margin is
            // pulled up by 290px.
            @__w.Write("\r\n            div.content {\r\n        float: none;\r\n    }\r\n    #serverformconte" +
                    "nt {\r\n        margin-bottom: -290px;\r\n    }\r\n    ");
            
                }
            
            // The block under the @media \0screen selector applies only in IE8, which reads that
            // selector. It adds spacing under the test settings and between header tabs, then
            // closes the style element.
            @__w.Write("\r\n    \r\n    /* IE8 */\r\n     @media \\0screen   \r\n     {\r\n         #testemailsettin" +
                    "gs {\r\n             margin-bottom: 10px;\r\n         }\r\n         .menuheadertab {\r\n  " +
                    "           margin-right: 5px;\r\n         }\r\n     }\r\n</style>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            // Same delegate wiring as the head template, here for MainContent, so the body markup
            // is written directly by @__RenderContent2.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body in order: optional server tabs, the server bar, then either the three
        /// configuration sections or a message saying no servers are available. Which branch is
        /// taken depends only on the row counts of Servers and MailConfig.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
 // The tab strip is written only with two or more servers; with one server or none, no tabs
 // appear.
 if (Servers.Rows.Count > 1) { 
            
            @__w.Write("\r\n        <div class=\"scanningblock\" style=\"width: 98%; margin-left: -9px;\">\r\n    " +
                    "        <div id=\"SelectServerTab\" style=\"width: 100%; min-height: 16px;\">\r\n          " +
                    "      <div id=\"MainContent_Div1\">\r\n                    <div id=\"menuheader\">\r\n    " +
                    "                    <div>\r\n                            <div id=\"selectserverd\">\r\n " +
                    "                               <div style=\"width: 2px;\">\r\n                           " +
                    "     </div>\r\n                               ");
            
                                // Exactly one style is chosen per server row. The row whose name
                                // equals Scanserver (exact, case-sensitive match) gets the white
                                // selected tab; every other row gets the grey unselected tab.
                                foreach (DataRow dr in Servers.Rows)
                               { if (dr["Servername"].ToString() == Scanserver)
                                { 
            
            @__w.Write("\r\n                                  <div style=\"display: inline-block;\" class=\"m" +
                    "enuheadertab\">\r\n                                            <div style=\"display: i" +
                    "nline-block;margin-left: 4px;\"><img src=\"");
            
                                            // Left edge image of the selected tab; its white
                                            // bottom border makes the tab look joined to the
                                            // content below.
                                            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3" +
                    "\"/>\r\n                                            </div><div style=\"vertical-align: t" +
                    "op;display: inline-block;height:18px;background-image:url(");
            
                                            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tabbackw.png);border-bottom:1px solid #FFFFFF;padding:3px 5px 0px 5px;\">\r\n    " +
                    "                                        <a style=\"cursor: pointer; margin-left: 2px;" +
                    "margin-right:2px;\" xml:lang=\"60\" class=\"selected emailalertserver\" href=\"");
            
                                            // Prefix for the tab link to ServerMailOptions.aspx.
                                            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?servername=");
            
                                                                                                                      // URL-encoded because the server name is a query
                                                                                                                      // value; a name with spaces or an ampersand stays
                                                                                                                      // one parameter.
                                                                                                                      @__w.Write(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString()));
            
            @__w.Write("\" rel=\"");
            
                                                                                                                                                                               // The rel attribute carries the HTML-encoded server
                                                                                                                                                                               // name for client code.
                                                                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            @__w.Write("\">\r\n                                                        <span lang=\"default.as" +
                    "px?tabID=60\">");
            
                                                                                // The span text is what the tab click handler reads
                                                                                // and sends back as the server parameter, so it must
                                                                                // be the plain server name.
                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            @__w.Write("</span> </a>\r\n                                        </div><div style=\"display" +
                    ": inline-block;\"><img src=\"");
            
                                                                                          @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\r\n              " +
                    "\r\n                                  </div>\r\n                                  ");
            
                                 }
                                else
                                { 
            
            // Unselected tab: grey edge images and the mnu class instead of selected. The click
            // handler only navigates for tabs without the selected class.
            @__w.Write("\r\n                                    <div style=\"display: inline-block;\" class=\"" +
                    "menuheadertab\">\r\n                                        <div style=\"display: inli" +
                    "ne-block; margin-left: 4px;\"><img src=\"");
            
                                                                                               @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\">\r" +
                    "\n                                        </div><div style=\"vertical-align: top;displ" +
                    "ay: inline-block;height:18px;background-image:url(");
            
                                                                                  @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px;\">\r\n     " +
                    "                                        <a style=\"cursor: pointer; margin-left: 2px;" +
                    "margin-right:2px;\" xml:lang=\"63\" class=\"mnu emailalertserver\"  href=\"");
            
                                                                                            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?servername=");
            
                                                                                                                // Same URL encoding as the selected tab, so both tab
                                                                                                                // kinds link to the same options page format.
                                                                                                                @__w.Write(System.Web.HttpUtility.UrlEncode(dr["Servername"].ToString()));
            
            @__w.Write("\" rel=\"");
            
                                                                                                                                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            @__w.Write("\">\r\n                                            <span lang=\"default.aspx?tabID=6" +
                    "3\">");
            
                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Servername"]));
            
            @__w.Write("</span> \r\n                                        </a>\r\n                        " +
                    "                </div><div style=\"display: inline-block;\"><img src=\"");
            
                                                                                           @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"/></div>\r\n                  " +
                    "                  </div>\r\n                                  ");
            
                                 }
                                } 
                               
            
            // Closes the tab strip containers opened before the loop.
            @__w.Write("\r\n                        </div>\r\n                    </div>\r\n                    <di" +
                    "v class=\"clearall\"> </div>\r\n                </div>  \r\n          </div> <br class=\"cl" +
                    "ear\"/>\r\n          </div>\r\n        </div>\r\n        <br/>\r\n    ");
            
 } 
            
            // Opens the server bar. The span style is finished by the conditional below, so the
            // name can be hidden without changing the markup.
            @__w.Write("  \r\n   <div class=\"configbar\" id=\"emailserversbar\">E-mail Server <span style=\"color" +
                    ": #777; ");
            
                                  // With exactly one server the name in brackets is hidden. With
                                  // zero or several servers it stays visible. Example: Count 2
                                  // shows "(name)", Count 1 emits display: none.
                                  if (Servers.Rows.Count == 1) { 
            
            @__w.Write("display: none;");
            
                                                                 } 
            
            @__w.Write("\">(");
            
                                                                                                                                         // The name shown comes from the server query
                                                                                                                                         // parameter when present, else the first server
                                                                                                                                         // row's name, else an empty string when there are no
                                                                                                                                         // servers. The result is HTML-encoded.
                                                                                                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["server"] ?? (Servers.Rows.Count > 0 ? Servers.Rows[0]["Servername"].ToString() : "")));
            
            @__w.Write(")</span><a href=\"http://help.example/kb/113/sending-email-alerts.html\" class=" +
                    "\"onlinehelp\" target=\"_blank\"><img alt=\"\" src=\"");
            
                                                                                                                                                                               @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Hel" +
                    "p</a></div>\r\n\r\n  ");
            
 // The three configuration sections need at least one server and one mail config row. Code below
 // reads MailConfig.Rows[0] without further checks, relying on this guard. Otherwise only the
 // message in the else branch is written.
 if (Servers.Rows.Count > 0 && MailConfig.Rows.Count > 0)
   { 
            
            @__w.Write(" \r\n              \r\n    <div class=\"content\" id=\"serverformcontent\"> \r\n        <div" +
                    " id=\"serverformwrapper\">\r\n            <div id=\"ServerEmailoptions\" style=\"margin-top:" +
                    " 10px\">\r\n                ");
            
           // Runs ServerMailOptions.aspx for the selected server within the current request. The
           // name is URL-encoded so it stays a single query value.
           Server.Execute("ServerMailOptions.aspx?servername=" + HttpUtility.UrlEncode(Scanserver));
            
            @__w.Write("\r\n            </div>\r\n        </div>\r\n    </div> \r\n    <div class=\"clear\"></div" +
                    ">\r\n   \r\n    <div class=\"configbar\">E-mail groups <a href=\"http://help.example" +
                    "/kb/113/sending-email-alerts.html\" class=\"onlinehelp\" target=\"_blank\"><img alt=\"\" sr" +
                    "c=\"");
            
                                                                                           @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Hel" +
                    "p</a></div>\r\n    <div class=\"content\">\r\n        \r\n        <a href=\"");
            
     // Prefix for the add-mail-group action link. Its rel names the table it belongs to.
     @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=addmailgroup\" title=\"Add E-mail " +
                    "Group\" class=\"btn AddForm\" rel=\"edittsysmailgroups\"><img src=\"");
            
                                                                                                                          @__w.Write(LS.General.PathPrefix());
            
            // Opens the mail group table. The dummy header column matches the hidden cells that
            // hold each group's ID.
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add E-mail" +
                    " Group</a><br /><br />\r\n\r\n        <table id=\"edittsysmailgroups\" cellspacing=\"0\" ce" +
                    "llpadding=\"0\" class=\"configtable editabletable\">\r\n                <thead>\r\n      " +
                    "              <tr>\r\n                        <th>&nbsp;</th>\r\n                        <" +
                    "th class=\"dummy\"></th>\r\n                        <th>Group</th>\r\n                     " +
                    "   <th>E-mail addresses</th>\r\n                        <th width=\"16\"></th>\r\n            " +
                    "        </tr>\r\n                </thead>\r\n                <tbody>\r\n    ");
            
     // One row per mail group. Each cell's axis names the field it holds, and every value is
     // HTML-encoded.
     foreach (DataRow dr in Mailgroups.Rows)
      {
            
            @__w.Write("\r\n        <tr>\r\n            <td ><img alt=\"\" src=\"");
            
                                          @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n            <td class=\"dummy" +
                    "\" axis=\"MailgroupID\">");
            
                                                                             // The group ID sits in a cell with the dummy class,
                                                                             // so it travels with the row but is not a visible
                                                                             // column.
                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["MailgroupID"]));
            
            @__w.Write("</td>\r\n            <td class=\"required\" axis=\"Mailgroup\">");
            
                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Mailgroup"]));
            
            @__w.Write("</td>\r\n            <td axis=\"Members\">");
            
                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Members"]));
            
            // The delete link's rel deltsysMailgroups matches the action the table callback checks
            // for when it removes the deleted group from every group select.
            @__w.Write("</td>\r\n            <td style=\"text-align: center;\"><a href=\"#\" rel=\"deltsysMailgrou" +
                    "ps\" class=\"table-action-deletelink\"><img src=\"");
            
                                                                                          @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/delete16.png\" /></a></td>\r\n        </tr>\r\n  \r\n    ");
            
     }
            
            // A trailing dummy row with empty cells in the same layout. The mail-now check and the
            // border styling both exclude tr.dummy, so it never counts as data.
            @__w.Write("\r\n         <tr class=\"dummy\">\r\n            <td ><img src=\"");
            
                                  @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n            <td class=\"dummy" +
                    "\" axis=\"MailgroupID\"></td>\r\n            <td class=\"required\" axis=\"Mailgroup\"></td" +
                    ">\r\n            <td axis=\"Members\"></td>\r\n            <td style=\"text-align: center;" +
                    "\"><a href=\"#\" rel=\"deltsysMailgroups\" class=\"table-action-deletelink\"><img src=\"");
            
                                                                                                  @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/delete16.png\" /></a></td>\r\n        </tr>\r\n        \r\n\r\n        </tbody>\r\n" +
                    "        </table>\r\n    </div>\r\n    <div class=\"clear\"></div>   \r\n    <div class=\"co" +
                    "nfigbar\">E-mail/Export reports <a href=\"http://help.example/kb/113/sending-" +
                    "email-alerts.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            
                                                                                   @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Hel" +
                    "p</a></div>    \r\n    <div class=\"content\">\r\n        ");
            
              // With more than one server, a notice says alert reports can be enabled on only one
              // scanning server.
              if (Servers.Rows.Count > 1) { 
            
            @__w.Write("\r\n            <div style=\"width:345px;background:#ffffd5;padding:7px;color:#262626" +
                    ";line-height:20px;border-radius: 3px;\">\r\n                <table>\r\n                " +
                    "    <tbody>\r\n                        <tr>\r\n                            <td valign" +
                    "=\"top\">\r\n                                <img style=\"margin-top: 2px;\" alt=\"\" src" +
                    "=\"");
            
                                                                            @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\">\r\n              " +
                    "              </td>\r\n                            <td valign=\"top\">\r\n               " +
                    "                 Alert reports can only be enabled on one scanning server.\r\n          " +
                    "                  </td>\r\n                        </tr>\r\n                    </tbody" +
                    ">\r\n                </table>\r\n            </div>\r\n            <br />\r\n        ");
            
 } 
            
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <i" +
                    "nput id=\"SendAlertreports\" type=\"checkbox\" ");
            
                                                                           // Whatever ConvertChecked returns for the stored
                                                                           // SendAlertReports text is written inside the
                                                                           // checkbox's input tag.
                                                                           @__w.Write(ConvertChecked(MailConfig.Rows[0]["SendAlertReports"].ToString()));
            
            @__w.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for=\"S" +
                    "endAlertreports\">Enable report mailing</label>\r\n                </td>\r\n            <" +
                    "/tr>\r\n        </table>\r\n        <br/>\r\n            <div id=\"reporttablecontainer\"" +
                    ">\r\n            \r\n                <a href=\"");
            
      // The Add report link passes the current server URL-encoded, so new reports are tied to that
      // server.
      @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/Mailreports.aspx?servername=");
            
                                                                                      @__w.Write(System.Web.HttpUtility.UrlEncode(Scanserver));
            
            @__w.Write("\" title=\"Add Report\" class=\"btn AddForm\" rel=\"edittsysreports\" style=\"margin-top:" +
                    "5px;\">\r\n                    <img src=\"");
            
                         @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>\r\n             " +
                    "       &nbsp;Add report\r\n                </a> \r\n                &nbsp; &nbsp;\r\n    " +
                    "            <a href=\"");
            
      @__w.Write(LS.General.PathPrefix());
            
            // The mail-now link targets the server options page with mailnow=true. The &amp; keeps
            // the attribute valid HTML, and the click handler posts to this href after its checks
            // pass.
            @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?servername=");
            
                                                                                                                             @__w.Write(System.Web.HttpUtility.UrlEncode(Scanserver));
            
            @__w.Write("&amp;mailnow=true\" id=\"mailnow\" class=\"btn\" style=\"margin-top:4px\">\r\n             " +
                    "       <img src=\"");
            
                         @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/email_go.png\" width=\"16\" height=\"16\" />\r\n                    &nbsp;E-mail" +
                    " / save all configured reports now\r\n                </a>\r\n                <br " +
                    "/><br/>\r\n                <table id=\"edittsysreports\" cellspacing=\"0\" cellpadding=" +
                    "\"0\" class=\"configtable\">\r\n                <thead>\r\n                    <tr>\r\n     " +
                    "                   <th>Send now</th>\r\n                        <th width=\"16\"></th>" +
                    "\r\n                        <th class=\"dummy\">Reportquery</th>\r\n                       " +
                    " <th>Report</th>\r\n                        <th>Alert Type &nbsp; <img align=\"absbottom" +
                    "\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
                                                                                                               // Prefix for the info icon. Its rel carries the
                                                                                                               // tooltip text about where directory exports are
                                                                                                               // saved.
                                                                                                               @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you choose \'directory\', th" +
                    "e file will be saved in the Ralvorix installation folder on the scanningserver. T" +
                    "he files will be located in \\Ralvorix\\service\\export\\ folder.\"/></th>\r\n                 " +
                    "       <th>E-mail Group</th>\r\n                        <th>Export Type</th>\r\n     " +
                    "                   <th style=\"max-width:250px;\">Time schedules</th>\r\n                " +
                    "        <th>Overwrite</th>\r\n                        <th>Last sent</th>\r\n            " +
                    "            <th width=\"16\"></th>\r\n                        <th><span id=\"emailreporte" +
                    "rror\" ");
            
                                    // The Error header is hidden when every report's ExportError
                                    // is empty. With no report rows, All returns true, so it is
                                    // hidden as well.
                                    if (Reports.AsEnumerable().All(x => x["ExportError"].ToString() == "")) { 
            
            @__w.Write("style=\"display: none;\"");
            
                                                                                                            } 
            
            @__w.Write(">Error</span></th>  \r\n                    </tr>\r\n                </thead>\r\n    " +
                    "            <tbody>\r\n    ");
            
     // One row per report. The row id is the Reportquery value, which getReportQueries uses to
     // show or hide rows.
     foreach (DataRow dr in Reports.Rows)
      {
            
            @__w.Write("\r\n       \r\n        <tr id=\"");
            
                          @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reportquery"]));
            
            @__w.Write("\" class=\"reportrow\">\r\n            <td class=\"lock\">\r\n                <a href=\"" +
                    "#\" id=\"sendnow\" rel=\"");
            
                                               // The rel holds the Reportquery that the sendnow
                                               // handler sends as id to the setsendnow action.
                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reportquery"]));
            
            @__w.Write("\" class=\"btn scannow scanbtn\" ");
            
                                                                                    // The button is disabled when report mailing is off
                                                                                    // (the stored text equals "False") or when an E-mail
                                                                                    // row has no group or the server has no SMTP host.
                                                                                    // Directory rows are blocked only by the mailing
                                                                                    // switch. Example: mailing on, AlertType True,
                                                                                    // Mailgroup empty, so the button is disabled.
                                                                                    if ((MailConfig.Rows[0]["SendAlertReports"].ToString() == "False")
                                || (dr["AlertType"].ToString().ToLower() == "true" && 
                                  ((String.IsNullOrEmpty(dr["Mailgroup"].ToString()) || String.IsNullOrEmpty(MailConfig.Rows[0]["SMTPserver"].ToString())) )))
                               { 
            
            @__w.Write(" disabled=\"disabled\" ");
            
                                                                                                                }
            
            @__w.Write("><img alt=\"\" src=\"");
            
                                                                                                                 @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top: " +
                    "2px;\"/>&nbsp;");
            
                                                                                                                                                                      // The label follows the alert type: "true" (any
                                                                                                                                                                      // case) reads Send now, anything else reads Export
                                                                                                                                                                      // now. setExportButtons writes the same labels on
                                                                                                                                                                      // the client.
                                                                                                                                                                      if (dr["AlertType"].ToString().ToLower() == "true") {@__w.Write(System.Web.HttpUtility.HtmlEncode("Send now "));} else {@__w.Write(System.Web.HttpUtility.HtmlEncode("Export now "));}
            
            @__w.Write("</a></td>\r\n            <td style=\"text-align: center;\"><img src=\"");
            
                                                           @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/rep.png\" /></td>\r\n            <td class=\"dummy\" axis=\"Reportquery\">");
            
                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reportquery"]));
            
            @__w.Write("</td>\r\n            <td class=\"lock\" axis=\"Reporttitle\">");
            
                                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reporttitle"]));
            
            @__w.Write("</td>\r\n            <td axis=\"AlertType\"><select class=\"loadalerttype\" title=\"AlertT" +
                    "ype\"><option value=\"true\" ");
            
                                                                                                                                                 // The E-mail option is preselected when AlertType
                                                                                                                                                 // lower-cases to "true", and Directory when it
                                                                                                                                                 // lower-cases to "false". Any other value leaves
                                                                                                                                                 // neither marked here.
                                                                                                                                                 if(dr["AlertType"].ToString().ToLower() == "true") {@__w.Write(System.Web.HttpUtility.HtmlEncode("selected='selected'"));}
            
            @__w.Write(">E-mail</option><option value=\"false\" ");
            
                                                                                                                                                                                                        if(dr["AlertType"].ToString().ToLower() == "false") {@__w.Write(System.Web.HttpUtility.HtmlEncode("selected='selected'"));}
            
            @__w.Write(" >Directory</option></select></td>\r\n            <td><select ");
            
// Directory rows get a disabled group select, matching what setExportButtons does when the type
// changes on the client.
if(dr["AlertType"].ToString().ToLower() == "false") { @__w.Write(System.Web.HttpUtility.HtmlEncode("disabled")); @__w.Write(" ");}
            
            @__w.Write(" class=\"loademail\" title=\"Mailgroup\">\r\n                        <option value=\"\"></" +
                    "option>\r\n                    ");
            
                     // Every group appears as an option, after a blank one. A group is marked
                     // selected when its name exactly equals the row's Mailgroup.
                     foreach (DataRow email in Mailgroups.Rows)
                       {
            
            @__w.Write("\r\n                        <option value=\"");
            
                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(email["Mailgroup"].ToString()));
            
            @__w.Write("\" ");
            
                                                           if (dr["Mailgroup"].ToString() == email["Mailgroup"].ToString()) {@__w.Write("selected");}
            
            @__w.Write(">");
            
                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(email["Mailgroup"]));
            
            @__w.Write("</option>\r\n                     ");
            
                     }
            
            @__w.Write("\r\n                </select></td> \r\n            <td axis=\"ExportType\"><select class=\"" +
                    "loadexporttype\" title=\"ExportType\"><option value=\"1\" ");
            
                                                                                                                                             // Excel is value 1 and CSV is value 2, each
                                                                                                                                             // preselected on an exact match with the stored
                                                                                                                                             // ExportType text.
                                                                                                                                             if(dr["ExportType"].ToString() == "1") {@__w.Write(System.Web.HttpUtility.HtmlEncode("selected='selected'"));}
            
            @__w.Write(">Excel</option> <option value=\"2\" ");
            
                                                                                                                                                                                               if(dr["ExportType"].ToString() == "2") {@__w.Write(System.Web.HttpUtility.HtmlEncode("selected='selected'"));}
            
            @__w.Write(">CSV</option>  ");
            
                                                                                                                                                                                                                                                     // The HTML option (value 3) is written only for
                                                                                                                                                                                                                                                     // E-mail rows, the same rule setExportButtons
                                                                                                                                                                                                                                                     // applies when it adds or removes value 3.
                                                                                                                                                                                                                                                     if(dr["AlertType"].ToString().ToLower() == "true") {
            
            @__w.Write(" <option value=\"3\" ");
            
                                           if(dr["ExportType"].ToString().ToLower() == "3") {@__w.Write(System.Web.HttpUtility.HtmlEncode("selected='selected'"));}
            
            @__w.Write(">HTML</option>");
            
                                                                                                                     }
            
            @__w.Write("</select></td>\r\n            ");
            
                
                // counter counts the schedules already matched for this report; times collects
                // their names followed by separators.
                int counter = 0;
                string times = "";
                string lbl = "";
                // Every schedule row is scanned for every report row, so the cost grows with the
                // number of reports times the number of schedules.
                foreach (DataRow scheduleRow in ReportSchedules.Rows)
                {
                    // Schedules link to reports by comparing AlertId with Reportquery as strings.
                    if (scheduleRow["AlertId"].ToString() == dr["Reportquery"].ToString())
                    {
                        times += scheduleRow["ScheduleName"].ToString();
                        // counter holds only earlier matches, so it stays below the table's row
                        // count and ", " is appended after every name. Example: Daily and Weekly
                        // give "Daily, Weekly, ".
                        if (counter < ReportSchedules.Rows.Count) {times += ", "; }
                        counter++;
                    }
                }
                
                if (times.Length > 0)
                {
                    // Drops the final two characters, the trailing separator. Example: "Daily,
                    // Weekly, " becomes "Daily, Weekly". The length check above keeps an empty
                    // string from reaching Substring with a negative length.
                    lbl = times.Substring(0, times.Length - 2);
                }
            
            @__w.Write("\r\n                <td style=\"max-width: 250px; text-overflow: ellipsis; overflow: hidde" +
                    "n;\"><a  href=\"#\" id=\"addTimeScheduleBtn\" class=\"loadtimeschedule\" rel=\"");
            
                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reportquery"]));
            
            @__w.Write("\"> ");
            
                                                                                                                                           // With no matching schedules the link reads "Set
                                                                                                                                           // time schedules", the same text the dialog callback
                                                                                                                                           // restores when a selection is cleared.
                                                                                                                                           if (times == "") {@__w.Write(" Set time schedules ");} else {@__w.Write(System.Web.HttpUtility.HtmlEncode(lbl));@__w.Write(" ");}
            
            @__w.Write("</a></td>\r\n            \r\n            <td><input type=\"checkbox\"   class=\"loadove" +
                    "rwrite\" title=\"Overwrite\" ");
            
                                                   // The cast needs the Overwrite column to hold a
                                                   // boolean; a DBNull value there throws
                                                   // InvalidCastException during rendering.
                                                   if ((bool)dr["Overwrite"]) { @__w.Write(System.Web.HttpUtility.HtmlEncode("checked"));}
            
                                                                                                                                          // E-mail rows get a disabled overwrite box, matching
                                                                                                                                          // setExportButtons.
                                                                                                                                          if(dr["AlertType"].ToString().ToLower() == "true") {@__w.Write(System.Web.HttpUtility.HtmlEncode(" disabled"));@__w.Write(" ");}
            
            @__w.Write("/></td>\r\n            <td class=\"lock\"><span class=\"lastScan\">");
            
                                                  // A DBNull LastAlert turns into an empty string and
                                                  // shows nothing. Otherwise the value is cast to
                                                  // DateTime and formatted with the current user's
                                                  // DateTimeFormat.
                                                  if (dr["LastAlert"].ToString() != "") { @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)dr["LastAlert"]).ToString(LS.User.Current().DateTimeFormat)));  } else {@__w.Write(System.Web.HttpUtility.HtmlEncode(""));}
            
            @__w.Write("</span></td>\r\n            <td style=\"text-align: center;\"><a rel=\"deledittsysrepo" +
                    "rts\" href=\"");
            
                                             @__w.Write(LS.General.PathPrefix());
            
            // The delete link carries the report's Reportquery as its id parameter.
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?id=");
            
                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Reportquery"]));
            
            @__w.Write("\" class=\"table-action-deletelink\"><img src=\"");
            
                                                                                                                               @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/delete16.png\" /></a></td>\r\n            <td class=\"lock\" axis=\"exporterror\"" +
                    " style=\"color:red;\">");
            
                                    // When ExportError is set, the message is shown, followed by "
                                    // on " and the date when ErrorDate is present. DateTime.Parse
                                    // reads ErrorDate with the current culture before it is
                                    // reformatted for the user.
                                    if (dr["ExportError"].ToString() != "") { @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["ExportError"].ToString())); @__w.Write(" "); if (dr["ErrorDate"].ToString() != "") {@__w.Write(" on ");@__w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse(dr["ErrorDate"].ToString()).ToString(LS.User.Current().DateTimeFormat)));} }
            
            @__w.Write("</td>\r\n        </tr>\r\n    ");
            
     }
            
            // A trailing dummy report row with placeholder selects, excluded by the :not(.dummy)
            // selectors in the script.
            @__w.Write("\r\n    \r\n        <tr class=\"dummy\">\r\n            <td class=\"lock\" ></td>\r\n    " +
                    "        <td style=\"text-align: center\"><img src=\"");
            
                                                                               @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/rep.png\" /></td>\r\n            <td class=\"dummy\" axis=\"Reportquery\"></td" +
                    ">\r\n            <td class=\"lock\" axis=\"Reporttitle\"></td>\r\n            <td axis=\"Al" +
                    "ertType\"><select class=\"loadalerttype\" title=\"AlertType\"><option></option></select>" +
                    "</td>\r\n            <td><select class=\"loademail\" title=\"Mailgroup\"><option></opti" +
                    "on></select></td>\r\n            <td axis=\"ExportType\"><select class=\"loadexporttype\"" +
                    " title=\"ExportType\"><option></option></select></td>\r\n            <td><a  href=\"#\" i" +
                    "d=\"a1\" class=\"loadtimeschedule\" rel=\"\">Set time schedules</a></td>\r\n            <td>" +
                    "<input type=\"checkbox\" class=\"loadoverwrite\" title=\"Overwrite\"/></td>\r\n          " +
                    "  <td class=\"lock\" class=\"lastScan\"></td>\r\n            <td style=\"text-align: cente" +
                    "r;\"><a rel=\"deledittsysreports\" href=\"");
            
                                             @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/Emailactions.aspx\" class=\"table-action-deletelink\"><img sr" +
                    "c=\"");
            
                                                                                                                 @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/delete16.png\" /></a></td>\r\n            <td class=\"lock\" axis=\"exporterror\" s" +
                    "tyle=\"color:red;background-color: blue;\"></td>\r\n        </tr>\r\n\r\n        </tbody>\r" +
                    "\n        </table>\r\n        </div>\r\n\r\n\r\n    </div>\r\n    <div class=\"clear\"></div>\r\n" +
                    "     \r\n    <div class=\"configbar\">E-mail Eventlog alerts <a href=\"http://help.example" +
                    "/kb/113/sending-email-alerts.html\" class=\"onlinehelp\" target=\"_blank\"><img alt=" +
                    "\"\" src=\"");
            
                                                                                      @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Hel" +
                    "p</a></div>\r\n    <div class=\"content\">\r\n        ");
            
         // With more than one server, a notice says event log alerts apply to every server where
         // they are enabled.
         if (Servers.Rows.Count > 1) { 
            
            @__w.Write("\r\n            <div style=\"width:590px;background:#ffffd5;padding:7px;color:#26262" +
                    "6;line-height:20px;border-radius: 3px;\">\r\n                <table>\r\n                  " +
                    "  <tbody>\r\n                        <tr>\r\n                            <td valign=\"t" +
                    "op\">\r\n                                <img style=\"margin-top: 2px;\" alt=\"\" src=\"");
            
                                                                @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\">\r\n              " +
                    "              </td>\r\n                            <td valign=\"top\">\r\n               " +
                    "                 Eventlog alerts configured will be used for every scanserver where" +
                    " E-mail eventlog alerts is enabled.\r\n                            </td>\r\n             " +
                    "           </tr>\r\n                    </tbody>\r\n                </table>\r\n         " +
                    "   </div>\r\n            <br />\r\n        ");
            
         } 
            
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <i" +
                    "nput type=\"checkbox\" id=\"SendEventalerts\" ");
            
                                                          // Event alert switch. The change handler posts its
                                                          // state as 1 or 0 and flips it back if the server
                                                          // reports an error.
                                                          @__w.Write(ConvertChecked(MailConfig.Rows[0]["SendEventAlerts"].ToString()));
            
            @__w.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for" +
                    "=\"SendEventalerts\">Enable eventlog alerts</label>\r\n                </td>\r\n            " +
                    "</tr>\r\n        </table>\r\n        <br />\r\n        <div id=\"tbleventlogalertscontaine" +
                    "r\">\r\n         \r\n\r\n          <a href=\"");
            
      @__w.Write(LS.General.PathPrefix());
            
            // Prefix for the add-event-filter link. Its rel names the event alert table.
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=addeventalert\" title=\"Add event\"" +
                    " class=\"btn AddForm\" rel=\"edittsyseventalerts\"><img src=\"");
            
                                                                                                             @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add event" +
                    " filter</a><br />\r\n<br />\r\n           <table id=\"edittsyseventalerts\" class=\"configt" +
                    "able\" cellspacing=\"0\" cellpadding=\"0\" data-ctsecret=\"");
            
                                                                       // The current user's ConfigTableSecret is written
                                                                       // HTML-encoded into a data attribute on the event
                                                                       // alert table.
                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
            
            @__w.Write("\">\r\n                <thead>\r\n                    <tr>\r\n                        <th widt" +
                    "h=\"16\"></th>\r\n                        <th class=\"dummy\">AlertID</th>\r\n              " +
                    "          <th>Alert name</th>\r\n                        <th>E-mail Group</th>\r\n      " +
                    "                  <th width=\"16\"></th>\r\n                        <th width=\"16\"></th" +
                    ">\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n   " +
                    " ");
            
     // One row per event alert, with the ID in a hidden cell and the name in an axis-tagged cell.
     foreach (DataRow dr in TsysEventAlerts.Rows)
      {
            
            @__w.Write("\r\n        <tr>\r\n            <td style=\"text-align: center\"><img src=\"");
            
                                                           @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/alertreport.png\" /></td>\r\n            <td class=\"dummy\" axis=\"AlertID\">");
            
                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["AlertID"]));
            
            @__w.Write("</td>\r\n            <td axis=\"Alertname\">");
            
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Alertname"]));
            
            @__w.Write("</td>\r\n            <td>\r\n                <select class=\"loademail\" title=\"Mailgroup" +
                    "\">\r\n                    <option value=\"\"></option>\r\n                    ");
            
                     // Same group option list as the report rows, with the alert's Mailgroup
                     // preselected on an exact match.
                     foreach (DataRow email in Mailgroups.Rows)
                       {
            
            @__w.Write("\r\n                        <option value=\"");
            
                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(email["Mailgroup"].ToString()));
            
            @__w.Write("\" ");
            
                                                           if (dr["Mailgroup"].ToString() == email["Mailgroup"].ToString()) {@__w.Write("selected");}
            
            @__w.Write(">");
            
                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(email["Mailgroup"]));
            
            @__w.Write("</option>\r\n                    ");
            
                     }
            
            @__w.Write("\r\n                </select>\r\n            </td>\r\n             <td><a href=\"#\" cl" +
                    "ass=\"editeventalert\" title=\"");
            
                                                     // The alert ID is the link title. The editeventalert
                                                     // click handler reads this.title to build the
                                                     // getalertdetails request, so the title must stay
                                                     // the bare ID.
                                                     @__w.Write(dr["AlertID"]);
            
            @__w.Write("\"><img src=\"");
            
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href=" +
                    "\"");
            
                                             @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=removeeventalert?id=");
            
                                                                                                                        @__w.Write(dr["AlertID"]);
            
            @__w.Write("\" rel=\"deltsyseventalerts\" class=\"table-action-deletelink\"><img src=\"");
            
                                                                                                                                                 @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/delete16.png\" /></a></td>\r\n           \r\n        </tr>\r\n  \r\n  \r\n\r\n    ");
            
     }
            
            // The dummy event alert row starts its group select with a NONE option of value -1.
            @__w.Write("\r\n     <tr class=\"dummy\">\r\n            <td style=\"text-align: center\"><img src=" +
                    "\"");
            
                                                           @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/alertreport.png\" /></td>\r\n            <td class=\"dummy\" axis=\"AlertID\"></" +
                    "td>\r\n            <td axis=\"Alertname\"></td>\r\n            <td><select class=\"loade" +
                    "mail\" title=\"Mailgroup\"><option value=\"-1\" selected=\"selected\">NONE</option></selec" +
                    "t></td>\r\n             <td><a href=\"#\"><img alt=\"\" src=\"");
            
                                                   @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href" +
                    "=\"");
            
                                             @__w.Write(LS.General.PathPrefix());
            
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=removeeventalert\" rel=\"deltsyseve" +
                    "ntalerts\" class=\"table-action-deletelink\"><img src=\"");
            
                                                                                                                                                 @__w.Write(LS.General.PathPrefix());
            
            // Closes the event table and leaves an empty edittsyseventalertsDetails container.
            @__w.Write("images/delete16.png\" /></a></td>\r\n           \r\n        </tr>\r\n        </tbody>\r\n" +
                    "        </table>\r\n        </div>\r\n        \r\n        \r\n        <div id=\"edittsys" +
                    "eventalertsDetails\"></div>\r\n        \r\n        \r\n        \r\n\r\n    </div>\r\n    <div" +
                    " class=\"clear\"></div>\r\n");
            
   
   }
   else
   {
            
            // Written when there is no server row or no mail config row; none of the configuration
            // sections appear.
            @__w.Write("\r\n    <span style=\"color:red\"> There are no scanningservers available </span>\r\n");
            
       
   }
            
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_emailalerts_default_aspx @__ctrl) {
            // The accessor lets the literal whitespace children below be added as parsed
            // sub-objects.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            
            // The page renders inside the configuration master; its placeholders receive the two
            // templates registered below.
            @__ctrl.MasterPageFile = "~/Configuration/Config.master";
            
            @__ctrl.ResponseEncoding = "utf-8";
            
            // View state and event validation are off, so no view state field is emitted and
            // posted values are not checked against registered ones.
            @__ctrl.EnableViewState = false;
            
            @__ctrl.EnableEventValidation = false;
            
            // Culture is set up before the templates are added, so rendering formats values with
            // the request's culture.
            this.InitializeCulture();
            // The names HeadContent and MainContent must match placeholder IDs in the master page,
            // or the content has nowhere to render.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base class sets up first, then the control tree is built, then the shared
            // dependencies are attached to this instance.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies);
            // Turns on request input validation, so collections read later, such as the server
            // value read during rendering, are checked when they are accessed.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that is the same for every instance.
            return 1887383416;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base page, which runs the page lifecycle and, through the
            // template delegates, the render methods above.
            base.ProcessRequest(context);
        }
    }
}
