<%@ Page Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" AutoEventWireup="true" Inherits="helpdesk_Ticket" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="helpdeskhead" runat="server">
    <title>#<%= ticket["ticketid"] %>: <%: ticket["subject"] %></title>
    <style type="text/css">
        #ticketoptions ul, #pagealterfollowup, #addfollowup ul { display: none; position: absolute; z-index: 20; background-color: #fff; border: 1px solid #ccc; list-style: none; padding: 2px; }
        #attachmentdisplay, #noteinfo, #beingedited, #loadingDialog, #loadingDialog2 { display: none; }
    </style>
    <script type="text/javascript">
        window.ticketid = '<%= tid %>';
        window.ticketstateid = '<%= ticket["ticketstateid"] %>';
        window.isagent = <%= isagent ? "true" : "false" %>;
        window.subtype = <%= subtype %>;
        window.lastnoteid = <%= lastnoteid %>;
        window.lastfileid = <%= lastfileid %>;
        window.lastscheduleid = <%= lastscheduleid %>;
        window.sortascending = false;
        window.notes = 0;
        window.notespage = 1;
        window.prevtab = 0;
        window.fromuserid = '<%= ticket["fromuserid"] %>';
        window.fromusername = '<%= HttpUtility.JavaScriptStringEncode(client == null ? "" : client["username"].ToString()) %>';
        window.fromemail = '<%= HttpUtility.JavaScriptStringEncode(client == null ? "" : client["email"].ToString()) %>';
        window.custompage = '0';
        window.assetid = '<%= aboutasset == null ? "" : aboutasset["AssetID"].ToString() %>';
        window.assetname = '<%= HttpUtility.JavaScriptStringEncode(aboutasset == null ? "" : aboutasset["AssetName"].ToString()) %>';
        window.asseticon = '<%= HttpUtility.JavaScriptStringEncode(aboutasset == null ? "" : aboutasset["AssetTypeIcon10"].ToString()) %>';
        window.editingUsers = '';
        window.hasagent = <%= ticket["agentid"] == DBNull.Value ? "false" : "true" %>;
        window.userid = '<%= user.UserId %>';
        window.displayname = '<%= HttpUtility.JavaScriptStringEncode(user.Displayname ?? "") %>';
        window.mayChangeState = '<%= edit ? "1" : "0" %>';
        window.requiredfields = false;
        window.otheragentstates = true;
        window.agentofticket = <%= ticket["agentid"].ToString() == user.AgentId.ToString() ? "true" : "false" %>;
        window.canclose = false;
        window.alterclient = <%= edit ? "true" : "false" %>;
        window.addccusers = <%= edit ? "true" : "false" %>;
        window.interfacelinks = false;
        window.isleader = false;
        window.altersla = <%= edit ? "true" : "false" %>;
        window.altersubscribers = <%= edit ? "true" : "false" %>;
        window.alterfollowup = <%= edit ? "true" : "false" %>;
        window.assetmanagement = <%= user.IsInRole(LS.Enums.Permission.HelpdeskViewUserDetails) ? "true" : "false" %>;
        window.deleteattachments = <%= user.IsInRole(LS.Enums.Permission.HelpdeskDeleteAttachment) ? "true" : "false" %>;
        window.assignself = <%= isagent ? "true" : "false" %>;
        window.editrights = <%= edit ? "true" : "false" %>;
        window.edit = <%= Request["edit"] == "1" && edit ? "true" : "false" %>;
        window.shortcutsenabled = false;
        window.currency = '';
        window.firstdayofweek = '<%= user.Firstdayofweek %>';
        var Isetpersonal = false;
        var sendstatus = '1';
        // The ticket history types (Histories.TypeID) by the names the history tab's script reads.
        var historyType = { StatusChanged: 1, TypeChanged: 2, PriorityChanged: 3, TeamChanged: 4, AgentAssigned: 5, DeadlineChanged: 6, AssetAdded: 7, TaskAdded: 8,
            Merged: 9, Flagged: 10, AddedPublicNote: 11, AddedInternalNote: 12, TicketCreated: 13, AssetRemoved: 14, TaskRemoved: 15,
            CustomfieldAdded: 16, CustomfieldRemoved: 17, CustomfieldAltered: 18, DispatcherRuleApplied: 19, DeclaredAsSpam: 20, NotSpam: 21,
            EditedNote: 22, EditedTask: 23, UserDataAltered: 24, TicketuserAltered: 25, TicketSLAchanged: 26, TicketSLAtimeincreased: 27,
            CustomSLAadded: 28, SLARemoved: 29, NoteAddedAndStateChanged: 30, TicketCreatedAndAgentAssigned: 31, SubscriberAdded: 32,
            Subscribertypealtered: 33, Subscriberremoved: 34, Unassigned: 35, AgentTransferClient: 36, AgentTransferAgent: 37, CreatedDuplicate: 38,
            DuplicatedFrom: 39, CCClientRemoved: 40, CCClientAdded: 41, SetPersonal: 42, UnsetPersonal: 43, TaskRemovedFromTicket: 44, UserTransfer: 45,
            TicketEdited: 46, TimeWorkedEdited: 47, TimeWorkedRemoved: 48, AttachmentRemoved: 49, InternalNoteAddedAndStateChanged: 50, FollowedUp: 51,
            ClosedAutomatically: 52 };
        // The description grows with its text where the plugin is loaded; here it keeps its size. The note editor
        // takes dropped files where js/DragUpload.js (not in the tree) is loaded, and grows with its text; here files come by the file input.
        $.fn.TextAreaExpander = $.fn.TextAreaExpander || function () { return this; };
        window.DragUpload = window.DragUpload || function () { };
        window.cleditorAutoResize = window.cleditorAutoResize || function () { };
    </script>
    <script type="text/javascript" src="<%= General.PathPrefix() %>js/jquery.blockUI.js.aspx?<%: General.GetWebversion(false) %>"></script>
    <script type="text/javascript" src="<%= General.PathPrefix() %>js/ticket.js.aspx?access=1&amp;tid=<%= tid %>"></script>
