<%@ Page Language="C#" EnableTheming="True" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="True" ResponseEncoding="utf-8" Inherits="Scanning_ScanningMethods_IpRangeSchedule" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $('.time').LSTimePicker();
</script>
<style type="text/css">
     .scanschedule td{ border: none;}
</style>

<form id="frmEditIpRangeSchedule" runat="server" >
    <table class="scanschedule" style="height:100%; max-width: 250px;">
<%    if (Request["type"] != null)
      {
          if (OptionInformations.Rows.Count > 0 || SiteInformation.Rows.Count > 0)
          {
              DataRow o = OptionInformations.Rows.Count > 0 ? OptionInformations.Rows[0] : null;
      %>
              <% if (Request["type"] == "IPrange")
                 {%>
                    <tr style="float:left; width:100%;">
                        <td class="scheduleDay"></td>
                        <td>Ping Timeout: <%=HttpUtility.HtmlEncode(o["PingTimeout"])%> seconds</td>
                    </tr>


                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td><input id="noping" type="checkbox" <%if((bool)o["DontPing"]){%>checked="checked" <%} %>disabled="disabled"/></td>
                            <td><label for="noping">Don't Ping</label></td>
                        </tr>
        
                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td><input id="savepingdid" type="checkbox" <%if((bool)o["SavePingedIP"]){%>checked="checked" <%} %>disabled="disabled"/></td>
                            <td><label for="savepingdid">Save pinged IP</label></td>
                        </tr>
            
                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td> <input id="nowindows" type="checkbox" <%if((bool)o["IPIgnoreWindows"]){%>checked="checked" <%} %>disabled="disabled"/></td> 
                            <td><label for="nowindows">Ignore Windows</label></td>
                        </tr>
        
                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td><input id="scannewwindowsonly" type="checkbox" <%if((bool)o["IPIgnoreKnownWindows"]){%>checked="checked" <%} %>disabled="disabled"/></td>
                            <td><label for="scannewwindowsonly">Scan New Windows Only</label></td>
                        </tr>

                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td><input id="nossh" type="checkbox" <%if((bool)o["NoSSH"]){%>checked="checked" <%} %>disabled="disabled"/> </td>
                            <td><label for="nossh">No SSH</label></td>
                        </tr>

                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td> SSH Port: <%=HttpUtility.HtmlEncode(o["SSHPort"]) %></td>
                        </tr>
            
                        <tr style="float:left; width:100%;">
                            <td class="scheduleDay"></td>
                            <td> SIP Port: <%=HttpUtility.HtmlEncode(o["SIPPort"]) %></td>
                        </tr>
            <%
                 } 
            %>
             <% if (Request["type"] == "AssetGroup")
                {%>
                <tr>
                    <td class="scheduleDay"></td>
                    <% if ((bool)o["DNS"])
                     { %>
                        <td> <input type="checkbox" checked="checked" disabled="disabled"/> </td>
                        <td>Use DNS Name</td>
                    <% }
                     else
                     { %>
                        <td> <input type="checkbox" disabled="disabled"/></td>
                        <td>Use DNS Name</td>
                    <% } %>
                </tr>
            <%} %>
             <% if (Request["type"] == "ActiveScanning")
                { 
                    if (OptionInformations.Rows.Count > 0)
                    {
                        foreach (DataRow row in OptionInformations.Rows)
                        {%> 
                <tr>
                    <td class="scheduleDay"></td>
                        <td> OU Filter:  </td>
                        <td><%=HttpUtility.HtmlEncode(row["OU"])%></td>
                </tr>
                        <%}
                    }

                    if (SiteInformation.Rows.Count > 0)
                    {
                        foreach (DataRow row1 in SiteInformation.Rows)
                        {%> 
                <tr>
                    <td class="scheduleDay"></td>
                        <td> Site Filter:  </td>
                        <td><%=HttpUtility.HtmlEncode(row1["Sitename"]) %></td>
                </tr>
                        <%}
                    }
                }
                if (Request["type"] == "azure" && OptionInformations.Rows.Count > 0)
                {
                    foreach (DataRow row2 in OptionInformations.Rows)
                    {
                        if ((LS.Enums.AzureFilterType)row2["FilterType"] == LS.Enums.AzureFilterType.All)
                        {
                            if (OptionInformations.Rows.Count == 1) //  Don't show AzureFilterType.All if it is not the only option
                            {%>
                                        <tr style="height:28px;"><td>No Options Configured</td></tr>
                                        <%}
                        }
                        else 
                        {%>
                        <tr>
                            <td class="scheduleDay"></td>
                            <%string filterType = (LS.Enums.AzureFilterType)row2["FilterType"] == LS.Enums.AzureFilterType.ResourceGroup ? "Resource Group" : ((LS.Enums.AzureFilterType)row2["FilterType"]).ToString(); %>
                            <td><%=HttpUtility.HtmlEncode(filterType) %>: <%=HttpUtility.HtmlEncode(row2["Filter"]) %></td>
                        </tr>
                    <%}
                    }            
                }
          }
          else
          { %>
    <tr style="height:28px;"><td>No Options Configured</td></tr>
    <%} %>
    <% } %>
    </table>
  
</form>
