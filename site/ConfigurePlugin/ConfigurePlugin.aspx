<%@ Page Language="c#" AutoEventWireup="False" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator); %>

<style type="text/css">
    
    .ui-widget-content a 
    {
        color: #0084B4;
    }
    
    .ui-widget-content a:hover
    {
        color: #f60;
    }
    
</style>

<%
    if (Request["br"] == "edge")
    {
        Response.Write("<span style=\"color: red;\"><b>Edge doesn't support plugins or extensions (yet).</b></span>");
        Response.Write("<br class=\"clear\"/>");
        Response.Write("<br class=\"clear\"/>");
        Response.Write("<span>Please use a different web browser. Supported web browsers are:</span>");
        Response.Write("<ul>");
        Response.Write("<li>Mozilla Firefox</li>");
        Response.Write("<li>Google Chrome</li>");
        Response.Write("<li>Internet Explorer 11</li>");
        Response.Write("</ul>");
        return;
    }

    if(Request["br"] == "ff")
    {
        Response.Write("<div>");
        Response.Write(@"<p>Your web browser is not properly configured to run asset or user actions. <br/>
Please follow the instructions in <a href=""https://www.vendor.example/knowledgebase/firefoxplugin/"" target=""_blank"">this knowledge base article</a> to configure your web browser.
</p>");
        Response.Write("</div>");
        return;
    }

    Response.Write("<div>");
    Response.Write(@"<p>Your web browser is not properly configured to run asset or user actions. <br/>
Please follow the instructions in <a href=""https://www.vendor.example/knowledgebase/custom-actions-in-chrome/"" target=""_blank"">this knowledge base article</a> to configure your web browser.
</p>");
    Response.Write("</div>");
%>
