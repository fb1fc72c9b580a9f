<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_ConfigDataTableView" %>
<%@ Import Namespace="System.Data" %>
<% if (dataTable.Rows.Count > 0)
   { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <td valign="middle" class="tblcell"></td>
                    <% foreach (DataColumn column in dataTable.Columns)
                       { %>
                    <td valign="middle" class="tblcell" style="white-space: nowrap"><%: column.Caption %></td>
                    <% } %>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
            </thead>
            <% if (!Licence.HasAccessToFeatures())
               { %>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 19); %>
                </td>
            </tr>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <% }
               else
               {
                   for (int i = 0; i < dataTable.Rows.Count; i++)
                   { %>
            <tr <% if (i % 2 == 0) { %>class="ne"<% } %>>
                <td class="lef"><img src="<%= imagePath %>" alt="" width="16" height="16" /></td>
                <% foreach (DataColumn column in dataTable.Columns)
                   {
                       string name = column.ColumnName.ToLowerInvariant();
                       string value = dataTable.Rows[i][column].ToString(); %>
                <td class="lef" style="white-space: nowrap" <% if (hoverColumns.Contains(name)) { %>title="<%: value %>"<% } %>>
                    <% if (urlColumns.Contains(name)) { %><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: urlDetails[i] %>"><%: value %></a><%
                       } else if (memoryColumns.Contains(name)) { %><%: LS.General.FormatMemory(value, false) %><%
                       } else { %><%: value %><% } %>
                </td>
                <% } %>
                <td class="lef" width="100%">&nbsp;</td>
            </tr>
            <% }
               } %>
        </table>
    </td>
</tr>
<% } %>
