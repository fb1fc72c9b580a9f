<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrowserUpgrade" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% LS.General.CheckWebsiteAccess(); %><br />
<script type="text/javascript">
    
    $("#ieversion").text($.browser.version);
</script>
<strong><img src="<%= LS.General.PathPrefix() %>images/ie.png" width="16" height="16" align="absbottom" style="margin-right: 5px" />Your webbrowser is not up to date! Internet explorer versions bellow version 8 are not supported.</strong><br /><br />


For optimal browsing experience please upgrade to the<strong> latest version of Internet Explorer</strong> or  use the latest version of <strong>Firefox</strong> or <strong>Chrome</strong>!
<br class="clear"/><br />


Your current Browser: <%: LS.General.GetIEBrowserMode() %>
<br />
<br class="clear"/>

<input type="checkbox" id="chkbrowserupgrade" /><label for="chkbrowserupgrade">Do not notify me again.</label>
