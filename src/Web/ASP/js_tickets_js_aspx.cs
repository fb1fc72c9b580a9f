/*
 * Serves the client-side JavaScript for the helpdesk ticket list. The page renders no controls,
 * only one long script whose literal text is interleaved with values worked out on the server for
 * each request. FrameworkInitialize calls __BuildControlTree, which sets the text/javascript
 * content type and hands all rendering to __Render__control1. That method writes the script,
 * placing LS.General.PathPrefix() before the helpdesk and image paths and inserting phrases from
 * LS.Tr.Do, the user's JDateFormat, and blocks chosen by the aa, agent and otheragentstates
 * request values. In the browser, getTickets loads the table and tryUpdate polls for changed rows
 * through the window.t timer, while the shared flags gettingtickets, ticketupdating and
 * deletingtickets keep loads and polls from overlapping.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Resources;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Inherits Page and implements IReadOnlySessionState, so session data can be read while the
    /// script is written but changes to it are not stored back. A new instance handles each
    /// request, while the two static fields below are shared by every instance in the application
    /// domain.
    /// </summary>
    public class js_tickets_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        #line 1 "..\..\js\Tickets.js.aspx"
        /// <summary>
        /// Typed view of the running application object. The cast throws InvalidCastException if
        /// Context.ApplicationInstance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        
        #line 1 "..\..\js\Tickets.js.aspx"
        /// <summary>
        /// Typed view of the profile for the current request. The cast throws InvalidCastException
        /// if Context.Profile is some other profile type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        
        #line 1 "..\..\js\Tickets.js.aspx"
        /// <summary>
        /// Returning false turns off automatic wiring of Page_Load-style handlers by name, so the
        /// lifecycle calls no such methods. All output comes from the render delegate registered in
        /// __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        #line default



        /// <summary>
        /// Set by the first constructor call, so the dependency list is built only once. Later
        /// instances only set their virtual path.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list for ~/js/Tickets.js.aspx. The constructor computes it
        /// once, and FrameworkInitialize attaches it on every request. It is typed as object
        /// because it stores whatever GetWrappedFileDependencies returns.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Each instance records its app-relative path. Only while __initialized is false does it
        /// build the one-entry dependency array, store the wrapped result in the static field and
        /// then set the flag, so later constructions skip that work.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_tickets_js_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/Tickets.js.aspx";
            if ((ASP.js_tickets_js_aspx.@__initialized == false))
            {
                dependencies = new string[1];
                dependencies[0] = "~/js/Tickets.js.aspx";
                // Converts the virtual path list into the form that AddWrappedFileDependencies
                // takes in FrameworkInitialize. Storing it statically means the conversion is not
                // repeated for every request.
                ASP.js_tickets_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_tickets_js_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Prepares the response before anything is written. The JavaScript content type and UTF-8
        /// encoding make the browser run the output as script and keep non-ASCII phrases intact.
        /// View state and event validation are off because the output contains no server form or
        /// controls. InitializeCulture runs before rendering, so culture settings are in place when
        /// the render method writes its text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(js_tickets_js_aspx @__ctrl)
        {
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The delegate replaces normal child-control rendering. When the page renders, ASP.NET
            // calls __Render__control1 with the response writer, and that is how the whole script
            // below reaches the client.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        #line 22 "..\..\js\Tickets.js.aspx"


/// <summary>
/// Writes the script in a single pass. Each literal string is raw JavaScript, and each server
/// expression written between them lands inside a JavaScript string literal. That is why phrases
/// are requested with TranslationEncoding.JavaScript, so they cannot close the surrounding quotes.
/// The if blocks on Request values decide which JavaScript statements are emitted at all, so
/// different requests receive different script text.
/// </summary>
void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
// Response.Expires counts minutes: 10080 = 7 × 24 × 60, so the expiry is seven days ahead.
// SetCacheability(NoCache) is then applied to the same response's cache policy.
this.Response.Expires = 10080;
this.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
// Declares page-wide script state used by the handlers below. lastupdate is sent to the server as
// lastupdated. gettingtickets and ticketupdating stop loads and polls from overlapping,
// deletingtickets holds getTickets off during a delete, and enablefilter lets one reload keep the
// save-filter button disabled. The ready handler sets gettingtickets on unload so no load starts
// while leaving. It tracks Shift, released as key 16, to block text selection, swallows Ctrl with
// key codes 107 or 109 (the keypad plus and minus), and clears a #maxerror hash before calling
// maxFiltersError.
__w.Write("\r\n\r\nvar lastupdate = new Date();\r\nvar overdecription = 0;\r\nvar shiftpressed = false;\r\nwindow.sea" +
"rchsort = 0;\r\nwindow.searchorder = \'asc\';\r\nvar filteredOptions = \'\';\r\nvar gettingtic" +
"kets = false;\r\nvar ticketupdating = false;\r\nvar pageloaded = false;\r\nvar enablefilter =" +
" true;\r\nvar isfilter = false;\r\nvar deletingtickets = 0;\r\nvar assetshover;\r\n        \r\n$" +
"(document).ready(function (event) {\r\n    window.onbeforeunload = function () {\r\n        ge" +
"ttingtickets = true;\r\n    };\r\n\r\n    setTimePickers();\r\n    setDateTimePickers();\r\n    s" +
"etMultiSelect();\r\n            \r\n    $(window).trigger(\'resize\');\r\n            \r\n    $(\"bod" +
"y\").keydown(function(e) {\r\n        if(e.shiftKey) {\r\n            shiftpressed = true;\r\n   " +
"         $(\"body\").css(\'user-select\', \'none\');\r\n        }\r\n        if((e.which == 107 || e." +
"which == 109) && e.ctrlKey) {\r\n            e.preventDefault();\r\n            return false;\r\n " +
"       }\r\n        else return true;\r\n    });\r\n    $(\"body\").keyup(function(e) {\r\n        if" +
" (e.which == 16) {\r\n            shiftpressed = false;\r\n            $(\"body\").css(\'user-selec" +
"t\', \'\');\r\n        }\r\n    });\r\n\r\n    if(window.location.hash === \'#maxerror\') {\r\n        w" +
"indow.location.hash = \'\';\r\n        maxFiltersError();\r\n    }\r\n});\r\n// END DOC READY\r\n\r\n// d" +
"escription on hover\r\n$(document).on(\'mouseover\', \'#ticketstable tr .subject\', function () {" +
"\r\n    overdecription++;\r\n    var element = $(this).closest(\'tr\');\r\n    if(element.length >" +
" 0){\r\n        if(element.attr(\'data-descr\') != \'\') setDescription(element, element.attr(\'data-d" +
"escr\'));\r\n        else {\r\n            $.post(\'");
// Hovering a row's subject raises overdecription, a count of subject cells under the pointer that
// mouseout lowers again. If the row's data-descr is non-empty, the cached text is drawn at once.
// Otherwise a getdescription request is sent with the row's data-id, behind this path prefix.
__w.Write(LS.General.PathPrefix());
// On a good reply the description is cached in data-descr and its type (Emsg) in data-dtype, so
// later hovers skip the request; an error reply shows nothing. setDescription draws only while
// overdecription is non-zero, so a reply that arrives after mouseout is dropped. Example: row top
// 900, scroll 300, box 250 high, window 700. Then top = 900 + 66 − 300 = 666, and 666 + 20 + 250 >
// 700, so the box is placed above at 900 − 250 − 35 − 300 = 315. Type '2' gets a pale yellow
// background.
__w.Write("helpdesk/HelpdeskActions.aspx?action=getdescription&tid=\' + element.attr(\'data-id\')" +
", function(data) {\r\n                data = JSON.parse(data);\r\n                if(data.Error)" +
" {\r\n                    //CustomAlert(\'Error\', \'error\', \'Database error...\');\r\n               " +
" }\r\n                else {\r\n                    element.attr(\'data-descr\', data.AddedRows[0]" +
"[0]);\r\n                    element.attr(\'data-dtype\', data.Emsg);\r\n                    setDes" +
"cription(element, data.AddedRows[0][0]);\r\n                }       \r\n            });\r\n      " +
"  }\r\n    }\r\n});\r\n\r\n$(document).on(\'mouseout\', \'#ticketstable tr .subject\', function () {\r\n  " +
"  overdecription--;\r\n    $(\'#ticketdescription\').addClass(\'hide\');\r\n});\r\n\r\n$(document).on(\'m" +
"ouseover\', \'#fastactionsbar, #hdMenuLeft\', function() {\r\n    if(overdecription) {\r\n        o" +
"verdecription--;\r\n        $(\'#ticketdescription\').addClass(\'hide\');    \r\n    }\r\n});\r\nfunct" +
"ion setDescription(element, descr) {\r\n    if(overdecription) {\r\n        $(\'#ticketdescription" +
"\').css(\'height\', \'250px\');\r\n        if(element.attr(\'data-dtype\') == \'2\') $(\'#ticketdescript" +
"ion\').css(\'background-color\', \'#ffc\');\r\n        else $(\'#ticketdescription\').css(\'background-" +
"color\', \'#fff\');\r\n        $(\'#ticketdescription\').html(descr).promise().done(function() {\r\n  " +
"          $(\'#ticketdescription img\').css(\'max-width\', \'800px\');\r\n            $(\'#ticketdescr" +
"iption\').css(\'left\', element.offset().left + \'px\');\r\n            var top = element.offset().to" +
"p + 66 - $(window).scrollTop();\r\n            if (top + 20 + $(\'#ticketdescription\').height() >" +
" $(window).height()) {\r\n                $(\'#ticketdescription\').css(\'top\', element.offset().to" +
"p - $(\'#ticketdescription\').height() - 35 - $(window).scrollTop() + \'px\');\r\n            }\r\n  " +
"          else $(\'#ticketdescription\').css(\'top\', top + \'px\');\r\n            $(\'#ticketdescri" +
"ption\').removeClass(\'hide\');\r\n        });\r\n    }  \r\n}\r\n        \r\n// goto/edit ticket\r\n$(do" +
"cument).on(\'dblclick\', \'#ticketstable tr\', function (e) {\r\n    if($(this).data(\'id\') != undefin" +
"ed) window.location = \'");
__w.Write(LS.General.PathPrefix());
// Double-clicking a row opens that ticket's page when the row has a data-id. The self-assign link
// hides itself behind a spinner and first asks checkticketagent whether an agent already holds the
// ticket, before anything is changed.
__w.Write("helpdesk/Ticket.aspx?tid=\' + $(this).data(\'id\');\r\n});\r\n\r\n// assign ticket to oneself\r" +
"\n$(document).on(\'click\', \'.selfassign\', function (e) {\r\n    e.preventDefault();\r\n    var el" +
"ement = $(this);\r\n    element.parent().append(\'<center class=\"assigningself\"><img alt=\"\" sr" +
"c=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/loading.gif\" height=\"24\" width=\"24\"/></center>\');\r\n    element.hide();\r\n    $" +
".post(\'");
__w.Write(LS.General.PathPrefix());
// If checkticketagent returns a row, its first column names the current holder, and the confirm
// text asks whether to take over instead. If no row comes back, msg stays '' and
// CustomConfirmdialog receives the empty string. Each piece of the message passes through
// htmlEncode before reaching the dialog.
__w.Write("helpdesk/HelpdeskActions.aspx?action=checkticketagent&id=\' + element.attr(\'data-id\'), f" +
"unction (data) {\r\n        data = JSON.parse(data);\r\n        var msg = \'\';\r\n        if (dat" +
"a.AddedRows.length > 0) msg = htmlEncode(data.AddedRows[0][0]) + \' \' + htmlEncode(\'");
// The phrase is written inside a single-quoted JavaScript literal that is then passed to
// htmlEncode, hence the JavaScript encoding argument.
__w.Write(LS.Tr.Do("is already assigned to this ticket", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\') + \'. \' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Assign yourself instead", LS.Tr.TranslationEncoding.JavaScript));
// On confirmation, assignone is posted with the ticket id from the link. Its callback takes no
// response argument and updates the row directly.
__w.Write("?\');\r\n        CustomConfirmdialog(msg, function(confirmed) {\r\n            if (confirmed" +
") {\r\n                $.post(\'");
__w.Write(LS.General.PathPrefix());
// After assignment, the spinner and the updatedticket mark are removed, 'Assigned to me' is
// appended beside the link, and the link element is removed. removeTicketNotification and
// removeUnassigned then drop this ticket id. element.attr('data-id') still works after remove()
// because the jQuery object keeps the detached node.
__w.Write("helpdesk/HelpdeskActions.aspx?action=assignone&id=\' + element.attr(\'data-id\'), function" +
"() {\r\n                    $(\'.assigningself\').remove();\r\n                    element.parent" +
"().parent().removeClass(\'updatedticket\');\r\n                    element.parent().append(\'<b>");
__w.Write(LS.Tr.Do("Assigned to", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("<\\/b> <span>");
__w.Write(LS.Tr.Do("me", LS.Tr.TranslationEncoding.JavaScript));
// If the user declines, nothing is posted. The spinner goes, and the holder's name from
// checkticketagent is shown in the row. Which markup the name gets is decided on the server by the
// aa request value.
__w.Write("<\\/span>\');\r\n                    element.parent().find(\'> span:not(\".tickispersonal\")\').eff" +
"ect(\"highlight\", 2000);\r\n                    element.remove();\r\n                    removeTick" +
"etNotification(element.attr(\'data-id\'));\r\n                    removeUnassigned(element.attr(" +
"\'data-id\'));\r\n                });\r\n            } else {\r\n                element.parent().par" +
"ent().removeClass(\'updatedticket\');\r\n                $(\'.assigningself\').remove();\r\n            " +
"    ");
// With aa=1 the holder becomes a popup link to user.aspx, built from column 2 (username) and
// column 1 (domain), both URL-encoded, with a rel of the form u||domain||username. A holder
// reported with domain '..' and username 'Unauthenticated' gets plain bold text instead. The name
// is set with .text(), so it is not parsed as HTML.
if (Request["aa"] == "1") {
__w.Write("\r\n                    if(!(data.AddedRows[0][1] == \"..\" && data.AddedRows[0][2] == \"Unau" +
"thenticated\")){\r\n                        element.parent().prepend($(\'<a class=\"popup agent" +
"name\"/>\').attr(\'href\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("user.aspx?username=\' + encodeURIComponent(data.AddedRows[0][2]) + \'&userdomain=\' + encodeURIComponent(data.AddedRows[0][1])).attr(" +
"\'rel\', \'u||\' + data.AddedRows[0][1] + \'||\' + data.AddedRows[0][2]).text(data.AddedRows[0][0])" +
");\r\n                    }else {\r\n                        element.parent().prepend($(\'<b/>\')" +
".text(data.AddedRows[0][0]));\r\n                    }\r\n                ");

}
else {
// Used when aa is absent or anything other than '1': the holder name is shown in bold with no
// link.
__w.Write("\r\n                    element.parent().prepend($(\'<b/>\').text(data.AddedRows[0][0]));\r\n    " +
"                ");

}
// Ends the declined path by highlighting the row's spans, skipping the personal marker, and
// removing the link. getFilteredOptions then starts. A category's map is filled only when at least
// one box is unchecked. Example with three statuses: two checked gives {id1:0,id2:0}; all three
// checked gives {}. None checked also gives {}, because the each loop over checked boxes finds
// nothing. Keys are the data-id of the element two levels above each checkbox, and the values are
// always 0.
__w.Write("\r\n                element.parent().find(\'span:not(\".tickispersonal\")\').effect(\"highlight" +
"\", 2000);\r\n                element.remove();\r\n            }\r\n        });\r\n    });\r\n});\r\n    " +
"\r\nfunction getFilteredOptions() {\r\n    var statusfilters = new Object();\r\n    if($(\'#statusfil" +
"ters input\').not(\':checked\').length > 0) $(\'#statusfilters input:checked\').each(function () " +
"{\r\n        statusfilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var ty" +
"pefilters = new Object();\r\n    if($(\'#typefilters input\').not(\':checked\').length > 0) $(\'#ty" +
"pefilters input:checked\').each(function () {\r\n        typefilters[$(this).parent().parent()." +
"data(\'id\')] = 0;\r\n    });\r\n\r\n    var priorityfilters = new Object();\r\n    var agentfilters" +
" = new Object();\r\n    var clientfilters = new Object();\r\n    ");
// Priority, agent and client collection are emitted only for agent=1. Otherwise those three maps
// stay empty objects and are still sent. Agent and client keys are each list item's data-id passed
// through decodeURI. If decodeURI throws, as it does for a lone '%', the raw data-id is used
// instead. Items are read with nth-child(i + 1) because nth-child counts from 1 while i starts at
// 0.
if (Request["agent"] == "1") {
__w.Write("\r\n        if($(\'#priorityfilters input\').not(\':checked\').length > 0) $(\'#priorityfilte" +
"rs input:checked\').each(function () {\r\n            priorityfilters[$(this).parent().parent()" +
".data(\'id\')] = 0;\r\n        });\r\n        if ($(\"#agentfilters li\").length > 0)\r\n          " +
"  for (var i = 0; i < $(\"#agentfilters li\").length; i++) {\r\n                try {agentfilter" +
"s[decodeURI($(\"#agentfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\'))] = 0;}\r\n            " +
"    catch(exc) {agentfilters[$(\"#agentfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\')] = 0;}\r\n" +
"            }\r\n        if ($(\"#clientfilters li\").length > 0)\r\n            for (var i = 0; i" +
" < $(\"#clientfilters li\").length; i++) {\r\n                try {clientfilters[decodeURI($(\"#cl" +
"ientfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\'))] = 0;}\r\n                catch(exc) {cli" +
"entfilters[$(\"#clientfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\')] = 0;}\r\n            }\r\n" +
"    ");

}
// Team and source follow the same partial-selection rule. currenttickets joins every table row's
// data-id with commas. Each checked custom field maps its data-id to the text input after its
// label, or to the select's value when there is no input. The search text is HTML-escaped by
// setting it as a div's text and reading the HTML back. lastupdated round-trips lastupdate through
// JSON so it is sent as an ISO date string. sort is the active item's 0-based index plus 1, and
// checkbox flags are sent as '1' or '0'.
__w.Write("\r\n\r\n    var teamfilters = new Object();\r\n    if($(\'#teamfilters input\').not(\':checked" +
"\').length > 0) $(\'#teamfilters input:checked\').each(function () {\r\n        teamfilters[$(this)" +
".parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var sourcefilters = new Object();\r\n   " +
" if($(\'#sourcefilters input\').not(\':checked\').length > 0) $(\'#sourcefilters input:checked\').ea" +
"ch(function () {\r\n        sourcefilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r" +
"\n\r\n    var currenttickets = \'\';\r\n    $(\'#ticketstable tr\').each(function() {\r\n        if(c" +
"urrenttickets != \'\') currenttickets += \',\';\r\n        currenttickets += $(this).attr(\'data-id" +
"\');\r\n    });\r\n\r\n    var customfields = new Object();\r\n    $(\'#customfieldsfilters label inpu" +
"t:checked\').each(function() {\r\n        customfields[$(this).parent().parent().attr(\'data-id\')]" +
" = $(this).parent().next().find(\'input\').length === 0 ? $(this).parent().next().find(\'select\').ge" +
"t(0).value : $(this).parent().next().find(\'input\').val();\r\n    });\r\n\r\n    return { statusfilt" +
"ers: JSON.stringify(statusfilters), typefilters: JSON.stringify(typefilters), teamfilters: JS" +
"ON.stringify(teamfilters), agentfilters: JSON.stringify(agentfilters), clientfilters: JSON.st" +
"ringify(clientfilters), priorityfilters: JSON.stringify(priorityfilters), flagged: $(\'input[n" +
"ame=followupfilter]:checked\').val(), filter: $(\'#ticketFilter\').val(), assigned: $(\'#assigned" +
"\').prop(\'checked\') ? \'1\' : \'0\', unassigned: $(\'#unassigned\').prop(\'checked\') ? \'1\' : \'0\', rel" +
"ated: $(\'#related\').prop(\'checked\') ? \'1\' : \'0\', isspam: $(\'#isspam\').prop(\'checked\') ? \'1\' : \'" +
"0\', slaovertime: $(\'#slaovertime\').prop(\'checked\') ? \'1\' : \'0\', notresponded: $(\'#notresponded" +
"\').prop(\'checked\') ? \'1\' : \'0\', unresolved: $(\'#unresolved\').prop(\'checked\') ? \'1\' : \'0\', subsc" +
"ribed: $(\'#subscribedfilter\').prop(\'checked\') ? \'1\' : \'0\', lastupdated: JSON.parse(JSON.strin" +
"gify(lastupdate)), datefrom: $(\'#datefromon\').prop(\'checked\') ? $(\'#datefromfilter\').val() : \'\'" +
", dateto: $(\'#datetoon\').prop(\'checked\') ? $(\'#datetofilter\').val() : \'\', sourcefilters: JSON.st" +
"ringify(sourcefilters), currenttickets: currenttickets, search: $(\'<div/>\').text($(\'#ticketsear" +
"chleft\').val()).html(), customfields: JSON.stringify(customfields), agentinit: $(\'#agentinit\')" +
".prop(\'checked\') ? \'1\' : \'0\', unanswered: $(\'#unanswered\').prop(\'checked\') ? \'1\' : \'0\', custom" +
"fieldsshown: customfieldsshown, sort: $(\'#sortlist li.active\').index() + 1, order: $(\'#sortord" +
"er\').attr(\'data-sortorder\'), top: $(\'#ticketsperpage\').val() };\r\n}\r\n\r\nfunction ShowLoading" +
"() {\r\n    $(\'#ticketstable\').hide();\r\n    $(\"#loadingDialog\").show();\r\n    $(\"#loadingDialog" +
"2\").show();\r\n}\r\nfunction HideLoading() {\r\n    $(\'#ticketstable\').show();\r\n    $(\"#loadingDi" +
"alog\").hide();\r\n    $(\"#loadingDialog2\").hide();\r\n}\r\n\r\n$(document).on(\'keyup\', \'#ticketFilte" +
"r\', function () {\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    getTickets();" +
"\r\n});\r\n\r\n// ticket actions\r\n$(document).on(\'click\', \'#ticketactions\', function () {\r\n    i" +
"f ($(\'#ticketactionslist\').css(\'display\') == \'block\') $(\'#ticketactionslist\').hide();\r\n    els" +
"e $(\'#ticketactionslist\').slideDown(\"fast\");\r\n});\r\n$(document).on(\'click\', \'.arrowmenu\', functi" +
"on(e) { e.stopPropagation();});\r\n$(document).on(\'click\', \'.arrowmenu ul\', function() {\r\n    $(" +
"\'#ticketactionslist\').hide();\r\n});\r\n$(document).on(\'click\', function (e) {\r\n    if (e.target" +
".id != \'ticketactions\' && !$(e.target).hasClass(\'arrowmenu\')) $(\'#ticketactionslist\').hide();" +
"\r\n    if (e.target.id == \'delcustomfilter\' || (e.target.id != \'ticketstitle\' && e.target.id != " +
"\'ticketsshown\' && e.target.id != \'ticketstitlearrow\' && e.target.id != \"selectcustomfilter\" && " +
"!(e.target != undefined && $(e.target).is(\'img\') && $(e.target).parent().parent().attr(\'id\') ==" +
" \"selectcustomfilter\"))) {$(\'#selectcustomfilter > div\').hide(); $(\'#selectcustomfilter\').remove" +
"Class(\'expanded\');}\r\n});\r\n\r\n$(window).scroll(function () { \r\n    $(\'#ticketactionslist\').h" +
"ide(); \r\n    $(\'#sortlist\').hide(); \r\n    setTimeout(function() {\r\n        $(\'#fakeheader\').cs" +
"s(\'left\', (216 - parseInt($(window).scrollLeft())) + \'px\').css(\'display\', \'inline-block\');\r\n   " +
" }, 0);\r\n});\r\n\r\n$(document).on(\'click\', \'#ticketactionslist li\', function () {\r\n    var tell" +
"er = 0;\r\n    var tmprow = new Object();\r\n    var strids = \'\';\r\n    var hasclosed = false;\r\n  " +
"  $(\".checkticket:checked\").each(function (key) {\r\n        tmprow[parseInt($(this).data(\'id\'))] " +
"= parseInt($(this).data(\'id\'));\r\n        strids += (strids != \'\' ? \'|\' : \'\') + $(this).data(" +
"\'id\');\r\n        if ($(this).prop(\'checked\')) teller++;\r\n        if(!hasclosed && $(this).pare" +
"nt().parent().next().next().find(\'.ticketstate\').html() == \'Closed\') hasclosed = true;\r\n    });" +
"\r\n        if (teller > 0) {\r\n            if ($(this).attr(\'id\') == \'assigntickets\') {\r\n    " +
"            StandardDialog(\'");
// ShowLoading and HideLoading swap the table for the two loading dialogs and back. Every key
// release in #ticketFilter starts a reload. A click outside the actions button closes the actions
// list. The saved-filter picker closes too, unless the click lands on the title, the count, the
// arrow or the picker itself; a click on #delcustomfilter always closes it. Scrolling hides both
// dropdowns and, after a zero-delay timeout, sets the floating header's left edge to 216 minus the
// horizontal scroll, e.g. 216 − 40 = 176 px.
__w.Write(LS.General.PathPrefix());
// Every bulk action starts by collecting the checked boxes. tmprow maps each numeric id to itself,
// strids joins the raw ids with '|', and teller counts them. hasclosed is set when the
// .ticketstate cell two siblings past a checkbox's grandparent reads 'Closed'. With teller at 0,
// only the 'No tickets selected' alert at the end runs. Assign opens a StandardDialog on
// assigntickets titled 'Assign N ticket(s)' and passes tmprow as its data.
__w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets\', \'");
__w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" \' + teller + \' ");
__w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.JavaScript));
// A successful assignment disables the save-filter button, reloads the list, and removes every id
// in strids from both the notification list and the unassigned list. An error reply only shows its
// message.
__w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    i" +
"f (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n          " +
"          }\r\n                    else {\r\n                        $(\'#addcustomfilter\').attr" +
"(\'disabled\', \'disabled\');\r\n                        getTickets();\r\n                        $.ea" +
"ch(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotif" +
"ication(value);\r\n                            removeUnassigned(value);\r\n                        " +
"});\r\n                    }\r\n                }, \'");
__w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.JavaScript));
// Merging needs between 2 and 100 selected tickets. Exactly one selected shows an alert, more than
// 100 shows another, and neither case sends a request.
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'mergetickets\') {" +
"\r\n                if (teller == 1) CustomAlert(\'");
__w.Write(LS.Tr.Do("Only one ticket selected", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\', \'");
__w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', \'alert\');\r\n                else if(teller > 100) CustomAlert(\'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Please select 100 tickets or less", LS.Tr.TranslationEncoding.JavaScript)));
__w.Write(".\', \'");
__w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.JavaScript));
// The merge ids are joined with '-' in the URL, unlike the '|' list used by other actions, and
// tmprow is also passed to the dialog. Example: checked ids 12, 40 and 7 in table order give
// ids=12-40-7.
__w.Write("\', \'alert\');\r\n                else {\r\n                    var idstr = \'\';\r\n        " +
"            $(\".checkticket:checked\").each(function(key) {\r\n                        if (idst" +
"r != \'\') idstr += \'-\';\r\n                        idstr += $(this).data(\'id\');\r\n                   " +
" });\r\n                    StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=mergetickets&ids=\' + idstr, \'");
__w.Write(LS.Tr.Do("Merge", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" \' + teller + \' ");
__w.Write(LS.Tr.Do("tickets", LS.Tr.TranslationEncoding.JavaScript));
// A successful merge clears checks through checkedAdjusted, reloads, and clears the notification
// of the surviving ticket reported in ReturnValues.parentid. On error, every .verror on the page
// is emptied first. The HTML-encoded message is then added in red to the dialog's button pane,
// appended to an existing .verror there or prepended as a new block, and the callback returns
// false to StandardDialog.
__w.Write("\', function(data) {\r\n                        data = JSON.parse(data);\r\n                  " +
"      if (!data.Error) {\r\n                            checkedAdjusted();\r\n                       " +
"     $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                            getTicket" +
"s();\r\n                            removeTicketNotification(data.ReturnValues.parentid);\r\n        " +
"                }  \r\n                        else {\r\n                            $(\'.verror\').h" +
"tml(\'\');\r\n                            if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane" +
" .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'" +
"#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + htmlEncode(d" +
"ata.Emsg) + \'</span>\');\r\n                            else $(\'#DialogLoader\').parent().find(\'.ui-" +
"dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">\' + htmlEncode(da" +
"ta.Emsg) + \'</span><br></div>\');\r\n                            return false;\r\n                  " +
"      }\r\n                    }, \'");
__w.Write(LS.Tr.Do("Merge", LS.Tr.TranslationEncoding.JavaScript));
// State changes come from .closeticketsli items, whose data-id is the target state id.
__w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).hasClass(\'c" +
"loseticketsli\')) {\r\n                ");
// Runs on the server while rendering. Request["otheragentstates"] must hold an integer string,
// because int.Parse throws ArgumentNullException when it is absent and FormatException or
// OverflowException when it is not a valid Int32, which stops the script being written. The parsed
// number is written into the onlyown query value below.
int otherAgentStates = int.Parse(Request["otheragentstates"]);
// State 1 gets a required-field check first. The ajax call is synchronous (async:false), so the
// success callback sets openRequiredFields before the handler reaches its return statement. A
// reply of 'True' shows only the required-fields alert. Any other reply goes on to post
// changestates.
__w.Write("\r\n                var state = $(this).attr(\'data-id\');\r\n                if(state ==" +
" 1){\r\n                        var openRequiredFields;\r\n                        $.ajax({\r\n     " +
"                       url: \"");
__w.Write(LS.General.PathPrefix());
// The check is a POST with cache:false and a 30000 ms (30 s) timeout, and ticketids carries tmprow
// as JSON.
__w.Write("helpdesk/HelpdeskActions.aspx?action=OpenRequiredFields\",\r\n                            t" +
"ype: \'POST\',\r\n                            data: \"ticketids=\"+ JSON.stringify(tmprow),\r\n       " +
"                     async: false,\r\n                            data: { ticketids : decodeURICo" +
"mponent(JSON.stringify(tmprow)) },\r\n                            cache: false,\r\n                  " +
"          timeout: 30000,\r\n                            success: function(data){ \r\n               " +
"                 openRequiredFields = data == \"False\";\r\n                                if(data " +
"== \"True\"){\r\n                                    CustomAlert(\"");
__w.Write(LS.Tr.Do("These tickets have required fields which must be filled in first", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\", \"Info\",\"Info\");\r\n                                }else{\r\n                        " +
"            $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
// HtmlEncode of the parsed integer writes just its decimal digits, e.g. -1 stays -1, so onlyown
// receives a plain number.
__w.Write(System.Web.HttpUtility.HtmlEncode(otherAgentStates));
// changestates returns one row: display text, a style string and the new state id. The rows are
// updated in place when the checkbox #status<id> is checked, or when no status box is checked,
// which sends an empty status map. In that case polling is also rescheduled 60 s ahead; otherwise
// the whole list is reloaded. Notifications for every changed id are cleared either way.
__w.Write("&state=\' + state, { \"change\": JSON.stringify(tmprow) }, function(data) {\r\n              " +
"                          data = JSON.parse(data);\r\n                                        i" +
"f (data.Error) {\r\n                                            CustomAlert(data.Emsg, \'Error\', \'er" +
"ror\');\r\n                                        }\r\n                                        els" +
"e {\r\n                                            var dat = data.AddedRows;\r\n                    " +
"                        if ($(\'#status\' + dat[0][2]).prop(\'checked\') || $(\'#statusfilters\').fin" +
"d(\'input:checked\').length == 0) {\r\n                                                $(\'.checkt" +
"icket:checked\').parent().parent().parent().find(\'.ticketstate\').attr(\'style\', dat[0][1]);\r\n   " +
"                                             $(\'.checkticket:checked\').parent().parent().parent" +
"().find(\'.ticketstate\').html(dat[0][0]);\r\n                                                check" +
"edAdjusted();\r\n                                                clearTimeout(window.t);\r\n          " +
"                                      window.t = setTimeout(tryUpdate, 60000);\r\n                 " +
"                           }\r\n                                            else {\r\n             " +
"                                   $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n           " +
"                                     getTickets();\r\n                                            }" +
"\r\n                                            $.each(strids.split(\"|\"), function (index, value" +
") {\r\n                                                removeTicketNotification(value);\r\n           " +
"                                 });\r\n                                        }\r\n               " +
"                     });\r\n                                }\r\n                            }\r\n  " +
"                      });\r\n                        return openRequiredFields;\r\n                " +
"    }else {\r\n                        $.post(\'");
// Every state other than 1 skips the required-field check and posts changestates directly. The
// reply is handled exactly as in the state-1 path above.
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
__w.Write(System.Web.HttpUtility.HtmlEncode(otherAgentStates));
__w.Write("&state=\' + state, { \"change\": JSON.stringify(tmprow) }, function(data) {\r\n            " +
"                data = JSON.parse(data);\r\n                            if (data.Error) {\r\n      " +
"                          CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                         " +
"   }\r\n                            else {\r\n                                var dat = data.Added" +
"Rows;\r\n                                if ($(\'#status\' + dat[0][2]).prop(\'checked\') || $(\'#status" +
"filters\').find(\'input:checked\').length == 0) {\r\n                                    $(\'.checkti" +
"cket:checked\').parent().parent().parent().find(\'.ticketstate\').attr(\'style\', dat[0][1]);\r\n      " +
"                              $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticke" +
"tstate\').html(dat[0][0]);\r\n                                    checkedAdjusted();\r\n            " +
"                        clearTimeout(window.t);\r\n                                    window.t = " +
"setTimeout(tryUpdate, 60000);\r\n                                }\r\n                                el" +
"se {\r\n                                    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n   " +
"                                 getTickets();\r\n                                }\r\n               " +
"                 $.each(strids.split(\"|\"), function (index, value) {\r\n                          " +
"          removeTicketNotification(value);\r\n                                });\r\n                " +
"            }\r\n                        });\r\n                    }\r\n            }\r\n           " +
" else if ($(this).attr(\'id\') == \'changetypes\') {\r\n                StandardDialog(\'");
// Type changes open a dialog titled 'Alter N tickets type' (first letter passed through
// LS.Strings.UCaseFirst), with tmprow as its data.
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=changetypes\', \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.JavaScript)));
__w.Write(" \' + teller + \' ");
__w.Write(LS.Tr.Do("tickets type", LS.Tr.TranslationEncoding.JavaScript));
// A reply with Emsg '1' reloads the list. Otherwise the checked rows are edited in place from
// ReturnValues: type name, icon file under helpdesk/icons/, and colour. When AdjustTeam is '1',
// the team name and colour are also set and the team cell and the element before it are unhidden.
// Polling then runs at once through tryUpdate instead of waiting. Errors go into the dialog's
// button pane, as with merge.
__w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                  " +
"  if (!data.Error) {\r\n                        if (data.Emsg == \'1\') {\r\n                        " +
"    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                            getTicket" +
"s();\r\n                        }\r\n                        else {\r\n                            $(" +
"\'.checkticket:checked\').parent().parent().parent().find(\'.tickettype span.firstspan\').html(data" +
".ReturnValues.TypeName);\r\n                            $(\'.checkticket:checked\').parent().parent(" +
").parent().find(\'.tickettype img\').attr(\'src\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/icons/\' + data.ReturnValues.TypeIcon);\r\n                            $(\'.checkti" +
"cket:checked\').parent().parent().parent().find(\'.tickettype\').css(\'color\', data.ReturnValues.Ty" +
"peColor);\r\n\r\n                            if (data.ReturnValues.AdjustTeam == \'1\') {\r\n              " +
"                  $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketteamname\').htm" +
"l(data.ReturnValues.TeamName);\r\n                                $(\'.checkticket:checked\').parent" +
"().parent().parent().find(\'.ticketteamname\').css({ \'color\': data.ReturnValues.TeamColor, \'display" +
"\': \'\' });\r\n                                $(\'.checkticket:checked\').parent().parent().parent().fi" +
"nd(\'.ticketteamname\').prev().css({ \'display\': \'\' });\r\n                            }\r\n\r\n         " +
"                   checkedAdjusted();\r\n                            clearTimeout(window.t);\r\n      " +
"                      tryUpdate();\r\n                        }\r\n                        $.each(s" +
"trids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotificatio" +
"n(value);\r\n                        });\r\n                    }  \r\n                    else {\r\n " +
"                       $(\'.verror\').html(\'\');\r\n                        if ($(\'#DialogLoader\').pare" +
"nt().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dial" +
"og-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').ht" +
"ml() + \'<span class=\"rred\">\' + htmlEncode(data.Emsg) + \'</span>\');\r\n                        else $(\'#Dialog" +
"Loader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\"" +
"><span class=\"rred\">\' + htmlEncode(data.Emsg) + \'</span><br></div>\');\r\n                        return false;\r" +
"\n                    }\r\n                }, \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.JavaScript)));
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'changeprioriti" +
"es\') {\r\n                StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=changepriorities\', \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.JavaScript)));
__w.Write(" \' + teller + \' ");
__w.Write(LS.Tr.Do("tickets priorities", LS.Tr.TranslationEncoding.JavaScript));
// Priorities follow the type pattern. Emsg '1' reloads; otherwise each checked row's priority
// marker gets title AddedRows[0][0] and background colour AddedRows[0][1]. Error replies use
// CustomAlert rather than the dialog pane.
__w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                  " +
"  if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n       " +
"             }\r\n                    else {\r\n                        if (data.Emsg == \'1\') " +
"{\r\n                            $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n           " +
"                 getTickets();\r\n                        }\r\n                        else {\r\n  " +
"                          $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketprio" +
"rity\').attr(\'title\', data.AddedRows[0][0]);\r\n                            $(\'.checkticket:checke" +
"d\').parent().parent().parent().find(\'.ticketpriority\').css(\'background-color\', data.AddedRows[0][" +
"1]);\r\n                            checkedAdjusted();\r\n                            clearTimeout(w" +
"indow.t);\r\n                            tryUpdate();\r\n                        }\r\n\r\n                 " +
"       $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTick" +
"etNotification(value);\r\n                        });\r\n                                \r\n             " +
"       }\r\n                }, \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.JavaScript)));
// Export joins the ids with commas, unchecks every box, including select-all, and then sends the
// browser to the exporttickets URL with those ids.
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'exporttickets\') " +
"{\r\n                var ids = \'\';\r\n                $(\".checkticket:checked\").each(function(ke" +
"y) {\r\n                    if (ids != \'\') ids += \',\';\r\n                    ids += $(this).data(\'" +
"id\');\r\n                });\r\n                $(\'#selectalltickets\').prop(\'checked\', false);\r" +
"\n                $(\'.checkticket\').prop(\'checked\', false);\r\n                window.location = " +
"\'");
__w.Write(LS.General.PathPrefix());
// A team change first posts the '|' list to maychangeteam. Only a reply without Error opens the
// changeteams dialog, and that dialog's success reloads the list.
__w.Write("helpdesk/HelpdeskActions.aspx?action=exporttickets&tickets=\' + ids;\r\n            }\r\n    " +
"        else if ($(this).attr(\'id\') == \'changeteams\') {\r\n                var element = $(this);" +
"\r\n                $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=maychangeteam\', { \'ids\': strids }, function(resp) " +
"{\r\n                    resp = JSON.parse(resp);\r\n                    if (resp.Error) {\r\n     " +
"                   CustomAlert(resp.Emsg, \'Error\', \'error\');\r\n                    }\r\n            " +
"        else {\r\n                        StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=changeteams\', \'");
__w.Write(LS.Tr.Do("Change team", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function(data) {\r\n                            var data = JSON.parse(data);\r\n      " +
"                      if (data.Error) {\r\n                                CustomAlert(data.Emsg, \'" +
"Error\', \'error\');\r\n                            }\r\n                            else {\r\n        " +
"                        getTickets();\r\n                            }\r\n                        }," +
" \'");
__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', tmprow);\r\n                    }\r\n                });\r\n            }\r\n            el" +
"se if ($(this).attr(\'id\') == \'spamtickets\') {\r\n                var msg = htmlEncode(\'");
__w.Write(LS.Tr.Do("You are about to ignore ", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\') + \' \' + strids.split(\'|\').length + \' \' + htmlEncode(\'");
__w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\') + \'. \' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Is this correct", LS.Tr.TranslationEncoding.Html));
__w.Write("?\');\r\n                CustomConfirmdialog(msg, function(data) {\r\n                    i" +
"f (data) {\r\n                        $.post(\'");
__w.Write(LS.General.PathPrefix());
// The ids are posted to spamtickets only after confirmation, and success reloads the list.
__w.Write("helpdesk/HelpdeskActions.aspx?action=spamtickets\', { \'ids\': strids }, function(resp) {\r" +
"\n                            resp = JSON.parse(resp);\r\n                            if (resp.Err" +
"or) {\r\n                                CustomAlert(resp.Emsg, \'Error\', \'error\');\r\n                " +
"            }\r\n                            else {\r\n                                $(\'#addcust" +
"omfilter\').attr(\'disabled\', \'disabled\');\r\n                                getTickets();\r\n       " +
"                     }\r\n                        });\r\n                    }\r\n                });" +
"\r\n            }\r\n            else if ($(this).hasClass(\'addsubscriber\'))\r\n            {\r\n  " +
"              if ($(this).attr(\'data-type\') == \'-1\') {\r\n                    $.post(\'");
__w.Write(LS.General.PathPrefix());
// data-type -1 subscribes the current user directly through subscribeself and reloads. Other types
// open a dialog whose title suffix depends on data-type: '1' and '2' have their own phrases, and
// any other value uses the view-only phrase.
__w.Write("helpdesk/HelpdeskActions.aspx?action=subscribeself\', { \'ticks\': strids }, function(data" +
") {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {" +
"\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                      " +
"  } else {\r\n                            getTickets();\r\n                            $.each(strids" +
".split(\"|\"), function (index, value) {\r\n                                removeTicketNotificati" +
"on(value);\r\n                            });\r\n                        }\r\n                    });" +
"\r\n                } else {\r\n                    var title = \'\';\r\n                    if ($(thi" +
"s).attr(\'data-type\') == \'1\') title = \'");
__w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\';\r\n                    else if ($(this).attr(\'data-type\') == \'2\') title = \'");
__w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\';\r\n                    else title = \'");
__w.Write(LS.Tr.Do("Can only view tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\';\r\n                    StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
// The subscription type travels in the URL, with id=0, while tmprow supplies the tickets. Success
// clears notifications but does not reload the list.
__w.Write("helpdesk/HelpdeskActions.aspx?action=addmultiplesubscription&id=0&type=\' + $(this).attr(\'d" +
"ata-type\'), \'");
__w.Write(LS.Tr.Do("Subscribe agent to tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(": \' + title, function(data) {\r\n                        data = JSON.parse(data);\r\n       " +
"                 if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', " +
"\'error\');\r\n                        }else {\r\n                            $.each(strids.split(\"|\"" +
"), function (index, value) {\r\n                                removeTicketNotification(value);\r" +
"\n                            });\r\n                        }\r\n                    }, \'");
__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
// Follow-up items carry data-length. '-2' opens the custom follow-up dialog; any other value is
// posted as length, together with the '|' list. Both paths reload the list on success.
__w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).hasClass(\'f" +
"ollowupedit\'))\r\n            {\r\n                var element = $(this);\r\n                if ($(th" +
"is).attr(\'data-length\') == \'-2\') {\r\n                    StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=addmulticustomfollowup\', \'");
__w.Write(LS.Tr.Do("Add custom follow up", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(": \', function(data) {\r\n                        data = JSON.parse(data);\r\n                " +
"        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\')" +
";\r\n                        }\r\n                        else {\r\n                            /*va" +
"r days = parseInt(data.Emsg);\r\n                            var refresh = false;\r\n               " +
"             if (days < 1 && $(\'input:radio[name=followupfilter]:checked\').val() == \'3\') refresh " +
"= true;\r\n                            else if ($(\'input:radio[name=followupfilter]:checked\').val(" +
") == \'2\' || $(\'input:radio[name=followupfilter]:checked\').val() == \'3\') refresh = true;\r\n\r\n     " +
"                       if (refresh) getTickets();\r\n                            else {\r\n           " +
"                     checkedAdjusted();\r\n                                clearTimeout(window.t);\r" +
"\n                                tryUpdate();\r\n                            }*/\r\n                " +
"            getTickets();\r\n                        }\r\n                    }, \'");
__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', tmprow);\r\n                }\r\n                else {\r\n                    $.post(\'");
__w.Write(LS.General.PathPrefix());
// The open-in-tabs action is matched only when $.browser.chrome is false. Above 25 checked tickets
// a confirm text is built; at 25 or fewer, conf stays '' and CustomConfirmdialog is still called
// with it.
__w.Write("helpdesk/HelpdeskActions.aspx?action=addmultifollowup&length=\' + element.attr(\'data-len" +
"gth\'), { ticks: strids }, function(data) {\r\n                        data = JSON.parse(data);\r\n" +
"                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Err" +
"or\', \'error\');\r\n                        }\r\n                        else {\r\n                   " +
"         var days = parseInt(data.Emsg);\r\n//                                    var refresh = fal" +
"se;\r\n//                                    if (days == -3 && ($(\'input:radio[name=followupfilter]:c" +
"hecked\').val() == \'1\' || $(\'input:radio[name=followupfilter]:checked\').val() == \'2\')) refresh =" +
" true;\r\n//                                    if ((days > 0 || days == -1) && ($(\'input:radio[name=" +
"followupfilter]:checked\').val() == \'2\' || $(\'input:radio[name=followupfilter]:checked\').val() =" +
"= \'3\')) refresh = true;\r\n//                                    if (days == 0 && $(\'input:radio[na" +
"me=followupfilter]:checked\').val() == \'3\') refresh = true;\r\n                            getTicke" +
"ts();\r\n                        }\r\n                    });\r\n                }\r\n            }\r\n    " +
"        else if ($(this).attr(\'id\') == \'tickstonewtab\' && !$.browser.chrome) {\r\n                var" +
" conf = \'\';\r\n                if ($(\".checkticket:checked\").length > 25) conf = htmlEncode(\'");
__w.Write(LS.Tr.Do("Are you sure you want to open", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" \') + $(\".checkticket:checked\").length + htmlEncode(\' ");
__w.Write(LS.Tr.Do("tabs at once", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("?\');\r\n                CustomConfirmdialog(conf, function(data) {\r\n                    if " +
"(data) {\r\n                        $(\".checkticket:checked\").each(function(key) {\r\n                " +
"            window.open(\'");
__w.Write(LS.General.PathPrefix());
// After confirmation, each checked ticket opens through window.open with '_blank', and
// checkedAdjusted then refreshes dates and clears the checks. Unassign-all posts the '|' list and
// reloads on success.
__w.Write("helpdesk/ticket.aspx?tid=\' + $(this).data(\'id\'), \'_blank\');\r\n                        });" +
"\r\n                        checkedAdjusted();\r\n                    }\r\n                });\r\n  " +
"          }\r\n            else if ($(this).attr(\'id\') == \'unassignall\') {\r\n                $.pos" +
"t(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=unassignall\', { ticks: strids }, function(data) {\r\n" +
"                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n             " +
"           CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                   " +
" else {\r\n                        getTickets();\r\n                        $.each(strids.split(\"|" +
"\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n  " +
"                      });\r\n                    }\r\n                });\r\n            }\r\n          " +
"  else if ($(this).attr(\'id\') == \'assigntoself\') {\r\n                StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
// Assign to me reuses assigntickets with me=1. Its success handling matches the plain assign
// action, including the removal of notifications and unassigned entries.
__w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1\', \'");
__w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" \' + teller + \' ");
__w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.Html));
__w.Write(" ");
__w.Write(LS.Tr.Do("to me", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    i" +
"f (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n          " +
"          }\r\n                    else {\r\n                        $(\'#addcustomfilter\').attr" +
"(\'disabled\', \'disabled\');\r\n                        getTickets();\r\n                        $.ea" +
"ch(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotif" +
"ication(value);\r\n                            removeUnassigned(value);\r\n                        " +
"});\r\n                    }\r\n                }, \'");
__w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'increaseslatime\')" +
" {\r\n                StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
// Altering the SLA, adding a custom SLA and adding an asset (tid=-1, tickets from tmprow) each
// open a StandardDialog and reload on success. Removing the SLA asks for confirmation first and
// posts the '|' list.
__w.Write("helpdesk/HelpdeskActions.aspx?action=changesla\', \'");
__w.Write(LS.Tr.Do("Alter SLA", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                  " +
"  if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n       " +
"             }\r\n                    else {\r\n                        getTickets();\r\n            " +
"        }\r\n                }, \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.JavaScript)));
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'addcustomsla\') {" +
"\r\n                StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=customsla\', \'");
__w.Write(LS.Tr.Do("Custom SLA", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function (data) {\r\n                    data = JSON.parse(data);\r\n                  " +
"  if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n       " +
"             }\r\n                    else getTickets();\r\n                }, \'");
__w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'removesla\') {" +
"\r\n                CustomConfirmdialog(htmlEncode(\'");
__w.Write(LS.Tr.Do("Are you sure you want to remove the SLA from these tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("?\'), function(data) {\r\n                    if (data) {\r\n                        $.post(" +
"\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=removesla\', { ticks: strids }, function(data) {\r\n  " +
"                          data = JSON.parse(data);\r\n                            if (data.Error)" +
" {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                  " +
"          }\r\n                            else getTickets();\r\n                        });\r\n    " +
"                }\r\n                    else return false;\r\n                });\r\n            }\r\n" +
"            else if ($(this).attr(\'id\') == \'addasset\') {\r\n                StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=addasset&tid=-1\', \'");
__w.Write(LS.Tr.Do("Add asset", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function (data) {\r\n                    data = JSON.parse(data);\r\n                  " +
"  if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n       " +
"             }\r\n                    else getTickets();\r\n                }, \'");
__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Add", LS.Tr.TranslationEncoding.JavaScript)));
// For setpersonalon, the confirm warns that users will see agent names in e-mails; for
// setpersonaloff, msg is ''. element is captured here because inside the confirm callback, this no
// longer refers to the clicked item.
__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'setpersonalon" +
"\' || $(this).attr(\'id\') == \'setpersonaloff\') {\r\n                var msg = $(this).attr(\'id\') == " +
"\'setpersonaloff\' ? \'\' : htmlEncode(\'");
__w.Write(LS.Tr.Do("Users will be able to see agent\'s names in E-mails. Are you sure you want to cha" +
"nge this", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\') + \'?\';\r\n                var element = $(this);\r\n                CustomConfirmdialog(" +
"msg, function(data) {\r\n                    if (data) {\r\n                        $.post(\'");
__w.Write(LS.General.PathPrefix());
// type is '1' for on and '0' for off, and the ids go in the post body. Success reloads the list
// instead of editing rows.
__w.Write("helpdesk/HelpdeskActions.aspx?action=setpersonal&type=\' + (element.attr(\'id\') == \'setper" +
"sonalon\' ? \'1\' : \'0\'), {\'ids\': strids}, function (data) {\r\n                            data =" +
" JSON.parse(data);\r\n                            if (data.Error) {\r\n                               " +
" CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                 " +
"           else {\r\n                                /*$(\".checkticket:checked\").each(function(k" +
"ey) {\r\n                                    if(element.attr(\'id\') == \'setpersonalon\') {\r\n          " +
"                              $(this).parent().parent().parent().find(\'.ticketteamname\').after(\'<d" +
"iv class=\"tickispersonal\" style=\"margin-top: 3px;\"><img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">");
__w.Write(LS.Tr.Do("personal", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("</b></div>\');\r\n                                        $(this).parent().parent().parent()" +
".find(\'.ticketteamname\').css(\'margin-top\', \'0px\');\r\n                                    }\r\n  " +
"                                  else {\r\n                                        $(this).paren" +
"t().parent().parent().find(\'.tickispersonal\').remove();\r\n                                       " +
" $(this).parent().parent().parent().find(\'.ticketteamname\').css(\'margin-top\', \'11px\');\r\n          " +
"                          }\r\n                                });\r\n                               " +
" checkedAdjusted();*/\r\n                                getTickets();\r\n                            }" +
"\r\n                        });\r\n                    }\r\n                    else return false;\r" +
"\n                });\r\n            }\r\n            else  if ($(this).attr(\'id\') == \'deletetickets\')" +
" {\r\n                CustomConfirmdialog(htmlEncode(\'");
__w.Write(LS.Tr.Do("Are you sure you want to delete these tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\') + \'? \' + htmlEncode(\'");
__w.Write(LS.Tr.Do("This action is irreversible", LS.Tr.TranslationEncoding.JavaScript));
// Deleting asks for confirmation. ShowLoading and deletingtickets = 1 then stop getTickets from
// starting while the request runs. The callback clears notifications and unassigned entries for
// every id, restores the table and resets the flag before calling getTickets, which would
// otherwise return at once. Any error alert is shown after that reload has started.
__w.Write("!\'), function (data) {\r\n                    if (data) {\r\n                        ShowLoad" +
"ing();\r\n                        deletingtickets = 1;\r\n                        $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=deletetickets\', {ids: strids}, function(dat) {\r\n    " +
"                        dat = JSON.parse(dat);\r\n                            var ticketids = strid" +
"s.split(\"|\") \r\n                            $.each(ticketids, function(index,  value){\r\n         " +
"                       removeTicketNotification(value);\r\n                                removeU" +
"nassigned(value);\r\n                            });\r\n                            HideLoading();\r\n  " +
"                          deletingtickets = 0;\r\n                            getTickets();\r\n    " +
"                        if(dat.Error) CustomAlert(dat.Emsg, \'Error\', \'error\');\r\n              " +
"          });\r\n                    }\r\n                    else return false;\r\n                });" +
"\r\n            }\r\n            else  if ($(this).attr(\'id\') == \'removesubscriptions\') {\r\n        " +
"        CustomConfirmdialog(htmlEncode(\'");
__w.Write(LS.Tr.Do("Are you sure you want to remove all your subscriptions from these tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("?\'), function (data) {\r\n                    if (data) {\r\n                        $.post(" +
"\'");
__w.Write(LS.General.PathPrefix());
// Removing subscriptions follows the confirm-then-post pattern. The final else belongs to the
// teller check: with no ticket checked, any action only shows the 'No tickets selected' alert.
__w.Write("helpdesk/HelpdeskActions.aspx?action=removesubscriptions\', {ids: strids}, function(dat)" +
" {\r\n                            dat = JSON.parse(dat);\r\n                            if(dat.Erro" +
"r) CustomAlert(dat.Emsg, \'Error\', \'error\');\r\n                            else getTickets();\r\n  " +
"                      });\r\n                    }\r\n                    else return false;\r\n      " +
"          });\r\n            }\r\n        }\r\n        else CustomAlert(htmlEncode(\'");
__w.Write(LS.Tr.Do("No tickets selected", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\'), \'");
__w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.JavaScript));
// checkedAdjusted flashes the checked rows, then asks getdateinfo for the current update stamp,
// date and time and writes them into those rows. The checks are cleared inside the callback rather
// than before, because the row lookups depend on the boxes still being checked when the reply
// arrives.
__w.Write("\', \'alert\');\r\n});\r\n        \r\nfunction checkedAdjusted() {\r\n    $(\'.checkticket:c" +
"hecked\').parent().parent().parent().effect(\'highlight\', 500);\r\n    $.get(\'");
__w.Write(LS.General.PathPrefix());
// The select-all box copies its state to every row box. Next and previous change
// window.currentpage by one, disable both buttons until the reload sets them again, and clear the
// table's rel. When the search table has rows they call performSearch; otherwise getTickets(true)
// keeps the new page instead of resetting to 1. Changing the page size goes back to page 1.
__w.Write("helpdesk/HelpdeskActions.aspx?action=getdateinfo\', function(data) {\r\n        data = JSO" +
"N.parse(data);\r\n        if(!data.Error) {\r\n            $(\'.checkticket:checked\').parent().par" +
"ent().parent().data(\'lastupdate\', data.AddedRows[0][0]);\r\n            $(\'.checkticket:checked\')" +
".parent().parent().parent().find(\'.updateddate\').html(data.AddedRows[0][1]);\r\n            $(\'." +
"checkticket:checked\').parent().parent().parent().find(\'.updatedtime\').html(data.AddedRows[0][2])" +
";\r\n        } \r\n        $(\'#selectalltickets\').prop(\'checked\', false);\r\n        $(\'.checkti" +
"cket\').prop(\'checked\', false);\r\n    });\r\n}\r\n\r\n// checkboxes\r\n$(document).on(\'click\', \'#sele" +
"ctalltickets\', function (e) {\r\n    if ($(this).prop(\'checked\')) {\r\n        $(\'.checkticket\').p" +
"rop(\'checked\', true);\r\n    }\r\n    else {\r\n        $(\'.checkticket\').prop(\'checked\', false);\r\n" +
"    }\r\n});\r\n\r\n// handle how tickets & which page is displayed\r\n$(document).on(\'click\', \'#nextt" +
"ickets\', function (e) {\r\n    e.preventDefault();\r\n    if(!$(this).hasClass(\'disabled\')) {\r\n  " +
"      window.currentpage = 1 + parseInt(window.currentpage);\r\n        $(this).addClass(\'disabled" +
"\');\r\n        $(\'#prevtickets\').addClass(\'disabled\');\r\n        $(\'#addcustomfilter\').attr(\'disa" +
"bled\', \'disabled\');\r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n        if($(\"#searchtable" +
" tr\").length > 0) performSearch();\r\n        else getTickets(true);\r\n    }\r\n});\r\n$(document).o" +
"n(\'click\', \'#prevtickets\', function (e) {\r\n    e.preventDefault();\r\n    if (!$(this).hasClass" +
"(\'disabled\')) {\r\n        window.currentpage = parseInt(window.currentpage) - 1;\r\n        $(thi" +
"s).addClass(\'disabled\');\r\n        $(\'#nexttickets\').addClass(\'disabled\');\r\n        $(\'#addcust" +
"omfilter\').attr(\'disabled\', \'disabled\');\r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n       " +
" if($(\"#searchtable tr\").length > 0) performSearch();\r\n        else getTickets(true);\r\n    }\r\n" +
"});\r\n$(document).on(\'change\', \'#ticketsperpage\', function () {\r\n    window.currentpage = 1;\r" +
"\n    $(\'#prevtickets\').addClass(\'disabled\');\r\n    $(\'#nexttickets\').addClass(\'disabled\');\r\n    " +
"$(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n  " +
"  if($(\"#searchtable tr\").length > 0) performSearch();\r\n    else getTickets(true);\r\n});\r\n\r\n// s" +
"orting\r\n$(document).on(\'click\', \'#sortbtn\', function () {\r\n    if ($(\'#sortlist\').css(\'displ" +
"ay\') == \'block\') $(\'#sortlist\').hide();\r\n    else $(\'#sortlist\').slideDown(\"fast\");\r\n});\r\n$(" +
"document).on(\'click\', function (e) {\r\n    if (e.target.id != \'sortbtn\' && e.target.id != \'sortb" +
"tncurrent\' && e.target.id != \'sortbtncurrentspan\')\r\n        $(\'#sortlist\').hide();\r\n});\r\n\r\n$(" +
"document).on(\'click\', \'#sortorder\', function (e) {\r\n    e.preventDefault();\r\n    if ($(this)" +
".attr(\'data-sortorder\') == \'asc\') {\r\n        $(this).attr(\'data-sortorder\', \'desc\');\r\n        " +
"$(this).html(\'<img alt=\"\" align=\"absbottom\" src=\"");
__w.Write(LS.General.PathPrefix());
// Clicking the order button flips data-sortorder between 'asc' and 'desc' and redraws its icon and
// label to match the new order.
__w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Sort Z to A", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\'));\r\n    }\r\n    else {\r\n        $(this).attr(\'data-sortorder\', \'asc\');\r\n        $(" +
"this).html(\'<img alt=\"\" align=\"absbottom\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/sort_incr.png\"width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Sort A to Z", LS.Tr.TranslationEncoding.JavaScript));
// enablefilter = false makes the reload started here leave the save-filter button disabled, and
// getTickets' later callback resets enablefilter to true. Picking a sort column stores its 1-based
// position in #sortcolumn, e.g. the third item gives 3, and marks that item active.
__w.Write("\'));\r\n    }\r\n    $(\'#addcustomfilter\').prop(\'disabled\', \'disabled\');\r\n    enablefil" +
"ter = false;\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    getTickets();\r\n});\r\n\r\n$(documen" +
"t).on(\'click\', \'#sortlist li\', function () {\r\n    $(\'#sortcolumn\').val($(this).index() + 1);\r\n" +
"    $(\'#sortlist li\').removeClass(\'active\');\r\n    $(this).addClass(\'active\');\r\n    $(\'#addc" +
"ustomfilter\').prop(\'disabled\', \'disabled\');\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    $" +
"(\'#sortbtncurrent\').html($(\'<div/>\').text(\'");
__w.Write(LS.Tr.Do("Sort", LS.Tr.TranslationEncoding.JavaScript));
// The sort caption is rebuilt from the Sort phrase, HTML-escaped through a div, plus the chosen
// item's span. Flag and unflag swap the icon immediately and remove href while the post runs. The
// callback swaps the class, restores href and reschedules polling 60 s ahead. The ticket id is
// read three parents up from the link.
__w.Write("\').html() + \':&nbsp;<span style=\"font-weight: normal;\" id=\"sortbtncurrentspan\">\' + $(" +
"this).find(\'span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n    enablefilter = false;\r\n    getTick" +
"ets();\r\n});\r\n\r\n$(document).on(\'click\', \'.unflagticket\', function (e) {\r\n    e.preventDefau" +
"lt();\r\n    var element = $(this);\r\n    element.removeAttr(\'href\');\r\n    element.find(\'img\').at" +
"tr(\'src\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("images/greyflag10.png\');\r\n    $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=unflag&id=\' + element.parent().parent().parent().dat" +
"a(\'id\'), \'\', function () {\r\n        element.attr(\'class\', \'flagticket\');\r\n        element.at" +
"tr(\'href\', \'#\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate,6000" +
"0);\r\n    });\r\n});\r\n\r\n$(document).on(\'click\', \'.flagticket\', function (e) {\r\n    e.preventD" +
"efault();\r\n    var element = $(this);\r\n    element.removeAttr(\'href\');\r\n    element.find(\'img\'" +
").attr(\'src\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("images/redflag10.png\');\r\n    $.post(\'");
__w.Write(LS.General.PathPrefix());
// Agent filter keys: Escape (27) clears through #clearagentfilter. Enter (13) with non-blank text
// adds an item whose data-id is the encodeURI form and whose label is HTML-escaped. Down (40) and
// Up (38) walk the suggestions. Text under 3 characters hides the list. Anything else schedules
// refreshAgentslist 700 ms later, restarting the timer on each key, so only the last pause sends a
// request.
__w.Write("helpdesk/HelpdeskActions.aspx?action=flag&id=\' + element.parent().parent().parent().data" +
"(\'id\'), \'\', function () {\r\n        element.attr(\'class\', \'unflagticket\');\r\n        element.att" +
"r(\'href\', \'#\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate,60000" +
");\r\n    });\r\n});\r\n        \r\n/* default menu left filter actions */\r\n/* add agent filter */\r\n" +
"$(document).on(\'keyup\', \'#addagentfilter\', function(e) {\r\n    if (e.which == 27) $(\'#clearagen" +
"tfilter\').trigger(\'click\');\r\n    else if (e.which == 13 && $.trim($(this).val()) != \'\') {\r\n    " +
"    $(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(this).val()) + \'\">\' + $(\'<div/>\').te" +
"xt($(this).val()).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration" +
": none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
__w.Write(LS.General.PathPrefix());
// rel on the selected suggestion holds its 1-based position among the visible items. Example with
// 3 visible: Down with none selected picks the first (rel 1). Down again, since 1 < 3, picks index
// 1 and sets rel 2. Up with none selected picks the last (rel 3) and scrolls by the summed item
// heights. Up at rel 2 picks index 0. The input receives the item's text decoded from its HTML.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#agentfil" +
"ters li:last-child\').effect(\'highlight\', 1500);\r\n        $(this).val(\'\');\r\n        $(\'#addcus" +
"tomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.agentstimeout);\r\n      " +
"  $(\'#agentslist\').hide();\r\n    }\r\n    else if (e.which == 40) {\r\n        e.preventDefault();\r" +
"\n        var $visibleagents = $(\"#agentslist li\").filter(function() {\r\n            return $(th" +
"is).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n       " +
"     var nowselected = $(\'#agentslist li.selectedfilterlistitem\');\r\n            if(nowselected.le" +
"ngth == 0) {\r\n                $($visibleagents[0]).addClass(\'selectedfilterlistitem\').attr(\'rel" +
"\', \'1\');\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[0]).html()" +
").text());\r\n            }\r\n            else if(nowselected.attr(\'rel\') < $visibleagents.length) {" +
"\r\n                $(\'#agentslist\').scrollTop($(\'#agentslist\').scrollTop() + nowselected.height(" +
"));\r\n                $($visibleagents[nowselected.attr(\'rel\')]).addClass(\'selectedfilterlistitem" +
"\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) + 1);\r\n                $(\'#addagentfilter\').val($" +
"(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\')]).html()).text());\r\n                nows" +
"elected.removeClass(\'selectedfilterlistitem\');\r\n            }\r\n        }\r\n                \r\n    }" +
"\r\n    else if (e.which == 38) {\r\n        e.preventDefault();\r\n        var $visibleagents = $(\"#" +
"agentslist li\").filter(function() {\r\n            return $(this).css(\'display\') != \'none\';\r\n    " +
"    });\r\n        if($visibleagents.length > 0) {\r\n            var nowselected = $(\'#agentslist li" +
".selectedfilterlistitem\');\r\n            if(nowselected.length == 0) {\r\n                $($vis" +
"ibleagents[$visibleagents.length - 1]).addClass(\'selectedfilterlistitem\').attr(\'rel\', $visibleage" +
"nts.length);\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[$visiblea" +
"gents.length - 1]).html()).text());\r\n                var height = 0;\r\n                $(\'#agentsl" +
"ist li\').each(function() { height += $(this).height(); });\r\n                $(\'#agentslist\').scrol" +
"lTop(height);\r\n            }\r\n            else if(nowselected.attr(\'rel\') > 1) {\r\n               " +
" $(\'#agentslist\').scrollTop($(\'#agentslist\').scrollTop() - nowselected.height());\r\n            " +
"    $($visibleagents[nowselected.attr(\'rel\') - 2]).addClass(\'selectedfilterlistitem\').attr(\'rel\', p" +
"arseInt(nowselected.attr(\'rel\')) - 1);\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html(" +
"$($visibleagents[nowselected.attr(\'rel\') - 2]).html()).text());\r\n                nowselected.rem" +
"oveClass(\'selectedfilterlistitem\');\r\n            }\r\n        }\r\n                \r\n    }\r\n   " +
" else if($(this).val() == \'\' || $(this).val().length < 3) $(\'#agentslist\').hide();\r\n    else {" +
"\r\n        clearTimeout(window.agentstimeout);\r\n        window.agentstimeout = setTimeout(funct" +
"ion () {   refreshAgentslist(); }, 700);\r\n    }\r\n});\r\nfunction refreshAgentslist() {\r\n    $(\'#" +
"agentslist li\').remove();\r\n    $.post(\'");
__w.Write(LS.General.PathPrefix());
// refreshAgentslist empties the list and posts the typed text with agent '1' to clientslist. It
// adds one item per returned row, with the label HTML-escaped, rel set to the 0-based row number,
// and class even on even rows. The list is shown only if rows came back. An error reply shows a
// fixed alert text.
__w.Write("helpdesk/HelpdeskActions.aspx?action=clientslist\', { srch: $(\'#addagentfilter\').val(), " +
"agent: \'1\' }, function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error) Custo" +
"mAlert(\'Error getting clientslist.\', \'Error\', \'error\');\r\n        else { \r\n            for(var" +
" i = 0; i < data.AddedRows.length; i++) {\r\n                $(\'#agentslist\').append(\'<li rel=\"\' + i" +
" + \'\" \' + (i % 2 == 0 ? \'class=\"even\"\' : \'\') + \'>\' + $(\'<div/>\').text(data.AddedRows[i][0]).ht" +
"ml() + \'</li>\');\r\n            }\r\n            if(data.AddedRows.length != 0) { \r\n                $" +
"(\'#agentslist, #agentslist li\').show(); \r\n            }\r\n        }\r\n    });\r\n}\r\n$(document).on" +
"(\'focus\', \'#addagentfilter\', function(e) {\r\n    if($(this).val() != \'\') $(\'#agentslist li\').sh" +
"ow(0, \'\', function() {\r\n        $(this).css(\'max-height\', $(window).height() - $(this).offset()." +
"top - 5 + \'px\');\r\n    });\r\n});\r\n$(document).on(\'click\', \'#agentslist li\', function() {\r\n    " +
"$(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(this).html()) + \'\">\' + $(this).html() + " +
"\'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delag" +
"entfilter\">&nbsp;<img  src=\"");
__w.Write(LS.General.PathPrefix());
// Clicking a suggestion adds it as a filter item, using its HTML as the label and, encodeURI'd, as
// data-id. While the pointer is over the list, data('hide') is 'false', so the input's focusout,
// which fires as the click begins, does not hide the list before the click lands.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n    $(\'#agentfil" +
"ters li:last-child\').effect(\'highlight\', 1500);\r\n    $(\'#addagentfilter\').val(\'\');\r\n    $(\'#ad" +
"dcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#agentslist\').hide();\r\n});\r\n$(document)." +
"on(\'mouseenter\', \'#agentslist\', function() {\r\n    $(\'#addagentfilter\').data(\'hide\', \'false\');\r" +
"\n});\r\n    $(document).on(\'mouseleave\', \'#agentslist\', function() {\r\n    $(\'#addagentfilter\').da" +
"ta(\'hide\', \'true\');\r\n});\r\n$(document).on(\'hoverout\', \'#agentslist\', function() {\r\n    $(\'#a" +
"ddagentfilter\').data(\'hide\', \'false\');\r\n});\r\n$(document).on(\'focusout\', \'#addagentfilter\', f" +
"unction() {\r\n    if($(this).data(\'hide\') != \'false\') $(\'#agentslist\').hide();\r\n});\r\n        " +
"\r\n/* addclientfilter */\r\n$(document).on(\'keyup\', \'#addclientfilter\', function(e) {\r\n    if(e" +
".which == 27) $(\'#clearclientfilter\').trigger(\'click\');\r\n    else if (e.which == 13 && $.trim($" +
"(this).val()) != \'\') {\r\n        $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(this)." +
"val()) + \'\">\' + $(\'<div/>\').text($(this).val()).html() + \'&nbsp;<a style=\"float: right; margin-" +
"right: 2px;  text-decoration: none;\" href=\"#\" class=\"delclientfilter\">&nbsp;<img src=\"");
__w.Write(LS.General.PathPrefix());
// The client filter input repeats the agent input's key handling, including the same 1-based rel
// walk, over #clientslist.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n        $(\'#cli" +
"entfilters li:last-child\').effect(\'highlight\', 1500);\r\n        $(this).val(\'\');\r\n        $(\'" +
"#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.clientstimeout);" +
"\r\n        $(\'#clientslist\').hide();\r\n    }\r\n    else if (e.which == 40) {\r\n        e.preventD" +
"efault();\r\n        var $visibleagents = $(\'#clientslist li\').filter(function() {\r\n            ret" +
"urn $(this).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r" +
"\n            var nowselected = $(\'#clientslist li.selectedfilterlistitem\');\r\n            if(now" +
"selected.length == 0) {\r\n                $($visibleagents[0]).addClass(\'selectedfilterlistitem" +
"\').attr(\'rel\', \'1\');\r\n                $(\'#addclientfilter\').val($(\"<div/>\").html($($visibleage" +
"nts[0]).html()).text());\r\n            }\r\n            else if(nowselected.attr(\'rel\') < $visiblea" +
"gents.length) {\r\n                $(\'#clientslist\').scrollTop($(\'#clientslist\').scrollTop() + now" +
"selected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\')]).addClass(\'selected" +
"filterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) + 1);\r\n                $(\'#addcli" +
"entfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\')]).html()).text());\r\n    " +
"            nowselected.removeClass(\'selectedfilterlistitem\');\r\n                        \r\n      " +
"      }\r\n        } \r\n    }\r\n    else if (e.which == 38) {\r\n        e.preventDefault();\r\n    " +
"    var $visibleagents = $(\"#clientslist li\").filter(function() {\r\n            return $(this).css" +
"(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n            var" +
" nowselected = $(\'#clientslist li.selectedfilterlistitem\');\r\n            if(nowselected.length ==" +
" 0) {\r\n                $($visibleagents[$visibleagents.length - 1]).addClass(\'selectedfilterlis" +
"titem\').attr(\'rel\', $visibleagents.length);\r\n                $(\'#addclientfilter\').val($(\"<div/>\"" +
").html($($visibleagents[$visibleagents.length - 1]).html()).text());\r\n                var heigh" +
"t = 0;\r\n                $(\'#clientslist li\').each(function() { height += $(this).height(); });\r\n  " +
"              $(\'#clientslist\').scrollTop(height);\r\n            }\r\n            else if(nowselecte" +
"d.attr(\'rel\') > 1) {\r\n                $(\'#clientslist\').scrollTop($(\'#clientslist\').scrollTop() -" +
" nowselected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\') - 2]).addClass(\'" +
"selectedfilterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) - 1);\r\n                $(\'" +
"#addclientfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\') - 2]).html()).tex" +
"t());\r\n                nowselected.removeClass(\'selectedfilterlistitem\');\r\n            }\r\n     " +
"   }\r\n                \r\n    }\r\n    else if($(this).val() == \'\' || $(this).val().length < 3) $(" +
"\'#clientslist\').hide();\r\n    else {\r\n        clearTimeout(window.clientstimeout);\r\n        win" +
"dow.clientstimeout = setTimeout(function () {   refreshClientslist(); }, 700);\r\n    }\r\n});\r\nfunc" +
"tion refreshClientslist() {\r\n    $(\'#clientslist li\').remove();\r\n    $.post(\'");
__w.Write(LS.General.PathPrefix());
// refreshClientslist matches refreshAgentslist except that it sends no agent flag. Focusing either
// input while it has text re-shows the items and caps each item's max-height at window height
// minus its top minus 5 px, e.g. 800 − 600 − 5 = 195 px.
__w.Write("helpdesk/HelpdeskActions.aspx?action=clientslist\', { srch: $(\'#addclientfilter\').val() }," +
" function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error) CustomAlert(\'Erro" +
"r getting clientslist.\', \'Error\', \'error\');\r\n        else {\r\n            for(var i = 0; i < d" +
"ata.AddedRows.length; i++) {\r\n                $(\'#clientslist\').append(\'<li rel=\"\' + i + \'\" \' + " +
"(i % 2 == 0 ? \'class=\"even\"\' : \'\') + \'>\' + $(\'<div/>\').text(data.AddedRows[i][0]).html() + \'</" +
"li>\');\r\n            }\r\n            if(data.AddedRows.length != 0) {\r\n                $(\'#clie" +
"ntslist, #clientslist li\').show();\r\n            }\r\n        }\r\n    });\r\n}\r\n$(document).on(\'focu" +
"s\', \'#addclientfilter\', function(e) {\r\n    if($(this).val() != \'\') $(\'#clientslist li\').show(0" +
", \'\', function() {\r\n            $(this).css(\'max-height\', $(window).height() - $(this).offset().t" +
"op - 5 + \'px\');\r\n        });\r\n});\r\n$(document).on(\'click\', \'#clientslist li\', function() {\r\n   " +
" $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(this).html()) + \'\">\' + $(this).html() " +
"+ \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"de" +
"lclientfilter\">&nbsp;<img src=\"");
__w.Write(LS.General.PathPrefix());
// Deleting an agent or client item enables the execute button and highlights it. A category header
// click expands the section with slideDown, or a plain show when the table's rel is non-empty, and
// focuses its input when it has no checkboxes; otherwise it collapses the section. On collapse,
// the 'filled' marker shows when the section holds text, a checked input or agent/client items.
// The exception is the follow-up section while its first radio is checked.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n    $(\'#clientfil" +
"ters li:last-child\').effect(\'highlight\', 1500);\r\n    $(\'#addclientfilter\').val(\'\');\r\n    $(\'#a" +
"ddcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#clientslist\').hide();\r\n});\r\n$(documen" +
"t).on(\'mouseenter\', \'#clientslist\', function() {\r\n    $(\'#addclientfilter\').data(\'hide\', \'false" +
"\');\r\n});\r\n    $(document).on(\'mouseleave\', \'#clientslist\', function() {\r\n    $(\'#addclientfilte" +
"r\').data(\'hide\', \'true\');\r\n});\r\n$(document).on(\'hoverout\', \'#clientslist\', function() {\r\n    " +
"$(\'#addclientfilter\').data(\'hide\', \'false\');\r\n});\r\n$(document).on(\'focusout\', \'#addclientfilte" +
"r\', function() {\r\n    if($(this).data(\'hide\') != \'false\') $(\'#clientslist\').hide();\r\n});\r\n       " +
" \r\n$(document).on(\'click\', \'.delagentfilter, .delclientfilter\', function(e) {\r\n    e.preventDe" +
"fault();\r\n    $(this).parent().remove();\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled" +
"\');\r\n    if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n        $(\'#executefilter" +
"s\').removeAttr(\'disabled\');\r\n        $(\'#executefilters\').effect(\'highlight\', 1000);\r\n    }\r\n" +
"});\r\n$(document).on(\'click\', \'#hdMenuLeft dt.filtercategory\', function() {\r\n    if($(this).fi" +
"nd(\'span\').hasClass(\'collapsed\')) {\r\n        $(this).find(\'span\').html(\'&#x25BE;\');\r\n        $(" +
"this).find(\'span\').removeClass(\'collapsed\');\r\n        if($(\'#ticketstable\').attr(\'rel\') == \'\') " +
"$(this).next().slideDown();\r\n        else $(this).next().show();\r\n        $(this).find(\'.filter" +
"selectall\').show();\r\n        $(this).find(\'.filtercatfilled\').hide();\r\n        if($(this).ne" +
"xt().find(\'input[type=\"checkbox\"]\').length <= 0) $(this).next().find(\'input\').trigger(\'focus\');" +
"\r\n    }\r\n    else {\r\n        $(this).find(\'span\').html(\'&#x25B4;\');\r\n        $(this).find(\'sp" +
"an\').addClass(\'collapsed\');\r\n        $(this).next().slideUp();\r\n        $(this).find(\'.filtersele" +
"ctall\').hide();\r\n        if((($(this).next().find(\'input:text\').length > 0 && $(this).next().fi" +
"nd(\'input:text\').val().length > 0) || $(this).next().find(\'input:checked\').length > 0 || $(this)" +
".next().find(\'#agentfilters li\').length > 0 || $(this).next().find(\'#clientfilters li\').length > " +
"0) && !($(this).next().find(\'#followupfilters\').length > 0 && $(\"#followupfilters\").find(\'li:fir" +
"st\').find(\'input\').prop(\'checked\')))\r\n            $(this).find(\'.filtercatfilled\').show();\r\n    " +
"}\r\n});\r\n$(document).on(\'change\', \'#ticketfilters input:checkbox, #ticketfilters select\', funct" +
"ion() {\r\n    var isok = true;\r\n    var attrid = $(this).attr(\'id\');\r\n    if((attrid == \'datef" +
"romon\' || attrid == \'datetoon\') && $(this).prop(\'checked\') && $(this).next().val() == \'\') {\r\n  " +
"      isok = false;\r\n        $(this).prop(\'checked\', false);\r\n    }\r\n    if(isok) {\r\n        " +
"$(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    }\r\n\r\n    if ($(this).parent().parent()" +
".is(\'li\')) {\r\n        if ($(this).closest(\'ul\').find(\'input:checked\').length == 0) {\r\n         " +
"   $(this).closest(\'ul\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
// Ticking a date box whose input is empty unticks it again. The select-all icon follows its list:
// none checked shows the plain tick with data-sel '0', all checked shows the red tick with
// data-sel '1', and a partial selection leaves it as it was. The same test runs against the
// enclosing table when the input is not inside a list item.
__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'ul\').find(" +
"\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'ul\').parent().prev().find(" +
"\'.filterselectall\').html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\').attr(\'data-sel\', \'1\');\r\n        }\r\n    } else {\r\n        if ($(this).closest(\'tabl" +
"e\').find(\'input:checked\').length == 0) {\r\n            $(this).closest(\'table\').parent().prev()" +
".find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'table\').find" +
"(\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'table\').parent().prev().fi" +
"nd(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.JavaScript));
// Typing in any filter text box except the agent and client inputs disables the save-filter
// button. That button renames the current filter when #ticketstitle has a positive data-id.
// Otherwise it saves the current options as a new filter, after replacing double quotes in search
// with &quot; and percent-encoding the result with escape().
__w.Write("\').attr(\'data-sel\', \'1\');\r\n        }\r\n    }\r\n});\r\n$(document).on(\'keyup\', \'#ticket" +
"filters input[type=\"text\"]\', function() {\r\n    if($(this).attr(\'id\') != \'addagentfilter\' && $(" +
"this).attr(\'id\') != \'addclientfilter\') {\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disab" +
"led\');\r\n    }\r\n});\r\n$(document).on(\'click\', \'#addcustomfilter\', function(e) {\r\n    e.preven" +
"tDefault();\r\n    e.stopPropagation();\r\n    if($(\'#ticketstitle\').attr(\'data-id\') > 0) {\r\n      " +
"  StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=renamefiler&fid=\' + $(\'#ticketstitle\').attr(\'data-i" +
"d\'), \'");
__w.Write(LS.Tr.Do("Rename filter", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {" +
"\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else" +
" {\r\n                $(\'#ticketstitle\').attr(\'title\', data.Emsg).html(data.Emsg);\r\n             " +
"   setFilter(false, null);\r\n            }\r\n        });\r\n    }\r\n    else {\r\n        var filter" +
"s = getFilteredOptions();\r\n        filters.search = filters.search.replace(/\"/g, \'&quot;\'); <!" +
"-- replace quotes for JSON  /g needed for replace all -->\r\n        filters.search = escape(fi" +
"lters.search);\r\n        StandardDialog(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=\' + $(\'.selectedtab\').parent()" +
".attr(\'data-fid\'), \'");
__w.Write(LS.Tr.Do("Add custom tickets filter", LS.Tr.TranslationEncoding.JavaScript));
// After a save, any picker item with the returned id is removed, and the previous title is put
// back into the picker as an item. The picker is re-sorted with sortAlpha. The title, tooltip,
// page title and selected tab then take the new id and name from AddedRows[0], with the tab
// showing the table's data-amount count.
__w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {" +
"\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else" +
" {\r\n                $(\"#selectcustomfilter > div ul\").find(\"[data-id=\'\" + data.AddedRows[0][0] + " +
"\"\']\").remove();\r\n                setTicketsFavicon(\'book-open-bookmark.png\');\r\n              " +
"  var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\">\' + $(\'#ticketstitle\'" +
").html() + \' <a style=\"float: right;\" class=\"filterToNewTab\" href=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/Tickets.aspx?ff=\' + data.AddedRows[0][0] + \'\"><img align=\"absbottom\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=" +
"\"\"/></a></li>\');\r\n                $(\'li\', \'#selectcustomfilter > div ul\').add(newli.fadeIn(30" +
"0)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n                $(\'#ticketstitle" +
"\').attr(\'data-id\', data.AddedRows[0][0]);\r\n                $(\'#ticketstitle\').html(data.AddedRows" +
"[0][1]);\r\n                $(\'#ticketstitle\').attr(\'title\', $(\"<div/>\").html(data.AddedRows[0][1])" +
".text());\r\n                $(\'#delcustomfilter\').css(\'display\', \'\');\r\n                document.ti" +
"tle = data.AddedRows[0][1];\r\n                $(\'.selectedtab a:first-child\').html(\'<img width=\"" +
"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
// The predefined-filter picker toggles on click. Choosing an entry posts checkfilteropen. An Error
// or empty Emsg applies the filter here through setFilter(true, element) and renames the selected
// tab's menu item. Any other Emsg sends the page to Tickets.aspx with fid set to that value.
__w.Write("images/book-open-bookmark.png\"> \' + data.AddedRows[0][1] + \'&nbsp;<span class=\"otherfilt" +
"eramount\">(\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n            }\r\n        }," +
" \'");
__w.Write(LS.Tr.Do("Save", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\', filters);\r\n    }\r\n});\r\n\r\n// select predefined filter\r\n$(document).on(\'click\', \'#se" +
"lectcustomfilter\', function() {\r\n    if ($(this).hasClass(\'expanded\')) {\r\n        $(this).find" +
"(\'div\').slideUp(\'fast\');\r\n        $(this).removeClass(\'expanded\');\r\n    }\r\n    else {\r\n     " +
"   $(this).find(\'div\').slideDown(\'fast\');\r\n        $(this).addClass(\'expanded\');\r\n    }\r\n});\r" +
"\n        \r\n$(document).on(\'click\', \'#selectcustomfilter > div ul li\', function(e) {\r\n    var e" +
"lement = $(this);\r\n    $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkfilteropen\', {filterid: element.attr(\'data-id" +
"\')}, function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error || data.Emsg === " +
"\'\') {\r\n            $(\'#ticketstable\').attr(\'rel\', \'\');\r\n            var clone = element.clo" +
"ne();\r\n            clone.find(\'a\').remove();\r\n            $(\'.hdfiltermenuitem[data-id=\"\' + $" +
"(\'.selectedtab\').parent().attr(\'data-fid\') + \'\"] a\').text(clone.html());\r\n            setFilter(t" +
"rue, element);\r\n            $(\'#executefilters\').attr(\'disabled\', \'disabled\');\r\n        }\r\n    " +
"    else {\r\n            window.location = \'");
__w.Write(LS.General.PathPrefix());
// setFilter hides the delete button for tabs, for ids '0' and '-1', and for entries without
// data-edit '1'. It fetches getcustomfilter with istab 0 and the entry's id, or istab 1 and the
// tab's data-fid. It then calls setFilterContinued before getTickets, so the form is refilled
// before getFilteredOptions reads it.
__w.Write("helpdesk/Tickets.aspx?fid=\' + data.Emsg;\r\n        }\r\n    });\r\n    \r\n});\r\n\r\n$(document" +
").on(\'change\', \'input[name=followupfilter]\', function() {\r\n    $(\'#addcustomfilter\').attr(\'disab" +
"led\', \'disabled\');\r\n});\r\n        \r\nfunction setFilter(isfilter, element) {\r\n    if(!isfilter" +
" || element.data(\'id\') == \'0\' || element.data(\'id\') == \'-1\' || element.attr(\'data-edit\') != \'1" +
"\') {\r\n        $(\'#delcustomfilter\').hide();\r\n    }\r\n    else {\r\n        $(\'#delcustomfilter\'" +
").show();\r\n    }\r\n    $.get(\'");
__w.Write(LS.General.PathPrefix());
// setFilterContinued resets the filter controls and refills them. AddedRows[0][3] is a comma list:
// flag digits, then sort column, order and page size. Example '201000000,3,desc,50' gives
// follow-up radio 2, assigned off (digit 1) and unassigned on (digit 2). parseInt of the text
// after the first digit is 1000000 > 0, so the other-filters section opens. It also gives sort
// item Li3, descending, 50 per page. If no follow-up radio matches, radio 0 is checked. Rows 1 to
// 5 list ids for status, type, priority, team and source.
__w.Write("helpdesk/HelpdeskActions.aspx?action=getcustomfilter&istab=\' + (isfilter ? 0 : 1) + \'&" +
"id=\' + (isfilter ? element.attr(\'data-id\') : $(\'.selectedtab\').parent().attr(\'data-fid\')), function" +
"(data) {\r\n        setFilterContinued(data, isfilter, element);\r\n        getTickets();\r\n    });" +
"\r\n}\r\n        \r\nfunction setFilterContinued(data, isfilter, element) {\r\n    data = JSON.parse" +
"(data);\r\n    if(data.Error) {\r\n        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n    }\r\n    e" +
"lse {\r\n        $(\'#ticketFilter\').val(data.AddedRows[0][1]);\r\n        $(\'#otherfilters input\')" +
".prop(\'checked\', false);\r\n        $(\'#ticketfilters input\').prop(\'checked\', false);\r\n        $" +
"(\'#agentfilters li\').remove();\r\n        $(\'#clientfilters li\').remove();\r\n        $(\'#datefrom" +
"filter\').val(\'\');\r\n        $(\'#datetofilter\').val(\'\');\r\n\r\n        if((data.AddedRows[0][3].subs" +
"tring(0,1) != \'0\' && $(\'#followupfilters\').parent().css(\'display\') == \'none\') || (data.AddedRows" +
"[0][3].substring(0,1) == \'0\' && $(\'#followupfilters\').parent().css(\'display\') != \'none\')) $(\'#fo" +
"llowupfilters\').parent().prev().trigger(\'click\');\r\n        $(\'input[name=followupfilter][value=" +
"\' + data.AddedRows[0][3].substring(0,1) + \']\').prop(\'checked\', true);\r\n        if (!($(\'input[" +
"name=followupfilter][value=0]\').prop(\'checked\') || $(\'input[name=followupfilter][value=1]\').prop(" +
"\'checked\') || $(\'input[name=followupfilter][value=2]\').prop(\'checked\') || $(\'input[name=followupf" +
"ilter][value=3]\').prop(\'checked\'))) $(\'input[name=followupfilter][value=0]\').prop(\'checked\', true" +
");\r\n                    \r\n        if((parseInt(data.AddedRows[0][3].substring(1)) > 0 && $(\'#otherf" +
"ilters\').parent().css(\'display\') == \'none\') || (parseInt(data.AddedRows[0][3].substring(1)) == 0 &" +
"& $(\'#otherfilters\').parent().css(\'display\') != \'none\')) $(\'#otherfilters\').parent().prev().trig" +
"ger(\'click\');\r\n        $(\'#otherfilters #assigned\').prop(\'checked\', data.AddedRows[0][3].substring" +
"(1,2) == \'1\' ? true : false);\r\n        $(\'#otherfilters #unassigned\').prop(\'checked\', data.AddedRo" +
"ws[0][3].substring(2,3) == \'1\' ? true : false);\r\n        $(\'#otherfilters #related\').prop(\'checke" +
"d\', data.AddedRows[0][3].substring(3,4) == \'1\' ? true : false);\r\n        $(\'#otherfilters #isspam" +
"\').prop(\'checked\', data.AddedRows[0][3].substring(4,5) == \'1\' ? true : false);\r\n        $(\'#othe" +
"rfilters #slaovertime\').prop(\'checked\', data.AddedRows[0][3].substring(5,6) == \'1\' ? true : false);" +
"\r\n        $(\'#otherfilters #subscribedfilter\').prop(\'checked\', data.AddedRows[0][3].substring(6,7" +
") == \'1\' ? true : false);\r\n        $(\'#otherfilters #agentinit\').prop(\'checked\', data.AddedRows[0" +
"][3].substring(7,8) == \'1\' ? true : false);\r\n        $(\'#otherfilters #unanswered\').prop(\'checked" +
"\', data.AddedRows[0][3].substring(8,9) == \'1\' ? true : false);\r\n\r\n        //state\r\n        if(d" +
"ata.AddedRows[1].length > 0 && $(\'#statusfilters\').parent().css(\'display\') == \'none\') $(\'#status" +
"filters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[1].length == 0 && $(" +
"\'#statusfilters\').parent().css(\'display\') != \'none\') $(\'#statusfilters\').parent().prev().trigger(" +
"\'click\');\r\n        for(var i = 0; i < data.AddedRows[1].length; i++) {\r\n            $(\'#statusfi" +
"lters #status\' + data.AddedRows[1][i]).prop(\'checked\', true);\r\n        }\r\n                    " +
"\r\n        //type\r\n        if(data.AddedRows[2].length > 0 && $(\'#typefilters\').parent().css(\'di" +
"splay\') == \'none\') $(\'#typefilters\').parent().prev().trigger(\'click\');\r\n        else if(data.A" +
"ddedRows[2].length == 0 && $(\'#typefilters\').parent().css(\'display\') != \'none\') $(\'#typefilters\')" +
".parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[2].length; i++) {\r\n" +
"            $(\'#typefilters #type\' + data.AddedRows[2][i]).prop(\'checked\', true);\r\n        }\r\n  " +
"               \r\n        //priority\r\n        if(data.AddedRows[3].length > 0 && $(\'#priorityfil" +
"ters\').parent().css(\'display\') == \'none\') $(\'#priorityfilters\').parent().prev().trigger(\'click\')" +
";\r\n        else if(data.AddedRows[3].length == 0 && $(\'#priorityfilters\').parent().css(\'display\'" +
") != \'none\') $(\'#priorityfilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i <" +
" data.AddedRows[3].length; i++) {\r\n            $(\'#priorityfilters #priority\' + data.AddedRows[3" +
"][i]).prop(\'checked\', true);\r\n        }\r\n                    \r\n        //team\r\n        if(data.Ad" +
"dedRows[4].length > 0 && $(\'#teamfilters\').parent().css(\'display\') == \'none\') $(\'#teamfilters\').pa" +
"rent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[4].length == 0 && $(\'#teamfilters\'" +
").parent().css(\'display\') != \'none\') $(\'#teamfilters\').parent().prev().trigger(\'click\');\r\n        " +
"for(var i = 0; i < data.AddedRows[4].length; i++) {\r\n            $(\'#teamfilters #team\' + data.Ad" +
"dedRows[4][i]).prop(\'checked\', true);\r\n        }\r\n\r\n        //source\r\n        if(data.AddedRows[" +
"5].length > 0 && $(\'#sourcefilters\').parent().css(\'display\') == \'none\') $(\'#sourcefilters\').parent" +
"().prev().trigger(\'click\');\r\n        else if(data.AddedRows[5].length == 0 && $(\'#sourcefilters\').par" +
"ent().css(\'display\') != \'none\') $(\'#sourcefilters\').parent().prev().trigger(\'click\');\r\n        for" +
"(var i = 0; i < data.AddedRows[5].length; i++) {\r\n            $(\'#sourcefilters #source\' + data.A" +
"ddedRows[5][i]).prop(\'checked\', true);\r\n        }\r\n\r\n        //agents\r\n        if(data.AddedRows[7" +
"].length > 0 && data.AddedRows[7][0] != \'\' && $(\'#agentfilters\').parent().css(\'display\') == \'none\'" +
") $(\'#agentfilters\').parent().prev().trigger(\'click\');\r\n        else if((data.AddedRows[7].length " +
"== 0 || data.AddedRows[7][0] == \'\') && $(\'#agentfilters\').parent().css(\'display\') != \'none\') $(\'" +
"#agentfilters\').parent().prev().trigger(\'click\');\r\n        $(\'#agentfilters\').html(\'\');\r\n       " +
" for(var i = 0; i < data.AddedRows[7].length; i++) {\r\n            if(data.AddedRows[7][i] != \'\')\r\n  " +
"              $(\'#agentfilters\').append(\'<li data-id=\"\' + $(\"<div/>\").text(data.AddedRows[7][i]).h" +
"tml() + \'\">\' + $(\"<div/>\").text(data.AddedRows[7][i]).html() + \'&nbsp;<a style=\"float: right; mar" +
"gin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
// Each of those five sections is opened when its list has ids and closed when it is empty, by
// clicking the header only when its visibility disagrees. Then #status<id>, #type<id> and so on
// are checked. Agents (row 7) are rebuilt from scratch, skipping empty strings; the section counts
// as empty when its first entry is ''. Here data-id is the HTML-escaped name, while typed entries
// use the encodeURI form.
__w.Write(LS.General.PathPrefix());
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        }\r\n        " +
"            \r\n        //clients\r\n        if(data.AddedRows[8].length > 0 && data.AddedRows[8]" +
"[0] != \'\' && $(\'#clientfilters\').parent().css(\'display\') == \'none\') $(\'#clientfilters\').parent()" +
".prev().trigger(\'click\');\r\n        else if((data.AddedRows[8].length == 0 || data.AddedRows[8][0] =" +
"= \'\') && $(\'#clientfilters\').parent().css(\'display\') != \'none\') $(\'#clientfilters\').parent().prev()" +
".trigger(\'click\');\r\n        $(\'#clientfilters\').html(\'\');\r\n        for(var i = 0; i < data.AddedR" +
"ows[8].length; i++) {\r\n            if(data.AddedRows[8][i] != \'\') {\r\n                var li = \'<li" +
" data-id=\"\' + $(\"<div/>\").text(data.AddedRows[8][i]).html() + \'\">\' + $(\"<div/>\").text(data.Added" +
"Rows[8][i]).html();\r\n                li += \'&nbsp;<a style=\"float: right; margin-right: 2px;\" href" +
"=\"#\" class=\"delclientfilter\">&nbsp;<img  src=\"");
// Clients (row 8) are rebuilt the same way. Custom fields (row 9) are 'id|||value' strings: the
// matching box is ticked, its input shown and given the HTML-decoded value, e.g. '7|||a &amp; b'
// sets field 7 to 'a & b'. Each multiselect then marks every cell whose text equals one of the
// comma-separated values in the input after it. Row 11, when present, is the '|' list of shown
// columns, whose count goes into #showncustomfields.
__w.Write(LS.General.PathPrefix());
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a>\';\r\n                $(\'#clientf" +
"ilters\').append(li + \'<\\/li>\');\r\n            }\r\n        }\r\n                    \r\n        //cust" +
"om fields\r\n        $(\'#customfieldsfilters\').find(\'label\').next().hide();\r\n        if(data.Add" +
"edRows[9].length > 0 && $(\'#customfieldsfilters\').parent().css(\'display\') == \'none\') $(\'#customfie" +
"ldsfilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[9].length == 0 && $" +
"(\'#customfieldsfilters\').parent().css(\'display\') != \'none\') $(\'#customfieldsfilters\').parent().pre" +
"v().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[9].length; i++) {\r\n            $(" +
"\'#customfieldsfilters\').find(\'[data-id=\"\' + data.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'lab" +
"el input\').prop(\'checked\', true);\r\n            $(\'#customfieldsfilters\').find(\'[data-id=\"\' + dat" +
"a.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'label\').next().show();\r\n            $(\'#customfie" +
"ldsfilters\').find(\'[data-id=\"\' + data.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'label\').next(" +
").find(\'input, select\').val(htmlDecode(data.AddedRows[9][i].split(\'|||\')[1]));\r\n        }\r\n    " +
"    var multiselects = $(\'#customfieldsfilters\').find(\'.multiselect\');\r\n        $.each(multis" +
"elects, function() {\r\n            var multiselect = $(this);\r\n            var values = multiselect" +
".next().val().split(\",\");\r\n            $.each(values, function() {\r\n                var value = thi" +
"s;\r\n                var selectedElement = multiselect.find(\"tr td\").filter(function(){if($(this)" +
".text() == htmlDecode(value)) return true;});\r\n                selectedElement.addClass(\'checked\')" +
";\r\n            });\r\n        });\r\n\r\n        customfieldsshown = data.AddedRows.length > 11 ? data.A" +
"ddedRows[11][0] : \'\';\r\n        if(data.AddedRows.length < 12 || data.AddedRows[11][0] == \'\') $(\'#s" +
"howncustomfields span\').html(0);\r\n        else $(\'#showncustomfields span\').html(data.AddedRows[1" +
"1][0].split(\'|\').length);\r\n\r\n        //search\r\n        if(data.AddedRows[10] != \'\' && $(\'#tick" +
"etsearchleft\').parent().parent().css(\'display\') == \'none\') $(\'#ticketsearchleft\').parent().parent" +
"().prev().trigger(\'click\');\r\n        else if(data.AddedRows[10] == \'\' && $(\'#ticketsearchleft\').par" +
"ent().parent().css(\'display\') != \'none\') $(\'#ticketsearchleft\').parent().parent().prev().trigger(" +
"\'click\');\r\n        $(\'#ticketsearchleft\').val($(\"<div/>\").html($(\"<div/>\").html(data.AddedRows[1" +
"0]).text()).text());\r\n\r\n        $(\'#datefromfilter\').val(data.AddedRows[0][1]);\r\n        $(\'#dat" +
"efromon\').prop(\'checked\', data.AddedRows[0][1] != \'\');\r\n        $(\'#datetofilter\').val(data.AddedR" +
"ows[0][2]);\r\n        $(\'#datetoon\').prop(\'checked\', data.AddedRows[0][2] != \'\');\r\n        if((dat" +
"a.AddedRows[0][1] != \'\' || data.AddedRows[0][2] != \'\') && $(\'#datefilterdd\').css(\'display\') == \'no" +
"ne\') $(\'#datefilterdd\').prev().trigger(\'click\');\r\n        else if((data.AddedRows[0][1] == \'\' && d" +
"ata.AddedRows[0][2] == \'\') && $(\'#datefilterdd\').css(\'display\') != \'none\') $(\'#datefilterdd\').prev" +
"().trigger(\'click\');\r\n                \r\n        if(isfilter) {\r\n            var filtertxt = eleme" +
"nt.clone();\r\n            filtertxt.find(\'img\').remove();\r\n            setTicketsFavicon(\'book-op" +
"en-bookmark.png\');\r\n            var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(\'data-id\') + " +
"\'\" data-edit=\"\' + $(\'#ticketstitle\').attr(\'data-edit\') + \'\">\' + $(\'#ticketstitle\').html() + \' <a " +
"style=\"float: right;\" class=\"filterToNewTab\" href=\"");
__w.Write(LS.General.PathPrefix());
// Row 10 is the search text, decoded from HTML twice. The dates come from AddedRows[0][1] and
// [0][2]; each ticks its box when non-empty, and the date section opens when either is set. For a
// saved filter, the current title goes back into the picker and the chosen entry's text, without
// images, becomes the title. Its data-id and data-edit are copied across, and the entry is removed
// from the picker.
__w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"absbot" +
"tom\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" title=" +
"\"Open in new tickets tab\" alt=\"\"/></a></li>\');\r\n            $(\'li\', \'#selectcustomfilter > d" +
"iv ul\').add(newli.fadeIn(300)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n      " +
"      $(\'#ticketstitle\').html(filtertxt.html());\r\n            $(\'#ticketstitle\').attr(\'title\', $(" +
"\"<div/>\").html(filtertxt.html()).text());\r\n            $(\'#ticketstitle\').attr(\'data-id\', elemen" +
"t.attr(\'data-id\'));\r\n            $(\'#ticketstitle\').attr(\'data-edit\', element.attr(\'data-edit" +
"\'));\r\n            element.remove();\r\n        }\r\n\r\n        var order = data.AddedRows[0][3].split" +
"(\',\');\r\n        $(\'#sortlist li\').removeClass(\'active\');\r\n        $(\'#sortlist li#Li\' + order[1" +
"]).addClass(\'active\');\r\n        $(\'#sortbtncurrent\').html($(\'<div/>\').text(\'");
// Sort settings come from the comma parts split above. order[1] selects #Li<n> and fills
// #sortcolumn. order[2], compared with 'asc' after lower-casing, picks the order icon, and any
// other value means descending.
__w.Write(LS.Tr.Do("Sort", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\').html() + \':&nbsp;<span id=\"sortbtncurrentspan\" style=\"font-weight: normal;\">\' + $(" +
"\'#sortlist li#Li\' + order[1] + \' span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n        $(\'#sortcol" +
"umn\').val(order[1]);\r\n\r\n        if(order[2].toLowerCase() == \"asc\") {\r\n            $(\'#sorto" +
"rder\').attr(\'data-sortorder\', \'asc\'); \r\n            $(\'#sortorder\').html(\'<img align=\"absbotto" +
"m\" alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/sort_incr.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Sort A to Z", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\'));\r\n        }\r\n        else {\r\n            $(\'#sortorder\').attr(\'data-sortorder\', " +
"\'desc\');\r\n            $(\'#sortorder\').html(\'<img align=\"absbottom\" alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
__w.Write(LS.Tr.Do("Sort Z to A", LS.Tr.TranslationEncoding.JavaScript));
// order[3] becomes the page size. The selectpicker is refreshed and widened to 80 px unless
// $.browser.msie reports version 7. The delete button shows when the title's data-id is not '0'.
// sortAlpha compares lower-cased HTML and returns 1 or -1, never 0. :Contains matches text
// case-insensitively. The filter-menu button opens or closes every category whose state differs.
// On resize, each colour block's parent gets both children's widths plus 10 px, and the table's
// minimum width is the window width minus menu width minus 2 px.
__w.Write("\'));\r\n        }\r\n\r\n        $(\'#ticketsperpage\').val(order[3]);\r\n        if (!($.brow" +
"ser.msie  && parseInt($.browser.version, 10) === 7)) {\r\n            $(\'#ticketsperpage\').selectpic" +
"ker(\'refresh\');\r\n            $(\'#ticketsperpage\').next().css(\'width\', \'80px\');\r\n        }\r\n    " +
"            \r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n                    \r\n        if" +
"($(\'#ticketstitle\').attr(\'data-id\') != \'0\') $(\'#delcustomfilter\').show();\r\n    }\r\n}\r\n        " +
"\r\nfunction sortAlpha(a,b){  \r\n    return a.innerHTML.toLowerCase() > b.innerHTML.toLowerCase() ?" +
" 1 : -1;  \r\n}\r\n      \r\njQuery.expr[\':\'].Contains = function (a, i, m) {\r\n    return (a.textCon" +
"tent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n};\r\n\r\n$(document" +
").on(\'click\', \'#ticketfiltermenu\', function() {\r\n    if($(this).hasClass(\'expanded\')) {\r\n      " +
"  $(\'.filtercategory\').each(function() {\r\n            if(!$(this).find(\'span\').hasClass(\'collaps" +
"ed\')) $(this).trigger(\'click\');\r\n        });\r\n        $(this).find(\'span\').html(\'&#x25B4;\');\r\n " +
"       $(this).removeClass(\'expanded\');\r\n    }\r\n    else {\r\n        $(\'.filtercategory\').each(f" +
"unction() {\r\n            if ($(this).find(\'span\').hasClass(\'collapsed\')) $(this).trigger(\'click\')" +
";\r\n        });\r\n        $(this).find(\'span\').html(\'&#x25BE;\');\r\n        $(this).addClass(\'expan" +
"ded\');\r\n    }\r\n});\r\n    \r\n$(window).resize(function() {\r\n    //$(\'#hdcontent\').css(\'width\', " +
"$(window).width() - ($(\'#hdMenuLeft\').css(\'display\') != \'none\' ? ($(\'#hdMenuLeft\').width() + 25) " +
": 15) + 23 + \'px\');\r\n    $(\'.customfielddivcolor\').each(function() {\r\n        $(this).parent()." +
"css(\'width\', (parseInt($(this).width()) + parseInt($(this).next().width()) + 10) + \'px\');\r\n    }" +
");\r\n    $(\'#fastactionsbar > div:nth-child(2)\').css(\'width\', \'212px\');\r\n    $(\'#ticketstable" +
"\').css({\'min-width\': (parseInt($(window).width()) - parseInt($(\'#hdMenuLeft\').width()) - 2) + " +
"\'px\', \'width\': \'auto\'});\r\n    setFakeHeader();\r\n    \r\n    if($(\'#newtabdiv\').length > 0" +
") $(\'#newtabdiv\').css(\'height\', parseInt($(\'body\').height()) - 134 + \'px\');\r\n});\r\n\r\nfunction s" +
"etFakeHeader() {\r\n    clearTimeout(window.fakeHeader);\r\n    window.fakeHeader = setTimeout(func" +
"tion() {\r\n        var fakeheader = $(\'#ticketstable thead\').clone();\r\n        if(fakeheader.ht" +
"ml() != undefined) {\r\n            $(\'#ticketstable thead tr:first-child th\').each(function() {\r" +
"\n                fakeheader.find(\'th:nth-child(\' + ($(this).index() + 1) + \')\').css(\'width\', $(th" +
"is).width() + \'px\');\r\n            });\r\n            $(\'#fakeheader\').remove();\r\n            $(\'" +
"body\').append($(\'<table id=\"fakeheader\" style=\"top:\' + parseInt($(\'#hdcontent\').offset() === und" +
"efined ? 0 : (parseInt($(\'#hdcontent\').offset().top)) - 1) + \'px; width:\' + $(\'#ticketstable\').wi" +
"dth() + \'px; display: none;\"><thead>\' + fakeheader.html() + \'</thead></table>\'));\r\n        \r\n   " +
"         setTimeout(function() {\r\n                $(document).trigger(\'scroll\');\r\n            }" +
", 10);\r\n        }\r\n    }, 100);\r\n}\r\n\r\n$(document).on(\'mouseover\', \'#agentslist li, #clientslist" +
" li\', function() {\r\n    $(this).parent().find(\'li\').removeClass(\'selectedfilterlistitem\');\r\n    $" +
"(this).addClass(\'selectedfilterlistitem\');\r\n    $(this).parent().parent().prev().val($(this).ht" +
"ml());\r\n});\r\n    \r\n$(document).on(\'click\', \'.datepicker\', function () { $(\'#ui-datepicker-div" +
"\').css(\'z-index\', \'101\'); });\r\n    \r\n$(document).on(\'mousedown\', \'#ticketstable tr input, #ti" +
"cketstable tr a, .clientname, .fastticketoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopP" +
"ropagation();\r\n});\r\n$(document).on(\'click\', \'#ticketstable tr input, #ticketstable tr a, .clie" +
"ntname, .fastticketoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopPropagation();\r\n});\r" +
"\n$(document).on(\'dblclick\', \'#ticketstable tr input, #ticketstable tr a, .clientname, .fasttick" +
"etoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n    \r\n$(documen" +
"t).on(\'click\', \'#ticketstable tr\', function(e) {\r\n    var ticketlink = $(this).find(\'.subject\')." +
"is(\'a\') ? $(this).find(\'.subject\').attr(\'href\') : $(this).find(\'.subject\').parent().attr(\'href\');\r" +
"\n    if(ticketlink != undefined && ticketlink != \'\') {\r\n        if (e.ctrlKey) window.open(tick" +
"etlink, \'_blank\');\r\n        else if (e.which === 1) window.location = ticketlink;\r\n    }\r\n});\r" +
"\n\r\n$(document).on(\'mousedown\', \'#ticketstable tbody tr\', function(e) {\r\n    var ticketlink =" +
" $(this).find(\'.subject\').is(\'a\') ? $(this).find(\'.subject\').attr(\'href\') : $(this).find(\'.subjec" +
"t\').parent().attr(\'href\');\r\n    if(ticketlink != undefined && ticketlink != \'\') {\r\n        if (" +
"e.which === 2) window.open(ticketlink, \'_blank\');\r\n    }\r\n});\r\n\r\n$(document).on(\'keypress\', " +
"\'#ticketsearchleft\', function(e) {\r\n    if (e.which === 13) {\r\n        e.preventDefault();\r\n    " +
"    if($(\'#ticketsearchleft\').val()[0] == \'#\' && $.isNumeric($(\'#ticketsearchleft\').val().substr" +
"ing(1, $(\'#ticketsearchleft\').val().length))) {\r\n            var srchlnk = \'");
// setFakeHeader waits 100 ms, restarting on each call. It then clones the table head, copies each
// header cell's width, and replaces #fakeheader with a hidden copy 1 px above #hdcontent's top, or
// at 0 when that is absent; a scroll event follows 10 ms later. Clicks on row inputs and links
// stop there, so the row handlers, which open the subject link (Ctrl-click or middle button opens
// a new window), do not fire. Enter with '#1234' in the left search opens ticket 1234.
__w.Write(LS.General.PathPrefix());
// Any other Enter in the left search enables and clicks the execute button. Choosing a page from
// the selector sets window.currentpage to it and reloads that page, through performSearch when the
// search table has rows. displayFilter maps negative ids to 0. When the title shows a different
// id, it swaps the title with that picker entry, the way setFilterContinued does.
__w.Write("helpdesk/ticket.aspx?tid=\' + $(\'#ticketsearchleft\').val().substring(1, $(\'#ticketsearch" +
"left\').val().length);\r\n            $(\"#hdsrchloading\").show();\r\n            $(\"#hdsrchloading2" +
"\").show();\r\n            window.location = srchlnk;\r\n        }\r\n        else {\r\n            $(" +
"\'#executefilters\').prop(\'disabled\', false);\r\n            $(\'#executefilters\').trigger(\'click\');" +
"\r\n        }\r\n    }\r\n});\r\n\r\n$(document).on(\'change\', \'#pageselect\', function() {\r\n    windo" +
"w.currentpage = $(this).val();\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(" +
"\'#ticketstable\').attr(\'rel\', \'\');\r\n    if($(\"#searchtable tr\").length > 0) { $(\'#ticketstable" +
"\').attr(\'rel\', \'\'); performSearch(); }\r\n    else { $(\'#ticketstable\').attr(\'rel\', \'\'); getTick" +
"ets(true); }\r\n});\r\n    \r\nfunction displayFilter(filterid) {\r\n    if(filterid < 0) filterid = " +
"0;\r\n    if($(\'#ticketstitle\').attr(\'data-id\') != filterid) {\r\n        var element = $(\'#selectcu" +
"stomfilter ul li[data-id=\"\' + filterid + \'\"]\');\r\n        if(element.data(\'id\') == \'0\' || elemen" +
"t.data(\'id\') == \'-1\' || element.attr(\'data-edit\') != \'1\') {\r\n            $(\'#delcustomfilter\').h" +
"ide();\r\n        }\r\n        else {\r\n            $(\'#delcustomfilter\').show();\r\n        }\r\n    " +
"    var filtertxt = element.clone();\r\n        filtertxt.find(\'img\').remove();\r\n        setTickets" +
"Favicon(\'book-open-bookmark.png\');\r\n        var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(" +
"\'data-id\') + \'\" data-edit=\"\' + $(\'#ticketstitle\').attr(\'data-edit\') + \'\">\' + $(\'#ticketstitle\')" +
".html() + \' <a style=\"float: right;\" class=\"filterToNewTab\" href=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"absbottom" +
"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" title=\"Ope" +
"n in new tickets tab\" alt=\"\"/></a></li>\');\r\n        $(\'li\', \'#selectcustomfilter > div ul\').ad" +
"d(newli.fadeIn(300)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n        $(\'#tick" +
"etstitle\').html(filtertxt.html());\r\n        $(\'#ticketstitle\').attr(\'title\', $(\"<div/>\").html(filte" +
"rtxt.html()).text());\r\n        $(\'#ticketstitle\').attr(\'data-id\', element.attr(\'data-id\'));\r\n      " +
"  $(\'#ticketstitle\').attr(\'data-edit\', element.attr(\'data-edit\'));\r\n        element.remove();\r\n" +
"    }\r\n    if(filterid == 0) {\r\n        $(\'#ticketstitle\').text(\'");
// For id 0, including any negative id mapped to it, the title and its tooltip become 'All tickets
// (filtered)'.
__w.Write(LS.Tr.Do("All tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" (");
__w.Write(LS.Tr.Do("filtered", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(")\');\r\n        $(\'#ticketstitle\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("All tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(" (");
__w.Write(LS.Tr.Do("filtered", LS.Tr.TranslationEncoding.JavaScript));
// The select-all toggle flips data-sel between '0' and '1', sets every input in the next section
// to match, and swaps the icon and tooltip. It then fires change on the checkboxes so the execute
// button and select-all state update as they would for manual clicks.
__w.Write(")\');\r\n    }\r\n}\r\n    \r\n$(document).on(\'click\', \'.filterselectall\', function(e) {\r\n  " +
"  e.preventDefault();\r\n    e.stopPropagation();\r\n    if($(this).attr(\'data-sel\') == \'0\') {\r\n  " +
"      $(this).parent().next().find(\'input\').prop(\'checked\', true);\r\n        $(this).attr(\'data-" +
"sel\', \'1\');\r\n        $(this).html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\');\r\n    }\r\n    else {\r\n        $(this).parent().next().find(\'input\').prop(\'checked\', f" +
"alse);\r\n        $(this).attr(\'data-sel\', \'0\');\r\n        $(this).html(\'<img alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\');\r\n    }\r\n    $(this).parent().next().find(\'input:checkbox\').trigger(\'change\');\r\n});" +
"\r\n    \r\nfunction setTicketsFavicon(img) {\r\n    ");
// setTicketsFavicon has a body only for agent=1 requests; otherwise it is emitted empty and calls
// to it do nothing. The shortcut-icon href is pointed at the given file under images/, then the
// link element is removed and a clone of it appended to head.
if (Request["agent"] == "1") {
__w.Write("\r\n        $(\'link[rel=\"shortcut icon\"]\').attr(\'href\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("images/\' + img);\r\n        var link = $(\'link[rel=\"shortcut icon\"]\').clone();\r\n        " +
"$(\'link[rel=\"shortcut icon\"]\').remove();\r\n        document.getElementsByTagName(\'head\')[0].appen" +
"dChild(link.get(0));\r\n    ");
}
// Shift-click range selection: lastChecked is the last box clicked. The rows from it up to, but
// not including, the new box take the new box's state, and the clicked box keeps the state the
// click gave it. Example: last in row index 2, Shift-click checks index 5, so the loop runs i =
// 2..4 and sets nth-child 3, 4 and 5. Ticking a custom-field box shows and focuses its value
// input, and unticking hides it.
__w.Write("\r\n}\r\n\r\n$(document).on(\'mousedown\', \'.checkticket, .checktickettd\', function(e) {\r\n   " +
" e.stopPropagation();\r\n});\r\n$(document).on(\'dblclick\', \'.checkticket, .checktickettd\', function(" +
"e) {\r\n    e.stopPropagation();\r\n});\r\n    \r\n$(document).on(\'click\', \'#clearagentfilter\', function(e" +
") {\r\n    $(\'#addagentfilter\').val(\'\');\r\n    $(\'#agentslist\').hide();\r\n});\r\n$(document).on(\'cl" +
"ick\', \'#clearclientfilter\', function(e) {\r\n    $(\'#addclientfilter\').val(\'\');\r\n    $(\'#clients" +
"list\').hide();\r\n});\r\nvar lastChecked;\r\n$(document).on(\'click\', \'.checkticket\', function(e) {\r\n " +
"   var check = $(this).prop(\'checked\');\r\n        \r\n    if(e.shiftKey) {\r\n        var index =" +
" $(this).closest(\'tr\').index();\r\n        if (lastChecked) {\r\n            var lastCheckedIndex =" +
" lastChecked.closest(\'tr\').index();\r\n            if (index > lastCheckedIndex) {\r\n                " +
"for (var i = lastCheckedIndex; i < index; i++) {\r\n                    if (check) {\r\n               " +
"         $(\'#ticketstable tr:nth-child(\' + (i + 1) + \')\').find(\'.checkticket\').prop(\'checked\', " +
"true);\r\n                    }\r\n                    else {\r\n                        $(\'#ticke" +
"tstable tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', false);\r\n            " +
"        }\r\n                }\r\n            } else if (index < lastCheckedIndex) {\r\n              " +
"  for (var i = lastCheckedIndex; i > index; i--) {\r\n                    if (check) {\r\n              " +
"          $(\'#ticketstable tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', tr" +
"ue);\r\n                    }\r\n                    else {\r\n                        $(\'#ticketsta" +
"ble tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', false);\r\n                    }" +
"\r\n                }\r\n            }\r\n        }\r\n    }\r\n    lastChecked = $(this);\r\n});\r\n\r\n$(doc" +
"ument).on(\'change\', \'#customfieldsfilters input:checkbox\', function() {\r\n    if ($(this).prop(\'c" +
"hecked\')) {\r\n        $(this).parent().next().show();\r\n        $(this).parent().next().find(\'inpu" +
"t[type=\"text\"]\').trigger(\'focus\');\r\n    }\r\n    else $(this).parent().next().hide();\r\n});\r\n\r" +
"\n$(document).on(\'click\', \'#executefilters\', function(e) {\r\n    e.preventDefault();\r\n    if($(\'#" +
"addagentfilter\').val() != \'\') {\r\n        $(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(" +
"\'#addagentfilter\').val()) + \'\">\' + $(\'<div/>\').text($(\'#addagentfilter\').val()).html() + \'&nb" +
"sp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagent" +
"filter\">&nbsp;<img  src=\"");
__w.Write(LS.General.PathPrefix());
// Before filtering, #executefilters turns any text left in the agent and client inputs into list
// items, as Enter would, so names typed but not yet added still count. The client item built here
// carries the delagentfilter class, and the delete handler matches both classes, so it stays
// removable.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#agentfilter" +
"s li:last-child\').effect(\'highlight\', 1500);\r\n        $(\'#addagentfilter\').val(\'\');\r\n        $" +
"(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.agentstimeout);\r" +
"\n        $(\'#agentslist\').hide();\r\n    }\r\n    if($(\'#addclientfilter\').val() != \'\') {\r\n     " +
"   $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(\'#addclientfilter\').val()) + \'\">\' + " +
"$(\'<div/>\').text($(\'#addclientfilter\').val()).html() + \'&nbsp;<a style=\"float: right; margin-rig" +
"ht: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
__w.Write(LS.General.PathPrefix());
// A ticked date is accepted only if it contains '-' or '/', parses with the user's format without
// giving NaN, and is not before 1970, since a negative getTime() is rejected. Example: '5' fails
// the separator test and shows 'Invalid start date' before any parsing happens.
__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#clientfil" +
"ters li:last-child\').effect(\'highlight\', 1500);\r\n        $(\'#addclientfilter\').val(\'\');\r\n    " +
"    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.clientstime" +
"out);\r\n        $(\'#clientslist\').hide();\r\n    }\r\n\r\n    if ($(\'#datefromon\').prop(\'checked\') " +
"&& $(\'#datefromfilter\').val() != \'\' && (($(\'#datefromfilter\').val().indexOf(\'-\') == -1 && $(\'" +
"#datefromfilter\').val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
// The current user's JDateFormat is written as the format string for jQuery UI
// datepicker.parseDate. The same value is written into every date check in this script, so dates
// typed in that format parse consistently.
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datefromfilter\').val())) || jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datefromfilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
__w.Write(LS.Tr.Do("Invalid start date", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\', \'Info\', \'info\');\r\n    }\r\n    else if ($(\'#datetoon\').prop(\'checked\') && $(\'#d" +
"atetofilter\').val() != \'\' && (($(\'#datetofilter\').val().indexOf(\'-\') == -1 && $(\'#datetofilter" +
"\').val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datetofilter\').val())) || jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datetofilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
__w.Write(LS.Tr.Do("Invalid end date", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\', \'Info\', \'info\');\r\n    }\r\n    else if (($(\'#datefromon\').prop(\'checked\') && $(\'" +
"#datetoon\').prop(\'checked\') && $(\'#datefromfilter\').val() != \'\' && $(\'#datetofilter\').val() != " +
"\'\' && $(\'#DialogLoader2\').html() === undefined) && (jQuery.datepicker.parseDate(\'");
// Start after end is tested only when both boxes are ticked, both inputs have text, and no
// #DialogLoader2 exists on the page.
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datetofilter\').val()))) {\r\n        CustomAlert(\'");
__w.Write(LS.Tr.Do("Start date should be lower than end date", LS.Tr.TranslationEncoding.JavaScript));
// A search needs at least 3 characters once % and * are removed: 'ab%*' counts as 2, shows 'Not
// enough characters' and stops. An empty search passes. Otherwise isfilter becomes true, the list
// reloads, any new-tab panel is removed, and the execute button stays disabled until a filter
// changes.
__w.Write(".\', \'Info\', \'info\');\r\n    } else {\r\n        if ($(\'#ticketsearchleft\').val().length" +
" != 0 && $(\'#ticketsearchleft\').val().replace(/[%*]/g,\'\').length < 3) {\r\n            $(\'#ticke" +
"tsearcherr\').text(\'");
__w.Write(LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.JavaScript));
// Any change or keystroke in the filters enables the clear button and, if the execute button was
// disabled, enables and highlights it. A date input's change, when its picker is closed,
// re-validates it and warns about an invalid date or a start after the end.
__w.Write("!\');\r\n            $(\'#ticketsearcherr\').show();\r\n            return;\r\n        } else" +
" {\r\n            $(\'#ticketsearcherr\').hide();\r\n        }\r\n        isfilter = true;\r\n        g" +
"etTickets();\r\n        $(\'#newtabdiv\').remove();\r\n        $(\'#executefilters\').attr(\'disabled\', " +
"\'disabled\');\r\n    }\r\n});\r\n    \r\n$(document).on(\'change\', \'#ticketfilters input, #ticketfilt" +
"ers select\', function() {\r\n    if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n     " +
"   $(\'#executefilters\').removeAttr(\'disabled\');\r\n        $(\'#executefilters\').effect(\'highlight" +
"\', 1000);\r\n    }\r\n    $(\'#clearfilters\').removeAttr(\'disabled\');\r\n});\r\n\r\n$(document).on(" +
"\'keyup\', \'#ticketsearchleft, #customfieldsfilters input\', function() {\r\n    if($(\'#executefilte" +
"rs\').attr(\'disabled\') === \'disabled\') {\r\n        $(\'#executefilters\').removeAttr(\'disabled\');\r\n " +
"       $(\'#executefilters\').effect(\'highlight\', 1000);\r\n    }\r\n    $(\'#clearfilters\').removeAt" +
"tr(\'disabled\');\r\n});\r\n\r\n$(document).on(\'change\', \'#datefromfilter, #datetofilter\', function()" +
" {\r\n    if (!$(this).datepicker(\"widget\").is(\":visible\")) {\r\n        if ($(this).val() != \'\' &" +
"& (($(this).val().indexOf(\'-\') == -1 && $(this).val().indexOf(\'/\') == -1) || isNaN(jQuery.datepic" +
"ker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(this).val())) || jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(this).val()).getTime() < 0)) {\r\n            CustomAlert(\'");
__w.Write(LS.Tr.Do("Invalid date", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\', \'Info\', \'info\');\r\n        }\r\n        else if ($(\'#datefromfilter\').val() != \'\' " +
"&& $(\'#datetofilter\').val() != \'\' && $(\'#DialogLoader2\').html() === undefined) {\r\n            if" +
" (jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
__w.Write(LS.User.Current().JDateFormat);
__w.Write("\', $(\'#datetofilter\').val())) {\r\n                CustomAlert(\'");
__w.Write(LS.Tr.Do("Start date should be lower than end date", LS.Tr.TranslationEncoding.JavaScript));
// Whatever the checks found, the date's box ends up ticked. Clearing filters removes agent and
// client items, empties text inputs, unchecks boxes, collapses open sections and clicks the first
// follow-up radio. It then disables clear and enables execute.
__w.Write(".\', \'Info\', \'info\');\r\n            }\r\n            if($(this).val() != \'\') $(this)." +
"parent().prev().find(\'input\').prop(\'checked\', true);\r\n        }\r\n        else if($(this).val()" +
" != \'\') $(this).parent().prev().find(\'input\').prop(\'checked\', true);\r\n    }\r\n    $(this).parent" +
"().prev().find(\'input\').prop(\'checked\', true);\r\n});\r\n\r\n$(document).on(\'click\', \'#clearfilters\'" +
", function(e) {\r\n    e.preventDefault();\r\n    $(\'#agentfilters li\').remove();\r\n    $(\'#agentfi" +
"lters\').parent().hide();\r\n    $(\'#clientfilters li\').remove();\r\n    $(\'#clientfilters\').parent()" +
".hide();\r\n    $(\'#ticketfilters input[type!=\"radio\"][type!=\"checkbox\"]\').val(\'\');\r\n    $(\'#tick" +
"etfilters input\').prop(\'checked\', false);\r\n    $(\'#ticketfilters dd\').each(function() {\r\n      " +
"  if ($(this).css(\'display\') != \'none\') $(this).prev().trigger(\'click\');\r\n    });\r\n    $(\'#fo" +
"llowupfilters li:first-child input\').trigger(\'click\');\r\n    $(\'#clearfilters\').attr(\'disabled\',"+
" \'disabled\');\r\n    $(\'#executefilters\').removeAttr(\'disabled\');\r\n    $(\'.filtercatfilled\').hide" +
"();\r\n    $(\'#ticketsearcherr\').hide();\r\n});\r\n\r\n$(window).TabWindowVisibilityManager({\r\n    onFoc" +
"usCallback: function() {\r\n        window.isActive = true;\r\n        clearTimeout(window.t);\r\n  " +
"      window.t = setTimeout(tryUpdate,150);\r\n    }\r\n});\r\n\r\n$(document).off(\'click\', \'#showncust" +
"omfields\');\r\n$(document).on(\'click\', \'#showncustomfields\', function(e) {\r\n    e.preventDefault" +
"();\r\n    StandardDialog(\'");
// When the tab regains focus, window.isActive becomes true and polling runs after 150 ms instead
// of waiting out its timer; tryUpdate polls only while isActive is truthy. The shown-columns link
// is unbound before binding, so repeated runs of this script leave one handler. Its dialog
// receives the current column list in the URL.
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions.aspx?action=selectcustomfields&current=\' + customfieldsshown, " +
"\'");
__w.Write(LS.Tr.Do("Select columns shown", LS.Tr.TranslationEncoding.JavaScript));
// A failed save shows 'Error while saving' in the dialog pane, sized to the pane width minus 155
// px, and returns false. A successful one stores the new '|' list in customfieldsshown, shows its
// count (0 for ''), and clicks execute to reload with those columns. showMessage shows a bar for 5
// s, with a 500 ms blind effect in and out.
__w.Write("\', function(ret) {\r\n        ret = JSON.parse(ret);\r\n        if (ret.Error) {\r\n            v" +
"ar width = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").width() - 1" +
"55);\r\n            $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane .verror\").remove();\r" +
"\n            $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").prepend(\"<div style" +
"=\'float: left;width: \" + width + \"px;\' class=\'verror\'><span class=\'rred\'>Error while saving:<br /" +
"> \" + htmlEncode(ret.Emsg) + \"</span><br/></div>\");\r\n            return false;\r\n        } else {\r\n           " +
" customfieldsshown = ret.AddedRows[0][0];\r\n            $(\'#showncustomfields span\').html(customfie" +
"ldsshown == \'\' ? \'0\' : customfieldsshown.split(\'|\').length);\r\n            if($(\'#executefilters" +
"\').attr(\'disabled\') === \'disabled\') {\r\n                $(\'#executefilters\').removeAttr(\'disabled\')" +
";\r\n                $(\'#executefilters\').effect(\'highlight\', 1000);\r\n            }\r\n            $(" +
"\'#clearfilters\').removeAttr(\'disabled\');\r\n            $(\'#addcustomfilter\').attr(\'disabled\', \'dis" +
"abled\');\r\n            $(\'#executefilters\').trigger(\'click\');\r\n        }\r\n    });\r\n});\r\n    \r\nf" +
"unction showMessage(message, type) {\r\n    var messageBlock = $(\"#errorMessage\");\r\n    messageBlo" +
"ck.css(\'width\', ($(window).width() - $(\'#hdMenuLeft\').width() - 21) + \'px\');\r\n    if(type == \"er" +
"ror\") {\r\n        messageBlock.css(\"color\",\"tomato\");\r\n        messageBlock.css(\"background\",\"r" +
"gba(248, 205, 205, 1)\");\r\n    }else if(type == \"info\") {\r\n        messageBlock.css(\"color\",\"to" +
"mato\");\r\n        messageBlock.css(\"background\",\"tomato\");\r\n    }\r\n    messageBlock.html(messag" +
"e);\r\n    messageBlock.show(\"blind\", 500);\r\n    setTimeout(function() {\r\n        messageBlock.hi" +
"de(\"blind\", 500);\r\n    }, 5000);\r\n}\r\n\r\n// function which loads tickets in the table\r\nfunction ge" +
"tTickets(samepage) {\r\n    clearTimeout(window.t);\r\n\r\n    if (!gettingtickets && deletingtickets" +
" != 1) {\r\n        gettingtickets = true;\r\n        $(\'#hdMenuLeft *\').prop(\'disabled\', true);\r\n  " +
"      if (!samepage) window.currentpage = 1;\r\n        $(\"#ticketstable\").html(\'\');\r\n        $(" +
"\'#selectalltickets\').prop(\'checked\', false);\r\n        $.ajaxSetup(({ cache: false }));\r\n       " +
" ShowLoading();\r\n        lastupdate = new Date();\r\n        $(\'#ticketdescription\').addClass(\'hi" +
"de\');\r\n        filteredOptions = getFilteredOptions();\r\n\r\n\r\n        $.post(\'");
// getTickets is the full loader. It returns at once while a load runs or deletingtickets is 1.
// Otherwise it sets gettingtickets, disables the left menu, resets to page 1 unless samepage is
// true, and empties the table. It turns off jQuery's ajax caching for all later requests on the
// page, stamps lastupdate, and saves the filters into filteredOptions, which tryUpdate reuses.
__w.Write(LS.General.PathPrefix());
// An empty search uses alltickets, anything else fullsearch. The first returned row becomes the
// header and later rows the body, so fewer than 2 rows shows a message instead. When HIGHLIGHT is
// '1', search terms are marked, with quoted phrases kept whole: 'foo "bar baz"' highlights foo and
// bar baz. A reply with ErrorType 'known' is still rendered.
__w.Write("helpdesk/HelpdeskActions.aspx?action=\' + (filteredOptions[\'search\'] == \'\' ? \'alltickets\'" +
" : \'fullsearch\') + \'&page=\' + window.currentpage + \'&top=\' + $(\'#ticketsperpage\').val() + \'&sort=" +
"\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sortorder\').attr(\'data-sortorder\') + \'&fid=\' + filte" +
"rtabid + \'&isnew=1\', filteredOptions, function(data) {\r\n            data = JSON.parse(data);\r\n  " +
"          if (!data.Error || data.ErrorType == \'known\') {\r\n                var ticketstable = $(" +
"\"#ticketstable\");\r\n                var buffer = \"\";\r\n                $.each(data.AddedRows, funct" +
"ion(key, val) {\r\n                    if(buffer.length === 0) buffer += \'<thead>\' + val + \'<\\/thead" +
"><tbody>\';\r\n                    else buffer += val;\r\n                });\r\n                buffer " +
"+= \'<\\/tbody>\';\r\n                      \r\n                if (data.AddedRows.length < 2) {\r\n       " +
"             buffer = \'<tr id=\"nothingtodisplaytr\"><td><p style=\"color: red;\">\' + (data.Error ? dat" +
"a.Emsg.split(\',\')[0] : \'");
__w.Write(LS.Tr.Do("Nothing to display.", LS.Tr.TranslationEncoding.Html));
// Paging uses the total in Emsg before the first comma. Example: total 130, 50 per page, page 2.
// Next is enabled because 130 > 100, the count reads (51-100/130) when 50 rows came back, and the
// selector offers ceil(130/50) = 3 pages. With a single page, a plain number replaces the
// selector. The total is also stored in data-amount and shown on the selected tab.
__w.Write("\') + \'<\\/p><\\/td><\\/tr>\';\r\n                    ticketstable.append(buffer);\r\n        " +
"            $(\'#fakeheader\').hide();\r\n                }\r\n                else {\r\n              " +
"      ticketstable.append(buffer);\r\n                    if(HIGHLIGHT == \'1\' && filteredOptions.se" +
"arch != \"\")\r\n                    {\r\n                        $(\'#ticketstable\').removeHighlight(" +
");\r\n                        if(filteredOptions.search.indexOf(\'\"\') != -1) {\r\n                      " +
"      var searchsplits = filteredOptions.search.match( /(?:[^\\s\"]+|\"[^\"]*\")+/g );\r\n              " +
"              for (var j = 0; j < searchsplits.length; j++)\r\n                            {\r\n     " +
"                           $(\'#ticketstable\').highlight(searchsplits[j].replace( /\\\"/g , \'\'));\r\n  " +
"                          }\r\n                        }\r\n                        else $(\'#ticke" +
"tstable\').highlight(filteredOptions.search);\r\n                    }\r\n                }\r\n\r\n  " +
"              if (!data.Error) {\r\n                    if (window.currentpage == 1) $(\'#prevtickets" +
"\').addClass(\'disabled\');\r\n                    else $(\'#prevtickets\').removeClass(\'disabled\');\r\n " +
"                   if (data.Emsg.split(\',\')[0] > (window.currentpage * $(\'#ticketsperpage\').val()))" +
" $(\'#nexttickets\').removeClass(\'disabled\');\r\n                    else $(\'#nexttickets\').addClass" +
"(\'disabled\');\r\n                    $(\'#ticketsshown\').html(\'(\' + ((window.currentpage - 1) * $(\'#tic" +
"ketsperpage\').val() + 1) + \'-\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').val() + $(\'#ticke" +
"tstable > tbody > tr\').length) + \'/\' + data.Emsg.split(\',\')[0] + \')\');\r\n                    var" +
" pageselect = \'<select id=\"pageselect\">\';\r\n                    for (var i = 1; i <= Math.ceil(dat" +
"a.Emsg.split(\',\')[0] / $(\'#ticketsperpage\').val()); i++) {\r\n                        pageselect += " +
"\'<option value=\"\' + i + \'\"\' + (window.currentpage == i ? \'selected=\"selected\"\' : \'\') + \'>\' + i +" +
" \"</option>\";\r\n                    }\r\n                    var selcomp = Math.ceil(data.Emsg.split" +
"(\',\')[0] / $(\'#ticketsperpage\').val());\r\n                    $(\'#pagetickets\').html((selcomp - 1 " +
"< 1 ? selcomp : (pageselect + \'</select>\')) + \'&nbsp;/&nbsp;\' + Math.ceil(data.Emsg.split(\',\')[0] / " +
"$(\'#ticketsperpage\').val()));\r\n\r\n                    $(\'#ticketstable\').attr(\'data-amount\', data.Em" +
"sg.split(\',\')[0]);\r\n                            \r\n                    $(\'.selectedtab .otherfiltera" +
"mount\').html(\' (\' + data.Emsg.split(\',\')[0] + \')\');\r\n                }\r\n\r\n                $.post(\'");
__w.Write(LS.General.PathPrefix());
// After the list is drawn, refreshsessionfilter is posted with the same page, size, sort and
// options. Its reply gives the filter id and title: displayFilter updates the heading, the page
// title gets the total, and ids above -2 use the open-book icon while others use the plain
// bookmark.
__w.Write("helpdesk/HelpdeskActions2.aspx?action=refreshsessionfilter&page=\' + window.currentpage +" +
" \'&top=\' + $(\'#ticketsperpage\').val() + \'&sort=\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sort" +
"order\').attr(\'data-sortorder\') + \'&fid=\' + filtertabid, filteredOptions, function(sfdata) {\r\n     " +
"               sfdata = JSON.parse(sfdata);\r\n                    if(!sfdata.Error){\r\n                " +
"        displayFilter(sfdata.AddedRows[0][0]);\r\n                        document.title = sfdata.Ad" +
"dedRows[0][1] + \' (\' + data.Emsg.split(\',\')[0] + \')\';\r\n                        var img = (sfdata." +
"AddedRows[0][0] > -2 ? \"book-open-\" : \"\") + \'bookmark.png\';\r\n                        setTicketsFa" +
"vicon(img);\r\n                        ");
// Emitted only when the current user is not an agent. img is replaced by the stack icon after the
// favicon call, so only the tab image changes.
if (!LS.User.Current().IsAgent()) {
__w.Write("img = \"layers-stack.png\";");
}
__w.Write("\r\n                        $(\'.selectedtab a:first-child\').html(\'<img width=\"16\" height=\"16" +
"\" align=\"absbottom\" alt=\"\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/\' + img + \'\">\' + sfdata.AddedRows[0][1] + \'&nbsp;<span class=\"otherfilteramount\">(" +
"\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n                        ");
// Also emitted only for non-agents: the title and its tooltip are fixed to 'My tickets', replacing
// the text displayFilter set.
if (!LS.User.Current().IsAgent()) {
__w.Write("$(\'#ticketstitle\').html(\'");
__w.Write(LS.Tr.Do("My tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\');\r\n                        $(\'#ticketstitle\').attr(\'title\', \'");
__w.Write(LS.Tr.Do("My tickets", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("\');");
}
// The save-filter button is re-enabled unless enablefilter was cleared before this load, and
// enablefilter is then reset to true for the next one. Resize is triggered so table widths and the
// floating header follow the new content.
__w.Write("\r\n                        if(enablefilter) $(\'#addcustomfilter\').removeAttr(\'disabled\');\r\n" +
"                        enablefilter = true;\r\n                        HideLoading();\r\n            " +
"            \r\n                        $(window).trigger(\'resize\');\r\n                    }else{" +
"\r\n                        CustomAlert(\"");
__w.Write(LS.Tr.Do("Something went wrong while refreshing your filter", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\", \'Error\', \'error\');\r\n                    }\r\n                    \r\n             " +
"       setFakeHeader();\r\n                });\r\n            }\r\n\r\n            if (data.Error) {" +
"\r\n                CustomAlert(data.ErrorType === \'known\' ? data.Emsg.split(\',\')[0] : \'");
// Data errors show the known message or a general phrase and hide the loader. The closing steps
// then run for every parsed reply: isfilter is set, controls are re-enabled, polling is scheduled
// 60 s ahead, and tooltips are bound. gettingtickets is cleared only here, so polls and new loads
// are refused until the response has been handled.
__w.Write(LS.Tr.Do("An error occurred while getting the data from the database", LS.Tr.TranslationEncoding.JavaScript));
__w.Write(".\', \'\', \'error\');\r\n                HideLoading();\r\n            }\r\n                " +
"    \r\n            isfilter = true;\r\n            $(\'#newtabdiv\').remove();\r\n            $(\'#so" +
"rtbtn\').removeAttr(\'disabled\');\r\n            $(\'#ticketsperpage\').removeAttr(\'disabled\');\r\n      " +
"      $(\'#ticketsperpage\').selectpicker(\'refresh\');\r\n            $(\'#sortorder\').css(\'visibility" +
"\', \'visible\');\r\n\r\n            $(\'#hdMenuLeft *\').prop(\'disabled\', false);\r\n\r\n            window" +
".t = setTimeout(tryUpdate, 60000);\r\n            $(\".tooltip\").tooltip();\r\n\r\n            gettingti" +
"ckets = false;\r\n            $(\"#ticketdescription\").addClass(\"hide\");\r\n        });\r\n    }\r\n}\r" +
"\n\r\nfunction tryUpdate() {\r\n\r\n    if(filteredOptions.search != \'\') {\r\n        $(\'#executefi" +
"lters\').removeAttr(\'disabled\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(" +
"tryUpdate, 60000);\r\n    }\r\n    else if(isfilter && pageloaded && !ticketupdating && !gettingticket" +
"s && window.isActive && ($(\'#ticketactionslist\').length == 0 || $(\'#ticketactionslist\').css(\'displa" +
"y\') == \'none\')) {\r\n        ticketupdating = true;\r\n        var currenttickets = \'\';\r\n        $(" +
"\'#ticketstable tr\').each(function() {\r\n            if(currenttickets != \'\') currenttickets += \',\'" +
";\r\n            currenttickets += $(this).attr(\'data-id\');\r\n        });\r\n        filteredOptions" +
"[\"currenttickets\"] = currenttickets;\r\n        filteredOptions[\"lastupdated\"] = JSON.parse(JSON.st" +
"ringify(lastupdate));\r\n        $.post(\'");
// While a search is active, tryUpdate only re-enables execute and reschedules itself. Otherwise it
// polls when a filter has run, the page is loaded, no poll or load is running, the window is
// active and the actions list is closed. Any other case just reschedules 60 s ahead. Before
// posting lastupdatedtickets, it refreshes currenttickets and lastupdated in the saved
// filteredOptions.
__w.Write(LS.General.PathPrefix());
// Each returned row is [html, ticket id, id of the row it follows]. The old row is removed while
// its checkbox state is kept. The new html is prepended when the third value is '0', otherwise
// inserted after that row, then its box is restored and the row highlighted. Example: ['<tr…>',
// '88', '0'] moves ticket 88 to the top. ErrorType carries comma-separated ids to drop, and the
// tab count and page title are refreshed from Emsg.
__w.Write("helpdesk/HelpdeskActions.aspx?action=lastupdatedtickets&page=\' + window.currentpage + \'&to" +
"p=\' + $(\'#ticketsperpage\').val() + \'&sort=\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sortorder" +
"\').attr(\'data-sortorder\') + \'&fid=\' + filtertabid, filteredOptions, function(data) {\r\n            " +
"data = JSON.parse(data);\r\n            if (!data.Error && !gettingtickets) {\r\n                $.ea" +
"ch(data.AddedRows, function(key, val) {\r\n                    var chkd = false;\r\n                  " +
"  if ($(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\') != undefined) {\r\n                        chk" +
"d = $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"] .checkticket\').prop(\'checked\');\r\n             " +
"           $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\').remove();\r\n                    }\r\n\r\n " +
"                   if (val[2] == \'0\') $(\'#ticketstable > tbody\').prepend(val[0]);\r\n                   " +
" else $(\'#ticketstable tr[data-id=\"\' + val[2] + \'\"]\').after(val[0]);\r\n\r\n                    $(\'#" +
"ticketstable tr[data-id=\"\' + val[1] + \'\"] .checkticket\').prop(\'checked\', chkd);\r\n                 " +
"   $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\').effect(\'highlight\', 1500);\r\n                });\r" +
"\n\r\n                var remove = data.ErrorType.split(\',\');\r\n                for (var i = 0; i < r" +
"emove.length; i++) {\r\n                    $(\'#ticketstable tr[data-id=\"\' + remove[i] + \'\"]\').remove(" +
");\r\n                }\r\n                        \r\n                if ($(\'.selectedtab a:first-child .o" +
"therfilteramount\').length == 0) {\r\n                    $(\'.selectedtab a:first-child\').append(\'<sp" +
"an class=\"otherfilteramount\"> (\' + parseInt(data.Emsg.split(\',\')[0]) + \')</span>\');\r\n            " +
"    }\r\n                else {\r\n                    $(\'.selectedtab a:first-child .otherfiltera" +
"mount\').html(\'(\' + parseInt(data.Emsg.split(\',\')[0]) + \')\');\r\n                }\r\n               " +
" var clo = $(\'.selectedtab a\').clone();\r\n                clo.find(\'img\').remove();\r\n             " +
"   document.title = $(\"<div/>\").html(clo.html().replace(/&nbsp;/g, \'\')).text();\r\n\r\n                $(" +
"\'#ticketstable #nothingtodisplaytr\').remove();\r\n                if ($(\'#ticketstable tr\').length " +
"== 0) $(\'#ticketstable tbody\').append(\'<tr id=\"nothingtodisplaytr\"><td><p style=\"color: red;\">");
// If the table is empty after the changes, the 'Nothing to display' row is added back.
__w.Write(LS.Tr.Do("Nothing to display.", LS.Tr.TranslationEncoding.Html));
// The shown range is recomputed from the current row count and search terms are re-highlighted.
// lastupdate advances only after a successful poll, so the next poll asks again from the older
// time. The next poll is scheduled and ticketupdating is cleared inside the callback, whatever the
// reply was.
__w.Write("<\\/p><\\/td><\\/tr>\');\r\n\r\n                $(\'#ticketsshown\').html(\'(\' + ((window.currentpag" +
"e - 1) * $(\'#ticketsperpage\').val() + 1) + \'-\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').v" +
"al() + $(\'#ticketstable > tbody > tr\').length) + \'/\' + data.Emsg.split(\',\')[0] + \')\');\r\n         " +
"       if(HIGHLIGHT)\r\n                {\r\n                    if(filteredOptions.search != \"\")\r\n    " +
"                {\r\n                        $(\'#ticketstable\').removeHighlight();\r\n                " +
"        if(filteredOptions.search.indexOf(\'\"\') != -1) {\r\n                            var searchsplit" +
"s = filteredOptions.search.match( /(?:[^\\s\"]+|\"[^\"]*\")+/g );\r\n                            for (var" +
" j = 0; j < searchsplits.length; j++)\r\n                            {\r\n                          " +
"      $(\'#ticketstable\').highlight(searchsplits[j].replace( /\\\"/g , \'\'));\r\n                        " +
"    }\r\n                        }\r\n                        else $(\'#ticketstable\').highlight(filt" +
"eredOptions.search);\r\n                    }\r\n                }\r\n                \r\n               " +
" setFakeHeader();\r\n\r\n                $(\".tooltip\").tooltip();\r\n                lastupdate = new D" +
"ate();\r\n            }\r\n            clearTimeout(window.t);\r\n            window.t = setTimeout(try" +
"Update, 60000);\r\n            ticketupdating = false;\r\n        });\r\n    }\r\n    else {\r\n        c" +
"learTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate, 60000);\r\n    }\r\n}\r\n\r\n$(docume" +
"nt).on(\'click\', \'#delcustomfilter\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagat" +
"ion();\r\n    CustomConfirmdialog(htmlEncode(\'");
// Deleting the current saved filter asks for confirmation; success loads Tickets.aspx with no
// parameters.
__w.Write(LS.Tr.Do("Are you sure you want to delete this filter", LS.Tr.TranslationEncoding.JavaScript));
__w.Write("?\'), function(data) {\r\n        if (data) {\r\n            $.post(\'");
__w.Write(LS.General.PathPrefix());
__w.Write("helpdesk/HelpdeskActions2.aspx?action=delcustomticketfilter&id=\' + $(\'#ticketstitle\').a" +
"ttr(\'data-id\') + \'&fid=\' + filtertabid, \'\', function (data) {\r\n                data = JSON.parse(" +
"data);\r\n                if(data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'e" +
"rror\');\r\n                }\r\n                else {\r\n                    window.location = \'");
__w.Write(LS.General.PathPrefix());
// Asset hover: entering a cell hides every expanded list and restores the short lists, then shows
// this cell's long list. Leaving starts a 100 ms timer. Moving into the long list within that time
// sets data-mover '1', which keeps it open; leaving the list sets '0' and starts the same timer.
// assetshover is shared, so each timer acts on the most recently left cell.
__w.Write("helpdesk/Tickets.aspx\';\r\n                }\r\n            });\r\n        }\r\n        else re" +
"turn false;\r\n    });\r\n});\r\n\r\n$(document).on(\'mouseover\', \'.ticketassets\', function() {\r\n   " +
" $(\'.ticketassetslist2\').hide();\r\n    $(\'.ticketassetslist\').css(\'visibility\', \'visible\');\r\n    " +
"if($(this).find(\'.ticketassetslist2\').html() != undefined) {\r\n        $(this).find(\'.ticketasset" +
"slist2\').show();\r\n        $(this).find(\'.ticketassetslist\').css(\'visibility\', \'hidden\');\r\n    }\r" +
"\n});\r\n$(document).on(\'mouseout\', \'.ticketassets\', function() {\r\n    if($(this).find(\'.ticketa" +
"ssetslist2\').html() != undefined ) {\r\n        assetshover = $(this);\r\n        setTimeout(functio" +
"n() {\r\n            if(assetshover.find(\'.ticketassetslist2\').attr(\'data-mover\') != \'1\') {\r\n    " +
"            assetshover.find(\'.ticketassetslist2\').hide();\r\n                assetshover.find(\'.tic" +
"ketassetslist\').css(\'visibility\', \'visible\');\r\n            }\r\n        }, 100);\r\n    }\r\n});\r\n$(" +
"document).on(\'mouseover\', \'.ticketassetslist2\', function() {\r\n    $(this).attr(\'data-mover\', \'1\'" +
");\r\n});\r\n$(document).on(\'mouseout\', \'.ticketassetslist2\', function(e) {\r\n    $(this).attr(\'dat" +
"a-mover\', \'0\');\r\n    assetshover = $(this).parent();\r\n    setTimeout(function() {\r\n        if(a" +
"ssetshover.find(\'.ticketassetslist2\').attr(\'data-mover\') != \'1\') {\r\n            assetshover.find" +
"(\'.ticketassetslist2\').hide();\r\n            assetshover.find(\'.ticketassetslist\').css(\'visibility" +
"\', \'visible\');\r\n        }\r\n    }, 100);\r\n});");
}

        #line default
        
        #line hidden

        /// <summary>
        /// Order matters here. Base setup runs first, then __BuildControlTree applies the response
        /// settings and installs the render delegate, and then the static dependency list is
        /// attached. ValidateInput turns on request validation, so later reads during rendering,
        /// such as Request["aa"], throw HttpRequestValidationException for values ASP.NET treats as
        /// dangerous.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_tickets_js_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a constant that is the same for every instance and every request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 1721383292;
        }

        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the page lifecycle, including
        /// FrameworkInitialize and the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
