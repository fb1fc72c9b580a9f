<%@ Page Title="" Language="C#" MasterPageFile="~/Report/Reports.master" AutoEventWireup="true" Inherits="reporttest" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title><%: title %> | Reports</title>
    <script type="text/javascript">
        $(document).ready(function () {
            $.post('<%= LS.General.PathPrefix() %>ReportJson.aspx?<%= HttpUtility.JavaScriptStringEncode(url) %>&top=100&page=1', function (data) {
                var head = '<tr>', body = '';
                $.each(data.Columns, function (i, column) { head += '<th>' + htmlEncode(column) + '</th>'; });
                $.each(data.AddedRows, function (j, row) {
                    body += '<tr' + (j % 2 != 0 ? ' class="uneven"' : '') + '>';
                    $.each(row, function (i, cell) { body += '<td>' + htmlEncode(cell) + '</td>'; });
                    body += '</tr>';
                });
                $('#reptable thead').html(head + '</tr>');
                $('#reptable tbody').html(data.Error ? '<tr class="reporterror"><td>' + data.Emsg + '</td></tr>' : body);
                $('#totalassets').text(data.Error ? '' : data.Emsg);
            }, 'json');
        });
    </script>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <div id="reptitle"><span id="titletext"><%: title %></span> (<span id="totalassets"></span>)</div>
    <table id="reptable" cellpadding="0" cellspacing="0">
        <thead></thead>
        <tbody></tbody>
    </table>
</asp:Content>