</asp:Content>
<asp:Content ContentPlaceHolderID="helpdeskcontent" runat="server">
    <div id="hdMenuLeft"></div>
    <div id="userdataleft" style="display: none;">
        <div class="usernamemail"><b><%: client == null ? "" : client["name"] %></b></div>
        <div id="ticketclientdata"><% if (client != null) { %><img id="clientImage" class="avatar" alt="" width="32" height="32" src="<%= General.PathPrefix() %>thumbnail.aspx?user=<%: client["name"] %>&amp;size=32&amp;uid=<%= client["userid"] %>"/> <%: client["name"] %><br/>&lt;<%: client["email"] %>&gt;<% } %></div>
        <% if (edit) { %><a id="edittickclient" href="<%= General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=edittickclient&amp;tid=<%= tid %>"><%= Tr.Do("Edit user data", Tr.TranslationEncoding.Html) %></a><% } %>
        <div id="extraUserData"></div>
        <h4><%= Tr.Do("CC users", Tr.TranslationEncoding.Html) %></h4>
        <div id="ticketccusers"><% foreach (var cc in LS.WS.HelpdeskActions.GetTicketCCusers((int)ticket["ticketid"], false)) { %><div data-uid="<%= cc.ClientID %>"><% if (edit) { %><a class="deleteccuser" href="<%= General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=deleteccuser&amp;tid=<%= tid %>&amp;uid=<%= cc.ClientID %>">x</a> <% } %><span class="ccusername"><%: cc.Name %></span> &lt;<%: cc.Email %>&gt;</div><% } %></div>
        <% if (edit) { %><a href="#" id="addccclient" class="btn"><%= Tr.Do("Add CC user(s)", Tr.TranslationEncoding.Html) %></a> <a href="#" id="removeccclient" class="btn"><%= Tr.Do("Remove CC user(s)", Tr.TranslationEncoding.Html) %></a><% } %>
        <a href="#" id="clientaddccclient" class="clientaddccclient" style="display: none;"><%= Tr.Do("Add CC user", Tr.TranslationEncoding.Html) %></a>
    </div>

    <h2><span id="ticketsubject" title="<%: ticket["subject"] %>"><%: ticket["subject"] %></span> <span class="ticketnr">#<%= tid %></span></h2>
    <div id="titledataleft">
        <span class="Cstate" style="<%: LS.WS.HelpdeskActions.GetStateStyle(ticket["ticketstateid"].ToString(), "") %>"><%: states[(int)ticket["ticketstateid"]].GetNameTranslation(user.Lang) %></span>
        <img alt="" src="" width="16" height="16"/><span class="Ctype"></span>
        <span class="Cteam"></span>
        <span class="Cpriority" title=""></span><span class="Cpriority2"></span>
        <span class="Cagent"></span>
        <span id="ticketage"></span>
        <span id="lastupdatedtime"></span>
        <div id="beingedited"></div><div id="addingnotes" style="visibility: hidden;"></div>
        <% if (isagent) { %>
        <a href="#" id="unassign" style="display: none;"><%= Tr.Do("Unassign", Tr.TranslationEncoding.Html) %></a>
        <span id="assign"><a href="<%= General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=assigntickets"><%= Tr.Do("Assign", Tr.TranslationEncoding.Html) %></a></span>
        <a href="#" id="assigntoself"><%= Tr.Do("Assign to me", Tr.TranslationEncoding.Html) %></a>
        <span id="singlefollowup" style="display: none;"><span></span><a href="#"></a></span>
        <ul id="pagealterfollowup">
            <% foreach (var days in new[] { "0", "7", "15", "30", "-1", "-2", "-3" }) { %><li><a href="#" class="followupedit" data-length="<%= days %>"><%= days == "-1" ? Tr.Do("No date") : days == "-2" ? Tr.Do("Custom...") : days == "-3" ? Tr.Do("Remove follow up") : days + " " + Tr.Do("days") %></a></li><% } %>
        </ul>
        <% if (edit) { %><div id="addfollowup" class="btn" style="display: inline-block; position: relative;"><%= Tr.Do("Follow up", Tr.TranslationEncoding.Html) %> &#x25BE;<ul>
            <% foreach (var days in new[] { "0", "7", "15", "30", "-1", "-2" }) { %><li><a href="#" class="followupedit" data-length="<%= days %>"><%= days == "-1" ? Tr.Do("No date") : days == "-2" ? Tr.Do("Custom...") : days + " " + Tr.Do("days") %></a></li><% } %>
        </ul></div><% } %>
        <span id="singleslastatus" style="display: none;"></span>
        <% if ((bool)ticket["spam"]) { %><a href="#" id="despamify"><%= Tr.Do("Undo ignore", Tr.TranslationEncoding.Html) %></a><% } %>
        <% } %>
    </div>

    <% if (isagent) { %>
    <div id="ticketoptions" class="arrowmenu"><%= Tr.Do("Options", Tr.TranslationEncoding.Html) %> &#x25BE;
        <ul>
            <% if (edit) { %>
            <li><a href="#" id="editticketdetails"><%= Tr.Do("Edit ticket", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="editdescription"><%= Tr.Do("Edit ticket subject/description", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="duplicateticket"><%= Tr.Do("Duplicate ticket", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="merge"><%= Tr.Do("Merge", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="changetype"><%= Tr.Do("Alter ticket type", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="changepriority"><%= Tr.Do("Alter ticket priority", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="changeteams"><%= Tr.Do("Alter team", Tr.TranslationEncoding.Html) %></a></li>
            <li id="adjustSLAs" style="display: none;"><a href="#" id="increaseslatime" style="display: none;"><%= Tr.Do("Alter SLA", Tr.TranslationEncoding.Html) %></a> <a href="#" id="addcustomsla"><%= Tr.Do("Custom SLA", Tr.TranslationEncoding.Html) %></a> <a href="#" id="removesla" style="display: none;"><%= Tr.Do("Remove SLA", Tr.TranslationEncoding.Html) %></a></li>
            <li id="addsubscriber" style="display: none;"><% foreach (var type in new[] { "-1", "1", "2", "3" }) { %><a href="#" class="addsubscriber" data-type="<%= type %>"><%= type == "-1" ? Tr.Do("Subscribe myself") : type == "1" ? Tr.Do("Secondary agent") : type == "2" ? Tr.Do("Internal notes only") : Tr.Do("Watch Only") %></a> <% } %></li>
            <li><a href="#" id="setpersonalon" style="display: none;"><img alt="" src="<%= General.PathPrefix() %>images/user_comment.png"/><span><%= Tr.Do("Set personal", Tr.TranslationEncoding.Html) %></span></a></li>
            <li><a href="#" id="declarespam"><%= Tr.Do("Ignore", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="deleteticket"><%= Tr.Do("Delete ticket", Tr.TranslationEncoding.Html) %></a></li>
            <% } %>
            <li><a href="#" id="printpreview"><%= Tr.Do("Print preview", Tr.TranslationEncoding.Html) %></a></li>
            <li><a href="#" id="addaskbarticle"><%= Tr.Do("Add as knowledge base article", Tr.TranslationEncoding.Html) %></a></li>
        </ul>
    </div>
    <% if (edit) { %>
    <ul id="closetickets">
        <% foreach (var state in states.Values) { %><li><a href="#" class="closeticketli" data-id="<%= state.TicketStateID %>"><%: state.GetNameTranslation(user.Lang) %></a></li><% } %>
    </ul>
    <a href="#" id="closeticket2" class="btn" style="display: none;"><%= Tr.Do("Close ticket", Tr.TranslationEncoding.Html) %></a>
    <% } %>
    <% } %>

    <div id="innerticket">
        <table><tr>
            <td data-pos="1" class="selected"><%= Tr.Do("Details", Tr.TranslationEncoding.Html) %></td>
            <td data-pos="2" data-items="<%= assets.Rows.Count %>"><%= Tr.Do("Assets", Tr.TranslationEncoding.Html) %> (<span id="assetscount"><%= assets.Rows.Count %></span>)</td>
            <td data-pos="3" data-items="<%= events.Rows.Count %>"><%= Tr.Do("Events", Tr.TranslationEncoding.Html) %> (<span id="taskscount"><%= events.Rows.Count %></span>)</td>
            <td data-pos="6" style="display: none;"><%= Tr.Do("Subscribers", Tr.TranslationEncoding.Html) %> (<span id="subscribedcnt">0</span>)</td>
            <td data-pos="5"><%= Tr.Do("History", Tr.TranslationEncoding.Html) %> (<span id="historycount">0</span>)</td>
            <td class="last-child"></td>
        </tr></table>
    </div>
    <div id="ticketdetails">
        <div id="sanitizeddescription"><%= description %></div>
        <span style="display: none;"><a href="#" id="showdescriptionchanges"><%= Tr.Do("Show changes", Tr.TranslationEncoding.Html) %></a></span>
        <div id="descriptionedit" style="display: none;"></div>
        <table id="customfieldstbl"><tbody><%= customfields %></tbody></table>
    </div>
    <div id="assetdetails" style="display: none;">
        <span id="noassets"<%= assets.Rows.Count == 0 ? "" : " style=\"display: none;\"" %>><%= Tr.Do("No assets", Tr.TranslationEncoding.Html) %></span>
        <table><tbody><tr><th></th><th></th><th><%= Tr.Do("Asset", Tr.TranslationEncoding.Html) %></th><th></th></tr>
            <% foreach (DataRow asset in assets.Rows) { %><tr><td></td><td><img src="<%= General.PathPrefix() %>images/<%: asset["AssetTypeIcon10"] %>" width="10" height="10" alt=""/></td><td><a class="popup" rel="<%= asset["AssetID"] %>" href="<%= General.PathPrefix() %>Asset.aspx?AssetID=<%= asset["AssetID"] %>"><%: asset["AssetName"] %></a></td><td><% if (edit) { %><a href="HelpdeskActions.aspx?Action=delasset&amp;tid=<%= tid %>&amp;assetid=<%= asset["AssetID"] %>" class="delete"><img alt="" src="<%= General.PathPrefix() %>images/delete.png" width="10" height="10"/></a><% } %></td></tr><% } %>
        </tbody></table>
        <% if (edit) { %><a href="#" id="addasset" class="btn"><%= Tr.Do("Add asset", Tr.TranslationEncoding.Html) %></a><% } %>
        <% if (edit && aboutasset != null && assets.Select("AssetID = " + aboutasset["AssetID"]).Length == 0) { %><a href="#" id="addtoassets" class="btn" rel="<%= aboutasset["AssetID"] %>"><%= Tr.Do("Add to assets", Tr.TranslationEncoding.Html) %>: <%: aboutasset["AssetName"] %></a><% } %>
    </div>
    <div id="ticketschedulewrapper" style="display: none;">
        <span id="noevents"<%= events.Rows.Count == 0 ? "" : " style=\"display: none;\"" %>><%= Tr.Do("No events", Tr.TranslationEncoding.Html) %></span>
        <table id="ticketschedule"<%= events.Rows.Count == 0 ? " style=\"display: none;\"" : "" %>><tr><th></th><th><%= Tr.Do("Title", Tr.TranslationEncoding.Html) %></th><th><%= Tr.Do("Start", Tr.TranslationEncoding.Html) %></th><th><%= Tr.Do("End", Tr.TranslationEncoding.Html) %></th><th></th><th></th></tr>
            <% foreach (DataRow ev in events.Rows) { %><tr><td></td><td><a class="popup" rel="cal||<%= ev["eventid"] %>" href="<%= General.PathPrefix() %>Calendar/Default.aspx?eid=<%= ev["eventid"] %>"><b><%: ev["Title"] %></b></a></td><td><%= ev["Date"] is DateTime ? ((DateTime)ev["Date"]).ToString(user.DateFormat + " HH:mm") : "" %></td><td><%= ev["EndDate"] is DateTime ? ((DateTime)ev["EndDate"]).ToString(user.DateFormat + " HH:mm") : "" %></td><td><%: ev["Description"] %></td><td><% if (edit) { %><a class="removetask" href="HelpdeskActions.aspx?action=removetask&amp;schedid=<%= ev["eventid"] %>" title="remove event"><img src="<%= General.PathPrefix() %>images/delete16.png" alt="" width="16" height="16"/></a><% } %></td></tr><% } %>
        </table>
    </div>
    <div id="userinfo" style="display: none;"></div>
    <div id="subscribedinfo" style="display: none;"><table><tbody></tbody></table></div>
    <div id="tickethistory" style="display: none;"><table><tbody></tbody></table></div>

    <div id="Cfiles"<%= files.Rows.Count == 0 ? " style=\"display: none;\"" : "" %>><div id="contfiles"><%= Tr.Do("Files", Tr.TranslationEncoding.Html) %></div>
        <div id="ticketfiles"><% foreach (DataRow file in files.Rows) { %><div class="attach" data-hash="<%: file["bithash"] %>"><a data-fid="<%= file["fileid"] %>" href="HelpdeskActions.aspx?action=getattachement&amp;fileuid=<%: file["uid"] %>&amp;nid=<%= file["noteid"] %>"><img align="absbottom" src="<%= General.PathPrefix() %>images/<%= General.GetIcon(file["filename"].ToString()) %>" alt="" width="16" height="16"/>&nbsp;<%: file["filename"] %></a><% if (user.IsInRole(LS.Enums.Permission.HelpdeskDeleteAttachment)) { %><a class="delAttachment" href="#" data-id="<%= file["attachmentid"] %>" data-fileid="<%= file["fileid"] %>"><img align="absbottom" src="<%= General.PathPrefix() %>images/delete16.png" alt="" width="14" height="14"/></a><% } %></div><% } %></div>
    </div>
    <div id="attachmentdisplay"></div>

    <div id="mailreply" data-addable="1">
    <form id="frmmail" method="post" action="<%= General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%= tid %>" enctype="multipart/form-data">
        <textarea id="txtmail" name="txtmail"></textarea>
        <% if (isagent) { %>
        <select id="notetype" name="notetype"><option value="1"><%= Tr.Do("Public note") %></option><option value="2"><%= Tr.Do("Internal note") %></option></select>
        <select id="notestatechange" name="notestatechange">
            <% foreach (var state in states.Values) { %><option value="<%= state.TicketStateID %>"<%= state.TicketStateID == (int)ticket["ticketstateid"] ? " selected=\"selected\"" : "" %>><%: state.GetNameTranslation(user.Lang) %></option><% } %>
        </select>
        <% } %>
        <div style="position: relative;"><a id="ButtonBrowseOverlap" class="btn"><%= Tr.Do("Add attachment", Tr.TranslationEncoding.Html) %></a><input type="file" class="multi" name="MultiFile1" id="MultiFile1"/></div>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
        <input type="hidden" id="templateattachments" name="templateattachments" value="0"/>
        <%= General.GetCsrfHtml() %>
        <a href="#" class="sendmessage btn" data-ret="0"><%= Tr.Do("Send") %></a>
        <div class="progress" style="display: none;"><div class="bar"></div><div class="percent">0%</div></div>
        <div id="status"></div>
    </form>
    </div>
    <table style="display: none;"><tr><td><label><input type="checkbox" id="hidesystemnotes"/> <%= Tr.Do("Hide system notes", Tr.TranslationEncoding.Html) %></label></td></tr></table>
    <div id="noteinfo"><span></span> <%= Tr.Do("added a note", Tr.TranslationEncoding.Html) %></div>
    <div id="notes"><div id="notesloadingdiv"><% Server.Execute(General.PathPrefix() + "helpdesk/TicketNotes.aspx?tid=" + tid); %></div></div>
</asp:Content>
