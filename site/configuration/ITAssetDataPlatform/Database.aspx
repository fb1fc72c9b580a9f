<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_ITAssetDataPlatform_Database" %>

<style type="text/css">
    #syncdatabase > tbody > tr > td {
        vertical-align: top;
        padding-top: 7px;
    }
</style>

<table class="configtable" id="syncdatabase">
    <thead>
        <tr>
            <th></th>
            <th>DB instance</th>
            <th>DB size</th>
            <th>DB sync size&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1This is the amount of space currently used in your Ralvorix database to sync data to the <%: LS.Utility.Constants.CloudPlatform %>. If your installation is fully synced, this number will be 0." width="16" height="14" align="absbottom"></th>
            <th>Asset count&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1This is a count of all assets currently in your local database. If your data hasn't fully synced to the <%: LS.Utility.Constants.CloudPlatform %> yet, the asset count you see there could differ from your local asset count." width="14" height="14" align="absbottom"></th>
        </tr>
    </thead>
    <tbody>
        <tr>
            <td><img alt="" src="<%= LS.General.PathPrefix() %>images/database.png" width="16" height="16" style="margin-top: -1px;"/></td>
            <td><%: DatabaseName %></td>
            <td>
                <div style="display: inline-block;">
                   <% if (DbSizeInfo.Totalsize > 0) { %>
                    <table border="0" cellpadding="1" cellspacing="0" style="margin-left: 5px; margin-top: -5px; padding-left: 5px; margin-bottom: 5px;">
                        <tr>
                            <td width="18" align="center">
                                <img src="<%= LS.General.PathPrefix() %>images/database_SQL.png" width="16" height="16" alt=""/>
                            </td>
                            <td colspan="5">
                                <table width="140" cellspacing="0" cellpadding="0" border="0">
                                    <tbody>
                                        <tr>
                                            <td style="border-top: solid 1px #b2b2b2; border-bottom: solid 1px #8c8c8c; border-left: solid 1px #b2b2b2; border-right: solid 1px #b2b2b2; padding: 0px; height: 9px;">
                                                <img height="9" width="<%: DbSizeInfo.Barsize %>" src="<%= LS.General.PathPrefix() %>images/<%= DbSizeInfo.Barcolor %>.png" alt="">
                                            </td>
                                        </tr>
                                    </tbody>
                                </table>
                            </td>
                        </tr>
                        <tr>
                            <td align="center">&nbsp;
                
                            </td>
                            <td colspan="5">
                                <%: DbSizeInfo.Free %>
                                MB free of
                                <%: DbSizeInfo.Totalsize %>
                                MB
                            </td>
                        </tr>
                    </table>
                    <% } else { %><%: DbSizeInfo.Used %>MB  
                   <% } %>
                </div>
            </td>
            <td><%: AssetJournalSize %></td>
            <td><%: AssetCount %></td>
        </tr>
    </tbody>
</table>
