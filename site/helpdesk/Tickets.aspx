<%@ Page Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" AutoEventWireup="true" Inherits="helpdesk_Tickets" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import Namespace="LS" %>
<asp:Content ContentPlaceHolderID="helpdeskhead" runat="server">
    <title><%: title %> (<%= total %>)</title>
    <style type="text/css">
        #ticketdescription { position: fixed; z-index: 10; width: 800px; overflow: auto; border: 1px solid #ccc; padding: 5px; }
        #ticketdescription.hide, #loadingDialog, #loadingDialog2 { display: none; }
        #ticketactionslist, #sortlist, #selectcustomfilter > div { position: absolute; z-index: 20; background-color: #fff; border: 1px solid #ccc; list-style: none; padding: 2px; }
    </style>
    <script type="text/javascript">
        var filtertabid = <%= tabid %>;
        var customfieldsshown = '<%= HttpUtility.JavaScriptStringEncode(LS.Controllers.Helpdesk.TicketListController.Option(options, "customfieldsshown")) %>';
        var HIGHLIGHT = 0;
        window.currentpage = 1;
        window.isActive = true;
        // The list's script refreshes its rows when the window has the focus again.
        $.fn.TabWindowVisibilityManager = function (options) {
            return this.on('focus', function () { options.onFocusCallback(); }).on('blur', function () { window.isActive = false; });
        };
    </script>
    <script type="text/javascript" src="<%= General.PathPrefix() %>js/Tickets.js.aspx?otheragentstates=0<%= isagent ? "&amp;agent=1&amp;aa=1" : "" %>&amp;<%: General.GetWebversion(false) %>"></script>
    <script type="text/javascript">
        $(document).ready(function () {
            pageloaded = true;
            isfilter = true;
        });
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="helpdeskcontent" runat="server">
    <% if (isagent) { %>
    <ul id="tickettabs">
        <% foreach (var tab in tabs) { %>
        <li class="filtertab" data-fid="<%= tab.Key %>"><div class="<%= tab.Key == tabid ? "selectedtab" : "notselectedtab" %>"><a href="<%= General.PathPrefix() %>helpdesk/Tickets.aspx?fid=<%= tab.Key %>"><%: tab.Key == tabid ? title : Convert.ToString(tab.Value["title"]) == "0" ? Tr.Do("New tab") : Convert.ToString(tab.Value["title"]) %><% if (tab.Key == tabid) { %>&nbsp;<span class="otherfilteramount">(<%= total %>)</span><% } %></a></div></li>
        <% } %>
        <li class="nodrag"><a class="newtablink" href="<%= General.PathPrefix() %>helpdesk/Tickets.aspx?newtab=1">+ <%= Tr.Do("New tab", Tr.TranslationEncoding.Html) %></a></li>
    </ul>
    <% } %>
    <div id="hdMenuLeft">
        <div id="ticketfiltermenu"><%= Tr.Do("Filters", Tr.TranslationEncoding.Html) %> <span>&#x25B4;</span></div>
        <div id="filtersdiv">
        <dl id="ticketfilters">
            <dt class="filtercategory"><span<%= options.ContainsKey("search") ? "" : " class=\"collapsed\"" %>><%= options.ContainsKey("search") ? "&#x25BE;" : "&#x25B4;" %></span> <%= Tr.Do("Search", Tr.TranslationEncoding.Html) %></dt>
            <dd<%= options.ContainsKey("search") ? "" : " style=\"display: none;\"" %>><div><input type="text" id="ticketsearchleft" value="<%: HttpUtility.HtmlDecode(LS.Controllers.Helpdesk.TicketListController.Option(options, "search")) %>"/></div><label id="ticketsearcherr" style="display: none; color: #ff0000;"></label></dd>
            <%= Category("statusfilters", "status", Tr.Do("State"), states.Select(s => new KeyValuePair<int, string>(s.TicketStateID, s.GetNameTranslation(User.Lang)))) %>
            <%= Category("typefilters", "type", Tr.Do("Type"), types.Select(t => new KeyValuePair<int, string>(t.TicketTypeID, t.GetNameTranslation(User.Lang)))) %>
            <%= isagent ? Category("priorityfilters", "priority", Tr.Do("Priority"), priorities.Select(p => new KeyValuePair<int, string>(p.PriorityID, p.GetNameTranslation(User.Lang)))) : "" %>
            <%= Category("teamfilters", "team", Tr.Do("Team"), teams.Select(t => new KeyValuePair<int, string>(t.TeamID, t.GetNameTranslation(User.Lang)))) %>
            <%= Category("sourcefilters", "source", Tr.Do("Source"), sources.Select(s => new KeyValuePair<int, string>(s.SourceID, s.GetNameTranslation(User.Lang)))) %>
            <% if (isagent) { %>
            <%= Names("agent", Tr.Do("Agent")) + Names("client", Tr.Do("User")) %>
            <% string followup = LS.Controllers.Helpdesk.TicketListController.Option(options, "flagged"); %>
            <dt class="filtercategory"><span<%= followup != "" ? "" : " class=\"collapsed\"" %>><%= followup != "" ? "&#x25BE;" : "&#x25B4;" %></span> <%= Tr.Do("Follow up", Tr.TranslationEncoding.Html) %></dt>
            <dd<%= followup != "" ? "" : " style=\"display: none;\"" %>><ul id="followupfilters">
                <% string[] followups = { Tr.Do("All"), Tr.Do("Followed up"), Tr.Do("Follow-up due"), Tr.Do("Not followed up") }; %>
                <% for (int i = 0; i < followups.Length; i++) { %><li><label><input type="radio" name="followupfilter" value="<%= i %>"<%= followup == i.ToString() || (followup == "" && i == 0) ? " checked=\"checked\"" : "" %>/> <%: followups[i] %></label></li><% } %>
            </ul></dd>
            <% bool other = options.ContainsKey("assigned") || options.ContainsKey("unassigned") || options.ContainsKey("isspam") || options.ContainsKey("subscribed"); %>
            <dt class="filtercategory"><span<%= other ? "" : " class=\"collapsed\"" %>><%= other ? "&#x25BE;" : "&#x25B4;" %></span> <%= Tr.Do("Other", Tr.TranslationEncoding.Html) %></dt>
            <dd<%= other ? "" : " style=\"display: none;\"" %>><ul id="otherfilters">
                <li><label><input type="checkbox" id="assigned"<%= options.ContainsKey("assigned") ? " checked=\"checked\"" : "" %>/> <%= Tr.Do("Assigned to me", Tr.TranslationEncoding.Html) %></label></li>
                <li><label><input type="checkbox" id="unassigned"<%= options.ContainsKey("unassigned") ? " checked=\"checked\"" : "" %>/> <%= Tr.Do("Unassigned", Tr.TranslationEncoding.Html) %></label></li>
                <li><label><input type="checkbox" id="isspam"<%= options.ContainsKey("isspam") ? " checked=\"checked\"" : "" %>/> <%= Tr.Do("Ignored", Tr.TranslationEncoding.Html) %></label></li>
                <li><label><input type="checkbox" id="subscribedfilter"<%= options.ContainsKey("subscribed") ? " checked=\"checked\"" : "" %>/> <%= Tr.Do("Subscribed", Tr.TranslationEncoding.Html) %></label></li>
            </ul></dd>
            <% } %>
        </dl>
        </div>
        <input type="button" class="btn" id="executefilters" disabled="disabled" value="<%= Tr.Do("Execute filters", Tr.TranslationEncoding.Html) %>"/>
        <input type="button" class="btn" id="clearfilters" value="<%= Tr.Do("Clear", Tr.TranslationEncoding.Html) %>"/>
    </div>
    <div id="hdcontent">
        <div id="errorMessage" style="display: none;"></div>
        <div id="selectcustomfilter"><span id="ticketstitle" data-id="<%= filterid %>" data-edit="1" title="<%: title %>"><%: title %></span>&nbsp;<span id="ticketsshown">(<%= total == 0 ? 0 : 1 %>-<%= rows.Count - 1 %>/<%= total %>)</span>&nbsp;<span id="ticketstitlearrow">&#x25BE;</span>
            <div style="display: none;"><ul>
                <% if (filterid > 0) { %><li data-id="0" data-edit="1"><%= Tr.Do("All tickets", Tr.TranslationEncoding.Html) %></li><% } %>
                <% foreach (DataRow filter in filters.Rows) { if (Convert.ToInt32(filter["filterid"]) == filterid) continue; %>
                <li data-id="<%= filter["filterid"] %>" data-edit="1"><%: filter["title"] %> <a style="float: right;" class="filterToNewTab" href="<%= General.PathPrefix() %>helpdesk/Tickets.aspx?ff=<%= filter["filterid"] %>">&#x2197;</a></li>
                <% } %>
            </ul></div>
        </div>
        <% if (isagent) { %>
        <input type="button" class="btn" id="addcustomfilter" value="<%= Tr.Do("Save filter", Tr.TranslationEncoding.Html) %>"/>
        <a href="#" id="delcustomfilter"<%= filterid > 0 ? "" : " style=\"display: none;\"" %>><%= Tr.Do("Delete filter", Tr.TranslationEncoding.Html) %></a>
        <% } %>
        <div id="fastactionsbar">
            <% if (isagent) { %>
            <div class="arrowmenu" style="display: inline-block;">
                <a href="#" class="btn" id="ticketactions"><%= Tr.Do("Actions", Tr.TranslationEncoding.Html) %> &#x25BE;</a>
                <ul id="ticketactionslist" style="display: none;">
                    <li id="assigntickets"><span><%= Tr.Do("Assign", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="assigntoself"><span><%= Tr.Do("Assign to me", Tr.TranslationEncoding.Html) %></span></li>
                    <% foreach (var state in states) { %><li class="closeticketsli" data-id="<%= state.TicketStateID %>"><span><%= Tr.Do("Set state", Tr.TranslationEncoding.Html) %>: <%: state.GetNameTranslation(User.Lang) %></span></li><% } %>
                    <li id="mergetickets"><span><%= Tr.Do("Merge", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="unassignall"><span><%= Tr.Do("Unassign", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="changetypes"><span><%= Tr.Do("Change type", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="changepriorities"><span><%= Tr.Do("Change priority", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="changeteams"><span><%= Tr.Do("Change team", Tr.TranslationEncoding.Html) %></span></li>
                    <% foreach (var length in new[] { new KeyValuePair<int, string>(0, "today"), new KeyValuePair<int, string>(1, "tomorrow"), new KeyValuePair<int, string>(7, "in a week"),
                           new KeyValuePair<int, string>(-1, "without a date"), new KeyValuePair<int, string>(-2, "custom"), new KeyValuePair<int, string>(-3, "none") }) { %>
                    <li class="followupedit" data-length="<%= length.Key %>"><span><%= Tr.Do("Follow up", Tr.TranslationEncoding.Html) %>: <%= Tr.Do(length.Value, Tr.TranslationEncoding.Html) %></span></li>
                    <% } %>
                    <li id="increaseslatime"><span><%= Tr.Do("Alter SLA", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="addcustomsla"><span><%= Tr.Do("Custom SLA", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="removesla"><span><%= Tr.Do("Remove SLA", Tr.TranslationEncoding.Html) %></span></li>
                    <% foreach (var type in new[] { new KeyValuePair<int, string>(-1, "Myself"), new KeyValuePair<int, string>(1, "Secondary agent"),
                           new KeyValuePair<int, string>(2, "Limited to internal notes"), new KeyValuePair<int, string>(3, "Can only view tickets") }) { %>
                    <li class="addsubscriber" data-type="<%= type.Key %>"><span><%= Tr.Do("Subscribe", Tr.TranslationEncoding.Html) %>: <%= Tr.Do(type.Value, Tr.TranslationEncoding.Html) %></span></li>
                    <% } %>
                    <li id="removesubscriptions"><span><%= Tr.Do("Remove my subscriptions", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="addasset"><span><%= Tr.Do("Add asset", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="setpersonalon"><span><%= Tr.Do("Set personal", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="setpersonaloff"><span><%= Tr.Do("Unset personal", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="spamtickets"><span><%= Tr.Do("Ignore", Tr.TranslationEncoding.Html) %></span></li>
                    <li id="deletetickets"><span><%= Tr.Do("Delete", Tr.TranslationEncoding.Html) %></span></li>
                </ul>
            </div>
            <% } %>
            <a class="btn" id="sortbtn"><span id="sortbtncurrent"><%= Tr.Do("Sort", Tr.TranslationEncoding.Html) %>:&nbsp;<span id="sortbtncurrentspan" style="font-weight: normal;"><%= SortNames[sort - 1] %></span>&nbsp;&#x25BE;</span></a>
            <ul id="sortlist" style="display: none;">
                <% for (int i = 0; i < SortNames.Length; i++) { %><li id="Li<%= i + 1 %>"<%= i + 1 == sort ? " class=\"active\"" : "" %>><span><%= SortNames[i] %></span></li><% } %>
            </ul>
            <input type="hidden" id="sortcolumn" value="<%= sort %>"/>
            <a href="#" id="sortorder" data-sortorder="<%= order %>"><img alt="" align="absbottom" src="<%= General.PathPrefix() %>images/<%= order == "asc" ? "sort_incr" : "sort_decrease" %>.png" width="16" height="16"/>&nbsp;<%= Tr.Do(order == "asc" ? "Sort A to Z" : "Sort Z to A", Tr.TranslationEncoding.Html) %></a>
            <a href="#" class="btn disabled" id="prevtickets">&#x25C2;</a>
            <span id="pagetickets">1&nbsp;/&nbsp;<%= Math.Max(1, (total + top - 1) / top) %></span>
            <a href="#" class="btn<%= total > top ? "" : " disabled" %>" id="nexttickets">&#x25B8;</a>
            <% if (isagent) { %><a href="#" id="showncustomfields"><%= Tr.Do("Columns", Tr.TranslationEncoding.Html) %> (<span><%= LS.Controllers.Helpdesk.TicketListController.Option(options, "customfieldsshown").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length %></span>)</a><% } %>
            <select id="ticketsperpage"><% foreach (int size in new[] { 25, 50, 100, 250 }) { %><option value="<%= size %>"<%= size == top ? " selected=\"selected\"" : "" %>><%= size %></option><% } %></select>
        </div>
        <div id="loadingDialog"><img alt="" src="<%= General.PathPrefix() %>images/loading.gif"/></div>
        <div id="loadingDialog2"></div>
        <table id="ticketstable" rel="1" data-amount="<%= total %>">
            <thead><%= rows[0][0] %></thead>
            <tbody>
                <% for (int i = 1; i < rows.Count; i++) { %><%= rows[i][0] %>
                <% } %>
                <% if (rows.Count < 2) { %><tr id="nothingtodisplaytr"><td><p style="color: red;"><%= Tr.Do("Nothing to display.", Tr.TranslationEncoding.Html) %></p></td></tr><% } %>
            </tbody>
        </table>
        <div id="ticketdescription" class="hide"></div>
    </div>
</asp:Content>
<script runat="server">
    // The sort menu's columns, in the order of TicketListController.SortColumns.
    string[] SortNames
    {
        get { return new[] { Tr.Do("Date", Tr.TranslationEncoding.Html), Tr.Do("Ticket ID", Tr.TranslationEncoding.Html), Tr.Do("Subject", Tr.TranslationEncoding.Html), Tr.Do("State", Tr.TranslationEncoding.Html), Tr.Do("Priority", Tr.TranslationEncoding.Html), Tr.Do("Type", Tr.TranslationEncoding.Html) }; }
    }

    // A filter category of checkboxes: the list's ul (id list) of li (data-id) with the boxes prefix + id.
    string Category(string list, string prefix, string name, IEnumerable<KeyValuePair<int, string>> items)
    {
        bool open = options.ContainsKey(list);
        var html = new System.Text.StringBuilder("<dt class=\"filtercategory\"><span" + (open ? "" : " class=\"collapsed\"") + ">" + (open ? "&#x25BE;" : "&#x25B4;") + "</span> " + HttpUtility.HtmlEncode(name)
            + " <a href=\"#\" class=\"filterselectall\" data-sel=\"0\" title=\"" + Tr.Do("Select all", Tr.TranslationEncoding.Html) + "\"" + (open ? "" : " style=\"display: none;\"") + "><img alt=\"\" src=\"" + General.PathPrefix() + "images/tick.png\" width=\"14\" height=\"14\"/></a></dt>\r\n");
        html.Append("<dd" + (open ? "" : " style=\"display: none;\"") + "><ul id=\"" + list + "\">");
        foreach (var item in items)
        {
            html.Append("<li data-id=\"" + item.Key + "\"><label><input type=\"checkbox\" id=\"" + prefix + item.Key + "\"" + (Checked(list, item.Key) ? " checked=\"checked\"" : "") + "/> " + HttpUtility.HtmlEncode(item.Value) + "</label></li>");
        }
        return html.Append("</ul></dd>\r\n").ToString();
    }

    // A filter category of names (agents, users): the names chosen (ul id kind + "filters"), the box that adds one and the names it suggests.
    string Names(string kind, string name)
    {
        List<string> names = LS.Controllers.Helpdesk.TicketListController.Keys(LS.Controllers.Helpdesk.TicketListController.Option(options, kind + "filters"));
        var html = new System.Text.StringBuilder("<dt class=\"filtercategory\"><span" + (names.Count > 0 ? "" : " class=\"collapsed\"") + ">" + (names.Count > 0 ? "&#x25BE;" : "&#x25B4;") + "</span> " + HttpUtility.HtmlEncode(name) + "</dt>\r\n");
        html.Append("<dd" + (names.Count > 0 ? "" : " style=\"display: none;\"") + "><ul id=\"" + kind + "filters\">");
        foreach (string item in names)
        {
            html.Append("<li data-id=\"" + HttpUtility.HtmlAttributeEncode(Uri.EscapeUriString(item)) + "\">" + HttpUtility.HtmlEncode(item) + "&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"del" + kind + "filter\">&nbsp;<img src=\""
                + General.PathPrefix() + "images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>");
        }
        return html.Append("</ul><input type=\"text\" id=\"add" + kind + "filter\"/><ul id=\"" + kind + "slist\" style=\"display: none;\"></ul></dd>\r\n").ToString();
    }
</script>
