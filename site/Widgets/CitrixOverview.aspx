<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_CitrixOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Enums" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $(document).off('click', '#citrixpools<%= TabControlID %> .collapsecitrixpool');
    $(document).on('click', '#citrixpools<%= TabControlID %> .collapsecitrixpool', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        if(collapsed) {
            $(this).parent().find('> div').show();
            $(this).attr('data-collapsed', '0');
            $(this).attr('src', '<%= General.PathPrefix() %>images/collapse.gif');
        } else {
            $(this).parent().find('> div').hide();
            $(this).attr('data-collapsed', '1');
            $(this).attr('src', '<%= General.PathPrefix() %>images/expand.gif');
        }
    });

    $(document).off('dblclick', '#citrixpools<%= TabControlID %> .collapsecitrixpool');
    $(document).on('dblclick', '#citrixpools<%= TabControlID %> .collapsecitrixpool', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('.collapsecitrixpool').each(function () {
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).attr('data-collapsed', '0');
                $(this).attr('src', '<%= General.PathPrefix() %>images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).attr('data-collapsed', '1');
                $(this).attr('src', '<%= General.PathPrefix() %>images/expand.gif');
            }
        });
    });

    $(document).off('click', '#citrixpools<%= TabControlID %> .showallcitrixdata');
    $(document).on('click', '#citrixpools<%= TabControlID %> .showallcitrixdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.citrixpool').find('> div').show();
        parent.find('.citrixhost').find('> div').show();
        parent.find('.citrixpoolstorages').find('> div').show();
        parent.find('.citrixpoolnetworks').find('> div').show();
        parent.find('.citrixpooldiskimages').find('> div').show();
        parent.find('.citrixpooltemplates').find('> div').show();
        parent.find('.collapsecitrixpool').attr('data-collapsed', '0').attr('src', '<%= General.PathPrefix() %>images/collapse.gif');
        $(this).attr('class', 'hideallcitrixdata');
        $(this).html('Hide all');
    });

    $(document).off('click', '#citrixpools<%= TabControlID %> .hideallcitrixdata');
    $(document).on('click', '#citrixpools<%= TabControlID %> .hideallcitrixdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.citrixpool').find('> div').hide();
        parent.find('.citrixhost').find('> div').hide();
        parent.find('.citrixpoolstorages').find('> div').hide();
        parent.find('.citrixpoolnetworks').find('> div').hide();
        parent.find('.citrixpooldiskimages').find('> div').hide();
        parent.find('.citrixpooltemplates').find('> div').hide();
        parent.find('.collapsecitrixpool').attr('data-collapsed', '1').attr('src', '<%= General.PathPrefix() %>images/expand.gif');
        $(this).attr('class', 'showallcitrixdata');
        $(this).html('Show all');
    });

    $(document).off('change', '#showhosts<%= TabControlID %>');
    $(document).on('change', '#showhosts<%= TabControlID %>', function () {
        if ($(this).prop('checked')) $('#showguests<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
        else $('#showguests<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
    });
</script>

<div class="dragbox-content">
    <form>
    </form>
    <form id="WidgetForm" runat="server" target="frmwidget">
        <div class="editpanel" style="display: none;padding:4px;" id="citrixEditPanel<%= TabControlID %>">
            <table width="100%" style="margin-left: -3px;">
                <tr>
                    <td width="30"><input type="checkbox" name="showhosts" <% if (Showhosts) { %>checked="checked"<% } %> id="showhosts<%= TabControlID %>"/></td>
                    <td><label for="showhosts<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/XenServer_Host16.png" align="absbottom" width="16" height="16"/>&nbsp;Show hosts</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showguests" <% if (Showhosts && Showguests) { %>checked="checked"<% } %> id="showguests<%= TabControlID %>" <% if (!Showhosts) { %>disabled="disabled"<% } %>/></td>
                    <td><label for="showguests<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/XENServer_Guest16.png" align="absbottom" width="16" height="16"/>&nbsp;Show guests</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="shownetworks" <% if (Shownetworks) { %>checked="checked"<% } %> id="shownetworks<%= TabControlID %>"/></td>
                    <td><label for="shownetworks<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/CitrixNetwork16.png" align="absbottom" width="16" height="16"/>&nbsp;Show networks</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showstorages" <% if (Showstorages) { %>checked="checked"<% } %> id="showstorages<%= TabControlID %>"/></td>
                    <td><label for="showstorages<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/diskpartition.png" align="absbottom" width="16" height="16"/>&nbsp;Show storages</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showvdi" <% if (Showvdi) { %>checked="checked"<% } %> id="showvdi<%= TabControlID %>"/></td>
                    <td><label for="showvdi<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/diskpartition_red.png" align="absbottom" width="16" height="16"/>&nbsp;Show virtual disk images</label></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="showtemplates" <% if (Showtemplates) { %>checked="checked"<% } %> id="showtemplates<%= TabControlID %>"/></td>
                    <td><label for="showtemplates<%= TabControlID %>"><img alt="" src="<%= General.PathPrefix() %>images/Template.png" align="absbottom" width="16" height="16"/>&nbsp;Show templates</label></td>
                </tr>
                <tr><td></td><td></td></tr>
                <tr><td></td><td></td></tr>
                <tr>
                    <td width="30"><input type="checkbox" name="defaultexpanded" <% if (DefaultExpanded) { %>checked="checked"<% } %> id="defaultexpanded<%= TabControlID %>"/></td>
                    <td><label for="defaultexpanded<%= TabControlID %>">Expanded by default</label></td>
                </tr>
            </table>
            <table>
                <tr>
                    <td><label for="citrixheight<%= TabControlID %>">Height:</label></td>
                    <td><input id="citrixheight<%= TabControlID %>" name="citrixheight" value="<%: string.IsNullOrEmpty(Height) ? "auto" : Height %>" style="width: 40px;"/>&nbsp;(auto/px)</td>
                </tr>
            </table>
            <br/>
            <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" Text="Save Settings" />
        </div>
        <div style="margin-left: 5px; overflow: auto; height: <%: Height == "auto" ? Height : Height + "px" %>;" id="citrixpools<%= TabControlID %>">
            <%
                var license = (LS.License)CacheController.GetFromCache(CacheItem.License);
                if (!license.HasAccessToFeatures())
                {
                    Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 2);
                }
                else if (Pools.Count == 0 && HostsWithNoPool.Count == 0)
                { %>
                No Citrix XenServers scanned yet.  
            <% }
                else
                {
                    if (DefaultExpanded) { %>
                <a href="#" class="hideallcitrixdata" style="float: right; margin-right: 10px;">Hide all</a>
                <% } else { %>
                <a href="#" class="showallcitrixdata" style="float: right; margin-right: 10px;">Show all</a>
                <% } %>
                <br class="clear"/>
                <% foreach (var pool in Pools) { %>
                    <div class="citrixpool">
                        <%
                            var sharedStorages = pool.Storages.Where(x => x.Shared).Select(x => x.Name).Distinct().ToList();
                            if (DefaultExpanded) { %>
                            <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                        <% } else { %>
                            <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                        <% } %>
                        <img src="<%= General.PathPrefix() %>images/XenServer_Pool16.png" width="16" height="16" align="absbottom">
                        <a href="<%= General.PathPrefix() %>asset.aspx?AssetID=<%: pool.AssetId %>" class="popup" rel="<%: pool.AssetId %>"><b><%: pool.Name %></b>&nbsp;<span class="lg">(<%: pool.Hosts.Count %>)</span></a>
                        <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                            <% for (int h = 0; h < pool.Hosts.Count; h++) { %>
                                <div class="citrixhost">
                                    <% var hostStorages = pool.Storages.Where(x => !x.Shared && x.HostId == pool.Hosts[h].HostId).ToList(); %>
                                    <img src="images/ar<%= h + 1 == pool.Hosts.Count && sharedStorages.Count == 0 ? "3" : "1" %>.gif" width="16" height="16" align="absbottom"/>
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= General.PathPrefix() %>images/<%= pool.Hosts[h].Guests.Count > 0 || hostStorages.Count > 0 ? "collapse.gif" : "ar2_small.gif" %>" width="9" height="9" <% if (pool.Hosts[h].Guests.Count > 0 || hostStorages.Count > 0) { %>class="collapsecitrixpool" data-collapsed="0"<% } %>>
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/<%= pool.Hosts[h].Guests.Count > 0 || hostStorages.Count > 0 ? "expand.gif" : "ar2_small.gif" %>" width="9" height="9" <% if (pool.Hosts[h].Guests.Count > 0 || hostStorages.Count > 0) { %>class="collapsecitrixpool" data-collapsed="1"<% } %>>
                                    <% } %>
                                    <img src="<%= General.PathPrefix() %>images/XenServer_Host16.png" width="16" height="16" align="absbottom"/>
                                    <a href="<%= General.PathPrefix() %>asset.aspx?AssetID=<%: pool.Hosts[h].AssetId %>" class="popup" rel="<%: pool.Hosts[h].AssetId %>"><span <% if (pool.Hosts[h].Guests.Count > 0) { %>style="font-weight: bold;"<% } %>><%: pool.Hosts[h].Name %></span>&nbsp;<span class="lg">(<%: pool.Hosts[h].Guests.Count %>)</span></a>
                                
                                    <% if (pool.Hosts[h].Guests.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int g = 0; g < pool.Hosts[h].Guests.Count; g++) { %>
                                                <div class="citrixguest">
                                                    <img src="<%= General.PathPrefix() %>images/<%= h + 1 == pool.Hosts.Count && sharedStorages.Count == 0 && pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.gif" %>" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= General.PathPrefix() %>images/ar<%= g + 1 == pool.Hosts[h].Guests.Count && hostStorages.Count == 0 ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <img src="<%= General.PathPrefix() %>images/<%: pool.Hosts[h].Guests[g].Icon %>" align="absbottom" width="16" height="16"/>
                                                    <a href="<%= General.PathPrefix() %>asset.aspx?AssetID=<%: pool.Hosts[h].Guests[g].AssetId %>" rel="<%: pool.Hosts[h].Guests[g].AssetId %>" class="popup"><%: pool.Hosts[h].Guests[g].Name %></a>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% }
                                       if (hostStorages.Count > 0) { %>
                                        <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                            <% for (int st = 0; st < hostStorages.Count; st++) { %>
                                                <div class="citrixstorage">
                                                    <img src="<%= General.PathPrefix() %>images/<%= h + 1 == pool.Hosts.Count && sharedStorages.Count == 0 && pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.gif" %>" align="absbottom" width="16" height="16"/> 
                                                    <img src="<%= General.PathPrefix() %>images/ar<%= st + 1 == hostStorages.Count ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                    <img src="<%= General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
                                                    <span><%: hostStorages[st].Name %></span>
                                                </div>
                                            <% } %>
                                        </div>
                                    <% } %>
                                </div>
                            <% } %>
                        </div>
                        <% if (pool.Networks.Count > 0) { %>
                            <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                                <div class="citrixpoolnetworks">
                                    <img src="images/ar3.gif" width="16" height="16" align="absbottom"/>   
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                                    <% } %>
                                    <img src="<%= General.PathPrefix() %>images/CitrixNetwork_2_16.png" width="16" height="16" align="absbottom"/>
                                    <span><b>Networks</b>&nbsp;<span class="lg">(<%: pool.Networks.Count %>)</span></span>
                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                        <% for (int n = 0; n < pool.Networks.Count; n++) { %>
                                            <div class="citrixnetwork">
                                                <img src="<%= General.PathPrefix() %>images/<%= pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.gif" %>" align="absbottom" width="16" height="16"/> 
                                                <img src="<%= General.PathPrefix() %>images/ar<%= n + 1 == pool.Networks.Count ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                <img src="<%= General.PathPrefix() %>images/CitrixNetwork16.png" align="absbottom" width="16" height="16"/>
                                                <a href="<%= General.PathPrefix() %>Report/report.aspx?det=Web50citrixnetworkinterfaces&amp;@networkid=<%: pool.Networks[n].NetworkId %>&amp;title=Network%20interfaces%20of%20network:%20<%= HttpUtility.UrlEncode(pool.Networks[n].Name) %>"><%: pool.Networks[n].Name %></a>
                                            </div>
                                        <% } %>
                                    </div>
                                </div>
                            </div>
                        <% }
                           if (sharedStorages.Count > 0) { %>
                            <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                                <div class="citrixpoolstorages">
                                    <img src="images/ar<%= pool.Networks.Count == 0 ? "3" : "1" %>.gif" width="16" height="16" align="absbottom"/>
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                                    <% } %>
                                    <img src="<%= General.PathPrefix() %>images/diskpartition.png" width="16" height="16" align="absbottom"/>
                                    <span><b>Shared storages</b>&nbsp;<span class="lg">(<%: sharedStorages.Count %>)</span></span>
                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                        <% for (int s = 0; s < sharedStorages.Count; s++) { %>
                                            <div class="citrixstorage">
                                                <img src="<%= General.PathPrefix() %>images/<%= pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.gif" %>" align="absbottom" width="16" height="16"/> 
                                                <img src="<%= General.PathPrefix() %>images/ar<%= s + 1 == sharedStorages.Count ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                <img src="<%= General.PathPrefix() %>images/CitrixStorage16.png" align="absbottom" width="16" height="16"/>
                                                <span><%: sharedStorages[s] %></span>
                                            </div>
                                        <% } %>
                                    </div>
                               </div>
                            </div>
                        <% }
                           if (pool.VirtualDiskImages.Count > 0) { %>
                            <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                                <div class="citrixpooldiskimages">
                                    <img src="images/ar3.gif" width="16" height="16" align="absbottom"/>   
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                                    <% } %>
                                    <img src="<%= General.PathPrefix() %>images/diskpartition_red.png" width="16" height="16" align="absbottom"/>
                                    <span><b>Virtual Disk Images</b>&nbsp;<span class="lg">(<%: pool.VirtualDiskImages.Count %>)</span></span>
                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                        <% for (int v = 0; v < pool.VirtualDiskImages.Count; v++) { %>
                                            <div class="citrixdiskimage">
                                                <img src="<%= General.PathPrefix() %>images/<%= pool.Templates.Count == 0 ? "blank.png" : "ar4.gif" %>" align="absbottom" width="16" height="16"/> 
                                                <img src="<%= General.PathPrefix() %>images/ar<%= v + 1 == pool.VirtualDiskImages.Count ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                <img src="<%= General.PathPrefix() %>images/CitrixVDI16.png" align="absbottom" width="16" height="16"/>
                                                <span><%: pool.VirtualDiskImages[v].Name %></span>
                                            </div>
                                        <% } %>
                                    </div>
                                </div>
                            </div>
                        <% }
                           if (pool.Templates.Count > 0) { %>
                            <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                                <div class="citrixpooltemplates">
                                    <img src="images/ar3.gif" width="16" height="16" align="absbottom"/>   
                                    <% if (DefaultExpanded) { %>
                                        <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                                    <% } else { %>
                                        <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                                    <% } %>
                                    <img src="<%= General.PathPrefix() %>images/Template.png" width="16" height="16" align="absbottom"/>
                                    <span><b>Templates</b>&nbsp;<span class="lg">(<%: pool.Templates.Count %>)</span></span>
                                    <div style="<% if (!DefaultExpanded) { %>display: none;<% } %>">
                                        <% for (int t = 0; t < pool.Templates.Count; t++) { %>
                                            <div class="citrixtemplate">
                                                <img src="<%= General.PathPrefix() %>images/blank.png" align="absbottom" width="16" height="16"/> 
                                                <img src="<%= General.PathPrefix() %>images/ar<%= t + 1 == pool.Templates.Count ? "3" : "1" %>.gif" align="absbottom" width="16" height="16" style="margin-left: 2px;"/>
                                                <img src="<%= General.PathPrefix() %>images/Template.png" align="absbottom" width="16" height="16"/>
                                                <span><%: pool.Templates[t].Name %></span>
                                            </div>
                                        <% } %>
                                    </div>
                                </div>
                            </div>
                        <% } %>
                    </div>
                <% }
                   if (HostsWithNoPool.Count > 0) { %>
                    <br class="clear"/>
                    <div class="citrixpool">
                        <% if (DefaultExpanded) { %>
                            <img src="<%= General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="0">
                        <% } else { %>
                            <img src="<%= General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapsecitrixpool" data-collapsed="1">
                        <% } %>
                        <img src="<%= General.PathPrefix() %>images/XenServer_Pool16.png" width="16" height="16" align="absbottom">
                        <span><b>No pool scanned</b>&nbsp;<span class="lg">(<%: HostsWithNoPool.Count %>)</span></span>
                        <div style="margin-left: 2px; <% if (!DefaultExpanded) { %>display: none;<% } %>">
                            <% for (int u = 0; u < HostsWithNoPool.Count; u++) { %>
                                <div class="citrixhost">
                                    <img src="images/ar<%= u + 1 == HostsWithNoPool.Count ? "3" : "1" %>.gif" width="16" height="16" align="absbottom"/>
                                    <img src="images/ar2_small.gif" width="9" height="9" />
                                    <img src="<%= General.PathPrefix() %>images/XENserver1_16.png" width="16" height="16" align="absbottom"/>
                                    <a href="<%= General.PathPrefix() %>asset.aspx?AssetID=<%: HostsWithNoPool[u].AssetId %>" class="popup" rel="<%: HostsWithNoPool[u].AssetId %>"><%: HostsWithNoPool[u].Name %></a>
                                </div>
                            <% } %>
                        </div>
                    </div>
                <% }
                } %>
            <div style="margin-bottom: 15px;"></div>
        </div>
    </form>
</div>
