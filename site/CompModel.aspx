<%@ Page Language="C#" Inherits="LS.BaseControl" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="System.Data" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewDashboard);
    int count = 0;
    DataTable vendors = LS.DB.ExecuteObject("web50computervendortotal", true);
    DataTable models = new DataTable();
%>
<script type="text/javascript">
    $(document).on('click', '#compmodelwidget<%= TabControlID %> .compmodelwidgetexpander', function () {
        if ($(this).attr('data-collapsed') != '0') {
            $(this).attr('data-collapsed', '0');
            $(this).find('img:first-child').attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
            $(this).parent().next().find('> table').show();
        }
        else {
            $(this).attr('data-collapsed', '1');
            $(this).find('img:first-child').attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
            $(this).parent().next().find('> table').hide();
        }
    });

    $(document).ready(function () {
        if ($('#compmodelwidget<%= TabControlID %>').width() > $('#compmodelwidget<%= TabControlID %>').parent().width()) {
            var rows = '';

            $('#compmodelwidget<%= TabControlID %> .compmodelwidget').each(function () {
                rows += '<tr><td width="35" align="left" valign="top">' + $(this).find('> td:nth-child(3)').html() + '</td>';
                rows += '<td align="left" valign="top">' + $(this).find('> td:nth-child(4)').html() + '</td></tr>';
                $(this).find('> td:nth-child(4)').remove();
                $(this).find('> td:nth-child(3)').remove();
            });
            $('#compmodelwidget<%= TabControlID %> > tbody').append(rows);
        }
    });

    $(document).on('click', '#compmodelwidgetshow<%= TabControlID %>', function (e) {
        e.preventDefault();
        if ($(this).html() == 'Show all') {
            $('#compmodelwidget<%= TabControlID %> .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#compmodelwidget<%= TabControlID %> .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') == '0') $(this).trigger('click');
            });
            $(this).html('Show all');
        }
    });
</script>

<div class="dragbox-content">
    <a href="#" id="compmodelwidgetshow<%= TabControlID %>" style="float: right; margin-right: 5px;">Show all</a>
    <table width="100%" border="0" cellpadding="1" cellspacing="1" id="compmodelwidget<%= TabControlID %>" style="margin-top: 5px;">
      
        <% foreach (DataRow vendor in vendors.Rows)
           {
               if (count % 3 == 0)
               { %>
            <tr class="compmodelwidgetrow">
                <% } %>
                <td width="10" align="left" valign="top">
                    <div class="compmodelwidgetexpander" style="width: 35px;">
                        <img height="9" width="9" style="padding-top:4px" src="<%= LS.General.PathPrefix() %>images/expand.gif" align="top"> 
                        <img src="<%= LS.General.PathPrefix() %>images/vendor.png" width="16" height="16" />
                    </div> 
                </td>
                <td align="left" valign="top"><span class="bigt"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50findbyvendor&amp;title=Computer Manufacturer  <%= HttpUtility.UrlEncode(vendor["Vendor"].ToString()) %>&amp;@vendor=<%= HttpUtility.UrlEncode(vendor["Vendor"].ToString()) %>">
                                                                     <% if (vendor["Vendor"].ToString() == "")
                                                                        { %>
                                                                         Blank vendor
                                                                     <% }
                                                                        else
                                                                        { %><%: vendor["Vendor"] %>
                                                                     <% } %>
                                                                 </a> <span class="lg">(<%: vendor["Total"] %>)</span></span><br />
                    <%
                        models.Reset();
                        try
                        {
                            models = LS.DB.ExecuteObject("web50Getmodels", true, LS.DB.NewDBParameter("@manufacturer", vendor["Vendor"]));
                        }
                        catch
                        {
                        }
                    %>
                    <table border="0" cellspacing="0" cellpadding="1" style="display: none;">
                        <% foreach (DataRow model in models.Rows)
                           { %>
                            <tr>
                                <td><img src="<%= LS.General.PathPrefix() %>images/modelsm.png" width="10" height="10" /></td>
                                <td><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findbyvendorandmodel&amp;title=Computer model <%= HttpUtility.UrlEncode(vendor["Vendor"].ToString()) %> <%= HttpUtility.UrlEncode(model["themodel"].ToString()) %>&amp;@vendor=<%= HttpUtility.UrlEncode(vendor["Vendor"].ToString()) %>&amp;@model=<%= HttpUtility.UrlEncode(model["themodel"].ToString()) %>">
                                        <% if (model["themodel"].ToString() == "")
                                           { %>
                                            Blank model
                                        <% }
                                           else
                                           { %><%: model["themodel"] %>
                                        <% } %>
                                    </a> <span class="lg">(<%: model["total"] %>)</span></td>
                            </tr>
                        <% } %>
                    </table>
                    <br /></td>
                <% if (count % 3 == 2)
                   { %>
                    </tr>
                <% }
                   count++;
           } %>
    </table>
</div>
<% models = null; %>
