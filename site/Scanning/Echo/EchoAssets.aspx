<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_Echo_EchoAssets" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>

<style>
    .configtable .sorting_desc {
        background-origin: content-box !important;
    }

    .configtable .sorting_asc {
        background-origin: content-box !important;
    }
</style>
<div class="echoGroupContent">
    <% if (this.ViewModel.Assets.Rows.Count > 0) { %>
        <table class="echoGroupTable" style="width: 100%">
            <tr>
                <td>
                    <table>
                        <tr>
                            <td>
                                <a href="<%= General.PathPrefix() %>scanning/echo/EchoActions.aspx?action=MoveToGroup" class="moveAssets groupAction btn" style="margin-right: 5px"><img src="<%= General.PathPrefix() %>images/arrow-045.png" width="14" height="14" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Move</span></a>
                            </td>
                            <td>
                                <a href="#" class="changeStatus groupAction btn" style="margin: 5px" rel="1"><img src="<%= General.PathPrefix() %>images/check-circle.png" width="12" height="12" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Enable</span></a>
                            </td>
                            <td>
                                <a href="#" class="changeStatus groupAction btn" style="margin: 5px" rel="2"><img src="<%= General.PathPrefix() %>images/cross-circle.png" width="12" height="12" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Disable</span></a>
                            </td>
                            <td>
                                <a href="#" class="deleteAsset groupAction btn" style="margin: 5px"><img src="<%= General.PathPrefix() %>images/delete16.png" width="14" height="14" style="margin-right: 5px; vertical-align: middle"/><span style="vertical-align: middle">Delete</span></a>
                            </td>
                            <% if (this.ViewModel.TotalAssets > 100) { %>
                                <td>
                                    <b style="margin-left: 270px;">Page:</b>
                                </td>
                                <td>
                                    <select id="selectechoassetspage" class="stylish" style="margin-right: 15px;">
                                        <% for (var page = 1; (page - 1) * 100 < this.ViewModel.TotalAssets; page++) { %>
                                            <option value="<%= page %>" <% if (this.ViewModel.Page == page) {%>selected="selected"<%}%>><%= page %></option> 
                                        <% } %>
                                    </select>
                                </td>
                            <% } %>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td>
                    <table class="configtable linkedAssets" style="float: none; margin-left: 4px; width: 100%;" data-sort="<%: this.ViewModel.Sort %>" data-order="<%: this.ViewModel.Order %>" data-page="<%: this.ViewModel.Page %>" data-total="<%: this.ViewModel.TotalAssets %>">               
                        <tr>
                            <th style="text-align: center"  width="24"><input type="checkbox" id="checkAll"/></th>
                            <th style="width: 50px; cursor: pointer;" <% if(this.ViewModel.Sort == 1) { %>class="sorting_<%: this.ViewModel.Order.ToLower() %>"<% } %>>Enabled</th>
                            <th style="width: 305px; cursor: pointer;" <% if(this.ViewModel.Sort == 2) { %>class="sorting_<%: this.ViewModel.Order.ToLower() %>"<% } %>>Name</th>
                            <th style="width: 100px; cursor: pointer;" <% if(this.ViewModel.Sort == 3) { %>class="sorting_<%: this.ViewModel.Order.ToLower() %>"<% } %>>IP Address</th>
                            <th style="width: 120px; cursor: pointer;" <% if (this.ViewModel.Sort == 4) { %>class="sorting_<%: this.ViewModel.Order.ToLower() %>"<% } %>>Last LsAgent Scan</th>
                            <th style="width: 60px; cursor: pointer;" <% if (this.ViewModel.Sort == 5) {%>class="sorting_<%: this.ViewModel.Order.ToLower() %>"<% } %>>Version</th>
                            <th style="width: 16px;"></th>
                            <th style="width: 16px;"></th>
                        </tr>
                     
                        <% String icon; foreach (DataRow dr in this.ViewModel.Assets.Rows){ %>
                            <tr data-assetId="<%= dr["LsAgentAssetID"] %>" data-status="<%= (LsAgentAssetState)Enum.ToObject(typeof(LsAgentAssetState), dr["Status"]) %>">
                                <td><input type="checkbox" class="row-selector"/></td>
                                <td style="text-align: center">
                                    <% if ((LsAgentAssetState)dr["Status"] == LsAgentAssetState.Enabled) { %>
                                        <img src="<%= General.PathPrefix() %>images/check-circle.png" title="enabled" alt="enabled" width="16"/>
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/cross-circle.png" title="disabled" alt="disabled" width="16"/>
                                    <% } %>
                                </td>
                                <td>
                                <% if (dr["AssetID"] != DBNull.Value){ %>
                                    <a rel="<%: dr["AssetID"] %>" class="popup" href="<%= General.PathPrefix() %>asset.aspx?AssetID=<%: dr["AssetID"] %>"><%: dr["AssetName"] %></a>
                                <% }else{ %><%: dr["AssetName"] %>
                                <% } %>
                                </td>
                                <td><%: dr["IPAddress"] %></td>
                                <td><%: dr["LastLsAgent"] != DBNull.Value ? ((DateTime)dr["LastLsAgent"]).ToString(LS.User.Current().DateTimeFormat) : String.Empty %></td>
                                <td><%: dr["LsAgentVersion"] %></td>
                                <td style="text-align: center"><% if (dr["AssetType"] != DBNull.Value) {
                                        AssetType assetType = (AssetType)dr["AssetType"];
                                        switch (assetType) {
                                            case AssetType.Computer:
                                                icon = "os.png";
                                                break;
                                            case AssetType.Mac:
                                                icon = "applemac16.png";
                                                break;
                                            case AssetType.Linux:
                                                icon = "linux16.png";
                                                break;
                                            case AssetType.Unknown:
                                            default:
                                                icon = "os.png";
                                                break;
                                        }
                                    %>
                                    <img src="<%= General.PathPrefix() %>images/<%: icon %>" alt="assetType"/>
                                    <% } %>
                                </td>
                                
                                <td>
                                    <a href="#" class="deleteechoasset">
                                        <img alt="" src="<%= General.PathPrefix() %>images/delete16.png" width="16" height="16"/>
                                    </a>
                                </td>
                            </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } else { %>
        There are no assets linked to this group.
    <% } %>
    <input type="hidden" id="echoassetsshown" value="<%= this.ViewModel.TotalAssets <= 100 ? "" : (((ViewModel.Page - 1) * 100) + 1) + " - " + ((ViewModel.Page * 100) > ViewModel.TotalAssets ? ViewModel.TotalAssets : (ViewModel.Page * 100)) + " of " + ViewModel.TotalAssets + " shown" %>"/>
</div>
