/*
 * Serves the master-page client script at ~/js/Client.master.js.aspx as a JavaScript response
 * instead of HTML. The constructor records the page's file dependency once in static fields.
 * FrameworkInitialize then builds the control tree, which sets the response type and encoding and
 * points rendering at a single render method. That method sets cache headers and writes the script
 * in fragments, splicing in per-request server values: LS.General.PathPrefix() before each URL,
 * current-user values and formats, LS.Tr.Do strings, and offsets that depend on the customheader
 * request value. The result of IsAgent() for the current user picks the heartbeat body: a full
 * panel refresh or a plain session ping.
 */
using System;

namespace ASP
{
    public class js_client_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set by the first instance that is constructed, so the dependency array is built and
        /// wrapped only once per application domain. Later instances skip that block and reuse
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances; FrameworkInitialize passes it to
        /// AddWrappedFileDependencies on every request, so it must be filled before
        /// FrameworkInitialize runs, which the constructor guarantees.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The constructor sets the virtual path on every instance. The static dependency list is
        /// built only when __initialized is still false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_client_master_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/Client.master.js.aspx";
            // The first construction fills the one-element dependency array with the page's own
            // path and wraps it. Later constructions skip it because the flag is then true.
            if ((ASP.js_client_master_js_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/js/Client.master.js.aspx";
                ASP.js_client_master_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_client_master_js_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile; if the configured profile is another type, the
        /// cast throws InvalidCastException when the property is read.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from auto-wiring handlers such as Page_Load by name, so
        /// only the explicitly set render delegate produces output.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax. That cast only succeeds while the
        /// running application object is of that type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs from FrameworkInitialize before rendering. It marks the response as UTF-8
        /// JavaScript, turns off view state and event validation since no form posts back here,
        /// applies culture, and hands all output to __Render__control1 through the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(System.Web.UI.Control @__ctrl) {
            this.ContentType = "text/javascript";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole script. Server calls between the literal fragments are evaluated per
        /// request, so URLs, user formats and the agent branch reflect the current user when the
        /// script is fetched.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
				// Response.Expires is in minutes, so 1440*7 = 10080 minutes (seven days). The next
				// line then sets the cache policy to NoCache; both are set before any script text
				// is written.
				Response.Expires = 1440*7; 
				Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
															
            // The script starts with page-wide flags. window.isActive gates heartbeat and
            // eventsOpen blocks event-list rebuilds. A click on a#userdetails loads
            // usersettings.aspx into #userdetailsdiv when it is hidden, shows it after loading,
            // and hides it otherwise.
            @__w.Write("\r\n\r\nvar shorcutignore = false;\r\nwindow.isActive = true;\r\nvar eventsOpen = false;\r\n\r\n$(document).on(\"click\", \"a#userdetails\", function (event) {\r\n    event.preventDefault();\r\n\r\n    if ($(\"#userdetailsdiv\").css(\"display\") == \"none\") {\r\n        $(\"#userdetailsdiv\").load(\"");
            @__w.Write(LS.General.PathPrefix());
            // The mouseup handler hides the user panel whenever the target is outside it. On
            // document ready the script asks CachedPageCheck.aspx, and any reply other than the
            // string '0' sends the browser to login.aspx.
            @__w.Write("usersettings.aspx\", function (data) {\r\n            $(\"#userdetailsdiv\").css('right', '5px');\r\n            $(\"#userdetailsdiv\").show();\r\n        });\r\n    } else {\r\n        $(\"#userdetailsdiv\").hide();\r\n    }\r\n});\r\n        \r\n//hide userdetailspopup\r\n    $(document).mouseup(function (e) {\r\n        var container = $(\"#userdetailsdiv\");\r\n\r\n        if (container.has(e.target).length === 0) {\r\n            container.hide();\r\n        }\r\n    });\r\n\r\n$(document).ready(function() {\r\n\r\n    $.get('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("CachedPageCheck.aspx', function(cacheResult) {\r\n        if(cacheResult != '0') window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // Panel arrows and panels are positioned from the width of the element before
            // #userdetails. Each arrow gets a fixed offset minus a server-chosen correction.
            @__w.Write("login.aspx';\r\n    });\r\n\r\n    $('.grtop').css('z-index', '60');\r\n    var userwidth = $('#userdetails').prev().width();\r\n    $('#eventremindersdiv .rightmenuitemarrow').css({'right': userwidth + 104 + 'px'});\r\n    $('#notificationsdiv .rightmenuitemarrow').css({'right': userwidth + 153 - (");
            // The correction is 0 when the customheader request value is "1", otherwise 10. With
            // userwidth 100 the notifications arrow sits at 100 + 153 - 10 = 243px, or 253px with
            // customheader=1.
            @__w.Write((Request["customheader"] == "1" ? 0 : 10));
            @__w.Write(") + 'px'});\r\n    $('#unassignedticketsdiv .rightmenuitemarrow').css({'right' : userwidth + 199 - (");
            // The same rule for the unassigned-tickets arrow, with a correction of 20: userwidth
            // 100 gives 279px normally and 299px with customheader=1.
            @__w.Write((Request["customheader"] == "1" ? 0 : 20));
            @__w.Write(") + 'px'});\r\n    $('#emailservererrorsdiv .rightmenuitemarrow').css({'right' : userwidth + 236 - (");
            // The same rule for the mail-server arrow, with a correction of 14. The panels
            // themselves, set next in the script, use plain offsets of 70, 110, 150 and 190 px
            // with no correction.
            @__w.Write((Request["customheader"] == "1" ? 0 : 14));
            // heartbeat runs when the tab becomes visible again and every 80000 ms (80 seconds)
            // while the page is open. notificationsInit runs once after the timer is set up, and
            // the datepicker defaults take the regional entry keyed "variable".
            @__w.Write(") +  'px'});\r\n    $('#eventremindersdiv').css({'right': userwidth + 70 + 'px'});\r\n    $('#notificationsdiv').css({'right': userwidth + 110 + 'px'});\r\n    $('#unassignedticketsdiv').css({'right' : userwidth + 150 + 'px'});\r\n    $('#emailservererrorsdiv').css({'right' : userwidth + 190 + 'px'});\r\n        \r\n\r\n    Visibility.change(function (e, state) {\r\n        window.isActive = 'visible' == Visibility.state();\r\n        if(window.isActive) {\r\n            heartbeat();\r\n        }\r\n    });\r\n            \r\n        setInterval(function () {\r\n        heartbeat();\r\n        }, 80000);\r\n\r\n        notificationsInit();\r\n\r\n    //datepicker translated\r\n        $.datepicker.setDefaults($.datepicker.regional[\"variable\"]);\r\n}); \r\n\r\n        \r\n\r\nfunction heartbeat() {\r\n        if(window.isActive) {\r\n            ");
            // Chosen on the server. Agents get a heartbeat that fetches RefreshCache.aspx as JSON
            // and rebuilds the notification, unassigned, mail-server, filter-tab and event panels.
            // Other users get a bare SessionHeartbeat.ashx request.
            if (LS.User.Current().IsAgent()) {
                @__w.Write("\r\n                $.getJSON('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/RefreshCache.aspx', function(data) {\r\n                \r\n                    /* notifications */\r\n                    $('#notificationsdiv table tbody tr').remove();\r\n                    var lastdate = '';\r\n                    var text;\r\n                    var curu = '");
                // The current user's UserId is HTML-encoded into the JS string curu. Notifications
                // whose UserID equals it are suppressed by the loop that follows.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
                // Notifications are copied into an array and sorted newest first by Date. The loop
                // shows at most 200 rows; returning true inside $.each skips to the next item. A
                // ticket already in ignore is skipped, so each ticket shows only its newest entry.
                // If that newest entry is by the current user, the ticket is ignored entirely. For
                // example, ticket 5 with a newer entry by curu and an older one by someone else
                // shows no row.
                @__w.Write("';\r\n                    var ignore = new Array();\r\n                    var notificationCount;\r\n                    \r\n                    var sortedNotifiations = new Array();\r\n                    $.each(data.Notifications, function () {       \r\n                        sortedNotifiations.push(this);\r\n                    });\r\n                    sortedNotifiations.sort(function(a, b) {return Date.parse(new Date(b.Date)) - Date.parse(new Date(a.Date))});\r\n                    \r\n                    var count = 1;\r\n                    $.each(sortedNotifiations, function() {\r\n                        if(count > 200) return true;\r\n                        if ($.inArray(this.TicketID, ignore) != -1) {\r\n                            return true;\r\n                        }\r\n                        if (this.UserID == curu) {\r\n                            ignore.push(this.TicketID);\r\n                            return true;\r\n                        }\r\n                        var tr = $('<tr class=\"popup\" rel=\"hdi||' + this.TicketID + '\" data-tid=\"' + this.TicketID + '\"><td valign=\"top\"><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // The bell image is bell.png for new entries and bell_grey.png otherwise, but it
                // is rendered hidden. The visible tick image carries class notificationcheck,
                // which the clear handler further down uses.
                @__w.Write("images/bell' + (this.IsNew ? '' : '_grey') + '.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>');\r\n                        text = '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                // Each row links to Ticket.aspx for its ticket, shows the subject HTML-encoded
                // with single quotes stripped, and builds a history line through
                // makeTicketHistoryItem. The HistoryID goes into a .notificationhistoryid div,
                // which is where the clear actions read the ids to post.
                @__w.Write("helpdesk/Ticket.aspx?tid=' + this.TicketID + '\"><div><b class=\"notificationtitle\" style=\"margin-bottom: 4px;\">#' + this.TicketID + ': ' + htmlEncode(this.Subject.replace( /'/g , '')) + '<\\/b><\\/div><div>';\r\n                        text += makeTicketHistoryItem(this.TypeID, this.Action, this.ActionName, this.Type, this.IconColor, '', '', this.RuleName);\r\n                        text += '<\\/div><div class=\"notificationhistoryid\">' + this.HistoryID + '<\\/div>';\r\n                        tr.append(text + '<div>' + ((this.TypeID == historyType.DispatcherRuleApplied ? '' : ' ' + htmlEncode('");
                // The LS.Tr.Do result with Js encoding is written inside a single-quoted JS
                // literal. The "by <name>" part is left out when TypeID equals
                // historyType.DispatcherRuleApplied.
                @__w.Write(LS.Tr.Do("by",LS.Tr.TranslationEncoding.Js));
                @__w.Write("') + ' <b>' + htmlEncode(this.Name) + '<\\/b>') + '<\\/div><div style=\"font-size: 11px;\">@' + (lastdate == '' ? $.dateFormat.date(this.Date, \"");
                // The user's DateTimeFormat is written into a double-quoted JS string and passed
                // to $.dateFormat.date for each notification's Date.
                @__w.Write(LS.User.Current().DateTimeFormat);
                // The badge shows the total number of keys in data.Notifications, not the number
                // of rows drawn. Whether the badge is shown depends on rows: with zero rows it is
                // hidden and a placeholder row is added. For example, three notifications all by
                // curu give a badge text of 3 but a hidden badge and the placeholder.
                @__w.Write("\") : lastdate) + '<\\/div><\\/a><\\/td>') + '<\\/div>');\r\n                        $('#notificationsdiv table tbody').append(tr);\r\n                        ignore.push(this.TicketID);\r\n                        count++;\r\n                    });\r\n\r\n                    notificationCount = Object.keys(data.Notifications).length;\r\n                    $('#notifications span').html(notificationCount > 0 ? notificationCount : '');\r\n                    if($('#notificationsdiv table tbody tr').length > 0) $('#notifications span').show();\r\n                    else {\r\n                        $('#notifications span').hide();\r\n                        $('#notificationsdiv table tbody').append('<tr><td style=\"padding-left:5px\">' + htmlEncode('");
                @__w.Write(LS.Tr.Do("No notifications",LS.Tr.TranslationEncoding.Js));
                @__w.Write("') + '.<\\/td><\\/tr>');\r\n                    }\r\n                    $('#notifications a img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                // The bell image turns grey when the total count is 0. The unassigned list is then
                // built as one HTML string, one row per entry in data.Unassigned, with a star icon
                // and a ticket link.
                @__w.Write("images/bell' + (notificationCount > 0 ? '' : '_grey') + '.png');\r\n                \r\n                    /* unassigned */\r\n                    var table = '<div><table cellpadding=\"1\" style=\"width: 100%;\"><tbody>';\r\n                    $.each(data.Unassigned, function(key, value) {\r\n                        table += '<tr class=\"popup\" rel=\"hdi||' + this.TicketID + '\" data-tid=\"' + this.TicketID + '\"><td valign=\"top\"><img style=\"style=\"margin: 1px 7px 7px;\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/star.png\" alt=\"New\" width=\"16\" height=\"16\"\\/><\\/td>';\r\n                        table += '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                // Subjects are HTML-encoded, and TypeName goes through jQuery .text().html() to
                // escape it. TypeColor, Icon and Priority.Color are inserted as received.
                @__w.Write("helpdesk/Ticket.aspx?tid=' + this.TicketID + '\"><b style=\"width: 100%;\">#' + this.TicketID + ': ' + htmlEncode(this.Subject) + '<\\/b>';\r\n                        table += '<div style=\"margin-top: 5px; color:' + this.TypeColor + ';\"><img align=\"absbottom\" alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/icons/' + this.Icon + '\" width=\"16\" height=\"16\"\\/>&nbsp;' + $('<div/>').text(this.TypeName).html() + '<\\/div>';\r\n                        table += '<div style=\"font-size: 11px; margin-top: 5px;\">@' + $.dateFormat.date(this.Date, \"");
                @__w.Write(LS.User.Current().DateTimeFormat);
                // A narrow cell coloured with Priority.Color ends each row. The old contents are
                // removed before the new table is appended, and the badge shows the key count of
                // data.Unassigned or is hidden with a "No new tickets" row when it is zero.
                @__w.Write("\") + '<\\/div><\\/td>';\r\n                        table += '<td height=\"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ' + this.Priority.Color + '; color: ' + this.Priority.Color + '; margin: 0px;\">.<\\/div><\\/a><\\/td><\\/tr>';\r\n                    });\r\n                    \r\n                    $('#unassignedticketsdiv div').remove();\r\n                    $('#unassignedtickets span').html(Object.keys(data.Unassigned).length > 0 ? Object.keys(data.Unassigned).length : '');\r\n                    if (Object.keys(data.Unassigned).length > 0) {\r\n                        $('#unassignedtickets span').show();\r\n                    }\r\n                    else {\r\n                        $('#unassignedtickets span').hide();\r\n                        table += '<tr><td>' + htmlEncode('");
                @__w.Write(LS.Tr.Do("No new tickets",LS.Tr.TranslationEncoding.Js));
                @__w.Write("') + '.<\\/td><\\/tr>';\r\n                    }\r\n                    $('#unassignedticketsdiv').append(table + '<\\/tbody><\\/table><\\/div>');\r\n                    $('#unassignedtickets > a img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                // The star image turns grey with no unassigned tickets. Each mail-server entry is
                // an array: index 3 is shown bold and escaped, index 2 in parentheses, and index 1
                // is a status string that picks the message. Even rows get a light background (j %
                // 2 == 0).
                @__w.Write("images/star' + (Object.keys(data.Unassigned).length > 0 ? '' : '_grey') + '.png');\r\n                \r\n                    /* mailservers */\r\n                    $('#emailservererrorsdiv table tr').remove();\r\n                    var mailserverr = false;\r\n                    if(data.Mailservers.length > 0) {\r\n                        for (var j = 0; j < data.Mailservers.length; j++) {\r\n                            var row = '<tr ' + (j % 2 == 0 ? 'style=\"background-color: #f6f6f6;\"' : '') + '><td><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Status "1" adds one error line for each non-empty text at index 4 and index 5.
                // Each line is escaped and stamped with the time at index 6.
                @__w.Write("images/globe-green.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>&nbsp;<b style=\"white-space: nowrap;\">' + $('<div/>').text(data.Mailservers[j][3]).html(); + '</b>&nbsp;(' + data.Mailservers[j][2] + ')<br />';\r\n                            if(data.Mailservers[j][1] == \"1\") \r\n                            {\r\n                                if(data.Mailservers[j][4] != \"\")\r\n                                {\r\n                                    row += '<span style=\"color: red; float: left;\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Incoming mail error: ' + $('<div/>').text(data.Mailservers[j][4]).html() + '<br/>(Last tried:&nbsp;' + data.Mailservers[j][6] + ')</span>';\r\n                                }\r\n                                if(data.Mailservers[j][5] != \"\")\r\n                                {\r\n                                    row += '<span style=\"color: red; float: left;\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Status "2" adds a fixed "No mailing server selected." line with no server data.
                @__w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Incoming mail error: ' + $('<div/>').text(data.Mailservers[j][5]).html() + '<br/>(Last tried:&nbsp;' + data.Mailservers[j][6] + ')</span>';\r\n                                }\r\n                            }\r\n                            else if(data.Mailservers[j][1] == \"2\") \r\n                            {\r\n                                row += '<span style=\"color: red; float: left;\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Status "3" adds a fixed "Scanserver down." line.
                @__w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;No mailing server selected.</span>';\r\n                            }\r\n                            else if(data.Mailservers[j][1] == \"3\") \r\n                            {\r\n                                row += '<span style=\"color: red; float: left;\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Status "4" adds only a small spinner image.
                @__w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Scanserver down.</span>';\r\n                            }\r\n                            else if(data.Mailservers[j][1] == \"4\") \r\n                            {\r\n                                row += '<span style=\"color: red; float: left;\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Any status other than '0' sets mailserverr. Status '0' rows are still appended
                // but do not by themselves reveal the #mailservererrors link.
                @__w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;</span>';\r\n                            }\r\n                            $('#mailservererrors div table tbody').append(row + '<\\/td><\\/tr>');\r\n                            if (data.Mailservers[j][1] != '0') mailserverr = true;\r\n                        }\r\n                        \r\n                    }\r\n\r\n                    if(mailserverr) {$('#mailservererrors').css('display', 'inline-block'); $('#mailservererrors a img').attr('src', '");
                @__w.Write(LS.General.PathPrefix());
                // TabTicketCount is turned into pairs by stringifying, stripping quotes and
                // braces, then splitting. {"12":3,"15":0} becomes [['12','3'],['15','0']]. A tab
                // without a count span gets " (3)" unless its parent has class selectedtab; an
                // existing span is overwritten. Events are rebuilt only while eventsOpen is false,
                // so an open panel is not cleared under the user.
                @__w.Write("images/globe--exclamation.png');}\r\n                    else $('#mailservererrors').hide();\r\n                \r\n                \r\n                    /* filtertabs */\r\n                    data.TabTicketCount = JSON.stringify(data.TabTicketCount).replace(/\\\"/g,'').replace('{','').replace('}','').split(',');\r\n                    for(var i = 0; i < data.TabTicketCount.length; i++) {\r\n                        data.TabTicketCount[i] = data.TabTicketCount[i].split(':');\r\n                        if($('#filtertab' + data.TabTicketCount[i][0]).length > 0) {\r\n                            if ($('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').length == 0) {\r\n                                if (!$('#filtertab' + data.TabTicketCount[i][0]).parent().hasClass('selectedtab')) $('#filtertab' + data.TabTicketCount[i][0]).append('<span class=\"otherfilteramount\"> (' + data.TabTicketCount[i][1] + ')</span>');\r\n                            }\r\n                            else {\r\n                                $('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').html('(' + data.TabTicketCount[i][1] + ')');\r\n                            }\r\n                        }\r\n                    }\r\n                \r\n                    /* events */\r\n                    if(!eventsOpen) {\r\n                        $('#eventremindersdiv table tr').remove();\r\n                        if (data.EventReminders.length == 0) {\r\n\t                        $('#eventreminders').css('visibility', 'hidden');\r\n\t                        eventsOpen = false;\r\n                        } else $('#eventreminders').css('visibility', '');\r\n\r\n                        var nextDateFormat;\r\n                        for (var j = 0; j < data.EventReminders.length; j++) {\r\n                            if(data.EventReminders[j].Event.IsAllDay) {\r\n                                nextDateFormat = '");
                // All-day events format their date with the user's date-only moment pattern.
                @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateFormat));
                @__w.Write("';\r\n                            }else {\r\n                                nextDateFormat = '");
                // Timed events use the user's date-and-time moment pattern. Either pattern is used
                // later in the script to format Event.Start or the reminder Date.
                @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
                // Rows whose ReminderTypes contain 0 get class reminder, others eventInfo. Rows
                // containing neither 5 nor 4 become clickable popups keyed by EventID. Rows with 5
                // or 4 get removedevent with a default cursor and no link.
                @__w.Write("';\r\n                            }\r\n                            var reminderOrInfo = $.inArray(0, data.EventReminders[j].ReminderTypes) != -1 ? 'reminder' : 'eventInfo';\r\n                            var event = '<tr title=\"' + htmlEncode(data.EventReminders[j].Event.Title).replace(/\"/g, '&quot;') + '\" ';\r\n                            if($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += 'class=\"popup eventRow '+reminderOrInfo+'\" data-id=\"' + data.EventReminders[j].Event.EventID + '\" rel=\"cal||' + data.EventReminders[j].Event.EventID + '\"';\r\n                            else event += 'class=\"removedevent eventRow '+reminderOrInfo+'\" style=\"cursor: default; background-color: #ffffff;\"';\r\n                            event += '><td valign=\"top\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // The icon suffix comes from ReminderTypes: without 0 it is _delete when 5 is
                // present, else _edit; with 0 it is _repeat for repeating events, else none. For
                // example, [5] gives date_delete.png and [0] on a repeating event gives
                // date_repeat.png.
                @__w.Write("images/date';\r\n                            event += $.inArray(0, data.EventReminders[j].ReminderTypes) == -1 ? ($.inArray(5, data.EventReminders[j].ReminderTypes) != -1 ? \"_delete\" : \"_edit\") : (data.EventReminders[j].Event.IsRepeating ? \"_repeat\" : \"\");\r\n                            event += '.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td><td style=\"padding-right: 7px;white-space: nowrap;\">';\r\n                            if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '<a class=\"stoppropagation\" style=\"display: inline-block; vertical-align: middle; width: 310px;\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                // The link to Calendar/Default.aspx is opened only for rows without 5 or 4, and
                // the matching close tag below follows the same test. Rows without type 0 get the
                // info layout: title, start, summary, change note and a tick button.
                @__w.Write("Calendar/Default.aspx?reid=' + data.EventReminders[j].Event.EventID + '&edit=1\">';\r\n                            if($.inArray(0, data.EventReminders[j].ReminderTypes) == -1) {\r\n                                event += '<div style=\"display: inline-block; max-width: 307px;width: 307px;vertical-align: middle\">';\r\n\r\n                                event += '<div><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;\">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b></div>';\r\n                                event += '<div style=\"max-width: 307px;\">' + (new moment(data.EventReminders[j].Event.Start).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? ' (' + htmlEncode('");
                @__w.Write(LS.Tr.Do("all day",LS.Tr.TranslationEncoding.Js));
                @__w.Write("') + ')' : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + data.EventReminders[j].Event.Summary) : '') + '</div>';\r\n                                event += '<div style=\"max-width: 307px;white-space: normal\"><b style=\"color: #334499; font-weight: normal;\">';\r\n                                event += htmlEncode(data.EventReminders[j].ReminderTypeString) + ' ' + htmlEncode('");
                @__w.Write(LS.Tr.Do("by",LS.Tr.TranslationEncoding.Js));
                // The change time is formatted with the date-and-time moment pattern. The tick
                // button carries EventID in data-id and ReminderID in data-info for the checkevent
                // handler.
                @__w.Write("') + ' ' + data.EventReminders[j].User.Name + '.</b>&nbsp;';\r\n                                event += '<b style=\"color: #334499; font-weight: normal; font-size: 11px;\">@' + new moment(data.EventReminders[j].ChangeDate).format(\"");
                @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateAndTime));
                @__w.Write("\") + '</b>';\r\n                                event += '</div>';\r\n                                event += '</div>';\r\n                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';\r\n                                event += '<div style=\"text-align: right; width: 70px; vertical-align: middle; display: inline-block\">';\r\n                                event += '<b class=\"btn checkevent\" style=\"display:inline-block; margin-left: 10px;\" data-id=\"' + data.EventReminders[j].Event.EventID + '\" data-info=\"' + data.EventReminders[j].ReminderID + '\" title=\"clear\"><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Rows with type 0 get the reminder layout: title, the reminder Date in
                // nextDateFormat, and a due line that turns red when Event.Start is earlier than
                // now.
                @__w.Write("images/tick.png\"/></b>';\r\n                                event += '</div>';\r\n\t\t                    } else\r\n\t\t                    {\r\n                                event += '<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b>';\r\n                                event += '<div style=\"max-width: 300px;\">' + (new moment(data.EventReminders[j].Date).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? ' (' + htmlEncode('");
                @__w.Write(LS.Tr.Do("all day",LS.Tr.TranslationEncoding.Js));
                // Each reminder row gets a copy of the options of #snoozeselect, so that element
                // has to exist on the page. The snooze and dismiss controls carry EventID in rel.
                @__w.Write("') + ')' : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + data.EventReminders[j].Event.Summary) : '') + '</div>';\r\n                                event += '<div style=\"max-width: 300px;' + (new moment(data.EventReminders[j].Event.Start) < new Date() ? 'color: red;' : '') + '\">' + data.EventReminders[j].DueString + '</div>';\r\n                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';\r\n                                event += '<div style=\"width: 380px;\">';\r\n                                event += '<select class=\"snoozeselect stylish\" style=\"width: 175px; float: left;\">' + $('#snoozeselect').clone().html() + '</select>';\r\n                                event += '<div style=\"margin-left: 5px;float: left;\" href=\"#\" rel=\"' + data.EventReminders[j].Event.EventID + '\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">' + $('<div/>').text('");
                @__w.Write(LS.Tr.Do("Snooze",LS.Tr.TranslationEncoding.Js));
                @__w.Write("').html() + '</b></div>';\r\n                                event += '<div style=\"text-align: right; float: right;\">';\r\n                                event += '<div href=\"#\" rel=\"' + data.EventReminders[j].Event.EventID + '\" class=\"dismissevent btn\"><b style=\"font-weight: normal;\">' + $('<div/>').text('");
                @__w.Write(LS.Tr.Do("Dismiss",LS.Tr.TranslationEncoding.Js));
                // After a row is appended, a reminder whose Date has already passed loses its
                // .removableoptgroup from the snooze select, and the optgroup after it gets an
                // empty label. Finally the events badge shows the count and the link is hidden
                // when there are none.
                @__w.Write("').html() + '</b></div>';\r\n                                event += '</div>';\r\n                                event += '</div>';\r\n                            }\r\n                            \r\n                            event += '</td><td><div style=\"width: 10px;\">&nbsp;</div></td></tr>';\r\n                            \r\n\t\r\n\t                        $('#eventremindersdiv > div > table > tbody').append(event);\r\n\t                        if (new moment(data.EventReminders[j].Date) < new moment()) {\r\n\t\t                        $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').next().attr('label', '');\r\n\t\t                        $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').remove();\r\n\t                        }\r\n                        }\r\n                        $('#eventreminders span').html(data.EventReminders.length > 0 ? data.EventReminders.length : '');\r\n\r\n                        if (data.EventReminders.length > 0) {\r\n\t                        $('#eventreminders').css('visibility', '');\r\n                        }\r\n                        else {\r\n\t                        $('#eventreminders').css('visibility', 'hidden');\r\n\t                        eventsOpen = false;\r\n                        }\r\n                    }\r\n                    \r\n                    if (data.BuildingIndex) $('.buildingindex').show();\r\n                    else $('.buildingindex').hide();\r\n                });\r\n            ");
            }
            else {
                // Non-agent heartbeat: only requests SessionHeartbeat.ashx and ignores the reply.
                @__w.Write("\r\n                $.get('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/SessionHeartbeat.ashx'); \r\n            ");
            }
            // While window.isActive is false, heartbeat only pings SessionHeartbeat.ashx for every
            // user, so hidden tabs do not rebuild panels.
            @__w.Write("\r\n        }\r\n        else $.get('");
            @__w.Write(LS.General.PathPrefix());
            // Clicking a header link derives its panel id by appending "div" to the parent's id,
            // e.g. #notifications becomes #notificationsdiv. Opening any of the three panels sets
            // eventsOpen to true and clears that panel's span text; closing sets it to false.
            @__w.Write("helpdesk/SessionHeartbeat.ashx'); \r\n    }\r\n\r\n$(document).on('click', '#notifications > a, #unassignedtickets > a, #eventreminders a', function(e) {\r\n        e.preventDefault();\r\n        var id = '#' + $(this).parent().attr('id') + 'div';\r\n        if($(id).css('display') == 'none') {\r\n            eventsOpen = true;\r\n            $(id).show();\r\n            $(id + ' span').html('');\r\n            $(id + '> a img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // Panel height is capped from the window height. At 800px the panel gets 500 - 10 =
            // 490px and its inner div 470 - 40 = 430px; at 300px they get 290px and 260px. Opening
            // the notifications panel posts notificationschecked to the server.
            @__w.Write("images/bell_grey.png');\r\n            $(id).css('max-height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');\r\n            $(id).css('*height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');\r\n            $(id + ' > div').css('max-height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');\r\n            $(id + ' > div').css('*height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');\r\n            if ($.browser.msie && ($.browser.version < 8)) {\r\n                $('#notificationsdiv').css('overflow', 'hidden');\r\n            }\r\n            if(id == '#notificationsdiv') $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Any document click hides each panel unless the target or its parent or grandparent
            // belongs to that panel's header. Notification and unassigned panels also stay open
            // when the target's parent has stoppropagation. The events panel also stays open for
            // clicks on the snooze and dismiss controls and the select.
            @__w.Write("helpdesk/helpdeskactions.aspx?action=notificationschecked');\r\n        }\r\n        else {\r\n            eventsOpen = false;\r\n            $(this).parent().find(id).hide();\r\n        }\r\n    });\r\n$(document).on('click', function(e) {\r\n    if ($(e.target).parent().attr('id') != 'notifications' && $(e.target).parent().parent().attr('id') != 'notifications' && !$(e.target).parent().hasClass('stoppropagation')) $('#notificationsdiv').hide();\r\n    if ($(e.target).parent().attr('id') != 'unassignedtickets' && $(e.target).parent().parent().attr('id') != 'unassignedtickets' && !$(e.target).parent().hasClass('stoppropagation')) $('#unassignedticketsdiv').hide();\r\n    if ($(e.target).parent().attr('id') != 'mailservererrors' && $(e.target).parent().parent().attr('id') != 'mailservererrors') $('#emailservererrorsdiv').hide();\r\n    if ($(e.target).parent().attr('id') != 'eventreminders' && $(e.target).parent().parent().attr('id') != 'eventreminders' && !$(e.target).hasClass('snoozeevent') && !$(e.target).hasClass('dismissevent') && !$(e.target).hasClass('snoozeselect') && !$(e.target).parent().hasClass('snoozeselect') && !$(e.target).parent().parent().hasClass('snoozeselect') && !$(e.target).parent().hasClass('snoozeevent') && !$(e.target).parent().hasClass('dismissevent')) {\r\n        $('#eventremindersdiv').hide(); \r\n        eventsOpen = false;\r\n    } \r\n});\r\n\r\n\r\n    \r\n$(document).on('mouseover', '.notificationcheck', function(e) {\r\n    $(this).css({ '-ms-transform': 'scale(1.1,1.1)', '-webkit-transform': 'scale(1.1,1.1)', 'transform': 'scale(1.1,1.1)' });\r\n});\r\n$(document).on('mouseout', '.notificationcheck', function(e) {\r\n    $(this).css({ '-ms-transform': 'scale(1,1)', '-webkit-transform': 'scale(1,1)', 'transform': 'scale(1,1)' });\r\n});\r\n\r\n$(document).on('click', '#notificationsdiv table tr td:nth-child(1)', function(e) {\r\n        e.stopPropagation();\r\n});\r\n\r\n$(document).on('click', '.notificationcheck', function(e) {\r\n        e.stopPropagation();\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        var id = '';\r\n        element.parent().parent().find('.notificationhistoryid').each(function() {\r\n            if (id != '') id += ',';\r\n            id += $(this).html();\r\n        });\r\n        element.parent().parent().remove();\r\n        $('#hvr').remove();\r\n        $('#load').hide();              //remove hover info\r\n        \r\n        $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Clearing one notification joins every .notificationhistoryid in its row with commas
            // and removes the row at once. It then posts the ids; on a reply without Error,
            // AddedRows[0] is the new count for the badge and icon, and a count of 0 or less hides
            // the badge and the panel.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checknotification', { id: id }, function(data) {\r\n            data = JSON.parse(data);\r\n            if (!data.Error) {\r\n                var notificationCount  = data.AddedRows[0];\r\n                $('#notifications span').html(notificationCount > 0 ? notificationCount : '');\r\n                if(notificationCount <= 0) {\r\n                    $('#notifications span').hide();\r\n                    $('#notificationsdiv').hide();\r\n                }\r\n                $('#notifications > a img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The mail-server link only reveals its panel. Snooze reads the minutes from the
            // select just before the button, removes every row with that EventID, posts the
            // request without waiting for a reply, and recounts the badge from the remaining rows.
            @__w.Write("images/bell' + (notificationCount > 0 ? '' : '_grey') + '.png');\r\n                $('#notificationsdiv').prev().find('span').html(notificationCount);\r\n            }\r\n        });\r\n    });\r\n    \r\n$(document).on('click', '#mailservererrors a', function(e) {\r\n    e.preventDefault();\r\n    $('#emailservererrorsdiv').css(\"display\",\"inline-block\");\r\n});\r\n    \r\n\r\n    \r\n$(document).on('click', '.snoozeevent', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).attr('rel');\r\n    var min = $(this).prev().val();\r\n    $('.snoozeevent[rel=\"' + id + '\"]').closest('tr').remove();\r\n    $('#load').hide();              //remove hover info\r\n    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Dismiss works the same way without a minutes value. It posts to
            // HelpdeskActions.aspx, not HelpdeskActions2.aspx, so the two actions use different
            // handlers.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent', {eid:id, min:min});\r\n    setEventsAmount();\r\n    return false;\r\n});\r\n$(document).on('click', '.dismissevent', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).attr('rel');\r\n    $('.dismissevent[rel=\"' + id + '\"]').closest('tr').remove();\r\n    $('#load').hide();              //remove hover info\r\n    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // setEventsAmount recounts table rows in the events panel and hides the link and panel
            // when none remain. Native dragging is cancelled for buttons and images that are not
            // draggable. The go-to-ticket dialog gets its title from LS.Tr.Do.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent', {eid:id});\r\n    setEventsAmount();\r\n    return false;\r\n});\r\n$(document).on('click', '#eventremindersdiv select', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n});\r\n\r\nfunction setEventsAmount() {\r\n    $('#eventreminders span').html($('#eventremindersdiv table tr').length > 0 ? $('#eventremindersdiv table tr').length : '');\r\n    if($('#eventremindersdiv table tr').length > 0) $('#eventreminders').css('visibility', '');\r\n    else {\r\n        $('#eventreminders').css('visibility', 'hidden');\r\n        $('#eventremindersdiv').hide();\r\n    }\r\n}\r\n\r\n$(document).on('dragstart', '.btn, img:not(.ui-draggable):not(.draggable), .nextbtn, .prevbtn', function() {\r\n        return false;\r\n    });\r\n    \r\n$(document).on('click', '#gototicket', function(e) {\r\n    e.preventDefault();\r\n    StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket', '");
            @__w.Write(LS.Tr.Do("Go to ticket nr",LS.Tr.TranslationEncoding.Js));
            // A reply without Error navigates to the ticket whose number is in Emsg. Otherwise
            // Emsg is added to an existing .verror in the dialog's button pane, or a new .verror
            // is prepended, and the dialog stays open.
            @__w.Write("', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!dat.Error) {\r\n            window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // Clear-all collects the .notificationhistoryid text of every row in the panel and
            // posts the list joined by commas.
            @__w.Write("helpdesk/ticket.aspx?tid=' + dat.Emsg;\r\n        }  \r\n        else {\r\n            $('.verror').html('');\r\n            if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n            else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n            return false;\r\n        }\r\n    });\r\n});\r\n    \r\n$(document).on('click', '#clearallnotifications', function(e) {\r\n    e.preventDefault();\r\n    var ids = new Array();       \r\n    $(\"#notificationsdiv table tr\").each(function(){ids.push($(this).find(\".notificationhistoryid\").text());});\r\n    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // After the post succeeds, all rows are removed and ids.length is subtracted from the
            // badge. A badge of 5 with 3 rows shows 2; a badge of 3 with 3 rows hides the badge,
            // adds the placeholder row and greys the bell. heartbeat then runs to reload the
            // current state.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications', {ids: ids.join()}, function(){\r\n        $('#notificationsdiv tr').remove();\r\n        var count = parseInt($('#notifications span').text());\r\n        if(count - ids.length <= 0){\r\n            $('#notifications span').hide();\r\n            $('#notificationsdiv table tbody').append('<tr><td style=\"padding-left:5px\"><div>");
            @__w.Write(LS.Tr.Do("No notifications",LS.Tr.TranslationEncoding.Js));
            @__w.Write(".</div><\\/td><\\/tr>');\r\n            $('#notifications a img').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/bell_grey.png');\r\n        }else{\r\n            $('#notifications span').text(count - ids.length);\r\n        }\r\n        heartbeat();\r\n    });\r\n});\r\n    \r\n//$(document).on('click', '.stoppropagation, .notificationtitle', function(e) {\r\n//    e.stopPropagation();\r\n//    if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');\r\n// });\r\n     \r\n// $(document).on('mousedown', '.stoppropagation, .notificationtitle', function(e) {\r\n//    e.stopPropagation();\r\n//    if($(this).is('a') && e.which == 1) window.location = $(this).attr('href');\r\n// });\r\n    \r\n$(document).on('click', '.checkevent', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).attr('data-id');\r\n    var info = $(this).attr('data-info'); \r\n    $.post('");
            @__w.Write(LS.General.PathPrefix());
            // Checking an event posts EventID and ReminderID, removes every .eventRow that holds a
            // tick for that EventID, clears hover info and recounts. The inactive-agent notice is
            // posted and its container removed on click.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent', {eid:id, iid:info});\r\n    $('.checkevent[data-id=\"' + id + '\"]').parents(\".eventRow\").remove();\r\n    $('#hvr').remove();\r\n    $('#load').hide();              //remove hover info\r\n    setEventsAmount();\r\n});\r\n\r\n$(document).on('click', '#inactiveagenterror a.btn', function(e) {\r\n    e.preventDefault();\r\n    $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror');\r\n    $(this).parent().remove();\r\n});");
        }
        
        /// <summary>
        /// Runs before the page lifecycle. The base runs first, then the control tree is built,
        /// which sets content type and the render delegate. Then the shared file dependencies are
        /// registered and request input validation is applied.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_client_master_js_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed integer for this page type instead of computing one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1913556409;
        }
        
        /// <summary>
        /// Passes the request to the Page base handler, which runs the lifecycle and calls the
        /// render delegate set in __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
