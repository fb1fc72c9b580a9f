<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_Credentials_CurrentCredentials" %>
<%@ Import Namespace="LS.Extensions" %>
<%-- The credentials list of the credentials page, with the links the page's script binds: .editcred (the edit dialog, the
     script adds the row's id; a global credential's with global=1), the delete link (delcred) and a global credential's
     clear link (a.clearglob, clearcred). The hidden dummy row is the one the script clones for a new credential. --%>
<% string actions = LS.General.PathPrefix() + "Scanning/Credentials/credentialsactions.aspx?action="; %>
<span id="countcredentials" style="display: none;"><%: amount %></span>
<% if (hasherror) { %>
<p class="rred">Some credentials can no longer be read by the scanning service; enter their passwords again.</p>
<% } %>
<table id="CredentialsTable" width="100%" border="0" cellpadding="2" cellspacing="0">
    <thead>
        <tr class="sml">
            <th class="tblcell"></th>
            <th class="tblcell credentialssort">Type</th>
            <th class="tblcell credentialssort">Name</th>
            <th class="tblcell credentialssort">Login</th>
            <th class="tblcell" width="100%"></th>
            <th class="tblcell" width="16"></th>
            <th class="tblcell" width="16"></th>
        </tr>
    </thead>
    <tbody>
        <tr class="dummy" style="display: none;"><td class="lef"><img src="" alt="" width="16" height="16" /></td><td class="lef"></td><td class="lef"></td><td class="lef login"></td><td class="lef"></td><td></td><td></td></tr>
        <% foreach (var table in new[] { credentials, globalcredentials })
           {
               foreach (System.Data.DataRow row in table.Rows)
               {
                   var type = (LS.Enums.CredentialType)(int)row["Credtype"];
                   bool global = table == globalcredentials; %>
        <tr id="<%: row["CredID"] %>" data-credtype="<%: (int)type %>" <% if (!Convert.ToBoolean(row["KeyHashValid"])) { %>class="problemrow"<% } %>>
            <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/<%: type %>16.png" alt="" width="16" height="16" /></td>
            <td class="lef" style="white-space: nowrap"><%: type.GetDescription() %></td>
            <td class="lef" style="white-space: nowrap"><%: row["Credname"] %></td>
            <td class="lef login" style="white-space: nowrap"><%= CheckLoginAssigned(row["Username"].ToString()) %></td>
            <td class="lef" width="100%">&nbsp;</td>
            <td><a href="<%: actions %>editcred<%= global ? "&amp;global=1" : "" %>" class="editcred" title="Edit Credential"><img src="<%= LS.General.PathPrefix() %>images/edit.png" alt="" /></a></td>
            <% if (global) { %>
            <td><a href="<%: actions %>clearcred&amp;id=<%: row["CredID"] %>" class="clearglob" title="Clear Credential"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" alt="" /></a></td>
            <% } else { %>
            <td><a href="<%: actions %>delcred" class="table-action-deletelink" title="Delete Credential"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" alt="" /></a></td>
            <% } %>
        </tr>
        <% }
           } %>
    </tbody>
</table>
