<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Intune_SummarySections_IntuneDeviceActionResults" %>
<%@ MasterType VirtualPath="~/asset.master" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.Intune" %>

<!DOCTYPE html>
<% if(ActionResults != null && ActionResults.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<%= General.PathPrefix() %>images/intuneActionResultMain.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Device Action Results</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Action Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Action State</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Start Action</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Last Updated</td>
                        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                    </tr>
                    <% if(!License.HasAccessToFeatures()) { %>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.LicenseFeature.Intune)); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%} else { %>
                        <% int count = 0; %>
                        <% foreach (IntuneDeviceActionResult result in ActionResults) { %>
                 
                            <tr <% if(count % 2 == 0) { %>class="ne" <% } %>>
                                <%
                                    string startDateResult = result.StartDateTime != null ?  result.StartDateTime.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : "";
                                    string updateDateResult = result.LastUpdatedDateTime != null ? result.LastUpdatedDateTime.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : "";
                                %>
                                <td class="lef"><img src="<%= General.PathPrefix() %>images/intuneActionResultItem.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%: Strings.UCaseFirst(Strings.CamelCaseSplit(result.ActionName)) %></td>
                                <td class="lef" style="white-space: nowrap"><%: result.ActionState %></td>
                                <td class="lef" style="white-space: nowrap"><%: startDateResult %></td>
                                <td class="lef" style="white-space: nowrap"><%: updateDateResult %></td>
                                <td class="lef" style="white-space: nowrap"></td>
                            </tr>
                 
                            <% count++; %>
                        <% } %>
                    <% } %>
                </table>
            </td>
        </tr>
    </table>
<%} %>
