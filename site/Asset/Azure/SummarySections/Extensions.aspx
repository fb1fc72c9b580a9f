<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Azure_Extensions" Title="" %>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml">
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Type</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Type Handler Version</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
                <%if (!License.HasAccessToFeatures()) {%>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <tr>
                            <td>
                                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureType.AzureInfo); %>
                            </td>
                        </tr>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <%} else {
                    int i = 0; %>
                    <% foreach (var extension in Extensions) { %>
                         
                        <tr <%if (i % 2 == 0) {%>class="ne" <%}%>>
                            <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureExtension.png" alt="" width="16" height="16" /></td>
                            <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(extension.Name) %></td>
                            <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(extension.Type) %></td>
                            <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(extension.TypeHandlerVersion) %></td>
                            <td class="lef" style="white-space: nowrap"></td>
                        </tr>
                         
                        <%i += 1;%>
                    <% } %>
                <% }%>
            </table>
        </td>
    </tr>
</table>
