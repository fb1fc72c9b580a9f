<%@ Page Language="C#" MasterPageFile="~/Report/Reports.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The database the reports query: its tables and views with their columns, as the database's catalog lists them.
    protected DataTable Columns;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reports);
        Columns = LS.DB.ExecuteDataset(@"SELECT c.TABLE_SCHEMA, c.TABLE_NAME, t.TABLE_TYPE, c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.IS_NULLABLE
FROM INFORMATION_SCHEMA.COLUMNS c INNER JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME
ORDER BY c.TABLE_NAME, c.TABLE_SCHEMA, c.ORDINAL_POSITION");
    }
</script>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Database Documentation | Reports</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <div id="reptitle"><span id="titletext">Database Documentation</span></div>
    <div id="reptablewrapper">
        <table id="reptable" cellspacing="0" cellpadding="0">
            <thead>
                <tr><th>Table or view</th><th>Type</th><th>Column</th><th>Data type</th><th>Nullable</th></tr>
            </thead>
            <tbody>
            <% string current = null;
               foreach (DataRow row in Columns.Rows)
               {
                   string name = row["TABLE_SCHEMA"] + "." + row["TABLE_NAME"];
                   bool first = name != current;
                   current = name; %>
                <tr<% if (first) { %> id="<%: name %>"<% } %>>
                    <td><% if (first) { %><b><%: name %></b><% } %></td>
                    <td><% if (first) { %><%: row["TABLE_TYPE"].ToString() == "VIEW" ? "View" : "Table" %><% } %></td>
                    <td><%: row["COLUMN_NAME"] %></td>
                    <td><%: row["DATA_TYPE"] %><% if (row["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value) { %>(<%: Convert.ToInt32(row["CHARACTER_MAXIMUM_LENGTH"]) == -1 ? "max" : row["CHARACTER_MAXIMUM_LENGTH"].ToString() %>)<% } %></td>
                    <td><%: row["IS_NULLABLE"] %></td>
                </tr>
            <% } %>
            </tbody>
        </table>
    </div>
</asp:Content>
