<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS.DAL" %><%
    // The schedule under a scanning target's row (the targets' "Show schedule" links, as ShowOptions.aspx shows the options):
    // an IP range's days from Monday on (Day1 to Day7) with their times, or its recurrence; the other targets' schedule row
    // (System_Schedule) by the schedule id the link gives (ScheduleID; sccm's targetId) or that of the target it names
    // (awsregion: scanningregionid, office365: scanningtargetid, azure, intune, chromeos, airwatch: targetId).
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);
    Response.CacheControl = "no-cache";
    Response.Expires = -1;
    string type = (Request["type"] ?? "").ToLowerInvariant();
    int id;
    DataRow range = null, schedule = null;
    if (type == "iprange")
    {
        int.TryParse(Request["IprangeID"], out id);
        DataTable ranges = LS.DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id", LS.DB.NewDBParameter("@id", id));
        range = ranges.Rows.Count == 0 ? null : ranges.Rows[0];
    }
    else
    {
        object scheduleId = null;
        ScanningTargetRepository repository = type == "awsregion" ? ScanningTargetRepository.AwsRegions : type == "office365" ? ScanningTargetRepository.Office365
            : type == "azure" ? ScanningTargetRepository.Azure : type == "intune" ? ScanningTargetRepository.Intune : type == "chromeos" ? ScanningTargetRepository.ChromeOs
            : type == "airwatch" ? ScanningTargetRepository.AirWatch : null;
        if (repository != null)
        {
            int.TryParse(Request["scanningregionid"] ?? Request["scanningtargetid"] ?? Request["targetId"], out id);
            DataTable target = repository.GetTarget(id);
            scheduleId = target.Rows.Count == 0 ? null : target.Rows[0]["ScheduleId"];
        }
        else
        {
            scheduleId = Request["ScheduleID"] ?? Request["targetId"];
        }
        if (scheduleId != null && int.TryParse(scheduleId.ToString(), out id))
        {
            DataTable schedules = LS.DB.ExecuteDataset("SELECT * FROM System_Schedule WHERE ScheduleID = @id", LS.DB.NewDBParameter("@id", id));
            schedule = schedules.Rows.Count == 0 ? null : schedules.Rows[0];
        }
    }
    string[] days = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" }; %>
<style type="text/css">
     .scanschedule td{ border: none;}
</style>
<table class="scanschedule" style="height:100%; max-width: 250px;">
<% if (range != null && (bool)range["Recurring"]) { %>
    <tr><td class="scheduleDay"></td><td>Every <%: range["WaitTime"] %> <%= (bool)range["Minutes"] ? "minutes" : "hours" %></td></tr>
<% } else if (range != null) {
       for (int day = 0; day < 7; day++) {
           if (!(bool)range["Day" + (day + 1)]) continue; %>
    <tr><td class="scheduleDay"><%= days[day] %></td><td><%: ((DateTime)range["Day" + (day + 1) + "Time"]).ToString("HH:mm") %></td></tr>
<%     }
   } else if (schedule != null) { %>
    <tr><td class="scheduleDay">Schedule</td><td><%: schedule["ScheduleName"] %></td></tr>
    <tr><td class="scheduleDay">Mode</td><td><%: schedule["ExecutionMode"] %></td></tr>
    <tr><td class="scheduleDay">Start</td><td><%: ((DateTime)schedule["StartTime"]).ToString(LS.User.Current().DateTimeFormat) %></td></tr>
<% } else { %>
    <tr><td class="scheduleDay"></td><td>No schedule</td></tr>
<% } %>
</table>
