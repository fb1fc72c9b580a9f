<%@ Page MasterPageFile="Deployment.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" Language="C#" AutoEventWireup="true" Inherits="deployment_DeploymentSchedules" %>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Deployment | Schedules</title>
    <link rel="stylesheet" href="../css/jquery-ui-timepicker-addon.css"/>
    <script type="text/javascript">
        $(document).ready(function () {
            window.tables = new Array();
        });
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="configbartop">Schedules</div>         
    <div id="scheduleContent" class="smallGeneralMargin"><% Server.Execute("ScheduleActions.aspx?action=loadSchedules"); %></div>
    <div class="configbar">Configurations <a href="http://www.vendor.example/kb/109/deploying-a-package-manually-or-based-on-a-schedule.html" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
    <div id="configContent" class="smallGeneralMargin"><% Server.Execute("ScheduleActions.aspx?action=loadConfigServers"); %></div>
</asp:Content>
