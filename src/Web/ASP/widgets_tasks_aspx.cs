/*
 * Renders the calendar-events widget. It lists the current user's event notifications from
 * hdcache.EventReminders, with per-row actions, and writes the client script that drives those
 * actions. The script posts snooze, dismiss and clear actions to the helpdesk action pages and
 * then removes the affected rows from the page without a reload. Clicking a row opens an event, or
 * the new-event page when the row has no event id. TabControlID is appended to every id and
 * selector, so each widget instance on a page wires up only its own rows. Users without the
 * Calendar permission get only a hidden placeholder div.
 */
using System;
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
using LS;
using LS.Models;
using LS.Models.Helpdesk;
using LS.Enums;

namespace ASP {
    /// <summary>
    /// Inherits from Widgets_Tasks, which provides TabControlID, hdcache and AutoRefresh, all of
    /// which the render method below uses.
    /// </summary>
    public class widgets_tasks_aspx : global::Widgets_Tasks, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time build of the static dependency list, which is shared by every
        /// instance of this page.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_tasks_aspx() {
            string[] dependencies;
            // The dependency list names both the page and its code file, so a change to either one
            // is tracked.
            base.AppRelativeVirtualPath = "~/Widgets/Tasks.aspx";
            if ((global::ASP.widgets_tasks_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/Tasks.aspx";
                dependencies[1] = "~/Widgets/Tasks.aspx.cs";
                global::ASP.widgets_tasks_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_tasks_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_tasks_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            base.Response.CacheControl = "no-cache";
            base.Response.AddHeader("Pragma", "no-cache");
            base.Response.Expires = -1;
            // The first script sets this widget's title text in the top-level window, using the
            // element whose id is WTitle followed by TabControlID.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#WTitle");
            
            #line 8 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            @__w.Write("\', window.top.document).text(\'");
            
            #line 8 "Widgets/Tasks.aspx"
            // Js encoding keeps the translated title valid inside the single-quoted script string.
            @__w.Write(LS.Tr.Do("Calendar events", LS.Tr.TranslationEncoding.Js));
            
            #line default
            #line hidden
            // Rows in a table nested one div below the widget container open the event in edit
            // mode. Rows marked removedevent ignore clicks. In these handlers, e.which 2 (the
            // middle button) opens a new window and e.which 1 (the left button) navigates the
            // current one.
            @__w.Write("\');\r\n    });\r\n\r\n    $(document).on(\'click\', \'#widgettasksdiv");
            
            #line 11 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            @__w.Write(" > div > table > tbody > tr\', function (e) {\r\n        if (!$(this).hasClass(\'removedev" +
                    "ent\')) {\r\n            if (e.which == 2) window.open(\'");
            
            #line 13 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\') + \'&edit=1\');\r\n            else " +
                    "if (e.which == 1) window.location = \'");
            
