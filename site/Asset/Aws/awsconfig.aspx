<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_AwsConfig" Title="" %>
<% if (Request["long"] == "1") { %>
<table width="100%" border="0" cellpadding="2" cellspacing="0">
    <% Server.Execute(sectionPath); %>
</table>
<% } else { %>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td width="50%" valign="middle" class="compmenu" style="border-bottom: 1px solid #CCCCCC; border-top: 1px solid #CCCCCC; white-space: nowrap;">
            <img src="<%=imagePath%>" alt="" width="16" height="16" hspace="1" align="absbottom" />
            <strong><%=HttpUtility.HtmlEncode(sectionName)%></strong>

            <% if (showAll) { %>
            <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                <img src="<%=LS.General.PathPrefix()%>images/expand.gif" alt="" width="9" height="9" />&nbsp;
                    <span>Show all</span>
            </a>
            <% } %>
        </td>
    </tr>
    <% Server.Execute(sectionPath); %>
</table>
<br />
<% } %>
