<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Extradata" Title="" %>
<%@ MasterType VirtualPath="~/asset.master" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Models.Powershell" %>

<asp:Content ID="Content3" ContentPlaceHolderID="assethead" Runat="Server">
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="assetdetail" Runat="Server">
    <%
        User.Current().CheckRoleRedirect(Permission.Detail_Viewer);
        int tableCellId = 1;

        var definition = Master.PowershellDefinitions.FirstOrDefault(x => x.Name == Request["subdet"]);
        List<PowershellCategory> categories = Master.PowershellDefinitions
            .Select(x => new PowershellCategory { CategoryId = x.CategoryId, Icon = x.CategoryIcon, Name = x.CategoryName })
            .GroupBy(x => x.CategoryId, (key, x) => x.FirstOrDefault()).ToList();
    %>

    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="0" cellspacing="0" class="compmenu" style="border-bottom:1px solid #CCCCCC;">
                    <tr>
                        <td>
                            <table border="0" cellpadding="1" cellspacing="0">
                                <tr>
                                    <% foreach (var category in categories)
                                        { %>
                                        <td valign="middle">
                                            <img src="<%=LS.General.PathPrefix() %>images/<%=category.Icon %>" width="16" height="16" hspace="2" align="absbottom" />
                                            <a href="<%=LS.General.PathPrefix() %>Extradata.aspx?AssetID=<%=HttpUtility.UrlEncode(Request["AssetID"]) %>&amp;maindet=<%=HttpUtility.UrlEncode(category.CategoryId.ToString()) %>&amp;cfgname=ExtraData&amp;subdet=<%=HttpUtility.UrlEncode(Master.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name) %>&amp;long=1&amp;Title=Extra%20data:%20<%=HttpUtility.UrlEncode(Master.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name) %>" <% if(Request["maindet"] == category.CategoryId.ToString()) { %>class="seltext"<% } %>><%=HttpUtility.HtmlEncode(category.Name) %></a>
                                        </td>
                                    <% } %>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </table>
                <% if(definition != null) { %>
                    <table width="100%"  border="0" cellpadding="0" cellspacing="1" class="lijntje">
                        <tr>
                            <td align="left" valign="top" >
                                <table border="0" cellpadding="1" cellspacing="2">
                                    <tr>
                                        <% var definitions = Master.PowershellDefinitions.Where(x => x.CategoryId == definition.CategoryId).ToList();
                                            foreach(var item in definitions) { %>
                                            <td>
                                                <img src="<%=LS.General.PathPrefix() %>images/<%=item.GetIcon %>" width="16" height="16" hspace="2" align="absbottom" />
                                                <a href="<%=LS.General.PathPrefix() %>Extradata.aspx?AssetID=<%=HttpUtility.UrlEncode(Request["AssetID"]) %>&amp;maindet=<%=HttpUtility.HtmlEncode(item.CategoryId) %>&amp;cfgname=ExtraData&amp;subdet=<%=HttpUtility.UrlEncode(item.Name) %>&amp;long=1&amp;Title=Extra%20data:%20<%=HttpUtility.UrlEncode(item.Name) %>" <% if(Request["subdet"] == item.Name) { %>class="seltext"<% } %>><%=HttpUtility.HtmlEncode(item.Name) %></a>
                                            </td>
                                        <% } %>
                                    </tr>
                                </table>    
                            </td>
                        </tr>
                    </table>
                <% } %>
            </td>
        </tr>
        
        <% if(License.HasAccessToFeatures() && definition != null) {
                var lastScanDataRows = DB.ExecuteDataset("SELECT Lasttime, Scantime FROM tblPowershellResultLastscan WHERE PowershellDefinitionId = @powershellDefinitionId AND AssetId = @assetId",
                    DB.NewDBParameter("@powershellDefinitionId", definition.PowershellDefinitionId),
                    DB.NewDBParameter("@assetId", Request["AssetID"]));
                if(lastScanDataRows.Rows.Count > 0) {
                    var waitTimeDataRows = DB.ExecuteDataset("SELECT Waitdays FROM TsysWaittime WHERE CFGCode = @powershell", DB.NewDBParameter("@powershell", 82)); %>
                <tr>
                    <td class="mhead">
                        <table width="100%" cellspacing="0" cellpadding="0" border="0">
                            <tbody>
                                <tr>
                                    <td>
                                        Last scan at <%=((DateTime)lastScanDataRows.Rows[0]["Lasttime"]).ToString(User.Current().DateTimeFormat) %> took 
                                        <%=(Convert.ToDouble(lastScanDataRows.Rows[0]["Scantime"]) / 1000).ToString("N2") %> seconds, 
                                        <% if(waitTimeDataRows.Rows[0]["Waitdays"].ToString() == "-1") { %>
                                            <span class="rred">item is disabled from scanning.</span>
                                        <%} else { %>
                                            waittime is <%=waitTimeDataRows.Rows[0]["Waitdays"] %> days.
                                        <% } %>
                                        <br />
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                    </td>
                </tr>
            <% } %>
            <% if(definition.PowershellResults.GroupBy(x => x.RowIndex).Count() == 1)
               { %>
                <tr>
                    <td>
                        <div style="margin-left: 10px">
                            <div>
                                <% foreach(var result in definition.PowershellResults) { %>
                                    <div <% if(string.IsNullOrWhiteSpace(result.Value)) { %>style="color: #ffffff;"<% } %>>
                                        <%=HttpUtility.HtmlEncode(string.IsNullOrWhiteSpace(result.Value) ? "&nbsp;" : result.Value) %>
                                    </div>
                                <% } %>
                            </div>
                        </div>
                        
                    </td>
                </tr>
            <% }
               else { %>
                <tr>
                    <td>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                            <tr>
                                <td class="tblcell" width="10">&nbsp;</td>
                                <% for (var i = 0; i < definition.PowershellResults.Count; i++)
                                    {
                                        if (i > 0 && definition.PowershellResults[i].RowIndex == 1)
                                        {
                                            break;
                                        }
                                %>
                                    <td class="tblcell" style="white-space: nowrap" valign="middle"><%=HttpUtility.HtmlEncode(definition.PowershellResults[i].Name) %></td>
                                <% } %>
                                <td class="tblcell" width="100%">&nbsp;</td>
                            </tr>
                            <tr>
                                <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">
                                    <img alt="" src="<%=LS.General.PathPrefix() %>images/<%=definition.GetIcon %>" width="16" height="16" align="absbottom"/>
                                </td>
                                <% for (var i = 0; i < definition.PowershellResults.Count; i++)
                                    { %>
                                    <% if(i > 0 && definition.PowershellResults[i].RowIndex == 1) { %>
                                        <td valign="top" class="stippel" width="100%">&nbsp;</td>
                                        <% tableCellId++; %>
                                        </tr><tr <% if(tableCellId % 2 == 0) { %>class="ne"<% } %>>
                                        <td align="right" valign="top" class="stippel" width="24" style="white-space: nowrap">
                                            <img alt="" src="<%=LS.General.PathPrefix() %>images/<%=definition.GetIcon %>" width="16" height="16" align="absbottom"/>
                                        </td>
                                    <% } %>
                                    <td valign="top" class="stippel" style="white-space: nowrap">
                                        <%=HttpUtility.HtmlEncode(definition.PowershellResults[i].Value) %>
                                    </td>
                                <% } %>
                                <td valign="top" class="stippel" width="100%">&nbsp;</td>
                            </tr>
                        </table>
                    </td>
                </tr>
            <% } %>
        <% } %>
    </table>
    
    <% if(License.HasAccessToFeatures() && definition == null) { %>
        <div style="padding: 10px;">No information found.</div>
    <% } %>
<% if(!License.HasAccessToFeatures()) Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)FeatureConstraint.PowerShell + "&assetpage=1"); %>
</asp:Content>
