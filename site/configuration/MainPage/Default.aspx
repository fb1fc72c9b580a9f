<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_MainPage_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>News Page | Configuration</title>
    <script type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#hdmainpage").addClass("active");
            window.tables = MakeConfigtablesArray("#tblnews", "<%= LS.General.PathPrefix() %>configuration/MainPage/NewsActions.aspx");
        });
    </script>
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    <div class="configbartop">News Page</div>
    <div class="content">
        <span>The enabled news items are shown to users on the helpdesk start page.</span><br /><br />
        <a href="<%= LS.General.PathPrefix() %>configuration/MainPage/NewsActions.aspx?action=addnews" title="Add news item" class="btn AddForm" rel="tblnews"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add news item</a><br /><br />
        <table id="tblnews" cellspacing="0" cellpadding="0" class="configtable" data-ctsecret="<%: LS.User.Current().ConfigTableSecret %>">
            <thead>
                <tr><th width="32"></th><th class="dummy"></th><th>Type</th><th>Enabled</th><th>Text</th><th width="16"></th></tr>
            </thead>
            <tbody>
                <tr class="dummy">
                    <td></td><td class="dummy" axis="newsid"></td><td></td><td></td><td axis="text" class="required"></td>
                    <td style="text-align: center"><a href="#" rel="deltblnews" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a></td>
                </tr>
            <% foreach (System.Data.DataRow row in News.Rows) { %>
                <tr>
                    <td><%= TypeIcon(row["type"]) %></td>
                    <td class="dummy" axis="newsid"><%= row["newsid"] %></td>
                    <td><%= TypeSelect(row["type"]) %></td>
                    <td style="text-align: center"><input title="enabled" type="checkbox" <%= Convert.ToBoolean(row["enabled"] == DBNull.Value ? false : row["enabled"]) ? "checked=\"checked\"" : "" %> /></td>
                    <td axis="text" class="required"><%: row["text"] %></td>
                    <td style="text-align: center"><a href="#" rel="deltblnews" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a></td>
                </tr>
            <% } %>
            </tbody>
        </table>
    </div>
</asp:Content>
