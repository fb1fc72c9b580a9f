<%@ Page language="C#" autoeventwireup="true" inherits="helpdesk_PrintPreview" responseencoding="utf-8" enableviewstate="false" enableeventvalidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Collections.Generic" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
	<meta http-equiv="X-UA-Compatible" content="IE=edge,chrome=1" />
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <link rel="shortcut icon" href="<%= LS.General.PathPrefix() %>favicon.ico" type="image/x-icon" />
    <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/style.aspx?<%: LS.General.GetWebversion(false) %>" />
    <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/ralvorix/jquery-ui-1.10.1.custom.css?<%: LS.General.GetWebversion(false) %>" />
    <script src="<%= LS.General.PathPrefix() %>js/jquery-1.9.1.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
    <script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
    <script src="<%= LS.General.PathPrefix() %>js/ralvorix.js.aspx?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
    <script src="<%= LS.General.PathPrefix() %>js/jquery-ui-1.10.1.custom.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
    <script src="<%= LS.General.PathPrefix() %>js/jquery.dataTables.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
    <script src="<%= LS.General.PathPrefix() %>js/jquery.form.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
    <script type="text/javascript">
        window.dateFormat = "<%: LS.User.Current().DateFormat %>";
    </script>
    <style type="text/css">
        fieldset 
        {
            width: 660px;
            margin-left: 15px; 
            margin-bottom: 15px;
            border: 1px solid #ccc;
            box-shadow: 1px 1px 6px #ddd;
            padding: 5px;
        }
        legend 
        {
            background-color: #f0f5fa;
            border: 1px solid #ccc;
            margin-bottom: 10px;
            padding: 2px 2px 3px 2px;
            margin-left: 10px;
            box-shadow: 1px 1px 3px #eee;
        }
        .sort 
        {
            cursor: move;   
        }
        .removefieldset 
        {
            cursor: pointer;   
        }
        .paperclip 
        {
            position: absolute; left: 22px; top: 27px; transform:rotate(23deg); -ms-transform:rotate(23deg); -webkit-transform:rotate(23deg);   
        }
        #notesloadingdiv > div 
        {
            position: relative;   
        }
        #ticketdetails #ticketfiles a:link
        {
            text-decoration: none;
            color: #000000!important;  
        }
        .noteheader 
        {
            height: 25px;
            line-height: 25px;
            padding:5px 15px;
            margin: -1px -1px 0px -1px;   
        }
        #notes .systemnote 
        {
            background: url("images/none") repeat-x scroll 50% 50% #FFB7C6;
            border: 1px solid #E57272;
            border-radius: 5px;
    
            overflow: hidden;
        }
        #notes .systemnote .noteheader
        {
            border-bottom: solid 1px #EF8181;
            background-color: #F993A7;
        }
        #notes .publicnote 
        {
            background-color: #ffffff;
            border: solid 1px #ccc;
            border-radius: 3px;
       
            overflow: hidden;
        }
        #notes .publicnote .noteheader
        {
            border-bottom: solid 1px #dfdfdf;
            background-color: #f7f7f7;
        }
        #notes .internalnote 
        {
            background-color: #FFFFDD;
            border: solid 1px #E5E552;
            border-radius: 3px;
      
            overflow: hidden;
        }
        #notes .internalnote .noteheader
        {
            border-bottom: solid 1px #EAEA64;
            background-color: #F9F9AC;
        }
        #notes .outsidenote 
        {
            background-color: #D7B3FA;
            border: solid 1px #C288FC;
            border-radius: 3px;

            overflow: hidden;
        }
        #notes .outsidenote .noteheader 
        {
            border-bottom: solid 1px #C792FC;
            background-color: #D0A4FC;
        }
        #notesloadingdiv div table a.tryresendingnote 
        {
            text-decoration: none;
            color: #0084b4;
        }
        #hdcontent .attach a
        {
            color: #000000;   
        }
        tr td:first-child 
        {
            white-space: nowrap;
        }
        #notes > div  a
	    {
	    color:#0563C1;
	    text-decoration:underline;
	    }
	
	    #notes > div 	a:link
	    {
	    color:#0563C1;
	    text-decoration:underline;
	    }
	
        #notes > div a:visited
	    {
	    color:#0563C1;
	    text-decoration:underline;
	    }
        #notes > div table tbody td:nth-child(2) img 
        {
            max-width: 560px;   
        }
        legend span 
        {
            font-weight: bold;
            font-size: 16px;
            margin-right: 30px;
        }
        #noteswrap #notes .notetext, fieldset table td
        {
            max-width: 570px;
        }
        #notes a, fieldset table a
        {
            white-space: normal;
            word-wrap: break-word;   
        }
        .notearrow
        {
            position: absolute;
            left: 40px;
            top: 10px;
	        width: 0; 
	        height: 0; 
	        border-top: 8px solid transparent;
	        border-bottom: 8px solid transparent; 
	        border-right:10px solid #ccc;
        }
        .notearrow2
        {
            position: absolute;
            left: 41px;
            top: 12px;
	        width: 0; 
	        height: 0; 
	        border-top: 6px solid transparent;
	        border-bottom: 6px solid transparent; 
	        border-right: 9px solid #f7f7f7;
        }
        .notearrowoutside 
        {
            border-right-color: #c288fc;
        }
        .notearrow2outside 
        {
            border-right-color: #d0a4fc;
        }
        .notearrowsystem 
        {
            border-right-color: #e57272;
        }
        .notearrow2system 
        {
            border-right-color: #f993a7;
        }
        .notearrowinternal 
        {
            border-right-color: #E5E552;
        }
        .notearrow2internal 
        {
            border-right-color: #f9f9ac;
        }
        *, #description table tr td
        {
            word-wrap: break-word;
            white-space: normal;
        }
        #description * {
            max-width: 550px;
        }
        .taskdot {
            float: left;
            position: absolute;
            top: 3px;
            font-size: 6px;
            width: 8px;
            height: 8px;
            border-radius: 5px;
        }

        fieldset {
            background-color: white;
        }
        
        .notedatasplitter {
            width: 927px;
            border: 0;
            height: 1px;
            background-image: -webkit-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
            background-image: -moz-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,00.15));
            background-image: -ms-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
            background-image: -o-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
            background-color: #C0C7D6\9;
            *background-color: #C0C7D6;
            float: left;
            margin-left: 10px;
        }
        
        .attach a:link {
            text-decoration: none !important;
            color: #000000 !important;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            $('form').sortable({
                connectWith: 'form',
                tolerance: 'pointer',
                items: "fieldset",
                opacity: 0.6,
                revert: true,
                cursor: 'move',
                handle: '.sort',
                forcePlaceholderSize: true,
                placeholder: 'ui-state-highlight',
                start: function (e, ui) {
                    ui.helper.height(ui.item.height());
                    ui.placeholder.height(ui.item.height());
                }
            });
            <% if (LS.User.Current().IsAgent() && this.Session["custompage.aspx"] != null)
               {%>
                $('#extraUserData').load('<%= LS.General.PathPrefix() %>helpdesk/CustomPages/CustomPage.aspx?username=<%= HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>&email=<%= HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromemail"].ToString()) %>&tid=<%= ticketdetails.Rows[0]["ticketid"] %>', function() {
                    var extrainfoclone = $('#extraUserData').clone();
                    extrainfoclone = $.trim(extrainfoclone.find('script,noscript,style').remove().end().text());
                    if(extrainfoclone === '') $('#extraUserData').parent().remove();
                });
            <%}
               else
               {%>
                $('#extraUserData').parent().remove();   
            <%}%>
        });
        $(document).on('mouseover', 'fieldset', function () {
            $(this).find('.removefieldset').css('visibility', 'visible');
            $(this).find('.sort').css('visibility', 'visible');
        });
        $(document).on('mouseout', 'fieldset', function () {
            $(this).find('.removefieldset').css('visibility', 'hidden');
            $(this).find('.sort').css('visibility', 'hidden');
        });
        $(document).on('click', '.removefieldset', function () {
            $(this).parent().parent().remove();
        });
        $(document).on('click', 'form a', function (e) {
            e.preventDefault();
        });
    </script>
