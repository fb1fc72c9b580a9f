<%@ Page Language="C#" AutoEventWireup="true" Inherits="UpgradeInProgress" %>
<% if (Request["action"] != "checkReady") { %>
<script src="<%=LS.General.PathPrefix()%>js/jquery-1.9.1.min.js?<%=System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false))%>" type="text/javascript" language="javascript"></script>
<script type="text/javascript">
    var starttime = new Date();
    $(document).ready(function () {
        setTimeout(function () { checkReady(); }, 1000);
    });

    function checkReady () {
        $.post("<%=LS.General.PathPrefix()%>upgradeinprogress.aspx?action=checkReady", function (result) {
            if (result.split(",")[0] == "True") {
                $('#processingserver').parent().html("Update finished.");
                window.location = "<%=LS.General.PathPrefix()%>login.aspx";
            }
            else {
                if (result.split(",")[1] == "True") {
                    $('#serverupdate').hide();
                    $('#schemaupdate').show();
                }
                if (result.split(",")[2].length < 5) $("#currentSchema").html(result.split(",")[2]);
                if (result.split(",")[3] != '') $("#processingserver").html('Scanserver \'' + result.split(",")[3] + '\' is currently updating your Ralvorix installation.');
            }
        }).always(function () {
            if ((new Date() - starttime) / 1000 > 120) $('#overtimeinfo').show();
            setTimeout(function () { checkReady(); }, 1000);
        });
    }
</script>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="width: 400px;white-space: nowrap;margin: auto;margin-top: 200px;border: 1px solid gray;padding: 50px;border-radius: 8px;background-color: rgb(252, 252, 252);color: rgb(90, 90, 90);font-size: 18px;">
        <div style="display: inline-block; vertical-align: top">
        <img src="<%=LS.General.PathPrefix()%>images/loading.gif" style="vertical-align: middle;margin-right:10px">
        </div>
        <div style="display: inline-block"><b style="vertical-align: middle; white-space: pre-wrap;" id="processingserver"><% if (!String.IsNullOrEmpty(ServerCurrentlyUpdating)) { %>Scanserver '<%=System.Web.HttpUtility.HtmlEncode(ServerCurrentlyUpdating)%>' is currently updating Ralvorix.<% } else { %>Update in progress.<% } %></b>
            <p id="serverupdate" <%if (Request["action"] == "schema") {%>style="display: none;"<%}%>>Applying database scripts or waiting for <br />encryption file creation by Prinemex.</p>
            <p id="schemaupdate" <%if (Request["action"] == "server") {%>style="display: none;"<%}%>>Processing script <span id="currentSchema"><%=CurrentSchema%></span> of <%= LS.General.GetRequiredSchemaVersion()%>.</p>
            <p id="overtimeinfo" style="white-space: normal; display: none;">This process is taking longer than expected. Please verify that your Prinemex is running. Consult <a href="http://www.vendor.example/kb/186/update-in-progress.html">this knowledgebase article</a> if this message does not disappear in a few minutes.</p>
        </div>
    </div>
    </form>
</body>
</html>
<% } %>
