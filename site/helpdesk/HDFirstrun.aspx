<%@ Page Language="C#" AutoEventWireup="true" Inherits="helpdesk_HDFirstrun" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>Helpdesk Firstrun - Ralvorix</title></head>
<meta runat="server" id="master_xuaCompatibleMeta" name="master_xuaCompatibleMeta" http-equiv="X-UA-Compatible" content="IE=edge,chrome=1" />
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<link rel="shortcut icon" href="<%= ResolveUrl("~/favicon.ico") %>" type="image/x-icon" />
<link rel="stylesheet" type="text/css" href="<%= ResolveUrl("~/css/style.aspx?" + LS.General.GetWebversion(false)) %>" />
<link rel="stylesheet" type="text/css" href="<%= ResolveUrl("~/css/ralvorix/jquery-ui-1.10.1.custom.css?" + LS.General.GetWebversion(false)) %>" />
<script src="<%= ResolveUrl("~/js/jquery-1.9.1.min.js?" + LS.General.GetWebversion(false)) %>" type="text/javascript" language="javascript"></script>
<script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
<script src="<%= ResolveUrl("~/js/ralvorix.js.aspx?" + LS.General.GetWebversion(false)) %>" type="text/javascript" language="javascript"></script>
<script src="<%= ResolveUrl("~/js/jquery-ui-1.10.1.custom.min.js?" + LS.General.GetWebversion(false)) %>" type="text/javascript" language="javascript"></script>
<script src="<%= LS.General.PathPrefix() %>js/jquery.form.min.js" type="text/javascript"></script>
<script>
    $(document).ready(function () {
        StandardDialog('<%= LS.General.PathPrefix() %>helpdesk/HelpdeskActions2.aspx?action=hdfirstrun', 'Helpdesk First Run Wizard', function (data) {
            data = JSON.parse(data);
            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            else {
                if ($('#ret').val() === undefined || $('#ret').val() === '') window.location = '<%= LS.General.PathPrefix() %>helpdesk';
                else window.location = $('#ret').val();
            }
        }, 'Confirm');
    });
</script>
<body>
    <div>
        <img src="<%= LS.General.PathPrefix() %>images/ralvorix.png" alt="" style="float: left; margin-left: 12px; margin-top: 6px;"/>
        <input type="hidden" id="ret" name="ret" value="<%: ReturnUrl() %>"/>
    </div>
    <div id="infoBalloon" style="display: none;">
        <div style="width: 16px; height: 16px; position: fixed"></div>
        <p style="padding: 0px 10px; *padding: 10px; font-family: Helvetica;"></p>
    </div>
</body>
</html>