            #line 14 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\') + \'&edit=1\';\r\n        }\r\n    })" +
                    ";\r\n    \r\n    $(document).on(\'click\', \'.taskstbl");
            
            #line 17 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // In tables with the taskstbl class, a cell whose row has a data-id opens that event;
            // otherwise the click goes to the new-event page.
            @__w.Write(" tr td\', function (e) {\r\n        if ($(this).parent().attr(\'data-id\') != undefined" +
                    ") {\r\n            if (e.which == 2) window.open(\'");
            
            #line 19 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).parent().attr(\'data-id\'));\r\n            else " +
                    "if (e.which == 1) window.location = \'");
            
            #line 20 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).parent().attr(\'data-id\');\r\n        }\r\n        el" +
                    "se {\r\n            if (e.which == 2) window.open(\'");
            
            #line 22 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?new=1\');\r\n            else if (e.which == 1) window.location =" +
                    " \'");
            
            #line 23 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?new=1\';\r\n        }\r\n    });\r\n\r\n\r\n    $(document).on(\'click\', \'#widge" +
                    "ttasksdiv");
            
            #line 27 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // Snooze reads the minutes from the element just before the clicked link, which is the
            // snoozeselect list rendered directly before the Snooze anchor, so that order in the
            // markup must be kept. Every row holding a snooze link with the same rel is removed,
            // and then the count is refreshed before the post. For example, choosing "1 hours"
            // posts min=60 for the event id held in rel.
            @__w.Write(" .snoozeevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopPropagatio" +
                    "n();\r\n        var id = $(this).attr(\'rel\');\r\n        var min = $(this).prev().val();\r\n " +
                    "       $(\'.snoozeevent[rel=\"\' + id + \'\"]\').closest(\'tr\').remove();\r\n        $(\'#load\').hi" +
                    "de();              //remove hover info\r\n        setEventsAmount();\r\n        $.post(\'" +
                    "");
            
            #line 32 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent\', { eid: id, min: min });\r\n        ret" +
                    "urn false;\r\n    });\r\n    $(document).on(\'click\', \'#widgettasksdiv");
            
            #line 35 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // Dismiss removes every matching row first, then posts only the event id and refreshes
            // the count afterwards. Returning false stops the link from navigating to "#".
            @__w.Write(" .dismissevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopPropagatio" +
                    "n();\r\n        var id = $(this).attr(\'rel\');\r\n        $(\'.dismissevent[rel=\"\' + id + \'" +
                    "\"]\').closest(\'tr\').remove();\r\n        $(\'#load\').hide();              //remove hover in" +
                    "fo\r\n        $.post(\'");
            
            #line 39 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent\', { eid: id });\r\n        setEventsA" +
                    "mount();\r\n        return false;\r\n    });\r\n    $(document).on(\'click\', \'#widgettasks" +
                    "div");
            
            #line 43 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // Clicks on select lists and links inside the widget stop propagating. Without this,
            // choosing a snooze time or following an event link would also fire the row handlers
            // and navigate away.
            @__w.Write(" select, #widgettasksdiv");
            
            #line 43 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            @__w.Write(" a\', function (e) {\r\n        e.stopPropagation();\r\n    });\r\n    $(document).on(\'cl" +
                    "ick\', \'#widgettasksdiv");
            
            #line 46 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // The clear button sends the event id as eid and the notification's ReminderID as iid.
            // It then removes the enclosing eventRow row along with any hover box, and refreshes
            // the count.
            @__w.Write(" .checkevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopPropagat" +
                    "ion();\r\n        var id = $(this).attr(\'data-id\');\r\n        var info = $(this).attr(\'da" +
                    "ta-info\');\r\n        $.post(\'");
            
            #line 50 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent\', { eid: id, iid: info });\r\n        $" +
                    "(\'.checkevent[data-id=\"\' + id + \'\"]\').parents(\".eventRow\").remove();\r\n        $(\'#hvr\').r" +
                    "emove();\r\n        $(\'#load\').hide();              //remove hover info\r\n        setEven" +
                    "tsAmount();\r\n    });\r\n    $(document).on(\'click\', \'#widgettasksdiv");
            
            #line 56 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            // Direct rows of the widget's main table open their event without edit mode. Rows with
            // no data-id go to the new-event page. That includes the "No events" row, so clicking
            // it starts a new event.
            @__w.Write(" > table > tbody > tr\', function (e) {\r\n        if (!$(this).hasClass(\'removedevent\')" +
                    ") {\r\n            if ($(this).attr(\'data-id\') != undefined) {\r\n                if (e.w" +
                    "hich == 2) window.open(\'");
            
            #line 59 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\'));\r\n                else if (e" +
                    ".which == 1) window.location = \'");
            
            #line 60 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\');\r\n            }\r\n            e" +
                    "lse {\r\n                if (e.which == 2) window.open(\'");
            
            #line 62 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?new=1\');\r\n                else if (e.which == 1) window.locatio" +
                    "n = \'");
            
            #line 63 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The container id ends in TabControlID, which is what makes every selector in the
            // script above match this instance only.
            @__w.Write("Calendar/Default.aspx?new=1\';\r\n            }\r\n        }\r\n    });\r\n</script>\r\n\r\n<div " +
                    "class=\"dragbox-content\">\r\n    <div class=\"widgettasksdiv\" id=\"widgettasksdiv");
            
            #line 69 "Widgets/Tasks.aspx"
            @__w.Write(TabControlID);
            
            #line default
            #line hidden
            @__w.Write("\">\r\n        ");
                        
            #line 70 "Widgets/Tasks.aspx"
            // Without the Calendar permission, no notifications are listed and only the hidden
            // eventreminders div is written.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Calendar)) {
                
            #line default
            #line hidden
            @__w.Write("\r\n            <table cellpadding=\"0\" style=\"width: 100%;\">\r\n                <tbody" +
                        ">\r\n                    ");
                            
            #line 73 "Widgets/Tasks.aspx"
                    // Each notification becomes one outer table row; its contents depend on which
                    // ReminderTypes it carries.
                    foreach(LS.Models.Helpdesk.EventNotification e in hdcache.EventReminders) {
                        
            #line default
            #line hidden
            @__w.Write("\r\n\t                <tr title=\"");
            
            #line 74 "Widgets/Tasks.aspx"
            // HtmlAttributeEncode is used because the title sits inside a quoted attribute; the
            // visible titles further down use HtmlEncode.
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(e.Event.Title));
            
            #line default
            #line hidden
            @__w.Write("\" ");
              // Only rows whose event is neither Deleted nor Removed get data-id and the popup
              // class, and so become clickable. A deleted or removed event gets removedevent
              // instead, which the click handlers skip.
              if (!e.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) && !e.ReminderTypes.Contains(LS.Enums.EventInfoType.Removed)) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"popup eventRow\" data-id=\"");
            
            #line 74 "Widgets/Tasks.aspx"
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("\" rel=\"cal||");
            
            #line 74 "Widgets/Tasks.aspx"
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("\"");
              } else { 
            
            #line default
            #line hidden
            @__w.Write("class=\"removedevent eventRow\" style=\"cursor: default; background-color: #ffffff" +
                        ";\"");
              } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td valign=\"top\"><img src=\"");
            
            #line 75 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/date");
            
            #line 75 "Widgets/Tasks.aspx"
            // The icon suffix is chosen like this. A notification without Reminder gets _delete if
            // it is Deleted, otherwise _edit. A Reminder gets _repeat for a repeating event,
            // otherwise no suffix. For example, a reminder for a weekly event yields
            // images/date_repeat.png.
            @__w.Write(!e.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? (e.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) ? "_delete" : "_edit") : (e.Event.IsRepeating ? "_repeat" : ""));
            
            #line default
            #line hidden
            @__w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td>\r\n" +
                        "                        <td>\r\n                            ");
                                            
            #line 77 "Widgets/Tasks.aspx"
                            // A notification without Reminder (an edit or delete notice) shows the
                            // title, who changed it, the start time and a clear button. A Reminder
                            // instead shows a link, its timing, and the snooze and dismiss
                            // controls.
                            if (!e.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder)) {
                
            #line default
            #line hidden
            @__w.Write("\r\n                                <table>\r\n                                    <tr ");
            
            #line 79 "Widgets/Tasks.aspx"
            // The inner row of a deleted or removed notice is styled as inert, just like its outer
            // row.
            if (e.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) || e.ReminderTypes.Contains(LS.Enums.EventInfoType.Removed)) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"removedevent\" style=\"cursor: default; background-color: #ffffff;\"");
              } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                                        <td style=\"padding: 0px; width: 100%; borde" +
                        "r: none;max-width: 326px;\">\r\n                                            <div>" +
                        "\r\n                                                <b style=\"white-space: nowrap;" +
                        "text-overflow: ellipsis;max-width: 360px;overflow: hidden;display: inline-block;" +
                        "\">");
            
            #line 82 "Widgets/Tasks.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(e.Event.Title));
            
            #line default
            #line hidden
            @__w.Write("</b>\r\n                                            </div>\r\n                           " +
                        "                 <div>\r\n                                                <b sty" +
                        "le=\"color: #334499; font-weight: normal;\">\r\n                                    " +
                        "                ");
            
            #line 84 "Widgets/Tasks.aspx"
            // Called on e only for its effect, right before ReminderTypeString is encoded and
            // written; keep the call ahead of that read.
            e.TranslateReminderTypes();
            
            #line default
            #line hidden
            
            #line 84 "Widgets/Tasks.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(e.ReminderTypeString));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 84 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("by", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 84 "Widgets/Tasks.aspx"
            // A notice with no user still shows a translated "unknown" name; the name is
            // HTML-encoded either way.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((e.User != null ? e.User.Name : LS.Tr.Do("unknown", LS.Tr.TranslationEncoding.Html))));
            
            #line default
            #line hidden
            @__w.Write(".       \r\n                                                </b>\r\n                " +
                        "                                <br/>\r\n                                       " +
                        "         <b style=\"color: #334499; font-weight: normal; font-size: 11px;\">\r\n      " +
                        "                                              @");
            
            #line 87 "Widgets/Tasks.aspx"
            // The start time is formatted with the current user's own DateTimeFormat.
            @__w.Write(e.Event.Start.ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                </b>\r\n                            " +
                        "                </div>\r\n                                        </td>\r\n       " +
                        "                                 <td style=\"padding: 0px; width: 100px; border: n" +
                        "one; vertical-align: middle\">\r\n                                                " +
                        "<b class=\"btn checkevent\" style=\"float: right; margin-right: 15px;\" data-id=\"");
            
            #line 91 "Widgets/Tasks.aspx"
            // data-id and data-info feed the checkevent handler as eid and iid respectively.
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("\" data-info=\"");
            
            #line 91 "Widgets/Tasks.aspx"
            @__w.Write(e.ReminderID);
            
            #line default
            #line hidden
            @__w.Write("\" title=\"clear\"><img alt=\"\" src=\"");
            
            #line 91 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/tick.png\"/></b>\r\n                                        </td>\r\n          " +
                        "                          </tr>\r\n                                </table>\r\n      " +
                        "                      ");
            
            #line 94 "Widgets/Tasks.aspx"
                            } else {
                
            #line default
            #line hidden
            @__w.Write("\r\n                                <div>\r\n                                    <a cla" +
                        "ss=\"stoppropagation\" href=\"");
            
            #line 96 "Widgets/Tasks.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Calendar/Default.aspx?reid=");
            
            #line 96 "Widgets/Tasks.aspx"
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("&edit=1\"><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 360px;over" +
                        "flow: hidden;display: inline-block;\">");
            
            #line 96 "Widgets/Tasks.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(e.Event.Title));
            
            #line default
            #line hidden
            @__w.Write("</b></a>\r\n                                </div>\r\n                                <d" +
                        "iv>");
            
            #line 98 "Widgets/Tasks.aspx"
            // All-day events show only the date plus a translated "(all day)". Other events show
            // date and time. A repeating event also gets a comma and its repeat summary.
            @__w.Write((e.Event.IsAllDay ? e.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day", LS.Tr.TranslationEncoding.Html) + ")" : e.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (e.Event.IsRepeating ? ", " + e.Event.GetRepeatSummary() : ""));
            
            #line default
            #line hidden
            @__w.Write(" </div>\r\n                                    <div ");
            
            #line 99 "Widgets/Tasks.aspx"
            // Reminders whose start has already passed show their due text in red.
            if (e.Event.Start < DateTime.Now) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"color: red;\"");
              } 
            
            #line default
            #line hidden
            @__w.Write(">");
            
            #line 99 "Widgets/Tasks.aspx"
            @__w.Write(e.DueString);
            
            #line default
            #line hidden
            @__w.Write("</div>\r\n                                    <div>\r\n                               " +
                        "         <select class=\"snoozeselect stylish\" style=\"margin-top: -1px; width: 17" +
                        "5px;\">\r\n                                            ");
            
            #line 101 "Widgets/Tasks.aspx"
                                            // The negative "before start" options (-5 and -10) are
                                            // offered only while the event's start still lies in
                                            // the future.
                                            if (e.Event.Start > DateTime.Now) {
                
            #line default
            #line hidden
            @__w.Write("\r\n                                                <optgroup class=\"removableopt" +
                        "group\">\r\n                                                    <option value=\"-5" +
                        "\">5 ");
            
            #line 103 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 103 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                    <option value=\"-1" +
                        "0\">10 ");
            
            #line 104 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 104 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                </optgroup>\r\n         " +
                        "                                   ");
            
            #line 106 "Widgets/Tasks.aspx"
                                            }
                
            #line default
            #line hidden
            // The remaining values are counts of minutes: 5 to 30 minutes, then hours, 720 for
            // half a day, 1440 to 5760 for one to four days, and 10080 and 20160 for one and two
            // weeks.
            @__w.Write("\r\n                                            <optgroup label=\"--------------------\">\r\n" +
                        "                                                <option value=\"5\">5 ");
            
            #line 108 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"1" +
                        "0\">10 ");
            
            #line 109 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"1" +
                        "5\">15 ");
            
            #line 110 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"3" +
                        "0\">30 ");
            
            #line 111 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                            </optgroup>\r\n" +
                        "                                            <optgroup label=\"--------------------\">\r\n" +
                        "                                                ");
            
            #line 113 "Widgets/Tasks.aspx"
                                            // i += i doubles the value each time, so the loop runs
                                            // for i = 1, 2, 4 and 8 and stops at 16. That writes
                                            // options worth 60, 120, 240 and 480 minutes.
                                            for (int i = 1; i < 9; i += i) {
                
            #line default
            #line hidden
            @__w.Write("\r\n                                                    <option value=\"");
            
            #line 114 "Widgets/Tasks.aspx"
            @__w.Write(i * 60);
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 114 "Widgets/Tasks.aspx"
            @__w.Write(i);
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 114 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>    \r\n                                                ");
            
            #line 115 "Widgets/Tasks.aspx"
                                            }
                
            #line default
            #line hidden
            @__w.Write("\r\n                                                <option value=\"720\">0.5 ");
            
            #line 116 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                            </optgroup>\r\n" +
                        "                                            <optgroup label=\"--------------------\">\r\n" +
                        "                                                <option value=\"1440\">1 ");
            
            #line 118 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("day", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"2880\"" +
                        ">2 ");
            
            #line 119 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"4320\"" +
                        ">3 ");
            
            #line 120 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"5760\"" +
                        ">4 ");
            
            #line 121 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                            </optgroup>\r\n" +
                        "                                            <optgroup label=\"--------------------\">\r\n" +
                        "                                                <option value=\"10080\">1 ");
            
            #line 123 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("week", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                                <option value=\"2016" +
                        "0\">2 ");
            
            #line 124 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.Html).ToLower());
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                                            </optgroup>\r\n" +
                        "                                        </select>\r\n                                        <a" +
                        " style=\"margin-left: 2px;\" href=\"#\" rel=\"");
            
            #line 127 "Widgets/Tasks.aspx"
            // The snooze and dismiss links carry the event id in rel, which their handlers read
            // and use to find every row for that event.
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");
            
            #line 127 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("Snooze", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write("</b></a>\r\n                                        <a style=\"margin: 0 2px;\" href=\"" +
                        "#\" rel=\"");
            
            #line 128 "Widgets/Tasks.aspx"
            @__w.Write(e.Event.EventID);
            
            #line default
            #line hidden
            @__w.Write("\" class=\"dismissevent btn\">\r\n                                            <b style" +
                        "=\"font-weight: normal;\">");
            
            #line 129 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("Dismiss", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write("</b>\r\n                                        </a>\r\n                           " +
                        "         </div>\r\n                            ");
            
            #line 132 "Widgets/Tasks.aspx"
                            }
            
            #line default
            #line hidden
                                    // Reminder rows get an extra spacer below their controls; edit
                                    // and delete notices do not.
                                    if (e.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder)) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <br/><div>&nbsp;</div>\r\n                            ");
            
            #line 134 "Widgets/Tasks.aspx"
                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            \r\n                        </td>\r\n                    " +
                        "</tr>\r\n                ");
            
            #line 138 "Widgets/Tasks.aspx"
                    }
            
            #line default
            #line hidden
                                    // An empty list gets a single row with no data-id, which the
                                    // main-table handler turns into a link to the new-event page.
                                    if (hdcache.EventReminders.Count == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr><td>");
            
            #line 139 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("No events", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write(". ");
            
            #line 139 "Widgets/Tasks.aspx"
            @__w.Write(LS.Tr.Do("Click here to add a new event", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            @__w.Write(".</td></tr>  \r\n                ");
            
            #line 140 "Widgets/Tasks.aspx"
                    }
            
            #line default
            #line hidden
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        ");
            
            #line 143 "Widgets/Tasks.aspx"
            } else {
            
            #line default
            #line hidden
            @__w.Write("\r\n            <div style=\"display: inline-block;margin-top: 8px; margin-right: 11px" +
                        "; width: 20px; visibility: hidden;\" id=\"eventreminders\"></div>\r\n        ");
            
            #line 145 "Widgets/Tasks.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>\r\n\r\n    ");
                        
            #line 148 "Widgets/Tasks.aspx"
            // AutoRefresh(50) comes from the base class; its output is written last, inside the
            // outer dragbox-content div.
            @__w.Write(AutoRefresh(50));
            
            #line default
            #line hidden
            @__w.Write("\r\n</div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_tasks_aspx.@__fileDependencies);
            // Runs after base initialization: the control tree is built first, then the shared
            // dependency list is attached and request input validation is enabled.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns one fixed value for every instance of this page type.
            return -1398663629;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
