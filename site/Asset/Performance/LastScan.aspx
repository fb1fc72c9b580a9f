<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    // Executed by the asset's performance pages (Memory, Disks, Network) above their charts: when the service last
    // scanned the asset's counters of the page's metrics (metric: PerformanceMetricType flags).
    object last = LS.DB.ExecuteScalar(@"SELECT MAX(s.ScanDateTime) FROM dbo.PerformanceCountersScan s
        INNER JOIN [_544606364].[_544638994] m ON m.[_544639035] = s.Id WHERE s.AssetId = @assetId AND (m.[_544639067] & @metric) <> 0",
        LS.DB.NewDBParameter("@assetId", int.Parse(Request["assetId"])), LS.DB.NewDBParameter("@metric", long.Parse(Request["metric"])));
%><table width="100%" border="0" cellspacing="0" cellpadding="0"><tr>
    <td class="mhead" style="border-bottom: 1px solid #CCCCCC;"><% if (last is DateTime) { %>Last scan at <%: ((DateTime)last).ToString(LS.User.Current().DateTimeFormat) %><% } else { %>Last scan date unknown<% } %></td>
</tr></table>
