<%@ Page Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_HelpdeskSetup_Default" Title="" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;%>
<title>Helpdesk General Settings | Configuration</title>
<script type="text/javascript">
$(document).ready(function () {
    $("#navigationLeft a#hdsetup").addClass("active");

    $(document).on("click", "#addemailaccount", function (event) {
        event.preventDefault();
        StandardDialog("<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addemailaccount", "Add e-mail account", reloadOnSuccess);
    });

    $(document).on("click", ".editemailaccount", function (event) {
        event.preventDefault();
        StandardDialog("<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editemailaccount&id=" + $(this).attr("rel"), "Edit e-mail account", reloadOnSuccess);
    });

    $(document).on("click", "#addemailtemplate", function (event) {
        event.preventDefault();
        StandardDialog("<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addtemplate", "Add e-mail template", reloadOnSuccess);
    });

    $(document).on("click", ".editemailtemplate", function (event) {
        event.preventDefault();
        StandardDialog("<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext&id=" + $(this).attr("rel"), "Edit e-mail template", reloadOnSuccess);
    });

    $(document).on("click", "#savemailserver", function (event) {
        event.preventDefault();
        $.post("<%=LS.General.PathPrefix()%>configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=savemailserver", { server: $("#mailserver").val() }, reloadOnSuccess);
    });

    function reloadOnSuccess(data) {
        var ret = typeof data === "string" ? $.parseJSON(data) : data;
        if (ret.Error) {
            CustomAlert(ret.Emsg, "Error", "error");
            return false;
        }
        window.location.reload();
    }
});
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
<% if (hasherror) { %>
<div class="ui-state-highlight ui-corner-all" style="padding: 7px;">The helpdesk e-mail settings could not be read completely.</div>
<% } %>
<div class="configbartop">E-mail processing server</div>
<table class="configtable" style="width: 760px;">
    <tr>
        <td><label for="mailserver">Scanning server that polls the helpdesk mailboxes and sends the helpdesk e-mails:</label></td>
        <td>
            <select id="mailserver" name="mailserver">
            <% foreach (System.Data.DataRow server in scanservers.Rows) { %>
                <option value="<%= HttpUtility.HtmlAttributeEncode(server["Servername"].ToString()) %>"><%= HttpUtility.HtmlEncode(server["Servername"]) %></option>
            <% } %>
            </select>
            <a href="#" id="savemailserver" class="btn">Save</a>
        </td>
    </tr>
</table>

<div class="configbar">E-mail accounts</div>
<a href="#" id="addemailaccount" class="btn"><img alt="" src="<%=LS.General.PathPrefix()%>images/add.png" align="absbottom" width="16" height="16"/>&nbsp;Add e-mail account</a>
<table id="emailaccounts" class="configtable" style="width: 760px;">
    <thead><tr><th>E-mail address</th><th>Display name</th><th>Incoming</th><th>Outgoing</th><th>Last error</th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow account in DsEmailAccounts.Rows) { %>
        <tr>
            <td><%= HttpUtility.HtmlEncode(account["address"]) %><%= Convert.ToBoolean(account["Default"]) ? " (default)" : "" %></td>
            <td><%= HttpUtility.HtmlEncode(account["displayname"]) %></td>
            <td><%= Convert.ToBoolean(account["NoIncoming"]) ? "none" : (account["Protocol"].ToString() == "1" ? "POP3 " : account["Protocol"].ToString() == "3" ? "EWS " : "IMAP ") + HttpUtility.HtmlEncode(account["ServerIncoming"]) + ":" + account["ServerPortIncoming"] %></td>
            <td><%= Convert.ToBoolean(account["NoOutgoing"]) ? "none" : HttpUtility.HtmlEncode(account["ServerOutgoing"]) + ":" + account["ServerPortOutgoing"] %></td>
            <td><%= HttpUtility.HtmlEncode(account["sLastError"]) %></td>
            <td><a href="#" class="editemailaccount" rel="<%= account["accountid"] %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
    </tbody>
</table>

<div class="configbar">E-mail templates</div>
<a href="#" id="addemailtemplate" class="btn"><img alt="" src="<%=LS.General.PathPrefix()%>images/add.png" align="absbottom" width="16" height="16"/>&nbsp;Add e-mail template</a>
<table id="emailtemplates" class="configtable" style="width: 760px;">
    <thead><tr><th>Name</th><th>Auto-reply option</th><th>Enabled</th><th></th></tr></thead>
    <tbody>
    <% foreach (LS.Models.Helpdesk.EmailTemplate template in DsTemplates.Values) { %>
        <tr>
            <td><%= HttpUtility.HtmlEncode(template.Name) %></td>
            <td><%= HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription((LS.Enums.ReplyType)template.ReplyType)) %></td>
            <td><%= template.Enabled ? "yes" : "no" %></td>
            <td><a href="#" class="editemailtemplate" rel="<%= template.TemplateID %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
    </tbody>
</table>

<div class="configbar">E-mail filters</div>
<table id="emailfilters" class="configtable" style="width: 760px;">
    <% foreach (System.Data.DataRow filter in DsFilters.Rows) { %>
        <tr><td><%= HttpUtility.HtmlEncode(filter[0]) %></td></tr>
    <% } %>
</table>

<div class="configbar">Special rules</div>
<table id="specialrules" class="configtable" style="width: 760px;">
    <% foreach (System.Data.DataRow rule in DsRules.Rows) { %>
        <tr><td><%= HttpUtility.HtmlEncode(rule[0]) %></td></tr>
    <% } %>
</table>
</asp:Content>
