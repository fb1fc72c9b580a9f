<%@ Page Language="C#" AutoEventWireup="false" EnableEventValidation="false"
    EnableViewState="false" ResponseEncoding="UTF-8" ContentType="text/html" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN"
"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<title>Ralvorix website access</title>
<link rel="shortcut icon" href="favicon.ico" type="image/x-icon" />
    <link rel="stylesheet" type="text/css" href="<%=LS.General.PathPrefix() %>css/ralvorix/jquery-ui-1.10.1.custom.css?<%:LS.General.GetWebversion(false)%>" />
</head>
<style>
    .rred
    {
        color: red;
    }
    
    body
    {
          background: #FFFFFF;
          font-family: Arial, sans-serif;
          font-size: 12px;
          padding: 0px;
          margin: 0px;
          color: #333333;
    }
    
    a.returnToLogin
    {
        text-decoration: none;
        color: rgb(255, 136, 0);
    }
    
    a.returnToLogin:hover
    {
        color: rgb(68, 68, 68);
    }
</style>
<body>    
<table border="0" align="center" cellpadding="0" cellspacing="0" >
  <tr>
    <td>
        <br />
        <br />
        <br />
        <br />
        <br />
    </td>
  </tr>
  <tr>
    <td>
    <% 
        lock (LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.NoAccessOnSessionSessionList)) {
            if (((Dictionary<string, string>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.SessionIDToNoAccessOnSessionUsername)).ContainsKey(Session.SessionID)) {
                ((Dictionary<string, string>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.SessionIDToNoAccessOnSessionUsername)).Remove(Session.SessionID);
            }
        }
    %>
    <table border="0" cellspacing="0" cellpadding="8" style="background-color:#FFFFFF;border:#CCC 1px solid;">
      <tr>
        <td><img src="<%=LS.General.PathPrefix() %>images/ralvorix.png" width="124" height="26" hspace="0" vspace="4" border="0" />
            <span style="float: right;margin-top: 4px;">
                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.LoginAccess)){ %>
                    <a href="<%=LS.General.PathPrefix() %>Default.aspx" class="returnToLogin">
                        <img src="<%=LS.General.PathPrefix() %>images/return_arrow.png" width="12" height="12" style="margin-right: 3px;"/>
                        Redirect me
                    </a>
                <% } %>
                <br/>
                <a href="<%=LS.General.PathPrefix() %>login.aspx" class="returnToLogin">
                    <img src="<%=LS.General.PathPrefix() %>images/return_arrow.png" width="12" height="12" style="margin-right: 3px;"/>
                    Return to login
                </a>
            </span>
            <br />
            <br />
<% if (Request["failed"] != null) { %><span class="rred">You have no access to this webpage.</span><br/><br />
<% } %>

<table border="0" cellspacing="0" cellpadding="2">
  <tr>
    <td><img src="<%=LS.General.PathPrefix() %>images/user.png" width="16" height="16" /></td>
    <td><strong>User:</strong></td>
    <td><%:(Request.IsAuthenticated ? Request.ServerVariables["AUTH_USER"] == @"..\Unauthenticated" ? "Built-in admin" : Request.ServerVariables["AUTH_USER"] : LS.User.Current().UserDomain + @"\" + LS.User.Current().UserName == @"..\Unauthenticated" ? "Built-in admin" : LS.User.Current().UserDomain + @"\" + LS.User.Current().UserName) %></td>
  </tr>
  <tr>
    <td><img src="<%=LS.General.PathPrefix() %>images/evinformation.png" width="16" height="16" /></td>
    <td><strong>Reason:</strong></td>
    <td><%if (!string.IsNullOrEmpty(Request["permission"]))
            {
                Response.Write("You are missing the following permission:");
            }
            else if (!string.IsNullOrEmpty(Request["permissions"]))
            {
                Response.Write("You are missing one of the following permissions:");
            }
            else if (Request["nowebsiteaccess"] == "true"){
                Response.Write("You have no rights granted to access this website");
            } %></td>
  </tr>
  <% if (!string.IsNullOrEmpty(Request["permission"]) || !string.IsNullOrEmpty(Request["permissions"]))
     { %>
  <tr>
    <td></td>
    <td></td>
    <td><span style='font-style:italic'><%:Request["permission"] %><%:Request["permissions"] %></span></td>
  </tr>
  <% } %>
  <% if(Request.IsAuthenticated) { %>
  <tr>
    <td><img src="<%=LS.General.PathPrefix() %>images/lock.png" width="16" height="16" /></td>
    <td><strong>Logon:</strong></td>
    <td><%:Request.ServerVariables["AUTH_TYPE"]%></td>
  </tr>
  <% } %>
</table><br />
</td>
      </tr>
    </table></td>
  </tr>
</table>
<br />
        <br />
        <br />
        <br />
        <br />
    </body>
</html>
