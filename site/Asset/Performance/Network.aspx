<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Asset_Performance_Network" %>

<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server">
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/Chart.min.js"></script>
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/moment.min.js"></script>
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/performanceChart.js"></script>
    <link rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/performanceChart.css"/>
    <script type="text/javascript">
        window.assetId = <%: AssetId %>
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="server">
    
<table width="100%" class="lijntje">
    <tr><td>
    <table width="100%" border="0" cellpadding="0" cellspacing="0" >
  <tr>
    <td><table border="0" cellpadding="1" cellspacing="0">
      <tr>
          <% foreach (LS.Models.AssetMenuItem item in MenuItems) { %>     
                <td class="left" valign="middle">
					<img src="<%= LS.General.PathPrefix() %>images/<%= item.Image %>" width="16" height="16" hspace="2" align="absbottom"/> 
					<a href="<%= item.Link %>" class="<%= item.Classname %>"><%: item.Title %></a>&nbsp;
                </td>
            <% } %>
      </tr>
    </table></td>
  </tr>
</table>
</td></tr>
</table>
    
<% Server.Execute(LS.General.PathPrefix() + "Asset/Performance/LastScan.aspx?assetId=" + Request["AssetID"] + "&metric=" + 112); %>
    
<table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
    <tr>
    <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;"><strong><span class="stippel"><img src="<%= LS.General.PathPrefix() %>images/networkclient.png" hspace="1" align="absbottom" /></span>Network </strong></td>
  </tr>
</table>

    <% if (!License.HasAccessToFeatures()) { %>
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (AssetType == -1 ? 24 : 36)); %>
                </td>
            </tr>
        </table>
    <% } else {
           var scans = System.Linq.Enumerable.ToList(System.Linq.Enumerable.SelectMany(System.Linq.Enumerable.SelectMany(MetricData.Values, x => x.Scans), x => x.Scans));
           if (System.Linq.Enumerable.Any(scans)) {
               foreach (LS.Enums.PerformanceMetricType metricType in MetricsToRender) {
                   Server.Execute("PerformanceChart.aspx?assetId=" + HttpUtility.UrlEncode(Request["assetId"]) + "&performanceMetricType=" + (int)metricType);
               }
           } else { %>
            <div class="infoBlock" style="margin-left: 5px">
                <table><tr><td><img src="<%= LS.General.PathPrefix() %>images/lightbulb_new.png" alt="info"/></td><td>There is currently no performance data available. To scan this asset's performance you can add it to a performance target <a href="<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning">here</a>.</td></tr></table>
            </div>
        <% }
       } %></asp:Content>
