<%@ Page Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_HelpdeskSetup_Default" Title="" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
<title>E-mail Settings | Configuration</title>
<script type="text/javascript">
// The page of src/Web/configuration_HelpdeskSetup_Default.cs: e-mail accounts, templates, filters, special rules and
// automatic closing; its buttons open the dialogs of HelpdeskEmailActions.aspx.
$(document).ready(function () {
    $("#navigationLeft a#hdemail").addClass("active");
    var actions = "<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
    var dialogs = {
        "#addemailaccount": ["addemailaccount", "Add e-mail account"], ".editemailaccount": ["editemailaccount", "Edit e-mail account"],
        "#addemailtemplate": ["addtemplate", "Add e-mail template"], ".editemailtemplate": ["changetemplatetext", "Edit e-mail template"],
        "#addrule": ["addrule", "Add special rule"], ".editrule": ["editrule", "Edit special rule"],
        "#addautomaticclose": ["addautomaticclose", "Add automatic closing rule"], ".alterautoclosetypes": ["alterautoclosetypes", "Ticket states and types"]
    };
    $.each(dialogs, function (selector, dialog) {
        $(document).on("click", selector, function (event) {
            event.preventDefault();
            StandardDialog(actions + dialog[0] + ($(this).attr("rel") ? "&id=" + $(this).attr("rel") : ""), dialog[1], reloadOnSuccess);
        });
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
<div class="configbar">E-mail accounts</div>
<a href="#" id="addemailaccount" class="btn">Add e-mail account</a>
<table id="emailaccounts" class="configtable" style="width: 760px;">
    <thead><tr><th>E-mail address</th><th>Display name</th><th>Last error</th><th></th></tr></thead>
    <tbody>
    <% foreach (System.Data.DataRow account in DsEmailAccounts.Rows) { %>
        <tr>
            <td><%: account["address"] %></td>
            <td><%: account["displayname"] %></td>
            <td><%: account["sLastError"] %></td>
            <td><a href="#" class="editemailaccount" rel="<%: account["accountid"] %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
    </tbody>
</table>

<div class="configbar">E-mail templates</div>
<a href="#" id="addemailtemplate" class="btn">Add e-mail template</a>
<table id="emailtemplates" class="configtable" style="width: 760px;">
    <% foreach (LS.Models.Helpdesk.EmailTemplate template in DsTemplates.Values) { %>
        <tr>
            <td><%: template.Name %></td>
            <td><a href="#" class="editemailtemplate" rel="<%: template.TemplateID %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
</table>

<div class="configbar">E-mail filters</div>
<table id="emailfilters" class="configtable" style="width: 760px;">
    <% foreach (System.Data.DataRow filter in DsFilters.Rows) { %>
        <tr><td><%: filter["expression"] %></td></tr>
    <% } %>
</table>

<div class="configbar">Special rules</div>
<a href="#" id="addrule" class="btn">Add special rule</a>
<table id="specialrules" class="configtable" style="width: 760px;">
    <% foreach (System.Data.DataRow rule in DsRules.Rows) { %>
        <tr>
            <td><%: rule["name"] %></td>
            <td><%: rule["description"] %></td>
            <td><a href="#" class="editrule" rel="<%: rule["ruleid"] %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
</table>

<div class="configbar">Automatic closing</div>
<a href="#" id="addautomaticclose" class="btn">Add automatic closing rule</a>
<table id="automaticclose" class="configtable" style="width: 760px;">
    <% foreach (LS.Models.Helpdesk.AutomaticClosingRule rule in DsAutomaticClose.Values) { %>
        <tr>
            <td><%: rule.Name %></td>
            <td><%: rule.TicketStates.Count %> states, <%: rule.TicketTypes.Count %> types</td>
            <td><a href="#" class="alterautoclosetypes" rel="<%: rule.AutoCloseID %>"><img alt="Edit" src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16"/></a></td>
        </tr>
    <% } %>
</table>
</asp:Content>
