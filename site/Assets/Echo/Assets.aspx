<%@ Page Language="C#" AutoEventWireup="true" Inherits="Assets_Echo_Assets" %>
<%@ Import Namespace="System.Data" %>
<%-- The LsAgent assets table that Assets/Echo/EchoAssets.aspx shows and its script reloads: the fixed header
     (#assetstablefixed: the sortable column titles, the filters .colfilter1 to .colfilter6, the select-all box), the
     table (#assetstable with its sort, order and page) of rows with the asset's id, and the total (#assetstotal). --%>
<% string[] titles = { "Enabled", "Name", "IP Address", "Group", "Last LsAgent Scan", "Version", "Type" };
   for (int header = 0; header < 2; header++) { %>
<table id="<%= header == 0 ? "assetstablefixed" : "assetstable" %>" <% if (header == 1) { %>data-sort="<%= Sort %>" data-order="<%= Order %>" data-page="<%= PageNumber %>"<% } %>>
    <thead>
        <tr>
            <th width="24"><% if (header == 0) { %><input type="checkbox" class="toggleAllEchoAssets"/><% } %></th>
            <% for (int i = 0; i < titles.Length; i++) { %>
            <th <% if (Sort == i + 2) { %>class="sorting_<%= Order %>"<% } %>><%: titles[i] %></th>
            <% } %>
        </tr>
        <tr>
            <th></th>
            <th>
                <select class="colfilter1">
                    <option value="-1">All</option>
                    <option value="1" <% if (Filters[1] == "1") { %>selected="selected"<% } %>>Enabled</option>
                    <option value="2" <% if (Filters[1] == "2") { %>selected="selected"<% } %>>Disabled</option>
                </select>
            </th>
            <% for (int i = 2; i < Filters.Length; i++) { %>
            <th><input type="text" class="filtercol colfilter<%= i %>" value="<%: Filters[i] %>"/></th>
            <% } %>
            <th></th>
        </tr>
    </thead>
    <% if (header == 1) { %>
    <tbody>
        <% foreach (DataRow row in Assets.Rows) {
               bool enabled = Convert.ToInt32(row["Status"]) == (int)LS.Enums.LsAgentAssetState.Enabled; %>
        <tr data-assetid="<%: row["ID"] %>" <% if (!enabled) { %>class="notenabled"<% } %>>
            <td><input type="checkbox" class="row-selector"/></td>
            <td style="text-align: center"><img src="<%= LS.General.PathPrefix() %>images/<%= enabled ? "check-circle.png" : "cross-circle.png" %>" title="<%= enabled ? "enabled" : "disabled" %>" width="16"/></td>
            <td><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: row["AssetID"] %>"><%: row["AssetName"] %></a></td>
            <td><%: row["IPAddress"] %></td>
            <td><%: row["GroupName"] %></td>
            <td><%: row["LastLsAgent"] == DBNull.Value ? "" : ((DateTime)row["LastLsAgent"]).ToString(LS.User.Current().DateTimeFormat) %></td>
            <td><%: row["LsAgentVersion"] %></td>
            <td><% if (row["Icon"] != DBNull.Value) { %><img src="<%= LS.General.PathPrefix() %>images/<%: row["Icon"] %>" width="16" height="16" alt=""/><% } %></td>
        </tr>
        <% } %>
    </tbody>
    <% } %>
</table>
<% } %>
<input type="hidden" id="assetstotal" value="<%= Total %>"/>
