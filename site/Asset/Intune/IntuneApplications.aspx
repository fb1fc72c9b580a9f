<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Asset_Intune_Applications" %>
<asp:content id="Content3" contentplaceholderid="assethead" runat="Server"></asp:content>

<asp:content id="Content4" contentplaceholderid="assetdetail" runat="Server">
    <% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetView); %>
    
    <table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
        <% 
            if (!License.HasAccessToFeatures())
            { %>
            <tr>
                <td>
                    <% Server.Execute("" + LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.License.Intune); %>
                </td>
            </tr>
        <%}
            else
            {%>
            <tr>
                <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;white-space: nowrap;">
                    <span class="stippel"><img src="<%=LS.General.PathPrefix() %>images/software.png" hspace="1" align="absbottom" /></span>
                    <%
                        string appCount = Applications != null ? "(" + Applications.Count + ")" : "";
                    %>
                    <strong>Installed applications <%=System.Web.HttpUtility.HtmlEncode(appCount) %></strong>
                </td>
            </tr>
            <% if (Applications != null && Applications.Count > 0) {%>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="1" cellspacing="0" >
                        <tr>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell" style="min-width: 150px;">Display Name</td>
                            <td valign="middle" class="tblcell" style="min-width: 100px;">Version</td>
                            <% if (AnySizeFilledIn) {%>
                                <td valign="middle" class="tblcell">Size</td>  
                            <%}%>
                            <td valign="middle" class="tblcell" style="width: 100%;">&nbsp;</td>
                        </tr>
                          <% 
                            int count = 1;
                            foreach (var app in Applications) {%>
                              <tr <% if (count % 2 == 0) { %>class="ne"<%}%>>
                                    <td class="lef" width="14" style="white-space: nowrap"><span class="stippel"><a href="http://www.google.com/search?q=<%=System.Web.HttpUtility.UrlEncode(app.DisplayName)%>" target="_blank"><img src="<%=LS.General.PathPrefix() %>images/google10.png" title="Google software" border="0" width="14px"/></a></span></td>   
                                    <td width="16" align="center" valign="middle" class="stippel"><img src="<%=LS.General.PathPrefix() %>images/applications16.png" alt="" width="16" height="16" /></td>
                                    <td class="stippel" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindMobileApplicationSoftwareFull&amp;@name=<%=System.Web.HttpUtility.UrlEncode(app.DisplayName) %>&amp;title=Application report for <%=System.Web.HttpUtility.UrlEncode(app.DisplayName)%>"><%=System.Web.HttpUtility.HtmlEncode(app.DisplayName)%></a></td>
                                    <td class="lef" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindMobileApplicationSoftwareVersionFull&amp;@name=<%=System.Web.HttpUtility.UrlEncode(app.DisplayName)%>&amp;@version=<%=System.Web.HttpUtility.UrlEncode(app.Version)%>&amp;title=Application report for <%=System.Web.HttpUtility.UrlEncode(app.DisplayName)%> with version <%=System.Web.HttpUtility.UrlEncode(app.Version)%>"><%=System.Web.HttpUtility.HtmlEncode(app.Version)%></a></td>
                                    <% if (AnySizeFilledIn) {%>
                                        <td class="lef" style="white-space: nowrap"><%=System.Web.HttpUtility.HtmlEncode(app.SizeInByte.HasValue && app.SizeInByte.Value != 0 ? LS.General.FormatMemory(app.SizeInByte.Value.ToString(),true) : string.Empty)%></td>
                                    <%}%>
                                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                              </tr>
                              <%count++;%>
                            <%}%>
                    </table>
                </td>
            <%}%>
        <%}%>
    </table>
    <% 
        if (Applications == null || Applications.Count == 0)
        {
            if(License.HasAccessToFeatures())
            { %>
        <div style="padding: 10px;">No information found.</div>
        <%} %>
    <%} %>
</asp:content>
