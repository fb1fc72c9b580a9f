<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_Credentials_CurrentCredentials" %>
<%@ Import Namespace="LS.Extensions" %>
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
        </tr>
    </thead>
    <tbody>
        <% foreach (var table in new[] { credentials, globalcredentials })
           {
               foreach (System.Data.DataRow row in table.Rows)
               {
                   var type = (LS.Enums.CredentialType)(int)row["Credtype"]; %>
        <tr id="<%: row["CredID"] %>" <% if (row["KeyHashValid"].ToString() == "0") { %>class="problemrow"<% } %>>
            <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/<%: type %>16.png" alt="" width="16" height="16" /></td>
            <td class="lef" style="white-space: nowrap"><%: type.GetDescription() %></td>
            <td class="lef" style="white-space: nowrap"><%: row["Credname"] %></td>
            <td class="lef login" style="white-space: nowrap"><%= CheckLoginAssigned(row["Username"].ToString()) %></td>
            <td class="lef" width="100%">&nbsp;</td>
        </tr>
        <% }
           } %>
    </tbody>
</table>
