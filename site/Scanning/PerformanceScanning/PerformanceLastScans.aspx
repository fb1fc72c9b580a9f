<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_PerformanceScanning_PerformanceLastScans" %>
<%@ Import Namespace="LS.Models.PerformanceCounters" %>
<% if (Scans.Count == 0) { %>
    <div style="margin-left: 5px; margin-top: 5px; margin-bottom: 5px;">Not scanned yet.</div>
<% return; } %>
    <table class="targetLastScansTable configtable" style="box-shadow: none;" id="targetLastScansTable<%: Request["id"]%>">
        <thead>
            <tr class="sml">
                <th valign="middle" class="tblcell lock" style="white-space: nowrap; min-width: 100px;">Scan server</th>
                <th valign="middle" class="tblcell lock" style="white-space: nowrap" width="100">Last scan</th>
                <th valign="middle" class="tblcell lock" style="white-space: nowrap; min-width: 50px;" width="100%">Error</th>
            </tr>
        </thead>
        <tbody>
            <% foreach (PerformanceTargetScan performanceTargetScan in Scans) { %>
                <tr class="sml">
                    <td class="lef lock" style="white-space: nowrap; border-right: #E1E1E1 1px solid"><%: performanceTargetScan.ScanServer.ToUpperInvariant()%></td>
                    <td class="lef lock" style="white-space: nowrap; border-right: #E1E1E1 1px solid">
                        <span class="lastScan" <%if (!string.IsNullOrEmpty(performanceTargetScan.ErrorText)){%>style="background-color:#ffffff;color:red;"<%}%>>
                            <% if (performanceTargetScan.Lastscanned != null) { %><%:performanceTargetScan.Lastscanned.Value.ToString(LS.User.Current().DateFormat + " HH:mm")%>
                            <% } %>
                        </span>
                    </td>
                    <td class="lef lock" style="white-space: nowrap" style="color:red;padding: 0;"><%:performanceTargetScan.ErrorText%></td>
                </tr>
            <% } %>
        </tbody>
    </table>
