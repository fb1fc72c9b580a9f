<%@ Page Language="C#" AutoEventWireup="true" Inherits="scanstatus" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Web" %>
<%@ Import Namespace="LS" %>
<% 
    
    General.CheckWebsiteAccess();
    
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;

    if (Serverdown)
    {
        Response.Write("<span class=\"rred\" rel=\"0\">Scanserver unavailable</span>");
    }
    else
    {
        if (Inprogress)
        {
            Response.Write("\r\n<img src=\"" + General.PathPrefix() + "images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Scan in progress\r\n  \r\n   ");
        }else{
        
            if(Placeinqueue.ToString()!="0"){
                Response.Write("\r\n  <img src=\""+ General.PathPrefix() +"images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Queued: " + HttpUtility.HtmlEncode(Placeinqueue) + "\r\n      ");
            }else{
                Response.Write("\r\n      <img src=\""+ General.PathPrefix() +"images/idle.png\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"0\"/>");
            }
        }
    }
    %>