</head>
<body>
    <div style="position: absolute; top: 5px; right: 5px; font-size: 20px; background-color: #f0f5fa; border-radius: 3px; padding: 3px; box-shadow: 1px 1px 6px #ddd; border: 1px solid #ccc;"><b>#<%: ticketdetails.Rows[0]["ticketid"] %></b></div>
    <div style="height: 71px;">
        <a id="hdlogo" href="<%= LS.General.PathPrefix() %>helpdesk/Default.aspx">
            <% if (hdlogo != "" && (bool)hdheader.Rows[0]["customheader"])
               {%>
                <img style="float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;" src="<%= LS.General.PathPrefix() %>helpdesk/logo/<%= HttpUtility.HtmlEncode(hdlogo) %>" alt=""/>
            <%}
               else if (!(bool)hdheader.Rows[0]["customheader"] || !(bool)hdheader.Rows[0]["showname"])
               {%>
                <img style="float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;" src="<%= LS.General.PathPrefix() %>images/logo_orange.png" alt=""/>
            <%} %>
            <%if ((bool)hdheader.Rows[0]["showname"] && (bool)hdheader.Rows[0]["customheader"])
              { %>
                <span style="font-family: <%= HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]) %>; text-decoration: none; float: left; font-size: 24px; color: #000000; margin-left: 10px; margin-top: 20px;"><%= HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]) %></span>
            <%} %>
        </a>
    </div>
    <br/>
    <% if (hasaccess) {%>
        <h2 style="font-size: 16px; margin:0px 0px 25px 15px; padding: 5px 0px 5px 15px; background-color: #f0f5fa; width: 655px; border-radius: 3px; font-weight: bold; box-shadow: 1px 1px 6px #ddd; border: 1px solid #ccc;"><span style="font-size: 20px;">#<%=ticketdetails.Rows[0]["ticketid"] %>&nbsp;</span><span><%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]) %></span></h2>
        <form id="form1" runat="server">
            <fieldset>
                <legend>
                    <img class="sort" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                    <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                    <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/usersbig.png" align="absbottom">&nbsp;<%= LS.Tr.Do("User info") %></span>
                </legend>
                <div style="width: 100%; float: left;">
                    <% if (user.Rows[0]["username"].ToString() != "" && user.Rows[0]["userdomain"].ToString() != "")
                       {%>
                        <img src="<%= LS.General.PathPrefix() %>thumbnail.aspx?user=<%= HttpUtility.UrlEncode(user.Rows[0]["username"].ToString()) %>&domain=<%= HttpUtility.UrlEncode(user.Rows[0]["userdomain"].ToString()) %>&size=32&name=<%= HttpUtility.HtmlEncode(user.Rows[0]["name"]) %><%= LS.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()) %>" alt="" width="32" height="32" style="float: left;" class="avatar" />
                    <%}
                       else
                       { %>
                        <img src="<%= LS.General.PathPrefix() %>thumbnail.aspx?user=<%= HttpUtility.UrlEncode(user.Rows[0]["name"].ToString()) %>&size=32&uid=<%= HttpUtility.HtmlEncode(user.Rows[0]["userid"]) %>&name=<%= HttpUtility.UrlEncode(user.Rows[0]["name"].ToString()) %><%= LS.WS.HelpdeskActions.GetUserImageVersion(user.Rows[0]["userid"].ToString(), "", "") %>" alt="" width="32" height="32" style="float: left;" class="avatar" />
                    <%} %>
                    <span style="float: left; padding-left: 5px; white-space: nowrap;" title="<%= HttpUtility.HtmlEncode(user.Rows[0]["name"]+" "+(user.Rows[0]["email"].ToString()=="" ? "" : "<"+user.Rows[0]["email"]+">")) %>">
                        <b><%= HttpUtility.HtmlEncode(user.Rows[0]["name"]) %></b>
                        <% if (user.Rows[0]["email"].ToString() != "")
                           {%>
                            <br/>&lt;<%= HttpUtility.HtmlEncode(user.Rows[0]["email"]) %>&gt;
                    <%} %>
                    </span>
                </div>
                <table style="margin-top: 5px; float: left;">
                    <% if (user.Rows[0]["address"].ToString() != "" || user.Rows[0]["company"].ToString() != "")
                       {%>
                        <tr>
                            <td colspan="2" valign="top"> <% if (user.Rows[0]["company"].ToString() != "")
                                                            { %><b><%= HttpUtility.HtmlEncode(user.Rows[0]["company"]) %><% if (user.Rows[0]["department"].ToString() != "")
                                                                                                                              { %> - <%= HttpUtility.HtmlEncode(user.Rows[0]["department"]) %><%} %></b><br /><%} %><%= HttpUtility.HtmlEncode(user.Rows[0]["address"]) %></td>
                        </tr>
                    <%} %>
                    <% if (user.Rows[0]["telephone"].ToString() != "")
                       {%>
                        <tr>
                            <td width="16" align="right" valign="top"><img src="<%= LS.General.PathPrefix() %>images/tel2.gif" width="18" height="15" hspace="4" /></td>
                            <td><%= HttpUtility.HtmlEncode(user.Rows[0]["telephone"]) %></td>
                        </tr>
                    <%} %>
                    <% if (user.Rows[0]["mobile"].ToString() != "")
                       {%>
                        <tr>
                            <td width="16" align="right" valign="top"><img src="<%= LS.General.PathPrefix() %>images/mobile-phone.png" width="16" height="16" hspace="4" /></td>
                            <td><%= HttpUtility.HtmlEncode(user.Rows[0]["mobile"]) %></td>
                        </tr>
                    <%} %>
                    <% if (nroftickets > 1)
                       { %>
                        <tr>
                            <td align="right" valign="top" style="white-space: nowrap;"><b># <%= LS.Tr.Do("tickets") %>:</b>&nbsp;</td>
                            <td><%= nroftickets %></td>
                        </tr>
                        <tr>
                            <td align="right" valign="top"><b><%= LS.Tr.Do("First") %>:</b>&nbsp;</td>
                            <td><%= firstticket.ToString(LS.User.Current().DateFormat + " HH:mm") %></td>
                        </tr>
                        <tr>
                            <td align="right" valign="top"><b><%= LS.Tr.Do("Last") %>:</b>&nbsp;</td>
                            <td><%= lastticket.ToString(LS.User.Current().DateFormat + " HH:mm") %></td>
                        </tr>
                    <%} %>
                    <% if (user.Rows[0]["info"].ToString() != "")
                       {%>
                        <tr>
                            <td width="16" align="right" valign="top" style="color: #2222bb;"><b><%= LS.Tr.Do("Info") %>:</b>&nbsp;</td>
                            <td><div style="width: 100px; word-wrap: break-word; color: #2222bb;"><%= HttpUtility.HtmlEncode(user.Rows[0]["info"]) %></div></td>
                        </tr>
                    <%} %>
                </table>
                <% foreach (DataRow r in ccusers.Rows)
                   {%>
                    <hr style="color: #fff; float: left; width: 100%; border-color: #fff; opacity: 0.35;"/>
                    <div style="width: 100%; float: left; margin-top: 10px; position: relative;">
                        <% if (r["username"].ToString() != "" && r["userdomain"].ToString() != "")
                           {%>
                            <img src="<%= LS.General.PathPrefix() %>thumbnail.aspx?user=<%= HttpUtility.UrlEncode(r["username"].ToString()) %>&domain=<%= HttpUtility.UrlEncode(r["userdomain"].ToString()) %>&size=30&name=<%= HttpUtility.UrlEncode(r["name"].ToString()) %><%= LS.WS.HelpdeskActions.GetUserImageVersion("", r["userdomain"].ToString(), r["username"].ToString()) %>" alt="" width="30" height="30" style="float: left;" class="avatar"/>
                        <%}
                           else
                           { %>
                            <img src="<%= LS.General.PathPrefix() %>thumbnail.aspx?user=<%= HttpUtility.UrlEncode(r["name"].ToString()) %>&size=30&uid=<%= HttpUtility.HtmlEncode(r["userid"]) %>&name=<%= HttpUtility.UrlEncode(r["name"].ToString()) %><%= LS.WS.HelpdeskActions.GetUserImageVersion(r["userid"].ToString(), "", "") %>" alt="" width="30" height="30" style="float: left;" class="avatar"/>
                        <%} %>
                        <span style="float: left; padding-left: 5px; white-space: nowrap;" title="<%= HttpUtility.HtmlEncode(r["name"]+" "+(r["email"].ToString()=="" ? "" : "<"+r["email"]+">")) %>">
                            <b><%= HttpUtility.HtmlEncode(r["name"]) %></b>
                            <% if (r["email"].ToString() != "")
                               {%>
                                <br/>&lt;<%= HttpUtility.HtmlEncode(r["email"]) %>&gt;
                            <%} %>
                        </span>
                    </div>
                    <table style="margin-top: 5px; float: left;">
                        <% if (r["address"].ToString() != "" || r["company"].ToString() != "")
                           {%>
                            <tr>
                                <td colspan="2" valign="top"> <% if (r["company"].ToString() != "")
                                                                { %><b><%= HttpUtility.HtmlEncode(r["company"]) %></b><br /><%} %><%= HttpUtility.HtmlEncode(r["address"]) %>
                                </td>
                            </tr>
                        <%} %>
                        <% if (r["telephone"].ToString() != "")
                           {%>
                            <tr>
                                <td width="16" valign="top"><img src="<%= LS.General.PathPrefix() %>images/tel2.gif" width="18" height="15" /></td>
                                <td><%= HttpUtility.HtmlEncode(r["telephone"]) %></td>
                            </tr>
                        <%} %>
                        <% if (r["mobile"].ToString() != "")
                           {%>
                            <tr>
                                <td width="16" valign="top"><img src="<%= LS.General.PathPrefix() %>images/mobile-phone.png" width="16" height="16" /></td>
                                <td><%= HttpUtility.HtmlEncode(r["mobile"]) %></td>
                            </tr>
                        <%} %>
                    </table>
                <%} %>
            </fieldset>
            <fieldset>
                <legend>
                    <img class="sort" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                    <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                    <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/user-info24.png" align="absbottom">&nbsp;<%= LS.Tr.Do("Extra info") %></span>
                </legend>
                <div id="extraUserData" style="float: left; width: 240px; padding: 5px;"></div>
            </fieldset>
            <fieldset>
                <legend>
                    <img class="sort" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                    <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="12" height="12" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                    <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/starnew.png" align="absbottom">&nbsp;<%= LS.Tr.Do("Ticket info") %></span>
                </legend>
                <table width="100%">
                    <tr>
                        <td valign="top"><b><%= LS.Tr.Do("Subject") %>:</b></td>
                        <td><div style="width: 100%; white-space: wrap; word-break: break-word;"><%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]) %></div></td>
                    </tr>
                    <tr>
                        <td><b><%= LS.Tr.Do("Creation date") %>:</b></td>
                        <td><%= HttpUtility.HtmlEncode(((DateTime)ticketdetails.Rows[0]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %>&nbsp;<%=(bool.Parse(ticketdetails.Rows[0]["agentinitiated"].ToString()) ? "(" + LS.Tr.Do("agent initiated") + ")" : "")%></td>
                    </tr>
                    <% if (lastupdater.Rows.Count > 0)
                       { %>
                        <tr>
                            <td><b><%= LS.Tr.Do("Last updated") %>:</b></td>
                            <td><%= HttpUtility.HtmlEncode(((DateTime)lastupdater.Rows[0]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %>&nbsp;<b><%= LS.Tr.Do("by") %></b>&nbsp;<%= HttpUtility.HtmlEncode(lastupdater.Rows[0]["name"])%></td>
                        </tr>
                    <%} %>
                    <tr>
                        <td><b><%= LS.Tr.Do("Source") %>:</b></td>
                        <td><img src="<%= LS.General.PathPrefix() %>images/<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["sourceicon"]) %>" align="absbottom" width="16" height="16"/>&nbsp;<%=  LS.Tr.Do(ticketdetails.Rows[0]["sourcename"].ToString())%></td>
                    </tr>
                    <tr>
                        <td><b><%= LS.Tr.Do("State") %>:</b></td>
                        <td><span class="Cstate" style="border-radius: 6px; padding: 2px 5px; float: left; background-color: <%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HelpdeskState, LS.Enums.TranslationAttribute.BackgroundColor, ticketdetails.Rows[0]["ticketstateid"].ToString())) %>; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;"><%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HelpdeskState, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["ticketstateid"].ToString())) %></span></td>
                    </tr>
                    <tr>
                        <td><b><%= LS.Tr.Do("Agent") %>:</b></td>
                        <td>
                            <% if (ticketdetails.Rows[0]["agentname"].ToString() != "")
                               {%>
                                    <span><%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["agentname"]) %></span>
                                    <span>&lt;<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["agentemail"]) %>&gt;</span>
                                <%}
                               else
                               { %>
                                    <span style="color: red;"><%= LS.Tr.Do("Unassigned") %></span>
                               <%} %>
                        </td>
                    </tr>
                    <tr>
                        <td><b><%= LS.Strings.UCaseFirst(LS.Tr.Do("Ticket type")) %>:</b></td>
                        <td>
                            <img alt="" src="<%= LS.General.PathPrefix() %>helpdesk/icons/<%= LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HelpdeskType, LS.Enums.TranslationAttribute.Icon, ticketdetails.Rows[0]["tickettypeid"].ToString()) %>" align="absbottom" width="16" height="16"/>
                            <span style="font-weight: bold;" class="Ctype"><%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HelpdeskType, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["tickettypeid"].ToString())) %></span>
                        </td>
                    </tr>
                    <tr>
                        <td><b><%= LS.Tr.Do("Team") %>:</b></td>
                        <td>
                            <img align="absbottom" src="<%= LS.General.PathPrefix() %>images/group.png" width="16" height="16" />
                            <span class="Cteam" style="color: <%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["teamcolor"]) %>;"><%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HelpdeskTeam, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["teamid"].ToString())) %></span>
                        </td>
                    </tr>
                    <% if (files.Rows.Count > 0)
                       { %>
                        <tr>
                            <td valign="top"><b><%= LS.Tr.Do("Attachments") %>:</b></td>
                            <td>
                                <div style="width: 100%; float: left;max-width: 1200px; <% if (files.Rows.Count == 0) {%>display: none;<%} %>">
                                    <div id="contfiles">
                                        <div id="ticketfiles">
                                            <% foreach (DataRow r in files.Rows)
                                               if (!Convert.ToBoolean(r["deleted"]))
                                               {%>
                                                <div class="attach" data-hash="<%= r["bithash"] %>">
                                                    <a data-fid="<%= r["fileid"]%>" href="<%= LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%= HttpUtility.HtmlEncode(r["uid"]) %>&nid=<%= r["noteid"] %>" <% if (LS.General.GetIcon(r["filename"].ToString()) == "picture.png"){%>rel="lightbox"<%} %>>
                                                    <img align="absbottom" src="<%= LS.General.PathPrefix()+"images/"+HttpUtility.HtmlEncode(LS.General.GetIcon(r["filename"].ToString())) %>" alt="" width="16" height="16" /> <%= HttpUtility.HtmlEncode(LS.Strings.Shorten(r["filename"].ToString(), 50, 4)) %></a>
                                                </div>
                                            <%} %>
                                        </div>
                                    </div>
                                </div>
                            </td>
                        </tr>
                    <%} %>
                    <% if (customfields.Rows.Count != 0)
                       {
                           Response.Write(LS.WS.HelpdeskActions.RenderTicketCustomFields((int)ticketdetails.Rows[0]["ticketid"], (int)ticketdetails.Rows[0]["tickettypeid"], false));
                       } %> 
                    <tr>
                        <td valign="top"><b><%= LS.Tr.Do("Description") %>:</b></td>
                        <td>
                            <div style="word-wrap: normal;" id="description">
                                <%= ticketdetails.Rows[0]["description"] %>
                            </div>
                        </td>
                    </tr>
                </table>
            </fieldset>
            <% if (assets.Rows.Count > 0)
               { %>
                <fieldset>
                    <legend>
                        <img class="sort" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                        <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                        <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/block48.png" align="absbottom">&nbsp;<%= LS.Tr.Do("Assets") %></span>
                    </legend>
                    <table>
                       <% foreach (DataRow r in assets.Rows)
                          { %>
                            <tr>
                                <td align="left" valign="top"><img src="<%= LS.General.PathPrefix() %>images/<%= HttpUtility.HtmlEncode(r["AssetTypeIcon10"]) %>" width="10" height="10" hspace="3" vspace="2" /></td>
                                <td align="left" valign="top">
                                        <%= HttpUtility.HtmlEncode(r["AssetName"]) %>
                                </td>
                            </tr>   
                        <%} %>   
                    </table>
               </fieldset>     
            <%} %>
            <% if (schedule.Rows.Count > 0)
               { %>
                <fieldset>
                    <legend>
                        <img class="sort" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                        <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                        <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/calendar24.png" align="absbottom">&nbsp;<%= LS.Tr.Do("Events") %></span>
                    </legend>
                    <table cellspacing="2">
                       <%foreach(DataRow r in schedule.Rows) {%>
                            <tr>
                                <td align="left" valign="top">
                                    <div style="position: relative; width: 12px;">
                                        <span class="taskdot" style="background-color: <%=HttpUtility.HtmlEncode(r["color"])%>; color:  <%=HttpUtility.HtmlEncode(r["color"])%>;"></span>
                                    </div>
                                </td>
                                <td align="left" valign="top"><div style="width: 100px;"><% try {%><%=HttpUtility.HtmlEncode(((DateTime)r["date"]).ToString(LS.User.Current().DateFormat + " HH:mm"))%><%}catch{} %></div></td>
                                <td valign="top">
                                    <span style="">
                                        <% List<string> agentlist = agents.AsEnumerable().Where(row => (int)row["scheduleid"] == (int)r["scheduleid"]).Select(row => row.Field<string>("agentname")).ToList(); %>
                                        (<%=HttpUtility.HtmlEncode(string.Join(",",agentlist))%>)
                                    </span>
                                </td>
                                <td valign="top"><span style="font-weight: bold;"><%=HttpUtility.HtmlEncode(r["title"]) %></span>&nbsp;:&nbsp;<span style="color: grey;"><%=HttpUtility.HtmlEncode(r["description"]) %></span></td>
                            </tr>   
                        <%} %>   
                    </table>
               </fieldset>     
            <%} %>
            <% if (notes.Rows.Count > 0)
               { %>
                <fieldset>
                    <legend>
                        <img class="sort" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/move.png">
                        <img class="removefieldset" style="visibility: hidden; margin-right: 2px;" width="10" height="10" alt="" src="<%= LS.General.PathPrefix() %>images/closesmall.png">
                        <span><img width="24" height="24" alt="" src="<%= LS.General.PathPrefix() %>images/notes32.png" align="absbottom">&nbsp;<%= LS.Tr.Do("Notes") %></span>
                    </legend>
                        <div id="noteswrap" style="width: 659px;float:left;background-color:#ffffff; padding-top: 5px;">
                            <div id="notes" style="width: 100%; float: left; margin-bottom: 5px;">
                                <div id="notesloadingdiv" style="width: 100%;">
                                        <% int ticketnote = 0;
                                           bool showAgentNotes = false;
                                           bool.TryParse(hdSettings["showagentnotes"].ToString(), out showAgentNotes);
                                           if (LS.User.Current().IsAgent())
                                           {
                                               int userAgentIdCheck = LS.User.Current().AgentId;
                                               if (userAgentIdCheck.ToString() == ticketdetails.Rows[0]["agentid"].ToString())
                                               {
                                                   showAgentNotes = true;
                                               }
                                           }
                                           if (!showAgentNotes && LS.User.Current().IsAgent())
                                           {
                                               if (LS.DB.ExecuteDataset("SELECT subscriberid FROM htblticketsubscribers WHERE agentid = @agentId AND ticketid = @ticketId", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId), LS.DB.NewDBParameter("@ticketId", ticketdetails.Rows[0]["ticketid"])).Rows.Count > 0 ||
                                                   LS.User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets) ||
                                                   LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @agentId AND teamid = @teamId", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId), LS.DB.NewDBParameter("@teamId", ticketdetails.Rows[0]["teamid"])).Rows.Count > 0
                                               )
                                               {
                                                   showAgentNotes = true;
                                               }
                                           }
                                           foreach (DataRow r in notes.Rows)
                                           { ticketnote++;
                                        if ((int)r["notetype"] == 2)
                                        {
                                            if(!showAgentNotes)
                                            {
                                                if (!(r["userid"].ToString() == LS.User.Current().UserId.ToString()))
                                                    continue;
                                            }
                                               %>
                                                    <div id="notenr<%= r["noteid"] %>" data-nid="<%= r["noteid"] %>" style="width: 100%; float: left; margin-bottom: 10px; padding-top: 5px;">
                                                        <table style="width: 100%; float: left;padding-bottom: 5px; table-layout: fixed;">
                                                            <tbody>
                                                                <tr>
                                                                    <td width="45" valign="top" style="position: relative;">
                                                                        <img src="<%= LS.General.PathPrefix()+"thumbnail.aspx?user="+HttpUtility.UrlEncode(r["username"].ToString()==""?r["name"].ToString():r["username"].ToString())+"&domain="+HttpUtility.UrlEncode(r["userdomain"].ToString())+"&size=32&uid="+HttpUtility.HtmlEncode(r["userid"])+"&name="+HttpUtility.UrlEncode(r["name"].ToString())+LS.WS.HelpdeskActions.GetUserImageVersion("", r["userdomain"].ToString(), r["username"].ToString())%>" style="float: left; margin-right: 5px;" alt="" width="32" height="32" class="avatar"/>
                                                                        <div class="notearrow <% = (r["userid"].ToString()=="-1") ? " notearrowsystem" : " notearrowinternal" %>"></div>
                                                                        <div class="notearrow2 <% = (r["userid"].ToString()=="-1") ? " notearrow2system" : " notearrow2internal" %>"></div>
                                                                        <%if (((DataTable)r["files"]).Rows.Count > 0)
                                                                          { %>
                                                                            <img class="paperclip" alt="" src="<%= LS.General.PathPrefix() %>images/paper_clip_attachment.png" width="25" height="25"/>
                                                                        <%} %>
                                                                    </td>
                                                                    <td valign="top" class="note<% = (r["userid"].ToString()=="-1") ? " systemnote" : " internalnote" %>">
                                                                        <div class="noteheader">
                                                                            <span style="float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;">
                                                                                <%if (LS.User.Current().IsAgent())
                                                                                  {
                                                                                      if (r["username"].ToString() != "" && r["userdomain"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.ActiveDirectoryInfo))
                                                                                      { %>
                                                                                        <a style="font-weight: bold; color: #000000;" href="<%= LS.General.PathPrefix() %>user.aspx?username=<%= HttpUtility.HtmlEncode(r["username"].ToString()) %>&userdomain=<%= HttpUtility.HtmlEncode(r["userdomain"].ToString()) %>" class="popup" rel="u||<%=HttpUtility.HtmlEncode(r["userdomain"].ToString()) %>||<%=HttpUtility.HtmlEncode(r["username"].ToString())%>"><%= HttpUtility.HtmlEncode(r["name"])%></a>
                                                                                    <%}
                                                                                      else
                                                                                      { %>
                                                                                        <span class="popup clientname" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(r["userid"])%>" style="font-weight: bold;"><%=HttpUtility.HtmlEncode(r["name"])%></span>
                                                                                    <%}
                                                                                  }
                                                                                  else
                                                                                  { %>
                                                                                    <b><%=HttpUtility.HtmlEncode(r["name"]) %></b>
                                                                                <%} %>
                                                                            </span>
                                                                            <span  style="float: right; margin-right: 5px; margin-left: 5px;"><% try {%><%=HttpUtility.HtmlEncode(((DateTime)r["date"]).ToString(LS.User.Current().DateFormat + " HH:mm"))%><%}catch{} %></span>
                                                                        </div>
                                                                        <div class="notetext" data-noteid="<%=r["noteid"] %>" style="overflow: hidden; float: left; width: 95%; margin-top: 5px; margin-left: 10px;font-size:13px;padding: 10px;"><%=r["note"].ToString()%><%=r["appendage"].ToString()%></div>
                                                                        <%if (((DataTable)r["files"]).Rows.Count > 0)
                                                                          { %><hr class="notedatasplitter"/><%} %>
                                                                        <div class="notefiles" style="float: right; margin-right: 5px; margin-bottom: 7px;">
                                                                            <% foreach (DataRow f in ((DataTable)r["files"]).Rows)
                                                                               {%>
                                                                                <div class="attach">
                                                                                    <a href="<%= LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%= HttpUtility.HtmlEncode(f["uid"]) %>&nid=<%= r["noteid"] %>" <% if (LS.General.GetIcon(f["filename"].ToString()) == "picture.png"){%>rel="lightbox"<%} %>>
                                                                                    <img align="absbottom" src="<%= LS.General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(LS.General.GetIcon(f["filename"].ToString())) %>" alt="" width="16" height="16" />
                                                                                    <%= HttpUtility.HtmlEncode(LS.Strings.Shorten(f["filename"].ToString(), 50, 4))%></a>
                                                                                </div>
                                                                            <%} %>
                                                                        </div>
                                                                    </td>
                                                                </tr>
                                                            </tbody>
                                                        </table>
                                                    </div>
                                                <%
                                        }
                                        else if ((int)r["notetype"] == 1)
                                        {  
                                            %>
            
                                            <div id="notenr<%=r["noteid"] %>" data-nid="<%=r["noteid"] %>" style="width: 100%; float: left; margin-bottom: 10px; padding-top: 5px;">
                                                <table style="width: 100%; float: left;padding-bottom: 5px;">
                                                    <tbody>
                                                        <tr>
                                                            <td width="45" valign="top" style="position: relative;">
                                                                <img align="absbottom" src="<%= LS.General.PathPrefix()+"thumbnail.aspx?user="+HttpUtility.UrlEncode(r["username"].ToString()==""?r["name"].ToString():r["username"].ToString())+"&domain="+HttpUtility.UrlEncode(r["userdomain"].ToString())+"&size=32&uid="+HttpUtility.HtmlEncode(r["userid"])+"&name="+HttpUtility.UrlEncode(r["name"].ToString())+LS.WS.HelpdeskActions.GetUserImageVersion("", r["userdomain"].ToString(), r["username"].ToString()) %>" style="float: left; margin-right: 5px;" alt="" width="32" height="32" class="avatar"/>
                                                                <div class="notearrow<% if (r["dtype"].ToString() == "-2")
                                                {%> notearrowoutside<%} %>"></div>
                                                                <div class="notearrow2<% if (r["dtype"].ToString() == "-2")
                                                {%> notearrow2outside<%} %>"></div>
                                                                <%if (((DataTable)r["files"]).Rows.Count > 0)
                                                  { %>
                                                    <img class="paperclip" alt="" src="<%= LS.General.PathPrefix() %>images/paper_clip_attachment.png" width="25" height="25"/>
                                                <%} %>
                                                            </td>
                                                            <td valign="top" class="<%=(r["dtype"].ToString()=="-2") ? "outsidenote" : "publicnote"%>">
                                                                <div class="noteheader">
                                                                    <%if (LS.User.Current().IsAgent())
                                                  {
                                                      if (r["username"].ToString() != "" && r["userdomain"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.ActiveDirectoryInfo))
                                                      { %>
                                                                        <a style="font-weight: bold; color: #000000;" href="<%= LS.General.PathPrefix() %>user.aspx?username=<%= HttpUtility.HtmlEncode(r["username"].ToString()) %>&userdomain=<%= HttpUtility.HtmlEncode(r["userdomain"].ToString()) %>" class="popup" rel="u||<%=HttpUtility.HtmlEncode(r["userdomain"].ToString()) %>||<%=HttpUtility.HtmlEncode(r["username"].ToString())%>"><%= HttpUtility.HtmlEncode(r["name"])%></a>
                                                                    <%}
                                                      else
                                                      { %>
                                                                        <span class="popup clientname" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(r["userid"])%>" style="font-weight: bold;"><%=HttpUtility.HtmlEncode(r["name"])%></span>
                                                                    <%}
                                                  }
                                                  else
                                                  { %>
                                                                        <b><%=HttpUtility.HtmlEncode(r["name"]) %></b>
                                                                    <%} %>
                                                                    <span style="float: right; margin-right: 5px;"><% try {%><%=HttpUtility.HtmlEncode(((DateTime)r["date"]).ToString(LS.User.Current().DateFormat + " HH:mm"))%><%}catch{} %></span>
                                                                </div>
                                                                <div class="notetext" data-noteid="<%=r["noteid"] %>" style="overflow: hidden; float: left; width: 95%; margin-top: 2px; margin-left: 2px;font-size:13px; padding: 10px;"><%=r["note"].ToString()%><%=r["appendage"].ToString()%></div>
                                                                <%if (((DataTable)r["files"]).Rows.Count > 0)
                                                  { %><hr class="notedatasplitter"/><%} %>
                                                                <div class="notefiles" style="float: right; margin-right: 5px; margin-bottom: 7px;">
                                                                    <% foreach (DataRow f in ((DataTable)r["files"]).Rows)
                                                                               {%>
                                                                        <div class="attach">
                                                                            <a href="<%= LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%= HttpUtility.HtmlEncode(f["uid"]) %>&nid=<%= r["noteid"] %>" <% if (LS.General.GetIcon(f["filename"].ToString()) == "picture.png"){%>rel="lightbox"<%} %>>
                                                                            <img align="absbottom" src="<%= LS.General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(LS.General.GetIcon(f["filename"].ToString())) %>" alt="" width="16" height="16"/>
                                                                            <%= HttpUtility.HtmlEncode(LS.Strings.Shorten(f["filename"].ToString(), 50, 4)) %></a>
                                                                        </div>
                                                                    <%} %>
                                                                </div>
                                                            </td>
                                                        </tr>
                                                    </tbody>
                                                </table>
                                            </div>
                                        <%}
                                           }  %>
                                </div>
                            </div>  
                        </div>
                </fieldset>
            <%} %>
        </form>
    <%}
       else
       { %>
        <p style="color: #ff2222; margin-left: 15px;">Access denied!</p>
    <%} %>
<br class="clear"/>
</body>
</html>
